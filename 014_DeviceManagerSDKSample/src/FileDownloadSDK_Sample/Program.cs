/*
 * Runs a TelbeTix form, built from the command-line arguments, in a Windows Forms message loop,
 * then returns CNGlobal.gExitCode as the process exit code.
 */
using System;
using System.Windows.Forms;

namespace FileDownloadSDK_Sample
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            // This must be called before any window is created, or it throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new TelbeTix(args));
            // This is read only after Run returns and the message loop has ended.
            return CNGlobal.gExitCode;
        }
    }
}
