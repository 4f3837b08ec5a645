using System;
using System.Globalization;
using System.Windows.Forms;
using AnalogClockLib;

// Shows an AnalogClock in a window. The first argument is the UTC offset in hours (5.5 is 5:30).
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        double hours = args.Length > 0 ? double.Parse(args[0], CultureInfo.InvariantCulture) : 0;
        Form form = new Form();
        form.Text = "AnalogClock UTC" + hours.ToString("+0.##;-0.##", CultureInfo.InvariantCulture);
        form.ClientSize = new System.Drawing.Size(300, 300);
        AnalogClock clock = new AnalogClock();
        clock.Dock = DockStyle.Fill;
        clock.UtcOffset = TimeSpan.FromHours(hours);
        form.Controls.Add(clock);
        Application.Run(form);
    }
}
