using System;
using System.Windows.Forms;

namespace MTConcord
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(args));
            // Read only after Run returns, so the form must set gExitCode before its window
            // closes.
            return CNGlobal.gExitCode;
        }
    }
}
