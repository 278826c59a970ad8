namespace App.Holders {
    internal static class Startup {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for dialogs, the
        /// clipboard and drag and drop.
        /// </summary>
        [System.STAThread()]
        private static void Main() {
            // Both settings must be applied before any window is created.
            // SetCompatibleTextRenderingDefault throws InvalidOperationException once a window
            // exists, so keep these calls ahead of constructing MainForm.
            System.Windows.Forms.Application.EnableVisualStyles();
            // False makes controls draw text with GDI through TextRenderer by default instead of
            // GDI+.
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault (false);
            // Blocks until the main form closes; returning from Main then ends the process.
            System.Windows.Forms.Application.Run (new MainForm ());
        }
    }
}
