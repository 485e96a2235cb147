/*
 * Starts the WinForms application as a single instance and passes the command-line arguments to
 * MainWindow; it also offers a shell-open helper with a Unix fallback.
 */
using System;
using System.IO;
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
            var pn = System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName);
            // When more than one process has this process name, brings the window of the first one
            // found forward and exits without opening a window.
            if (pn.Length > 1)
            {
                SetForegroundWindow(pn[0].MainWindowHandle).ToString();
                Application.Exit();
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // With two arguments, both go to MainWindow. With one argument, the translate flag is
            // set only if it equals translate, ignoring case. Any other count starts with empty
            // strings.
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

        // Starts the shell on a document, a file:// link or a folder. Mono's shell start
        // (Debian's Mono 6.8) hands none of them to xdg-open, so on Unix xdg-open then gets the
        // path, if it exists.
        internal static void Open(string target)
        {
            string path = target.StartsWith("file://") ? new Uri(target).LocalPath : target;
            try
            {
                System.Diagnostics.Process.Start(target);
            }
            catch (System.ComponentModel.Win32Exception) when (Environment.OSVersion.Platform == PlatformID.Unix && (File.Exists(path) || Directory.Exists(path)))
            {
                System.Diagnostics.Process.Start("xdg-open", "\"" + path + "\"");
            }
        }
    }
}
