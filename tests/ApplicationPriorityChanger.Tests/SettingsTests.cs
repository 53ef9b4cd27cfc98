/*
 * The tests drive the real main window and its dialogs through the UI helper, each under a
 * settings folder of its own, and check the saved config.xml, private fields read by reflection,
 * and what the forms show. A modal dialog blocks the click or ShowDialog that opens it, so each
 * test queues a timer callback with UI.OnForm or UI.Answer before that click; the callback runs
 * inside the modal loop, drives the dialog and closes it. The tests that reuse a folder rely on
 * settings written by one Main instance being read back by the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ApplicationPriorityChanger.Properties;
using CreateStartupFile;
using Xunit;

namespace ApplicationPriorityChanger.Tests
{
    /// <summary>
    /// The settings dialog, StartupRegister, the tray menu, hiding, the log options and exit.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// Finds the tray context-menu item by its private field name and clicks it, so its handler
        /// runs as if picked from the menu.
        /// </summary>
        private static void Tray(Main main, string item)
        {
            UI.Get<ToolStripMenuItem>(main, item).PerformClick();
        }

        [Fact]
        public void SettingsStoreTheirValuesAndTheWatcherTakesTheIntervalAtOnce()
        {
            string folder = UI.FreshSettings();
            Main main = UI.StartMain();
            try
            {
                // Queued before the Settings click below, because that click opens the dialog
                // modally and returns only after the dialog is closed.
                UI.OnForm<SettingForm>(dialog =>
                {
                    // A fresh settings folder yields the default of 30 in seconds.
                    Assert.Equal(30, UI.Get<NumericUpDown>(dialog, "numericUpDownProcessWatchInterval").Value);
                    Assert.True(UI.Get<RadioButton>(dialog, "radioButtonProcessWatchTimeSec").Checked);
                    UI.Get<CheckBox>(dialog, "checkBoxStartForHide").Checked = true;
                    UI.Get<NumericUpDown>(dialog, "numericUpDownProcessWatchInterval").Value = 500;
                    UI.Get<RadioButton>(dialog, "radioButtonProcessWatchTimeMilliSec").Checked = true;
                    // The assertions below expect these values both in config.xml and in the
                    // running watcher once the dialog has closed.
                    UI.Click(dialog, "Apply");
                    UI.Click(dialog, "OK");
                });
                UI.Click(main, "Settings");
                string saved = File.ReadAllText(Path.Combine(folder, "config.xml"));
                Assert.Contains("<hideStart>true</hideStart>", saved);
                Assert.Contains("<processWatchTimerSecondInterval>false</processWatchTimerSecondInterval>", saved);
                Assert.Contains("<processWatchTimerInterval>500</processWatchTimerInterval>", saved);
                // processWatcher is a static field, so the Type is passed as owner and Get reads
                // it with a null target; in milliseconds 500 stays 500.
                Assert.Equal(500, UI.Get<int>(UI.Get<ProcessWatcher>(typeof(Main), "processWatcher"), "timerInterval"));

                // Changing the value to 7 and pressing Cancel must leave the stored 500; this time
                // the dialog is opened through the tray menu.
                UI.OnForm<SettingForm>(dialog =>
                {
                    Assert.Equal(500, UI.Get<NumericUpDown>(dialog, "numericUpDownProcessWatchInterval").Value);
                    UI.Get<NumericUpDown>(dialog, "numericUpDownProcessWatchInterval").Value = 7;
                    UI.Click(dialog, "Cancel");
                });
                Tray(main, "SettingToolStripMenuItem");
                Assert.Equal(500, Config.UserSettings.processWatchTimerInterval);
            }
            finally
            {
                // UI.Close only closes a form that is not yet disposed.
                UI.Close(main);
            }
        }

        [Fact]
        public void IntervalIsInSecondsOrMilliseconds()
        {
            // Only ChangeTimer is used here, which takes its values from Config.UserSettings; in
            // seconds 3 becomes 3000, in milliseconds it stays 3.
            ProcessWatcher watcher = new ProcessWatcher(null);
            Config.UserSettings.processWatchTimerInterval = 3;
            Config.UserSettings.processWatchTimerSecondInterval = true;
            watcher.ChangeTimer();
            Assert.Equal(3000, UI.Get<int>(watcher, "timerInterval"));
            Config.UserSettings.processWatchTimerSecondInterval = false;
            watcher.ChangeTimer();
            Assert.Equal(3, UI.Get<int>(watcher, "timerInterval"));
        }

        [Fact]
        public void StartupRegisterButtonRunsTheProgramAndWaitsForIt()
        {
            // The marker name is unique per run; the script sleeps one second before creating it,
            // so finding it right after the click shows the button waited for the program to
            // finish.
            string marker = Path.Combine(Path.GetTempPath(), "apc-register-" + Guid.NewGuid().ToString("N"));
            string program = marker + ".sh";
            File.WriteAllText(program, "#!/bin/sh\nsleep 1\ntouch " + marker + "\n");
            // Waits for chmod so the script is executable before the button runs it.
            System.Diagnostics.Process.Start("chmod", "+x " + program).WaitForExit();
            using (SettingForm dialog = new SettingForm())
            {
                // Queued before ShowDialog, which blocks; the private path is set on the shown
                // instance and the button is enabled so the click takes effect.
                UI.OnForm<SettingForm>(shown =>
                {
                    typeof(SettingForm).GetField("startupRegisterPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(shown, program);
                    UI.Get<Button>(shown, "buttonStartStartupRegister").Enabled = true;
                    UI.Click(shown, "Startup Register...");
                    Assert.True(File.Exists(marker));
                    // Closing ends ShowDialog so the using block can dispose the dialog.
                    shown.Close();
                });
                dialog.ShowDialog();
            }
        }

        [Fact]
        public void StartupRegisterCreatesTheShortcutAndRemovesItWhenRunAgain()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ApplicationPriorityChanger.exe");
            string shortcut = new ShortcutFile().CreateStartupShortcutFileFullPath(exe);
            // Starts from no shortcut, so the first run below takes the create path.
            File.Delete(shortcut);
            List<string> titles = new List<string>();

            // The first run shows one box, answered OK, and its title is recorded.
            UI.Answer("OK", titles);
            CreateStartupFile.Program.Main();
            Assert.Equal(exe, new ShortcutFile().GetShortcutFileInfo(shortcut).LinkPath);

            // The second run shows a box answered Yes, then another answered OK; the OK answer is
            // queued inside the Yes callback so it is waiting when the next box opens. One title
            // from the first run and two from the second make three.
            UI.Answer("Yes", titles, () => UI.Answer("OK", titles));
            CreateStartupFile.Program.Main();
            Assert.False(File.Exists(shortcut));
            Assert.Equal(3, titles.Count);
        }

        [Fact]
        public void ShortcutIsNamedAfterTheExeInTheStartupFolder()
        {
            // The separator is appended so EndsWith also checks the shortcut sits directly in the
            // Startup folder.
            string startup = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + Path.DirectorySeparatorChar;
            ShortcutFile shortcutFile = new ShortcutFile();
            Assert.EndsWith(startup + "tool.lnk", shortcutFile.CreateStartupShortcutFileFullPath("/some/folder/tool.exe"));
            // Only the final .exe is replaced: app.v2.exe gives app.v2.lnk.
            Assert.EndsWith(startup + "app.v2.lnk", shortcutFile.CreateStartupShortcutFileFullPath("app.v2.exe"));
            Assert.Null(shortcutFile.CreateStartupShortcutFileFullPath(""));
        }

        [Fact]
        public void HiddenStartShowsOnlyTheTrayAndItsMenuWorks()
        {
            string folder = UI.FreshSettings();
            UI.WriteConfig(folder, "config.xml", "<hideStart>true</hideStart>");
            Main main = new Main();
            main.Show();
            // Pumps messages until the window hides itself, for up to 15 seconds.
            Assert.True(UI.WaitFor(() => !main.Visible));
            Assert.False(main.ShowInTaskbar);

            Tray(main, "ShowMainFormToolStripMenuItem");
            Assert.True(main.Visible);
            UI.Click(main, "Hide");
            Assert.False(main.Visible);
            // NotifyIcon offers no public way to raise a double click, so its protected handler is
            // invoked with a left-button, two-click event.
            typeof(NotifyIcon).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(UI.Get<NotifyIcon>(main, "notifyIcon"), new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
            Assert.True(main.Visible);

            bool added = false, set = false;
            // Each callback is queued just before its tray click; it sets a flag and closes the
            // dialog so the click returns.
            UI.OnForm<AddProcess>(dialog => { added = true; dialog.Close(); });
            Tray(main, "AddProcessToolStripMenuItem");
            UI.OnForm<SettingForm>(dialog => { set = true; dialog.Close(); });
            Tray(main, "SettingToolStripMenuItem");
            Assert.True(added && set);

            // The Close item disposes the window rather than hiding it.
            Tray(main, "FormCloseToolStripMenuItem");
            Assert.True(main.IsDisposed);
        }

        [Fact]
        public void LogOptionsFilterAndTrimTheLogAndComeBackAtTheNextStart()
        {
            UI.FreshSettings();
            Main main = UI.StartMain();
            TextBox log = UI.Get<TextBox>(main, "LogTextBox");
            UI.Click(main, "Clear");
            Assert.Equal("", log.Text);

            for (int i = 0; i < 100; i++)
                main.AddLog("line " + i + " of a log that grows longer than two thousand characters", false);
            Assert.InRange(log.Text.Length, 1, 2048);
            DateTime firstLineTime;
            // Each line begins with a time and " - "; the first line still parsing shows the trim
            // cuts at a line boundary.
            Assert.True(DateTime.TryParse(log.Text.Substring(0, log.Text.IndexOf(" - ")), out firstLineTime));
            Assert.Contains("line 99 ", log.Text);

            // Entries passed with true are dropped while others still appear.
            UI.Get<CheckBox>(main, "DoNotErrorLogCheckBox").Checked = true;
            main.AddLog("an error line", true);
            main.AddLog("a plain line", false);
            Assert.DoesNotContain("an error line", log.Text);
            Assert.Contains("a plain line", log.Text);

            UI.Get<CheckBox>(main, "WeightSavingLogCheckBox").Checked = false;
            // With logging disabled, nothing is appended and the text box is disabled.
            UI.Get<CheckBox>(main, "LogDisableCheckBox").Checked = true;
            main.AddLog("a line while the log is off", false);
            Assert.DoesNotContain("a line while the log is off", log.Text);
            Assert.False(log.Enabled);
            UI.Close(main);

            // The same settings folder is reused so the three check states must come back from the
            // saved settings; StartMain is not used because, with logging off, the boot line it
            // waits for would not appear.
            main = new Main();
            main.Show();
            try
            {
                Assert.Equal("", UI.Get<TextBox>(main, "LogTextBox").Text);
                Assert.True(UI.Get<CheckBox>(main, "LogDisableCheckBox").Checked);
                Assert.False(UI.Get<CheckBox>(main, "WeightSavingLogCheckBox").Checked);
                Assert.True(UI.Get<CheckBox>(main, "DoNotErrorLogCheckBox").Checked);
            }
            finally
            {
                UI.Close(main);
            }
        }

        [Fact]
        public void ExitSavesUnsavedChangesAndAsksWhenSavingFails()
        {
            string folder = UI.FreshSettings();
            // With autoSave off, ticking the box leaves the file unchanged until exit, as the next
            // assertion confirms.
            string config = UI.WriteConfig(folder, "config.xml", "<autoSave>false</autoSave>");
            Main main = UI.StartMain();
            UI.Get<CheckBox>(main, "DoNotErrorLogCheckBox").Checked = true;
            Assert.DoesNotContain("<doNotErrorLog>true</doNotErrorLog>", File.ReadAllText(config));
            UI.Click(main, "Exit");
            Assert.True(main.IsDisposed);
            Assert.False(UI.Get<NotifyIcon>(main, "notifyIcon").Visible);
            Assert.Contains("<doNotErrorLog>true</doNotErrorLog>", File.ReadAllText(config));

            main = UI.StartMain();
            UI.Get<CheckBox>(main, "DoNotErrorLogCheckBox").Checked = false;
            // A directory in the config file's place makes the save on exit fail.
            File.Delete(config);
            Directory.CreateDirectory(config);
            List<string> titles = new List<string>();
            // The save error is answered OK and the closing prompt No, which keeps the window
            // open; the titles show the two boxes in that order.
            UI.Answer("OK", titles, () => UI.Answer("No", titles));
            UI.Click(main, "Exit");
            Assert.False(main.IsDisposed);
            Assert.Equal(new[] { Resources.Config_XmlSave_FileSaveError_Title, Resources.Main_Main_FormClosing_MessageBox_Title }, titles);

            // Answering Yes this time closes the window even though the save fails again.
            UI.Answer("OK", null, () => UI.Answer("Yes"));
            UI.Click(main, "Exit");
            Assert.True(main.IsDisposed);
        }
    }
}
