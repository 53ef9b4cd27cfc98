/*
 * Starts the application. Unless the current culture is ja-JP, it switches the thread culture, the
 * UI culture and the resource culture to en-US, then runs the Main form with visual styles
 * enabled.
 */
namespace ApplicationPriorityChanger
{
    using System;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Forms;

    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            if (CultureInfo.CurrentCulture.Name != "ja-JP")
            {
                CultureInfo info = CultureInfo.GetCultureInfo("en-US");
                Thread.CurrentThread.CurrentCulture = info;
                Thread.CurrentThread.CurrentUICulture = info;
                ApplicationPriorityChanger.Properties.Resources.Culture = info;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Main());
        }
    }
}
