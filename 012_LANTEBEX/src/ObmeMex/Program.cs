namespace ObmeMex
{
    using System;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// The main entry point. A /PRELOAD run closes the form in its constructor, so it is not run.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm form = new MainForm(args);
            if (!form.IsDisposed)
            {
                Application.Run(form);
            }
            return CNGlobal.gExitCode;
        }
    }
}
