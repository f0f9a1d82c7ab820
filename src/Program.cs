using System;
using System.Windows.Forms;

namespace MetroFramework.Demo
{
    static class Program
    {
        /// <summary>
        /// Starts the updater; MainForm reads the command line itself.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
