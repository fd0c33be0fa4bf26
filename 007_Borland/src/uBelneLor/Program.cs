using System;
using System.Windows.Forms;

namespace uBelneLor
{
    /// <summary>
    /// Start of the program: runs the hidden FormWelreVan, whose timer handles the request file named by the
    /// first argument ("True" as the second turns logging on) and then closes it.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new FormWelreVan());
        }
    }
}
