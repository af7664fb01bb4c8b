using System;
using System.Windows.Forms;

namespace BRADERIA
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must be called before any window is created. True makes controls default to GDI+
            // text rendering.
            Application.SetCompatibleTextRenderingDefault(true);
            Application.Run(new MainContainer());
        }
    }
}
