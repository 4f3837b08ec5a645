/*
 * Lets the user pick trading-terminal folders, keeps three settings files per terminal up to date,
 * and installs a downloaded expert and its support files into each terminal that passes
 * validation. Folders come from a recursive search for terminal.exe or from terminals.dat in the
 * working directory, and are shown in listBox1, while lista holds only the paths whose settings
 * files validarConfig accepted. Selecting a terminal loads or creates its lots, GMT and digit
 * files, and the control handlers write later edits back to that terminal. Create EA stores the
 * pips value in the advisor's shared data, checks that every listed terminal is validated, then
 * starts three asynchronous downloads whose third successful completion triggers the copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Collections;
using btnConnection;
using cliente_async.Properties;
using System.Diagnostics;

namespace cliente_async
{
    public partial class mt4Launch : Form
    {
        /// <summary>
        /// Declared here but not read or written anywhere in this class.
        /// </summary>
        public bool termineDescarga = false;
        /// <summary>
        /// Counts completed downloads of the current Create EA attempt; it is reset to 0 before the
        /// three downloads start and reaching 3 triggers the copy step.
        /// </summary>
        public int numDownload = 0;
        /// <summary>
        /// The owning form: it supplies the shared data array, the news description and date used
        /// in the expert's file name, and the window position.
        /// </summary>
        private newsadvisor advisor;
        private claseMemoria memoria;
        /// <summary>
        /// Paths of terminals whose settings files validarConfig accepted, or that button2_Click
        /// saved; only these receive files in copiarArchivosACarpetas.
        /// </summary>
        private ArrayList lista;
        /// <summary>
        /// The current culture's decimal separator, used to turn '.' in the lots file into the
        /// local separator and back.
        /// </summary>
        private char separador;
        private Label label2;
        private CheckBox checkBox1;
        private NumericUpDown numerictimezone;
        private Label label3;
        private NumericUpDown numericLots;
        private FolderBrowserDialog folderBrowserDialog1;
        private TextBox textBox1;
        private Label label4;
        private Button button1;
        private GroupBox groupBox1;
        private Label labelHora;
        private Label label1;
        private GroupBox groupBox2;
        private ProgressBar progressBar1;
        private Button buttonCreateEA;
        private Timer timer1;
        private Panel panel1;
        private PictureBox pictureBox1;
        private Label label5;
        private Button buttonClear;
        private Button buttonRemove;
        private ListBox listBox1;
        private Label label6;
        private NumericUpDown numericUpDownPips;
        private PictureBox pictureBox2;
        private PictureBox pictureBox6;

        /// <summary>
        /// The values are read from the advisor's shared data before the form is shown, so the pips
        /// control starts from the last stored value.
        /// </summary>
        public mt4Launch(newsadvisor padre)
        {
            this.memoria = new claseMemoria();
            this.lista = new ArrayList();
            this.separador = mt4Launch.DecimalSeparator();
            this.InitializeComponent();
            this.advisor = padre;
            // Refreshes the advisor's array in place, because slot 31 is read next and
            // buttonCreateEA_Click later writes the same slot back.
            btnConnection.connector.readData(this.advisor.algonumber, out this.advisor.vec350);
            // An empty slot leaves the pips control at its designer default.
            if (this.advisor.vec350[31] == btnConnection.connector.emptyValue)
                return;
            this.numericUpDownPips.Value = Convert.ToDecimal(this.advisor.vec350[31]);
        }

        private void textBox1_Click(object sender, EventArgs e)
        {
            this.cargarDirMT4();
        }

        /// <summary>
        /// Only the first character of the separator string is kept, e.g. ',' in cultures that
        /// write 0,5.
        /// </summary>
        public static char DecimalSeparator()
        {
            return System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0];
        }

        /// <summary>
        /// Adds a terminal to lista only when btnLots.csv parses as a number, btnGMT.csv parses as
        /// a number and btnDigit.csv holds 0 or 1. A missing file, a failed parse or any other
        /// exception leaves the path out.
        /// </summary>
        private void validarConfig(string ruta)
        {
            bool flag = false;
            // A path already in lista is not checked again, so later changes to its files do not
            // take it out of the list.
            if (this.lista.Contains(ruta))
                return;
            try
            {
                if (File.Exists(ruta + "\\experts\\files\\btnLots.csv"))
                {
                    // The parsed value is thrown away; only whether parsing throws matters. With
                    // ',' as the separator, a file holding "0.1" becomes "0,1" before parsing.
                    Convert.ToDouble(File.ReadAllText(ruta + "\\experts\\files\\btnLots.csv").Replace('.', this.separador));
                    flag = true;
                }
                else
                    flag = false;
                // The lots file sets the flag; a later file that is missing or wrong clears it.
                if (File.Exists(ruta + "\\experts\\files\\btnGMT.csv"))
                {
                    // Unlike the lots file, this value is parsed without replacing '.', so a
                    // fractional offset can fail to parse in a ',' culture and end up in the
                    // catch.
                    Convert.ToDouble(File.ReadAllText(ruta + "\\experts\\files\\btnGMT.csv"));
                }
                else
                    flag = false;
                if (File.Exists(ruta + "\\experts\\files\\btnDigit.csv"))
                {
                    // Any integer other than 0 or 1 fails, and text that is not an integer throws
                    // into the catch; either way the path is not added.
                    if (Convert.ToInt32(File.ReadAllText(ruta + "\\experts\\files\\btnDigit.csv")) != 1 && Convert.ToInt32(File.ReadAllText(ruta + "\\experts\\files\\btnDigit.csv")) != 0)
                        flag = false;
                }
                else
                    flag = false;
                if (!flag)
                    return;
                this.lista.Add(ruta);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Scans the chosen folder tree for terminal.exe, adds each new containing folder,
        /// validates only those new folders, and rewrites terminals.dat with the whole list.
        /// </summary>
        private void cargarDirMT4()
        {
            // se cargan las rutas de los metatraders a trabajar
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                this.textBox1.Text = this.folderBrowserDialog1.SelectedPath;
                if (Directory.Exists(this.textBox1.Text))
                {
                    this.progressBar1.Style = ProgressBarStyle.Marquee;
                    // The search covers every subfolder, so a large tree can block the form while
                    // it runs.
                    string[] files = Directory.GetFiles(this.textBox1.Text, "terminal.exe", SearchOption.AllDirectories);
                    if (files.Length > 0)
                    {
                        foreach (string str in files)
                        {
                            string path = Path.GetDirectoryName(str);
                            // The list check keeps the same folder from being added twice when the
                            // search runs again.
                            if (!this.listBox1.Items.Contains(path))
                            {
                                this.listBox1.Items.Add(path);
                                this.validarConfig(path);
                            }
                        }
                        try
                        {
                            // The file is overwritten with every listed folder, not just the ones
                            // found now; a write failure is swallowed and the list stays in
                            // memory.
                            using (StreamWriter streamWriter = new StreamWriter(Environment.CurrentDirectory + "\\terminals.dat"))
                            {
                                foreach (object obj in this.listBox1.Items)
                                    streamWriter.WriteLine(obj.ToString());
                                streamWriter.Close();
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        MessageBox.Show("No terminals were found");
                    }
                }
                // This runs whether or not the folder existed, so Create EA is enabled after any
                // confirmed dialog.
                this.progressBar1.Style = ProgressBarStyle.Blocks;
                this.buttonCreateEA.Enabled = true;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.cargarDirMT4();
        }

        /// <summary>
        /// Places the form against the advisor's right edge and reloads the saved terminal list; a
        /// missing or unreadable terminals.dat leaves the list empty.
        /// </summary>
        private void mt4Launch_Load(object sender, EventArgs e)
        {
            this.labelHora.Text = DateTime.UtcNow.ToShortTimeString();
            this.Location = new Point(this.advisor.Location.X + this.advisor.Width, this.advisor.Location.Y);
            Text = "MT4 Configurator - " + advisor.noticia["descripcion"].ToString();
            try
            {
                using (StreamReader streamReader = new StreamReader(Environment.CurrentDirectory + "\\terminals.dat"))
                {
                    while (!streamReader.EndOfStream)
                    {
                        string path = streamReader.ReadLine();
                        // Folders that no longer exist are not shown.
                        if (Directory.Exists(path))
                            this.listBox1.Items.Add(path);
                        // Validation still runs for a path that no longer exists, but its file
                        // checks fail, so it is not added to lista.
                        this.validarConfig(path);
                    }
                    streamReader.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows UTC shifted by the time-zone control in whole hours, e.g. a value of -5 shows the
        /// UTC time minus five hours.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            TimeSpan timeSpan = new TimeSpan((int)this.numerictimezone.Value, 0, 0);
            this.labelHora.Text = DateTime.UtcNow.Add(timeSpan).ToShortTimeString();
        }

        /// <summary>
        /// Disables the button for the whole run; each failing stage and the final copy step enable
        /// it again.
        /// </summary>
        private void buttonCreateEA_Click(object sender, EventArgs e)
        {
            if (this.listBox1.Items.Count <= 0)
            {
                MessageBox.Show("Please select at least one MT4 terminal", "No terminals were selected");
            }
            else
            {
                this.buttonCreateEA.Enabled = false;
                try
                {
                    // Reads the shared array again first so that only slot 31 changes and the rest
                    // of the written-back data is current.
                    btnConnection.connector.readData(this.advisor.algonumber, out this.advisor.vec350);
                    this.advisor.vec350[31] = Convert.ToDouble(this.numericUpDownPips.Value);
                    this.memoria.writeData(this.advisor.algonumber, this.advisor.vec350);
                }
                catch
                {
                }
                try
                {
                    // Saves the current list before checking it, so removals and additions persist
                    // even if the check below stops the run.
                    using (StreamWriter streamWriter = new StreamWriter(Environment.CurrentDirectory + "\\terminals.dat"))
                    {
                        foreach (object obj in this.listBox1.Items)
                            streamWriter.WriteLine(obj.ToString());
                        streamWriter.Close();
                    }
                }
                catch
                {
                    this.buttonCreateEA.Enabled = true;
                }
                try
                {
                    int indice = 0;
                    // The first listed terminal that is not in lista gets selected; setting
                    // SelectedIndex raises listBox1_SelectedIndexChanged, which creates default
                    // files and validates again before the message appears.
                    foreach (object obj in this.listBox1.Items)
                    {
                        if (!this.lista.Contains(obj))
                        {
                            this.listBox1.SelectedIndex = indice;
                            MessageBox.Show("One or more terminals have not been set up properly. Please select Time Zone and Trading Parameters, and then click on \"Create EA\".\n\n If this error persists, it could be a permissions issue. Please run BTN Client with admin privileges by right clicking on the BTN client icon and then \"run as administrator\".", "Configuration Missing");
                            this.buttonCreateEA.Enabled = true;
                            return;
                        }
                        ++indice;
                    }
                }
                catch
                {
                    this.buttonCreateEA.Enabled = true;
                }
                try
                {
                    // The three downloads run at the same time and each completion increases the
                    // counter, so the order in which they finish does not matter.
                    this.numDownload = 0;
                    this.Download("http://www.newsclient.example/downloads.php?file=btnMT4.dll", Environment.CurrentDirectory + "\\btnMT4.dll");
                    string adressEA = "http://www.newsclient.example/downloads.php?file=BTNtrader.ex4";
                    // The name is built from the advisor's start time converted to its zone, with
                    // month and day not zero-padded, followed by the news description;
                    // copiarArchivosACarpetas rebuilds the same name to find the file.
                    string localEA = Environment.CurrentDirectory + "\\BTN " + TimeZoneInfo.ConvertTime(this.advisor.inicioposta, this.advisor.zonaActual).Year.ToString() + "-" + TimeZoneInfo.ConvertTime(this.advisor.inicioposta, this.advisor.zonaActual).Month.ToString() + "-" + TimeZoneInfo.ConvertTime(this.advisor.inicioposta, this.advisor.zonaActual).Day.ToString() + " " + this.advisor.noticia["descripcion"].ToString() + ".ex4";
                    Download(adressEA, localEA);
                    Download("http://www.newsclient.example/downloads.php?file=btnConnection.mqh", Environment.CurrentDirectory + "\\btnConnection.mqh");

                }
                catch
                {
                    this.buttonCreateEA.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Each call uses its own WebClient, which the completion handler disposes; the call
        /// returns at once, and errors arrive in w_DownloadFileCompleted.
        /// </summary>
        private void Download(string URL, string SaveTo)
        {
            WebClient webClient = new WebClient();
            webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.w_DownloadProgressChanged);
            webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(this.w_DownloadFileCompleted);
            webClient.DownloadFileAsync(new Uri(URL), SaveTo);
        }

        /// <summary>
        /// Copies the library, the expert, btnConnection.dll and the include file into each
        /// validated terminal, counts the terminals where all four copies succeeded, then deletes
        /// the downloaded files from the working directory.
        /// </summary>
        private void copiarArchivosACarpetas()
        {
            int configurados = 0;
            // Iterates lista and not listBox1, so terminals that are listed but not validated
            // receive nothing.
            foreach (string str in this.lista)
            {
                try
                {
                    File.Copy(Environment.CurrentDirectory + "\\btnMT4.dll", str + "\\experts\\libraries\\btnMT4.dll", true);
                    // Has to match the name built in buttonCreateEA_Click, or the copy below
                    // throws and this terminal is not counted.
                    string origenEA = Environment.CurrentDirectory + "\\BTN " + TimeZoneInfo.ConvertTime(this.advisor.inicioposta, this.advisor.zonaActual).Year.ToString() + "-" + TimeZoneInfo.ConvertTime(this.advisor.inicioposta, this.advisor.zonaActual).Month.ToString() + "-" + TimeZoneInfo.ConvertTime(this.advisor.inicioposta, this.advisor.zonaActual).Day.ToString() + " " + this.advisor.noticia["descripcion"].ToString() + ".ex4";
                    string destinoEA = str + "\\experts\\BTN " + TimeZoneInfo.ConvertTime(this.advisor.inicioposta, this.advisor.zonaActual).Year.ToString() + "-" + TimeZoneInfo.ConvertTime(this.advisor.inicioposta, this.advisor.zonaActual).Month.ToString() + "-" + TimeZoneInfo.ConvertTime(this.advisor.inicioposta, this.advisor.zonaActual).Day.ToString() + " " + this.advisor.noticia["descripcion"].ToString() + ".ex4";
                    File.Copy(origenEA, destinoEA, true);
                    // btnConnection.dll is taken from the working directory as it already is; it
                    // is not one of the three downloads and is not deleted afterwards.
                    File.Copy(Environment.CurrentDirectory + "\\btnConnection.dll", str + "\\btnConnection.dll", true);
                    File.Copy(Environment.CurrentDirectory + "\\btnConnection.mqh", str + "\\experts\\include\\btnConnection.mqh", true);
                    ++configurados;
                }
                catch
                {
                    this.buttonCreateEA.Enabled = true;
                }
            }
            // One deletion that fails skips the deletions after it.
            try
            {
                File.Delete(Environment.CurrentDirectory + "\\btnMT4.dll");
                File.Delete(Environment.CurrentDirectory + "\\BTN " + TimeZoneInfo.ConvertTime(this.advisor.inicioposta, this.advisor.zonaActual).Year.ToString() + "-" + TimeZoneInfo.ConvertTime(this.advisor.inicioposta, this.advisor.zonaActual).Month.ToString() + "-" + TimeZoneInfo.ConvertTime(this.advisor.inicioposta, this.advisor.zonaActual).Day.ToString() + " " + this.advisor.noticia["descripcion"].ToString() + ".ex4");
                File.Delete(Environment.CurrentDirectory + "\\btnConnection.mqh");
            }
            catch
            {
            }
            this.progressBar1.Value = 100;
            this.progressBar1.Style = ProgressBarStyle.Blocks;
            this.buttonCreateEA.Enabled = true;
            MessageBox.Show(configurados.ToString() + " terminals were configured", "Done!");
            // The flag is set whenever the list has entries, even if no terminal was counted as
            // configured.
            if (this.listBox1.Items.Count > 0)
                this.advisor.yaConfigureMT4 = true;
            this.Visible = false;
            this.advisor.TopMost = true;
        }

        /// <summary>
        /// Called once for each of the three downloads. A failed or cancelled download shows the
        /// support message and does not count, so the copy waits until a new Create EA click resets
        /// the counter.
        /// </summary>
        private void w_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ((WebClient)sender).Dispose();
            try
            {
                this.progressBar1.Style = ProgressBarStyle.Blocks;
                this.progressBar1.Value = 100;
                // A download that failed is not counted, so nothing is copied.
                if (e.Cancelled || e.Error != null)
                    throw new WebException("The download did not complete", e.Error);
                ++this.numDownload;
                // Only the third successful completion starts the copy, so each file is in place
                // before it is copied.
                if (this.numDownload == 3)
                {
                    this.progressBar1.Style = ProgressBarStyle.Marquee;
                    // The pause runs on the thread that raised the event, and the form does not
                    // respond while it lasts.
                    System.Threading.Thread.Sleep(500);
                    this.copiarArchivosACarpetas();
                }
            }
            catch
            {
                MessageBox.Show("Please contact support", "EA can´t be downloaded");
                this.buttonCreateEA.Enabled = true;
            }
        }

        /// <summary>
        /// The three downloads share one progress bar, so it shows whichever download reported
        /// last.
        /// </summary>
        private void w_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            this.progressBar1.Value = e.ProgressPercentage;
        }

        private void mt4Launch_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the user's close hides the configurator; an exit or a shutdown closes it.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            // Brings the advisor to the front and hides this form, whatever the close reason.
            this.advisor.TopMost = true;
            this.Visible = false;
        }

        /// <summary>
        /// Empties both the displayed list and the validated set; terminals.dat keeps its old
        /// contents until the next scan or Create EA.
        /// </summary>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            this.lista.Clear();
            this.listBox1.Items.Clear();
            this.pictureBox1.Image = null;
        }

        /// <summary>
        /// With nothing selected, SelectedItem is null and the exception is swallowed, so nothing
        /// is removed.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            try
            {
                string str = this.listBox1.SelectedItem.ToString();
                // Under Mono, removing the item raises SelectedIndexChanged while it is still listed, which puts it back in lista.
                this.listBox1.Items.Remove(str);
                this.lista.Remove(str);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the selected terminal's settings into the controls, writes a file from the current
        /// control value when one is missing, then validates the terminal.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            string path = (string)this.listBox1.SelectedItem;
            try
            {
                // A null selection, such as after a removal, selects the first entry; on an empty
                // list that assignment throws and the outer catch ends the handler.
                if (path == null)
                {
                    this.listBox1.SelectedIndex = 0;
                }
                else
                {
                    this.pictureBox1.ImageLocation = path + "\\terminal.ico";
                    try
                    {
                        // Makes sure the folder exists before any write, so new terminals receive
                        // their three files.
                        Directory.CreateDirectory(path + "\\experts\\files");
                    }
                    catch
                    {
                    }
                    try
                    {
                        // An existing file takes precedence over the control. Setting Value raises
                        // numericLots_ValueChanged, which writes the same value back to this
                        // terminal; a value outside the control's range throws and skips the
                        // remaining files.
                        if (File.Exists(path + "\\experts\\files\\btnLots.csv"))
                            this.numericLots.Value = Convert.ToDecimal(File.ReadAllText(path + "\\experts\\files\\btnLots.csv").Replace('.', this.separador));
                        else
                            File.WriteAllText(path + "\\experts\\files\\btnLots.csv", this.numericLots.Value.ToString().Replace(this.separador, '.'));
                        // Setting this value also raises numerictimezone_ValueChanged, which
                        // rewrites btnGMT.csv for the selected terminal.
                        if (File.Exists(path + "\\experts\\files\\btnGMT.csv"))
                            this.numerictimezone.Value = Convert.ToInt32(File.ReadAllText(path + "\\experts\\files\\btnGMT.csv"));
                        else
                            File.WriteAllText(path + "\\experts\\files\\btnGMT.csv", this.numerictimezone.Value.ToString());
                        // Any stored value other than 1 unchecks the box, and that change raises
                        // checkBox1_CheckedChanged, which rewrites the file as 0 or 1.
                        if (File.Exists(path + "\\experts\\files\\btnDigit.csv"))
                        {
                            if (Convert.ToInt32(File.ReadAllText(path + "\\experts\\files\\btnDigit.csv")) == 1)
                                this.checkBox1.Checked = true;
                            else
                                this.checkBox1.Checked = false;
                        }
                        else if (this.checkBox1.Checked)
                        {
                            File.WriteAllText(path + "\\experts\\files\\btnDigit.csv", "1");
                        }
                        else
                        {
                            File.WriteAllText(path + "\\experts\\files\\btnDigit.csv", "0");
                        }
                    }
                    catch
                    {
                    }
                    // Validation runs after any missing files have been written, so a terminal
                    // seen for the first time can join lista here.
                    this.validarConfig(path);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes all three settings files for the selected terminal and adds it to lista without
        /// calling validarConfig.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            string path = (string)this.listBox1.SelectedItem;
            try
            {
                // The lots value is written with '.' whatever the culture, e.g. "0,5" is saved as
                // "0.5", which validarConfig and the load step turn back.
                File.WriteAllText(path + "\\experts\\files\\btnLots.csv", this.numericLots.Value.ToString().Replace(this.separador, '.'));
                File.WriteAllText(path + "\\experts\\files\\btnGMT.csv", this.numerictimezone.Value.ToString());
                if (this.checkBox1.Checked)
                {
                    File.WriteAllText(path + "\\experts\\files\\btnDigit.csv", "1");
                }
                else
                {
                    File.WriteAllText(path + "\\experts\\files\\btnDigit.csv", "0");
                }
                if (this.lista.Contains(path))
                    return;
                this.lista.Add(path);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Starts terminal.exe in each listed folder, including folders that are not validated; a
        /// failed start is ignored and the loop moves on.
        /// </summary>
        public void lanzar()
        {
            foreach (string str in this.listBox1.Items)
            {
                try
                {
                    Process.Start(str + "\\terminal.exe");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Kills every process named "terminal", including ones outside the listed folders;
        /// processes that cannot be killed are skipped.
        /// </summary>
        public void matar()
        {
            try
            {
                Process[] processesByName = Process.GetProcessesByName("terminal");
                foreach (Process process in processesByName)
                {
                    try
                    {
                        process.Kill();
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the time-zone value to the selected terminal's btnGMT.csv, then validates that
        /// terminal again.
        /// </summary>
        private void numerictimezone_ValueChanged(object sender, EventArgs e)
        {
            if (this.listBox1.SelectedItems.Count == 0)
            {
                MessageBox.Show("Please select one terminal from the list");
            }
            else
            {
                try
                {
                    string path = (string)this.listBox1.SelectedItem;
                    try
                    {
                        Directory.CreateDirectory(path + "\\experts\\files");
                    }
                    catch
                    {
                    }
                    // The value is written with ToString and no separator replacement, which
                    // matches how validarConfig and the load step parse it.
                    File.WriteAllText(path + "\\experts\\files\\btnGMT.csv", this.numerictimezone.Value.ToString());
                    this.validarConfig(path);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes the lots value to the selected terminal in '.' form, then validates that terminal
        /// again.
        /// </summary>
        private void numericLots_ValueChanged(object sender, EventArgs e)
        {
            if (this.listBox1.SelectedItems.Count == 0)
            {
                MessageBox.Show("Please select one terminal from the list");
            }
            else
            {
                try
                {
                    string path = (string)this.listBox1.SelectedItem;
                    try
                    {
                        Directory.CreateDirectory(path + "\\experts\\files");
                    }
                    catch
                    {
                    }
                    File.WriteAllText(path + "\\experts\\files\\btnLots.csv", this.numericLots.Value.ToString().Replace(this.separador, '.'));
                    this.validarConfig(path);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Stores the check state as "1" or "0", the only two values validarConfig accepts.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.listBox1.SelectedItems.Count == 0)
            {
                MessageBox.Show("Please select one terminal from the list");
            }
            else
            {
                try
                {
                    string path = (string)this.listBox1.SelectedItem;
                    try
                    {
                        Directory.CreateDirectory(path + "\\experts\\files");
                    }
                    catch
                    {
                    }
                    if (this.checkBox1.Checked)
                    {
                        File.WriteAllText(path + "\\experts\\files\\btnDigit.csv", "1");
                    }
                    else
                    {
                        File.WriteAllText(path + "\\experts\\files\\btnDigit.csv", "0");
                    }
                    this.validarConfig(path);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens a help page with the default handler for the URL; failures are ignored.
        /// </summary>
        private void pictureBox6_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://www.newsclient.example/support/knowledgebase.php?article=17");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens a second help page with the default handler; failures are ignored.
        /// </summary>
        private void pictureBox2_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://www.newsclient.example/support/knowledgebase.php?article=20");
            }
            catch
            {
            }
        }

        
    }
}
