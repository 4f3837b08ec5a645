using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using btnConnection;
using cliente_async;
using Xunit;

public class ClientTests
{
    // Kept for the whole run: a closed proxy would end the downloads.
    static TcpListener silent;

    static object Field(object form, string name)
    {
        // A misspelt name makes GetField return null and throws here.
        return form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
    }

    static void Invoke(object form, string name)
    {
        // Runs a handler as a click would, with a null sender and empty arguments.
        form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
    }

    static void Click(Control control, int x, int y)
    {
        // Raises the click at client coordinates without a real mouse message.
        typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
    }

    static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    // A working folder whose terminals.dat lists the given number of terminal folders.
    static string[] Terminals(int count)
    {
        // The working directory is process-wide, and terminals.dat is written there.
        Environment.CurrentDirectory = NewFolder();
        string[] terminals = Enumerable.Range(0, count).Select(i => NewFolder()).ToArray();
        File.WriteAllLines(Path.Combine(Environment.CurrentDirectory, "terminals.dat"), terminals);
        return terminals;
    }

    // Mono loads a terminal's icon on another thread and refuses a new load until it ends, as a user's next click finds it.
    static void Select(mt4Launch launch, int index)
    {
        PictureBox icon = (PictureBox)Field(launch, "pictureBox1");
        bool loaded = false;
        AsyncCompletedEventHandler ended = (sender, e) => loaded = true;
        // Subscribed before selecting, so a load that ends at once is not missed.
        icon.LoadCompleted += ended;
        ((ListBox)Field(launch, "listBox1")).SelectedIndex = index;
        // Gives up after about five seconds if the load never ends.
        for (int i = 0; !loaded && i < 500; i++)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        icon.LoadCompleted -= ended;
    }

    // The download server, reached as the proxy: answers downloads.php?file=NAME with the text NAME
    // for each name it holds, and 404 for the rest.
    static void Serve(params string[] names)
    {
        // Port 0 lets the system choose a free port.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        // Requests without their own proxy come here, so the request line carries the full
        // address.
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        new Thread(() =>
        {
            // Runs until the process ends; each call to Serve starts a new server and points the
            // proxy at it.
            while (true)
                using (TcpClient client = server.AcceptTcpClient())
                {
                    StreamReader request = new StreamReader(client.GetStream());
                    string name = request.ReadLine().Split(' ')[1].Split('=').Last();
                    // Skips the headers up to the blank line; no request body is read.
                    while (request.ReadLine() != "") { }
                    bool held = names.Contains(name);
                    string body = held ? name : "";
                    byte[] response = Encoding.ASCII.GetBytes("HTTP/1.0 " + (held ? "200 OK" : "404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\n\r\n" + body);
                    client.GetStream().Write(response, 0, response.Length);
                }
        }) { IsBackground = true }.Start();
    }

    // Lets the window's events run, for at most ten seconds, until done says so.
    static void Pump(Func<bool> done)
    {
        for (int i = 0; !done() && i < 1000; i++)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    // Clicks Create EA and lets the downloads run until it shows a message box; each one shown is
    // read ("caption: text") and closed, as a user does.
    static List<string> CreateEA(mt4Launch launch)
    {
        List<string> shown = new List<string>();
        // A UI timer still ticks inside a message box's own message loop, so it can read and close
        // the box while the click handler waits on it.
        System.Windows.Forms.Timer reader = new System.Windows.Forms.Timer { Interval = 50 };
        reader.Tick += (sender, e) =>
        {
            // Matched by type name, since the message box form is not public; ToList copies before
            // Close changes OpenForms.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                shown.Add(box.Text + ": " + Field(box, "msgbox_text"));
                box.Close();
            }
        };
        reader.Start();
        Invoke(launch, "buttonCreateEA_Click");
        Pump(() => shown.Count > 0);
        reader.Dispose();
        return shown;
    }

    static newsadvisor Advisor()
    {
        newsadvisor advisor = new newsadvisor();
        advisor.Show();
        return advisor;
    }

    static DataRow Evento(string importancia, object nextrelease, string measures)
    {
        // The columns the details window reads; nextrelease is a DateTime column so DBNull can
        // mean no date.
        DataTable table = new DataTable("calendario");
        table.Columns.Add("idCalendario", typeof(int));
        foreach (string column in new[] { "descripcion", "importancia", "source", "howtotradelink", "measures", "usualeffect", "frequency", "ffnotes" })
            table.Columns.Add(column);
        table.Columns.Add("nextrelease", typeof(DateTime));
        return table.Rows.Add(7, "Test event", importancia, "ftp://example.org/source", "ftp://example.org/howto", measures, "", "", "", nextrelease);
    }

    static SourceGrid.Grid Details(DataRow evento, TimeZoneInfo zona)
    {
        detalleNoticia details = new detalleNoticia(evento, new DataRow[0], zona);
        details.Show();
        return (SourceGrid.Grid)Field(details, "grid1");
    }

    [Fact]
    public void LoginShowsTheCaptchaAndTakesOnlyTheSameText()
    {
        login form = new login();
        form.Show();
        TextBox box = (TextBox)Field(form, "textBox1");
        Button ok = (Button)Field(form, "buttonOK");
        Label estado = (Label)Field(form, "labelEstado");
        string code = (string)Field(form, "codigo");

        // Six letters or digits.
        Assert.Matches("^[A-Za-z0-9]{6}$", code);
        Bitmap image = (Bitmap)form.pictureBox3.BackgroundImage;
        Assert.Equal(new Size(151, 29), image.Size);
        // At least one white pixel: the code is drawn on the black background.
        Assert.Contains(Enumerable.Range(0, 151 * 29).Select(i => image.GetPixel(i % 151, i / 151).ToArgb()), c => c == Color.White.ToArgb());

        ok.PerformClick();
        Assert.Equal("Please type the code shown above", estado.Text);
        box.Text = "wrong!";
        ok.PerformClick();
        Assert.Equal("Wrong code, please try again", estado.Text);
        // A wrong code clears the box, draws a new code and leaves the dialog open.
        Assert.Equal("", box.Text);
        Assert.NotEqual(code, (string)Field(form, "codigo"));
        Assert.NotEqual(DialogResult.OK, form.DialogResult);

        // Reads the code again, since the wrong attempt replaced it.
        box.Text = (string)Field(form, "codigo");
        ok.PerformClick();
        Assert.Equal(DialogResult.OK, form.DialogResult);
        form.Dispose();
    }

    [Fact]
    public void TheCalendarIsListedFromItsFileAndSelectingAnEventSetsItsFields()
    {
        // The calendar file gets a third event, without a release date, while the window loads it.
        string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "calendario.xml");
        // Restored in finally, so later tests see the file unchanged even if loading fails.
        string calendar = File.ReadAllText(file);
        File.WriteAllText(file, calendar.Replace("</noticias>", "<calendario><idCalendario>3</idCalendario><descripcion>Undated</descripcion></calendario></noticias>"));
        newsadvisor advisor;
        try { advisor = Advisor(); }
        finally { File.WriteAllText(file, calendar); }
        DataGridView grid = (DataGridView)Field(advisor, "dataGridView1");

        // The two events in the file plus the undated one.
        Assert.Equal(3, grid.Rows.Count);
        // Changing the current cell raises SelectionChanged, which sets noticia, algonumber and
        // inicioposta.
        grid.CurrentCell = grid.Rows[1].Cells[0];

        Assert.Equal("USD CPI m/m", advisor.noticia["descripcion"]);
        Assert.Equal(2, advisor.algonumber);
        Assert.Equal(new DateTime(2027, 1, 13, 13, 30, 0, DateTimeKind.Utc), advisor.inicioposta);
        Assert.Equal(DateTimeKind.Utc, advisor.inicioposta.Kind);

        // Neither the undated event nor the time of the one selected before it sounds the alert.
        string played = Path.Combine(NewFolder(), "played.wav");
        // A sound that is played shows up as this file.
        Environment.SetEnvironmentVariable("WINMM_PLAYED", played);
        // 9.5 minutes ahead is inside the ten-minute window; selecting the undated row must
        // replace this time.
        advisor.inicioposta = DateTime.UtcNow.AddMinutes(9.5);
        grid.CurrentCell = grid.Rows[2].Cells[0];
        Assert.Equal("Undated", advisor.noticia["descripcion"]);
        Assert.Equal(3, advisor.algonumber);
        Invoke(advisor, "timer1_Tick");
        Assert.False(File.Exists(played));
        advisor.Dispose();
    }

    [Fact]
    public void TheTenMinuteAlertPlaysItsSoundOnce()
    {
        string played = Path.Combine(NewFolder(), "played.wav");
        Environment.SetEnvironmentVariable("WINMM_PLAYED", played);
        newsadvisor advisor = Advisor();
        // Inside the ten minutes, so the first tick plays the alert.
        advisor.inicioposta = DateTime.UtcNow.AddMinutes(9.5);

        Invoke(advisor, "timer1_Tick");

        byte[] sound = File.ReadAllBytes(played);
        // A WAV file has "RIFF" at byte 0 and "WAVE" at byte 8; the size at byte 4 plus the 8-byte
        // header is the file length.
        Assert.Equal("RIFFWAVE", Encoding.ASCII.GetString(sound, 0, 4) + Encoding.ASCII.GetString(sound, 8, 4));
        Assert.Equal(BitConverter.ToInt32(sound, 4) + 8, sound.Length);
        File.Delete(played);
        // A second tick for the same event plays nothing.
        Invoke(advisor, "timer1_Tick");
        Assert.False(File.Exists(played));
        advisor.Dispose();
    }

    [Fact]
    public void TheDetailsWindowOfTheSelectedEventShowsItsNineRows()
    {
        newsadvisor advisor = Advisor();
        // The release is shown in this zone: 13:30 UTC becomes 16:30.
        advisor.zonaActual = TimeZoneInfo.CreateCustomTimeZone("UTC+3", TimeSpan.FromHours(3), "UTC+3", "UTC+3");

        Invoke(advisor, "buttonDetails_Click");

        detalleNoticia details = Application.OpenForms.OfType<detalleNoticia>().Last();
        SourceGrid.Grid grid = (SourceGrid.Grid)Field(details, "grid1");
        Assert.Equal("USD Non-Farm Employment Change", details.Text);
        Assert.Equal("Details", grid[0, 0].Value);
        Assert.Equal(new[] { "Source", "How to trade it", "Impact", "Measures", "Usual Effect", "Frequency", "Next Release", "Notes" },
                     Enumerable.Range(1, 8).Select(i => grid[i, 0].Value));
        Assert.IsType<SourceGrid.Cells.Link>(grid[1, 1]);
        Assert.Equal("https://www.bls.gov/ces/", grid[1, 1].Value);
        Assert.IsType<SourceGrid.Cells.Link>(grid[2, 1]);
        Assert.Equal("High", grid[3, 1].Value);
        // Long text is broken into lines at spaces.
        Assert.Equal("Change in the number of employed people during\nthe previous month, excluding the farming\nindustry", grid[4, 1].Value);
        Assert.Contains("\n", (string)grid[6, 1].Value);
        Assert.Equal(new DateTime(2027, 1, 8, 16, 30, 0), grid[7, 1].Value);
        Assert.Contains("\n", (string)grid[8, 1].Value);
        details.Dispose();
        advisor.Dispose();
    }

    [Theory]
    [InlineData("alta", "High")]
    [InlineData("media", "Medium")]
    [InlineData("", "Low")]
    public void ImpactFollowsImportancia(string importancia, string impact)
    {
        SourceGrid.Grid grid = Details(Evento(importancia, DateTime.UtcNow, ""), TimeZoneInfo.Utc);
        Assert.Equal(impact, grid[3, 1].Value);
        grid.FindForm().Dispose();
    }

    [Fact]
    public void NextReleaseIsEmptyWithoutADateAndShortTextStaysOnOneLine()
    {
        SourceGrid.Grid grid = Details(Evento("alta", DBNull.Value, "Short text"), TimeZoneInfo.Utc);
        Assert.Equal("", grid[7, 1].Value);
        Assert.Equal("Short text", grid[4, 1].Value);
        grid.FindForm().Dispose();
    }

    [Fact]
    public void ClickingALinkCellReachesCellLinkClickWithThatCell()
    {
        SourceGrid.Grid grid = Details(Evento("alta", DateTime.UtcNow, ""), TimeZoneInfo.Utc);
        List<SourceGrid.Cells.Cell> clicked = new List<SourceGrid.Cells.Cell>();
        SourceGrid.Cells.Controllers.Button watcher = new SourceGrid.Cells.Controllers.Button();
        watcher.Executed += (sender, e) => clicked.Add(((SourceGrid.CellContext)sender).Cell);
        grid[1, 1].Controller.AddController(watcher);
        grid[2, 1].Controller.AddController(watcher);

        // CellLink_Click casts its sender and that cell; a wrong one would throw out of the click.
        for (int y = 0; y < grid.Height; y += 2)
        {
            // Two x positions on every second row, so each cell is hit whatever the row heights.
            Click(grid, 150, y);
            Click(grid, 50, y);
        }

        // A cell can be hit on several rows; Distinct keeps only the two link cells, in order.
        Assert.Equal(new[] { grid[1, 1], grid[2, 1] }, clicked.Distinct());
        grid.FindForm().Dispose();
    }

    [Fact]
    public void ASelectedTerminalGetsItsFilesAndIsValidated()
    {
        string terminal = Terminals(1)[0];
        // Its GMT and 5-digit files are there already, but not its lots: it is not set up yet.
        string files = Path.Combine(terminal, "experts", "files");
        Directory.CreateDirectory(files);
        File.WriteAllText(Path.Combine(files, "btnGMT.csv"), "0");
        File.WriteAllText(Path.Combine(files, "btnDigit.csv"), "0");
        newsadvisor advisor = Advisor();
        mt4Launch launch = new mt4Launch(advisor);
        launch.Show();
        ListBox list = (ListBox)Field(launch, "listBox1");

        Assert.Equal(new object[] { terminal }, list.Items.Cast<object>());
        // A terminal enters lista only once it is selected.
        Assert.Empty((ArrayList)Field(launch, "lista"));
        // Selecting writes the missing lots file as 0.01 and keeps the files already there.
        list.SelectedIndex = 0;

        Assert.Equal("0.01", File.ReadAllText(Path.Combine(files, "btnLots.csv")));
        Assert.Equal("0", File.ReadAllText(Path.Combine(files, "btnGMT.csv")));
        Assert.Equal("0", File.ReadAllText(Path.Combine(files, "btnDigit.csv")));
        Assert.Contains(terminal, ((ArrayList)Field(launch, "lista")).Cast<object>());
        ((NumericUpDown)Field(launch, "numerictimezone")).Value = -5;
        ((CheckBox)Field(launch, "checkBox1")).Checked = true;
        // The time zone and the check box are written out at once: -5, and 1 for checked.
        Assert.Equal("-5", File.ReadAllText(Path.Combine(files, "btnGMT.csv")));
        Assert.Equal("1", File.ReadAllText(Path.Combine(files, "btnDigit.csv")));
        launch.Dispose();
        advisor.Dispose();
    }

    [Fact]
    public void CreateEASharesThePipsInSlot31AndTheNextConfiguratorShowsThem()
    {
        // The downloads wait on a proxy that never answers, so Create EA stops before its closing message.
        silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
        Terminals(1);
        newsadvisor advisor = Advisor();
        // algonumber is the number of the shared map that readData reads.
        advisor.algonumber = 9201;
        mt4Launch launch = new mt4Launch(advisor);
        launch.Show();
        ((ListBox)Field(launch, "listBox1")).SelectedIndex = 0;
        ((NumericUpDown)Field(launch, "numericUpDownPips")).Value = 42;

        Invoke(launch, "buttonCreateEA_Click");

        double[] shared;
        connector.readData(9201, out shared);
        Assert.Equal(42, shared[31]);
        // A new configurator reads the pips back from the shared map.
        Assert.Equal(42, ((NumericUpDown)Field(new mt4Launch(advisor), "numericUpDownPips")).Value);
        launch.Dispose();
        advisor.Dispose();
    }

    [Fact]
    public void CreateEACopiesTheDownloadsIntoEachTerminalAndCountsOnlyThoseItReached()
    {
        string[] terminals = Terminals(2);
        // The first terminal is laid out as MT4 lays it out; the second lacks the folders the files go to.
        Directory.CreateDirectory(Path.Combine(terminals[0], "experts", "libraries"));
        Directory.CreateDirectory(Path.Combine(terminals[0], "experts", "include"));
        // Create EA copies this file from the working folder into each terminal it reaches.
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "btnConnection.dll"), Path.Combine(Environment.CurrentDirectory, "btnConnection.dll"));
        newsadvisor advisor = Advisor();
        mt4Launch launch = new mt4Launch(advisor);
        launch.Show();
        Select(launch, 0);
        Select(launch, 1);

        // A download that fails stops Create EA before any copy, and Create EA can be clicked again.
        Serve("btnMT4.dll", "btnConnection.mqh");
        Assert.Equal(new[] { "EA can\u00b4t be downloaded: Please contact support" }, CreateEA(launch));
        // Lets the other downloads end before checking that nothing was copied.
        Pump(() => launch.numDownload >= 2);
        Assert.False(File.Exists(Path.Combine(terminals[0], "experts", "libraries", "btnMT4.dll")));
        Assert.True(((Button)Field(launch, "buttonCreateEA")).Enabled);

        Serve("btnMT4.dll", "BTNtrader.ex4", "btnConnection.mqh");
        // Only the first terminal counts; the second lacks the folders.
        Assert.Equal(new[] { "Done!: 1 terminals were configured" }, CreateEA(launch));
        Assert.Equal("btnMT4.dll", File.ReadAllText(Path.Combine(terminals[0], "experts", "libraries", "btnMT4.dll")));
        // Saved under a name matching "BTN *.ex4" rather than the downloaded name.
        Assert.Equal("BTNtrader.ex4", File.ReadAllText(Directory.GetFiles(Path.Combine(terminals[0], "experts"), "BTN *.ex4").Single()));
        Assert.Equal("btnConnection.mqh", File.ReadAllText(Path.Combine(terminals[0], "experts", "include", "btnConnection.mqh")));
        Assert.True(File.Exists(Path.Combine(terminals[0], "btnConnection.dll")));
        Assert.True(advisor.yaConfigureMT4);
        launch.Dispose();
        advisor.Dispose();
    }

    [Fact]
    public void RemoveTakesOutTheSelectedTerminalAndClearTakesOutAll()
    {
        string[] terminals = Terminals(2);
        newsadvisor advisor = Advisor();
        mt4Launch launch = new mt4Launch(advisor);
        launch.Show();
        ListBox list = (ListBox)Field(launch, "listBox1");
        ArrayList lista = (ArrayList)Field(launch, "lista");
        Select(launch, 1);
        Select(launch, 0);

        // Takes the selected first terminal out of both the list box and lista.
        Invoke(launch, "buttonRemove_Click");
        Assert.Equal(new object[] { terminals[1] }, list.Items.Cast<object>());
        Assert.Equal(new object[] { terminals[1] }, lista.Cast<object>());

        Invoke(launch, "buttonClear_Click");
        Assert.Empty(list.Items);
        Assert.Empty(lista);
        launch.Dispose();
        advisor.Dispose();
    }

    [Fact]
    public void CountriesAreSortedByEnglishNameWithTheirThreeLetterCodes()
    {
        SortedDictionary<string, string> countries = Countries.GetCountries();

        Assert.Equal("ARG", countries["Argentina"]);
        Assert.Equal("JPN", countries["Japan"]);
        // The keys come in the order of the default string comparer.
        Assert.Equal(countries.Keys.OrderBy(k => k, Comparer<string>.Default), countries.Keys);
    }
}
