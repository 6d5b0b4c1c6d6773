/*
 * Turns on visual styles and runs a single FormMain until it is closed.
 */
using System;
using System.Windows.Forms;

namespace GalviRia.ErrorReporter {
    internal static class Program {
        [STAThread]
        private static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
