using System;
using System.Windows.Forms;

namespace GenericHid
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain());
            // HID's read thread is a foreground thread with no public stop: end the process.
            Environment.Exit(0);
        }
    }
}
