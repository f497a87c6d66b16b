using System;
using System.Windows.Forms;

namespace DogUpgradeTool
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
            Application.SetCompatibleTextRenderingDefault(false);
            // DogUpgradeTool is the startup form. Form1 is not opened here.
            Application.Run(new DogUpgradeTool());
        }
    }
}
