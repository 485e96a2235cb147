using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace APSAdministrator.VIS
{
    static class Program
    {
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        
        [STAThread]
        static void Main(string[] cmdLineArgs)
        {
            // Only one instance runs. If another process has the same name, pn[0] is brought to
            // the front and this one exits.
            var pn = System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName);
            if (pn.Length > 1)
            {
                SetForegroundWindow(pn[0].MainWindowHandle).ToString();
                Application.Exit();
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Two arguments go to MainWindow as given. A single "translate" argument, in any
            // letter case, turns on translate mode. Any other count uses empty strings.
            if (cmdLineArgs.Length == 2)
            {
                Application.Run(new MainWindow(cmdLineArgs[0], cmdLineArgs[1], false));
            }
            else if (cmdLineArgs.Length == 1)
            {
                bool translate = false;
                if(String.Compare(cmdLineArgs[0], "translate", true) == 0){
                    translate = true;
                }
                Application.Run(new MainWindow("", "", translate));
            }
            else { 
                Application.Run(new MainWindow("", "", false));
            }
        }
    }
}
