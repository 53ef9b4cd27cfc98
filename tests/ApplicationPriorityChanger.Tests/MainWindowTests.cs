/*
 * End-to-end tests of the main window as Program.Main would open it. Each test first calls
 * FreshSettings and writes config.xml or config_backup.xml into the folder it returns, then starts
 * Main. It checks the list rows, the log text and the files on disk, and closes the window in a
 * finally block. The settings live in the static Config.UserSettings, and the watcher is reached
 * through a static field of Main, so each test builds its own settings before starting the window.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using ApplicationPriorityChanger.Properties;
using Xunit;

namespace ApplicationPriorityChanger.Tests
{
    /// <summary>
    /// The main window as Program.Main opens it: boot, settings files, the watcher and exit.
    /// </summary>
    public class MainWindowTests
    {
        [Fact]
        public void StartShowsTheWindowAndLogsThatTheListIsEmpty()
        {
            UI.FreshSettings();
            Main main = UI.StartMain();
            try
            {
                Assert.True(main.Visible);
                // With no settings file the list is empty, and the load message is expected in the
                // log.
                Assert.Contains(Resources.Main_Main_Load_Information, UI.Log(main));
                Assert.Empty(main.ProcessPrioritySetList.Items);
            }
            finally
            {
                UI.Close(main);
            }
        }

        [Fact]
        public void ConfigWithRulesFillsTheList()
        {
            string folder = UI.FreshSettings();
            UI.WriteConfig(folder, "config.xml", UI.Rule("apcone", "High", "1", 5));
            Main main = UI.StartMain();
            try
            {
                // Rows follow the column order Check, ProcessName, ProcessPriority,
                // ProcessAffinity, WaitTime, ChangedCount. The check column's text is empty
                // because its state is in Checked. Rule("apcone", "High", "1", 5) shows "1" as its
                // core list and "5" as its wait, and the count stays empty until the watcher
                // changes something.
                Assert.Equal(new[] { "", "apcone", "High", "1", "5", "" }, UI.Row(main.ProcessPrioritySetList.Items[0]));
                Assert.True(main.ProcessPrioritySetList.Items[0].Checked);
            }
            finally
            {
                UI.Close(main);
            }
        }

        [Fact]
        public void BrokenConfigLoadsTheBackupAndRepairsTheMainFile()
        {
            string folder = UI.FreshSettings();
            string backup = UI.WriteConfig(folder, "config_backup.xml", UI.Rule("apcbackup", "Idle", "", 0, false));
            string config = Path.Combine(folder, "config.xml");
            // The main file is not valid XML, so loading falls back to the backup.
            File.WriteAllText(config, "not a settings file");
            Main main = UI.StartMain();
            try
            {
                Assert.Equal("apcbackup", main.ProcessPrioritySetList.Items[0].SubItems[1].Text);
                Assert.Contains(Resources.Main_Main_Load_StartUp_LoadedConfigFile_Backup_Message, UI.Log(main));
                // Besides loading the backup, start-up rewrites config.xml so that its text
                // matches the backup's exactly.
                Assert.Equal(File.ReadAllText(backup), File.ReadAllText(config));
            }
            finally
            {
                UI.Close(main);
            }
        }

        [Fact]
        public void OldFormatConfigIsConvertedIntoTheRuleList()
        {
            string folder = UI.FreshSettings();
            // Old-format rules are four parallel string arrays, read by position: enabled flag,
            // name, priority text and core list.
            UI.WriteConfig(folder, "config.xml",
                "<checkProcess><ArrayOfString><string>False</string><string>True</string></ArrayOfString>"
                + "<ArrayOfString><string>apcold1</string><string>apcold2</string></ArrayOfString>"
                + "<ArrayOfString><string>Below normal</string><string>High</string></ArrayOfString>"
                + "<ArrayOfString><string>1</string><string></string></ArrayOfString></checkProcess>");
            Main main = UI.StartMain();
            try
            {
                // An old entry has no wait time, so it becomes "0". The "False" flag becomes an
                // unchecked row, and the "1" core list is kept.
                Assert.Equal(new[] { "", "apcold1", "Below normal", "1", "0", "" }, UI.Row(main.ProcessPrioritySetList.Items[0]));
                Assert.False(main.ProcessPrioritySetList.Items[0].Checked);
                Assert.Equal(new[] { "", "apcold2", "High", "", "0", "" }, UI.Row(main.ProcessPrioritySetList.Items[1]));
                // After conversion the old field is cleared, so the next save writes only the new
                // list.
                Assert.Null(Config.UserSettings.checkProcess);
            }
            finally
            {
                UI.Close(main);
            }
        }

        [Fact]
        public void WatcherWaitsThenSetsThePriorityLogsAndCountsIt()
        {
            string name;
            Process process = UI.StartOwnProcess(out name);
            string folder = UI.FreshSettings();
            // The wait is far shorter than the interval, so the change must come when the wait is
            // over, long before the next scan.
            UI.WriteConfig(folder, "config.xml", "<processWatchTimerInterval>60</processWatchTimerInterval>" + UI.Rule(name, "BelowNormal", "", 1));
            Main main = UI.StartMain();
            try
            {
                // The log spells the priority "Below normal", while the rule stores "BelowNormal".
                string changed = string.Format(Resources.ProcessWatcher_SetProcessPriority_Log_Message, name, "Below normal", process.Id);
                Assert.True(UI.WaitFor(() => UI.Log(main).Contains(changed)));
                string waiting = string.Format(Resources.ProcessWatcher_ChangeProcess_Log_Message, name, 1, process.Id);
                // A lower bound of 0 proves the waiting line was logged at all. The upper bound
                // proves it came before the change line.
                Assert.InRange(UI.Log(main).IndexOf(waiting), 0, UI.Log(main).IndexOf(changed));
                process.Refresh();
                Assert.Equal(ProcessPriorityClass.BelowNormal, process.PriorityClass);
                // The ChangedCount column fills in only once the change has been counted, so this
                // waits for it instead of reading it at once.
                Assert.True(UI.WaitFor(() => main.ProcessPrioritySetList.Items[0].SubItems[5].Text != ""));
            }
            finally
            {
                // The started process is killed even when an assert fails, so it never outlives
                // the test.
                process.Kill();
                UI.Close(main);
            }
        }

        [Fact]
        public void ExitClosesTheWindowAndEndsTheWatcher()
        {
            UI.FreshSettings();
            Main main = UI.StartMain();
            // processWatcher is read as a field of the Main type, and its thread is kept before
            // Exit so it can still be checked once the window is gone.
            Thread thread = UI.Get<Thread>(UI.Get<ProcessWatcher>(typeof(Main), "processWatcher"), "thread");
            UI.Click(main, "Exit");
            // These asserts run right after the click with no waiting, so the window is already
            // disposed and the thread already ended when the click returns.
            Assert.True(main.IsDisposed);
            Assert.False(thread.IsAlive);
        }
    }
}
