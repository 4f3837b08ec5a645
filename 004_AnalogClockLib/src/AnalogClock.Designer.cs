namespace AnalogClockLib
{

    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    [System.ComponentModel.DefaultProperty("Name")]
    public partial class AnalogClock : System.Windows.Forms.UserControl
    {

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ClockPanel = new System.Windows.Forms.Panel();
            Timer1 = new System.Windows.Forms.Timer(components);
            SuspendLayout();
            // 
            // ClockPanel
            // 
            ClockPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            ClockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            ClockPanel.Location = new System.Drawing.Point(0, 0);
            ClockPanel.Margin = new System.Windows.Forms.Padding(0);
            ClockPanel.Name = "ClockPanel";
            ClockPanel.Size = new System.Drawing.Size(150, 150);
            ClockPanel.TabIndex = 0;
            // 
            // Timer1
            // 
            Timer1.Enabled = true;
            Timer1.Interval = 1000;
            // 
            // AnalogClock
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.WhiteSmoke;
            Controls.Add(ClockPanel);
            Font = new System.Drawing.Font("Engravers MT", 26.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            Name = "AnalogClock";
            ResumeLayout(false);

        }

        internal virtual System.Windows.Forms.Panel ClockPanel
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _ClockPanel;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_ClockPanel != null)
                {
                    _ClockPanel.Paint -= ClockPanel_Paint;
                    _ClockPanel.Move -= ClockPanel_Move;
                    _ClockPanel.MouseWheel -= ClockPanel_MouseWheel;
                    _ClockPanel.MouseUp -= ClockPanel_MouseUp;
                    _ClockPanel.MouseMove -= ClockPanel_MouseMove;
                    _ClockPanel.MouseLeave -= ClockPanel_MouseLeave;
                    _ClockPanel.MouseHover -= ClockPanel_MouseHover;
                    _ClockPanel.MouseEnter -= ClockPanel_MouseEnter;
                    _ClockPanel.MouseDown -= ClockPanel_MouseDown;
                    _ClockPanel.MouseCaptureChanged -= ClockPanel_MouseCaptureChanged;
                    _ClockPanel.MouseDoubleClick -= ClockPanel_MouseDoubleClick;
                    _ClockPanel.MouseClick -= ClockPanel_MouseClick;
                    _ClockPanel.DoubleClick -= ClockPanel_DoubleClick;
                    _ClockPanel.Click -= ClockPanel_Click;
                }

                _ClockPanel = value;
                if (_ClockPanel != null)
                {
                    _ClockPanel.Paint += ClockPanel_Paint;
                    _ClockPanel.Move += ClockPanel_Move;
                    _ClockPanel.MouseWheel += ClockPanel_MouseWheel;
                    _ClockPanel.MouseUp += ClockPanel_MouseUp;
                    _ClockPanel.MouseMove += ClockPanel_MouseMove;
                    _ClockPanel.MouseLeave += ClockPanel_MouseLeave;
                    _ClockPanel.MouseHover += ClockPanel_MouseHover;
                    _ClockPanel.MouseEnter += ClockPanel_MouseEnter;
                    _ClockPanel.MouseDown += ClockPanel_MouseDown;
                    _ClockPanel.MouseCaptureChanged += ClockPanel_MouseCaptureChanged;
                    _ClockPanel.MouseDoubleClick += ClockPanel_MouseDoubleClick;
                    _ClockPanel.MouseClick += ClockPanel_MouseClick;
                    _ClockPanel.DoubleClick += ClockPanel_DoubleClick;
                    _ClockPanel.Click += ClockPanel_Click;
                }
            }
        }

        private System.Windows.Forms.Panel _ClockPanel;

        internal virtual System.Windows.Forms.Timer Timer1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Timer1;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_Timer1 != null)
                {
                    _Timer1.Tick -= Timer1_Tick;
                }

                _Timer1 = value;
                if (_Timer1 != null)
                {
                    _Timer1.Tick += Timer1_Tick;
                }
            }
        }

        private System.Windows.Forms.Timer _Timer1;
    }
}
