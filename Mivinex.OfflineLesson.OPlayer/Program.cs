namespace Mivinex.OfflineLesson.OPlayer
{
    using System;
    using System.Windows.Forms;

    internal static class Program
    {
        /// <summary>
        /// 应用程序的主入口点
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any form is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            // Returns when PlayForm closes.
            Application.Run(new PlayForm());
        }
    }
}
