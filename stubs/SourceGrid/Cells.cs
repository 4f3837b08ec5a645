// Stand-in for SourceGrid's cells, views and controllers (see Grid.cs), and DevAge's image element.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SourceGrid.Cells
{
    public class Cell
    {
        /// <summary>
        /// A cell made with a value type has an editor; headers and links have none.
        /// </summary>
        public Cell(object value, Type type)
        {
            this.Value = value;
            this.Controller = new Controllers.ControllerContainer();
            if (type != null) this.Editor = new Editors.EditorBase();
        }

        public object Value { get; set; }

        public Views.Cell View { get; set; }

        public Editors.EditorBase Editor { get; private set; }

        public Controllers.ControllerContainer Controller { get; private set; }

        internal string Text
        {
            get { return this.Value == null ? "" : this.Value.ToString(); }
        }

        internal virtual Font ViewFont(Font gridFont)
        {
            return this.View != null && this.View.Font != null ? this.View.Font : gridFont;
        }

        internal virtual Color TextColor
        {
            get { return this.View != null ? this.View.ForeColor : Color.Black; }
        }

        internal void Paint(Graphics g, Rectangle rect, Font gridFont)
        {
            if (this.View != null)
            {
                using (Brush back = new SolidBrush(this.View.BackColor)) g.FillRectangle(back, rect);
                if (this.View.Background != null) g.DrawImage(this.View.Background.Value, rect);
            }
            rect.Inflate(-2, -2);
            TextRenderer.DrawText(g, this.Text, this.ViewFont(gridFont), rect, this.TextColor, TextFormatFlags.NoPrefix);
        }
    }

    public class ColumnHeader : Cell
    {
        public ColumnHeader(string value) : base(value, null)
        {
        }
    }

    /// <summary>
    /// Drawn as a link: blue and underlined, in its view's font.
    /// </summary>
    public class Link : Cell
    {
        // The underlined font is made once for each font the view gives, not on every paint.
        private Font viewFont;
        private Font underlined;

        public Link(string value) : base(value, null)
        {
        }

        internal override Font ViewFont(Font gridFont)
        {
            Font font = base.ViewFont(gridFont);
            if (font != this.viewFont)
            {
                this.viewFont = font;
                this.underlined = new Font(font, font.Style | FontStyle.Underline);
            }
            return this.underlined;
        }

        internal override Color TextColor
        {
            get { return Color.Blue; }
        }
    }
}

namespace SourceGrid.Cells.Views
{
    public class Cell
    {
        private Color foreColor = Color.Black;
        private Color backColor = Color.Transparent;

        public Color ForeColor
        {
            get { return this.foreColor; }
            set { this.foreColor = value; }
        }

        public Color BackColor
        {
            get { return this.backColor; }
            set { this.backColor = value; }
        }

        public Font Font { get; set; }

        public DevAge.Drawing.VisualElements.Image Background { get; set; }
    }
}

namespace SourceGrid.Cells.Editors
{
    public class EditorBase
    {
        private bool enableEdit = true;

        public bool EnableEdit
        {
            get { return this.enableEdit; }
            set { this.enableEdit = value; }
        }
    }
}

namespace SourceGrid.Cells.Controllers
{
    public class ControllerContainer
    {
        private List<Button> controllers = new List<Button>();

        public void AddController(Button controller)
        {
            this.controllers.Add(controller);
        }

        internal void Execute(CellContext context)
        {
            foreach (Button controller in this.controllers) controller.OnExecuted(context);
        }
    }

    /// <summary>
    /// Raises Executed, with the clicked cell's CellContext as sender, when its cell is clicked.
    /// One instance may serve several cells.
    /// </summary>
    public class Button
    {
        public event EventHandler Executed;

        internal void OnExecuted(CellContext context)
        {
            if (this.Executed != null) this.Executed(context, EventArgs.Empty);
        }
    }
}

namespace DevAge.Drawing.VisualElements
{
    /// <summary>
    /// An image drawn stretched over the cell, behind its text.
    /// </summary>
    public class Image
    {
        public Image(System.Drawing.Image value)
        {
            this.Value = value;
        }

        public System.Drawing.Image Value { get; private set; }
    }
}
