using System;
using System.Windows.Forms;

namespace cliente_async
{
    static class Program
    {
        /// <summary>
        /// The captcha login comes first; the calendar window runs once it is passed.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            using (login acceso = new login())
            {
                if (acceso.ShowDialog() != DialogResult.OK)
                    return;
            }
            Application.Run(new newsadvisor());
        }
    }
}
