/*
 * Combines a Windows Forms paint event's data with a solid brush made from a given color, so clock
 * drawing code can get the target Graphics, the clip rectangle and a brush from one object. This
 * object owns the brush and releases it in Dispose. It only holds a reference to the paint event
 * data and does not dispose it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnalogClockLib {
    /// <summary>
    /// 時計コントロールのPaintイベントに関するデータ
    /// Disposeでリソースを解放する
    /// </summary>
    public class ClockPaintEventArgs : IDisposable {
        #region IDisposable Support
        private bool disposedValue; // 重複する呼び出しを検出するには
        private System.Drawing.Brush _brush; // 図形の描画に使用されるブラシ
        private System.Windows.Forms.PaintEventArgs _e; // 時計の描画に使用される描画イベントデータ
        /// <summary>
        /// リソース解放
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!disposedValue) {
                if (disposing) {
                    if (_brush != null) {
                        _brush.Dispose(); // ブラシ解放
                        _brush = null;
                        _e = null;
                    }
                }
            }
            disposedValue = true;
        }
        /// <summary>
        /// Disposableパターンの実装
        /// </summary>
        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClockPaintEventArgs(System.Drawing.Color col, System.Windows.Forms.PaintEventArgs e) : base() {
            disposedValue = false;

            // プロパティの初期化
            _brush = new SolidBrush(col);
            _e = e;
        }
        /// <summary>
        /// 図形の描画に使用されるブラシを取得または設定
        /// </summary>
        public Brush Brush {
            get {
                return _brush;
            }
            set {
                // Frees the current brush and keeps a clone of the assigned one, so the caller
                // still owns and must dispose the brush it passed in.
                _brush.Dispose();
                _brush = (System.Drawing.Brush)value.Clone();
            }
        }
        /// <summary>
        /// 描画先グラフィック
        /// </summary>
        public System.Drawing.Graphics Graphics {
            get {
                // Reads straight from the wrapped paint event data, which Dispose sets to null, so
                // read this before disposing.
                return _e.Graphics;
            }
        }
        public System.Drawing.Rectangle ClipRectangle {
            get {
                return _e.ClipRectangle;
            }
        }
    }
}
