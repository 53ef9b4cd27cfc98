/*
 * Puts a shortcut to ApplicationPriorityChanger.exe, which must sit in this program's own folder,
 * at the path ShortcutFile computes for it. If that shortcut file already exists, the box shows
 * its path and its target and deletes it only on Yes; otherwise it creates it. ShowResult reports
 * the Exception that Create or Delete returns.
 */
namespace CreateStartupFile
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    internal static class Program
    {
        private const string TITLE = "Startup Register";

        /// <summary>
        /// Creates the startup shortcut of ApplicationPriorityChanger.exe in this folder, or offers
        /// to remove it when it is already there.
        /// </summary>
        [STAThread]
        internal static void Main()
        {
            Application.EnableVisualStyles();
            string exePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ApplicationPriorityChanger.exe");
            ShortcutFile shortcutFile = new ShortcutFile();
            // The path is worked out once, before the check, so both the remove and the create
            // branch use the same file.
            string shortcutPath = shortcutFile.CreateStartupShortcutFileFullPath(exePath);

            if (File.Exists(shortcutPath))
            {
                ShortcutFile.ShortcutFileInfo info = shortcutFile.GetShortcutFileInfo(shortcutPath);
                // Answering No leaves the shortcut in place and shows no further box.
                if (MessageBox.Show("The startup shortcut already exists:" + Environment.NewLine + info.FilePath + " -> " + info.LinkPath + Environment.NewLine + Environment.NewLine + "Remove it?",
                                    TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    ShowResult(shortcutFile.Delete(shortcutPath), "The startup shortcut was removed.", "The startup shortcut could not be removed.");
            }
            else
            {
                ShowResult(shortcutFile.Create(exePath), "The startup shortcut was created:" + Environment.NewLine + shortcutPath, "The startup shortcut could not be created.");
            }
        }

        /// <summary>
        /// Create and Delete report failure by returning an Exception rather than throwing it. Null
        /// shows the done text; anything else shows the failed text and the exception's message
        /// after a blank line.
        /// </summary>
        private static void ShowResult(Exception error, string done, string failed)
        {
            if (error == null)
                MessageBox.Show(done, TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(failed + Environment.NewLine + Environment.NewLine + error.Message, TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
