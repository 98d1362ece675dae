/*
 * Starts the application. It installs a handler that shows unhandled UI-thread exceptions in a
 * message box and loads the language file from the startup folder. It then runs the ComfortOutdoor
 * window and, when started with -s, writes the language data back to the same file after the
 * window closes.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace norlevio
{
    internal static class Program
    {
        /// <summary>
        ///   Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Application.ThreadException += Application_ThreadException;
            Application.EnableVisualStyles();
            Language.Load(Path.Combine(Application.StartupPath, "language.ts"));
            Application.Run(new ComfortOutdoor());
            // Runs only after Application.Run returns, once the main window has closed, so the
            // saved language data includes anything gathered during the session.
            if (ContainsArg(args, "-s"))
            {
                Language.Save(Path.Combine(Application.StartupPath, "language.ts"));
            }
        }

        // Fehlerbehandlung durch Exceptions
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.Message, e.Exception.Source);
        }

        private static bool ContainsArg(IEnumerable<string> args, string arg)
        {
            foreach (string s in args)
            {
                if (s == arg)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
