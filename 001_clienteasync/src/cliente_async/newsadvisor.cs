/*
 * Loads the news calendar from calendario.xml, found beside the executable, into a grid, and keeps
 * the selected row, its id and its release time in public fields. Selecting a row re-arms the
 * ten-minute alert. A one-second timer enables the start and stop buttons once yaConfigureMT4 is
 * set, and compares the release time with the UTC clock. The MT4 button builds a fresh mt4Launch
 * over this form, and start and stop then act on that latest one.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using cliente_async.Properties;

namespace cliente_async
{
    /// <summary>
    /// The main window: lists the news calendar and opens an event's details and its MT4
    /// configurator. The selected event's fields are public, for mt4Launch to read.
    /// </summary>
    public partial class newsadvisor : Form
    {
        public int algonumber;
        public double[] vec350 = new double[350];
        public DataRow noticia;
        public DateTime inicioposta;
        public TimeZoneInfo zonaActual = TimeZoneInfo.Local;
        public bool yaConfigureMT4 = false;
        private DataSet calendario;
        private mt4Launch lanzador;
        private bool avisoDado = false;

        public newsadvisor()
        {
            this.InitializeComponent();
        }

        private void newsadvisor_Load(object sender, EventArgs e)
        {
            try
            {
                this.calendario = new DataSet();
                // A missing or unreadable file lands in the catch and leaves the grid empty, so no
                // row is ever selected and the Details and MT4 buttons return at once.
                this.calendario.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "calendario.xml"));
                this.dataGridView1.DataSource = this.calendario.Tables["calendario"];
            }
            catch
            {
                MessageBox.Show("The news calendar could not be read", "calendario.xml");
            }
        }

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (this.dataGridView1.CurrentRow == null || !(this.dataGridView1.CurrentRow.DataBoundItem is DataRowView))
                return;
            this.noticia = ((DataRowView)this.dataGridView1.CurrentRow.DataBoundItem).Row;
            this.algonumber = (int)this.noticia["idCalendario"];
            // An event without a release date has no time to alert at, so it counts as alerted.
            this.avisoDado = !(this.noticia["nextrelease"] is DateTime);
            if (!this.avisoDado)
                this.inicioposta = DateTime.SpecifyKind((DateTime)this.noticia["nextrelease"], DateTimeKind.Utc);
        }

        private void buttonDetails_Click(object sender, EventArgs e)
        {
            if (this.noticia == null)
                return;
            new detalleNoticia(this.noticia, new DataRow[0], this.zonaActual).Show();
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                this.buttonDetails_Click(sender, e);
        }

        private void buttonMT4_Click(object sender, EventArgs e)
        {
            if (this.noticia == null)
                return;
            // Only one configurator is kept: the previous one is disposed before its successor is
            // made, so start and stop reach the newest.
            if (this.lanzador != null)
                this.lanzador.Dispose();
            this.lanzador = new mt4Launch(this);
            this.lanzador.Show();
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            this.lanzador.lanzar();
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            this.lanzador.matar();
        }

        /// <summary>
        /// The terminals can be started once mt4Launch has configured them. The alert sounds once,
        /// when the selected event is ten minutes away.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.buttonStart.Enabled = this.yaConfigureMT4;
            this.buttonStop.Enabled = this.yaConfigureMT4;
            if (this.noticia == null || this.avisoDado)
                return;
            TimeSpan falta = this.inicioposta - DateTime.UtcNow;
            // With one-second ticks, the one-minute window always sees a tick; at 9:59.5 left the
            // sound plays and avisoDado blocks repeats. An event already under nine minutes away
            // when selected never alerts.
            if (falta <= TimeSpan.FromMinutes(10) && falta > TimeSpan.FromMinutes(9))
            {
                this.avisoDado = true;
                sonido.PlaySound(Resources.ten_minutes_to_the_event);
            }
        }
    }
}
