/*
 * Shows one event row from a DataTable as label and value pairs in a small, always-on-top
 * two-column grid window. The constructor stores the row and the target time zone and sets the
 * window title. On Load, dibujarHeader creates both columns and the header row, then cargarGrid
 * fills rows 1 to 8, wrapping long text with corrigeString and converting the next release time
 * from UTC into the chosen zone. The Source and How to trade it values are link cells whose click
 * handler opens http or https addresses and closes the window. Column widths follow the form width
 * on load and on every resize.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SourceGrid;
using DevAge.Drawing;

namespace cliente_async
{
    public class detalleNoticia : Form
    {
        private Grid grid1;
        private int indice;
        private DataRow noticia;
        private DataRow[] datums;
        /// <summary>
        /// Zone into which the nextrelease value, read as UTC, is converted for display.
        /// </summary>
        public TimeZoneInfo zonaActual;
        public int idCal;
        
        /// <summary>
        /// The nextrelease value re-stamped as UTC by cargarGrid.
        /// </summary>
        private DateTime nextposta;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }  
        private void InitializeComponent()
        {
            this.grid1 = new SourceGrid.Grid();
            this.SuspendLayout();
            // 
            // grid1
            // 
            this.grid1.AutoStretchColumnsToFitWidth = true;
            this.grid1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grid1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.grid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid1.EnableSort = false;
            this.grid1.Location = new System.Drawing.Point(0, 0);
            this.grid1.Name = "grid1";
            this.grid1.OptimizeMode = SourceGrid.CellOptimizeMode.ForRowsHeightByFixedWidth;
            this.grid1.SelectionMode = SourceGrid.GridSelectionMode.Cell;
            this.grid1.Size = new System.Drawing.Size(422, 324);
            this.grid1.TabIndex = 1;
            this.grid1.TabStop = true;
            this.grid1.ToolTipText = "";
            // 
            // detalleNoticia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Silver;
            this.ClientSize = new System.Drawing.Size(422, 324);
            this.Controls.Add(this.grid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(430, 600);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(430, 348);
            this.Name = "detalleNoticia";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Event details";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.detalleNoticia_Load);
            this.SizeChanged += new System.EventHandler(this.detalleNoticia_SizeChanged);
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;
        public detalleNoticia(DataRow noticia1, DataRow[] datums1, TimeZoneInfo zona)
        {
            InitializeComponent();
            noticia = noticia1;
            datums = datums1;
            this.zonaActual = zona;
            this.Text = noticia["descripcion"].ToString();
            // This is an unboxing cast, so it throws if idCalendario is DBNull or is not stored as
            // Int32.
            this.idCal = (Int32) noticia1["idCalendario"];
        }
        private void detalleNoticia_Load(object sender, EventArgs e)
        {
            // The header must come first because it creates the two columns that the width lines
            // below index. Shrinking the form by 5 raises SizeChanged, which already reaches
            // Columns[0] and Columns[1].
            dibujarHeader();
            this.Size = new Size(this.Size.Width - 5, this.Size.Height - 5);
            cargarGrid();
            int ancho = this.Width;
            this.grid1.Columns[0].Width = 100;
            // Column 1 gets the form width minus the 100-pixel label column and 30 more pixels. At
            // the 430 minimum width that is 300.
            this.grid1.Columns[1].Width = (ancho - 130);
            this.grid1.Refresh();
        }
        public void dibujarHeader()
        {
            this.grid1.BorderStyle = BorderStyle.Fixed3D;
            this.grid1.ColumnsCount = 2;
            // Row 0 becomes the header row, and cargarGrid inserts rows 1 to 8 beneath it.
            this.grid1.Rows.Insert(0);
            
			
            SourceGrid.Cells.Views.Cell header_view = new SourceGrid.Cells.Views.Cell();
            header_view.Background = new DevAge.Drawing.VisualElements.Image(cliente_async.Properties.Resources.naranja2);
			
            this.grid1[0, 0] = new SourceGrid.Cells.ColumnHeader("Details");
            this.grid1[0, 1] = new SourceGrid.Cells.ColumnHeader("");
			
            this.grid1[0, 0].View = header_view;
            this.grid1[0, 1].View = header_view;
            this.grid1.Refresh();
        }
        /// <summary>
        /// Wraps text at word boundaries. maxchar is first cut by 10. Words are then joined with
        /// spaces while the running letter count, which ignores spaces, stays below that limit.
        /// Once the limit is reached, the next word starts a new line and the count restarts at
        /// that word's length. With 45 and ten-letter words, four words fit (40 ≥ 35) and the fifth
        /// starts line two. Empty input returns empty, and a single long word is never split.
        /// </summary>
        public string corrigeString(string cadena,int maxchar)
        {
            maxchar -= 10;
            string retorno = "";
            string[] palabras = cadena.Split(' ');
            int contador=0;
            foreach(string palabra in palabras)
            {
                if (contador < maxchar)
                {
                    if (retorno.Length == 0) retorno = palabra;
                    else retorno += (" " + palabra);
                    contador += palabra.Length;
                }
                else
                {
                    retorno += "\n";
                    retorno+=palabra;
                    contador = palabra.Length;
                }
            }
            return retorno;
        }
        private void cargarGrid()
        {
            SourceGrid.Cells.Views.Cell view2 = new SourceGrid.Cells.Views.Cell();
            view2.ForeColor = Color.White;
            view2.BackColor = Color.Gray;
            view2.Font =new Font(this.grid1.Font,FontStyle.Bold) ;
                
            SourceGrid.Cells.Views.Cell view1 = new SourceGrid.Cells.Views.Cell();
            view1.ForeColor = Color.Black;
            view1.BackColor = Color.White;
            view1.Font = new Font(this.grid1.Font, FontStyle.Regular);
          
            // Rows 1 to 8 hold the eight label and value pairs below the header.
            for (int i = 1; i < 9; i++)
			{
				grid1.Rows.Insert(i);
            }
            grid1[1, 0] = new SourceGrid.Cells.Cell("Source", typeof(string));
            grid1[1, 1] = new SourceGrid.Cells.Link(noticia["source"].ToString());
            SourceGrid.Cells.Controllers.Button b1 = new SourceGrid.Cells.Controllers.Button();
            b1.Executed += new EventHandler(CellLink_Click);
            grid1[1, 1].Controller.AddController(b1);
			
             grid1[2, 0] = new SourceGrid.Cells.Cell("How to trade it", typeof(string));
             grid1[2, 1] = new SourceGrid.Cells.Link(noticia["howtotradelink"].ToString());
            SourceGrid.Cells.Controllers.Button b2 = new SourceGrid.Cells.Controllers.Button();
            b2.Executed += new EventHandler(CellLink_Click);
            grid1[2, 1].Controller.AddController(b1);
			
            grid1[3, 0] = new SourceGrid.Cells.Cell("Impact", typeof(string));
            // Any value other than alta or media, including an empty one, is shown as Low.
            if (noticia["importancia"].ToString() == "alta")
                grid1[3, 1] = new SourceGrid.Cells.Cell("High", typeof(string));
            else if (noticia["importancia"].ToString() == "media") grid1[3, 1] = new SourceGrid.Cells.Cell("Medium", typeof(string));
            else grid1[3, 1] = new SourceGrid.Cells.Cell("Low", typeof(string));
			
            grid1[4, 0] = new SourceGrid.Cells.Cell("Measures", typeof(string));
                grid1[4, 1] = new SourceGrid.Cells.Cell(corrigeString(noticia["measures"].ToString(), 45), typeof(string));
			
			 grid1[5, 0] = new SourceGrid.Cells.Cell("Usual Effect", typeof(string));
			  grid1[5, 1] = new SourceGrid.Cells.Cell(corrigeString(noticia["usualeffect"].ToString(), 45), typeof(string));
				
            grid1[6, 0] = new SourceGrid.Cells.Cell("Frequency", typeof(string));
                grid1[6, 1] = new SourceGrid.Cells.Cell(corrigeString(noticia["frequency"].ToString(), 45), typeof(string));

            grid1[7, 0] = new SourceGrid.Cells.Cell("Next Release", typeof(string));
            try
            {
                // Rebuilds the stored time with Kind Utc so that ConvertTime treats it as UTC.
                // Milliseconds are dropped.
                nextposta = new DateTime(((DateTime)(noticia["nextrelease"])).Year, ((DateTime)(noticia["nextrelease"])).Month,
                ((DateTime)(noticia["nextrelease"])).Day, ((DateTime)(noticia["nextrelease"])).Hour,
           ((DateTime)(noticia["nextrelease"])).Minute, ((DateTime)(noticia["nextrelease"])).Second,
           DateTimeKind.Utc);
                grid1[7, 1] = new SourceGrid.Cells.Cell(TimeZoneInfo.ConvertTime(nextposta, this.zonaActual), typeof(DateTime));
            }
            catch
            {
                // A DBNull or non-DateTime value fails the cast, and a null zonaActual fails the
                // conversion. Either case leaves the cell blank.
                grid1[7, 1] = new SourceGrid.Cells.Cell("", typeof(string));
            }
			
			 grid1[8, 0] = new SourceGrid.Cells.Cell("Notes", typeof(string));
			 grid1[8, 1] = new SourceGrid.Cells.Cell(corrigeString(noticia["ffnotes"].ToString(), 45), typeof(string));
						
            // Each cell has its own try blocks, so an exception on one cell does not skip the
            // remaining rows.
            for (int i = 1; i < 9; i++)
            {
                try
                {
                    grid1[i, 0].View = view2;
                    grid1[i, 1].View = view1;
                }
                catch
                {
                }
				try
				{
				 grid1[i,0].Editor.EnableEdit = false;
                grid1[i,1].Editor.EnableEdit = false;
				}
				catch
				{
				}
            }
            // Row heights are recomputed after the wrapped text is in place, so values with
            // several lines get taller rows.
            grid1.Rows.AutoSizeView();
            grid1.Refresh();
        }
        private void CellLink_Click(object sender, EventArgs e)
        {
            // Executed passes the CellContext as sender, and its cell is the link cell the
            // controller was added to.
            SourceGrid.CellContext context = (SourceGrid.CellContext)sender;
            SourceGrid.Cells.Link linkcell = (SourceGrid.Cells.Link)context.Cell;
			try
			{
            Uri destino;
            // Only absolute http or https addresses are opened. Anything else, including an empty
            // link, is ignored and the window stays open.
            if (!Uri.TryCreate((string)linkcell.Value, UriKind.Absolute, out destino)
                || (destino.Scheme != Uri.UriSchemeHttp && destino.Scheme != Uri.UriSchemeHttps))
                return;
            // Opens the address with the system's default handler, then closes the window. If
            // Start throws, Close is skipped, the error is swallowed, and the window stays open.
            System.Diagnostics.Process.Start(destino.AbsoluteUri);
            this.Close();
			}
			catch
			{
			}
        }

        /// <summary>
        /// Applies the same widths as on load after every resize. This relies on dibujarHeader
        /// having already created both columns.
        /// </summary>
        private void detalleNoticia_SizeChanged(object sender, EventArgs e)
        {
            int ancho = this.Width;
            this.grid1.Columns[0].Width = 100;
            this.grid1.Columns[1].Width = (ancho - 130);
            this.grid1.Refresh();
        }
    }
}
