/*
 * Unit tests of the rules that loading, the watcher and sorting rest on. Boot points
 * Config.ApplicationDataPath at a test folder and runs StartUp.Boot, and the results are read from
 * StartUp and the static Config.UserSettings. ProcessorInfo, PriorityInfo and ListViewItemComparer
 * are called directly with plain strings. Sorted builds ListViewItems that differ in one column
 * only, so each sort is decided by that column alone.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ApplicationPriorityChanger.Properties;
using Xunit;

namespace ApplicationPriorityChanger.Tests
{
    /// <summary>
    /// The rules the jobs rest on: which settings file is loaded, core lists, priority names and
    /// the list's sort orders.
    /// </summary>
    public class RuleTests
    {
        private static StartUp.ResultState Boot(string folder, out StartUp startUp)
        {
            // The folder is given with a trailing separator.
            Config.ApplicationDataPath = folder + Path.DirectorySeparatorChar;
            startUp = new StartUp();
            return startUp.Boot();
        }

        [Fact]
        public void BootLoadsTheMainFileBeforeTheBackupAndTheBackupWhenMainIsMissing()
        {
            string folder = UI.FreshSettings();
            UI.WriteConfig(folder, "config.xml", UI.Rule("apcmain", "High"));
            UI.WriteConfig(folder, "config_backup.xml", UI.Rule("apcbackup", "High"));
            StartUp startUp;
            // When both files are valid, the main file wins.
            Assert.Equal(StartUp.ResultState.OK, Boot(folder, out startUp));
            Assert.Equal(StartUp.LoadedConfigFile.Main, startUp.LoadConfigState);
            Assert.Equal("apcmain", Config.UserSettings.checkProcessList[0].Name);

            // With config.xml gone, the same boot falls back to the backup.
            File.Delete(Path.Combine(folder, "config.xml"));
            Assert.Equal(StartUp.ResultState.OK, Boot(folder, out startUp));
            Assert.Equal(StartUp.LoadedConfigFile.Backup, startUp.LoadConfigState);
            Assert.Equal("apcbackup", Config.UserSettings.checkProcessList[0].Name);
        }

        [Fact]
        public void BootWithNoSettingsFileCreatesTheFolderAndUsesDefaults()
        {
            string folder = UI.FreshSettings();
            StartUp startUp;
            Assert.Equal(StartUp.ResultState.OK, Boot(folder, out startUp));
            // Booting with no settings file creates the folder. The defaults are a watch interval
            // of 30 and an empty rule list.
            Assert.True(Directory.Exists(folder));
            Assert.Equal(StartUp.LoadedConfigFile.None, startUp.LoadConfigState);
            Assert.Equal(30, Config.UserSettings.processWatchTimerInterval);
            Assert.Empty(Config.UserSettings.checkProcessList);
        }

        [Fact]
        public void BrokenFilesAskWhetherToQuit()
        {
            string folder = UI.FreshSettings();
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "config.xml"), "<setting>");
            File.WriteAllText(Path.Combine(folder, "config_backup.xml"), "<setting>");
            List<string> titles = new List<string>();
            StartUp startUp;

            // Each boot is expected to show two load-error boxes. The second answer decides: No
            // goes on with no settings loaded, and Yes returns Exit.
            UI.Answer("No", titles, () => UI.Answer("No", titles));
            Assert.Equal(StartUp.ResultState.OK, Boot(folder, out startUp));
            Assert.Equal(StartUp.LoadedConfigFile.None, startUp.LoadConfigState);

            UI.Answer("No", titles, () => UI.Answer("Yes", titles));
            Assert.Equal(StartUp.ResultState.Exit, Boot(folder, out startUp));
            // Two boots with two boxes each give four titles, all the load-error title.
            Assert.Equal(4, titles.Count);
            Assert.All(titles, t => Assert.Equal(Resources.Config_ShowLoadErrorMessage_Title, t));
        }

        [Fact]
        public void CoreListTextBecomesAMask()
        {
            // Core numbers are 1-based bits: "1,3" sets bits 0 and 2, so 1 + 4 = 5.
            Assert.Equal((IntPtr)5, ProcessorInfo.GetProcessorAffinitySum("1,3"));
            // Entries that are not numbers are skipped: "3,x" gives 4, and "x" alone gives zero.
            Assert.Equal((IntPtr)4, ProcessorInfo.GetProcessorAffinitySum("3,x"));
            Assert.Equal(IntPtr.Zero, ProcessorInfo.GetProcessorAffinitySum("x"));
            // An empty list means every core, e.g. 4 cores give (1 << 4) - 1 = 15.
            Assert.Equal((IntPtr)((1L << Environment.ProcessorCount) - 1), ProcessorInfo.GetProcessorAffinitySum(""));
        }

        [Fact]
        public void PriorityTextMapsToItsClassAndRank()
        {
            // The array index is the rank that PriorityStrToInt returns, 0 for Idle up to 5 for
            // RealTime.
            ProcessPriorityClass[] byRank = { ProcessPriorityClass.Idle, ProcessPriorityClass.BelowNormal, ProcessPriorityClass.Normal,
                                              ProcessPriorityClass.AboveNormal, ProcessPriorityClass.High, ProcessPriorityClass.RealTime };
            for (int rank = 0; rank < byRank.Length; rank++)
            {
                string text = PriorityInfo.PriorityClassToStr(byRank[rank]);
                Assert.Equal(byRank[rank], PriorityInfo.StrToPriorityClass(text));
                Assert.Equal(rank, PriorityInfo.PriorityStrToInt(text));
            }
            // Unknown text falls back to Normal as a class but ranks -1.
            Assert.Equal(ProcessPriorityClass.Normal, PriorityInfo.StrToPriorityClass("Hoch"));
            Assert.Equal(-1, PriorityInfo.PriorityStrToInt("Hoch"));
        }

        private static List<string> Sorted(int column, SortOrder order, params string[] values)
        {
            ListItem.ProcessPriorityListIndex[] columns = {
                ListItem.ProcessPriorityListIndex.Check, ListItem.ProcessPriorityListIndex.ProcessName,
                ListItem.ProcessPriorityListIndex.ProcessPriority, ListItem.ProcessPriorityListIndex.ProcessAffinity,
                ListItem.ProcessPriorityListIndex.WaitTime, ListItem.ProcessPriorityListIndex.ChangedCount };
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (string value in values)
            {
                // Rows hold default texts except in the column under test, so only that column
                // decides the order.
                string[] texts = { "", "name", "Normal", "", "0", "" };
                texts[column] = value;
                items.Add(new ListViewItem(texts));
            }
            items.Sort(new ListViewItemComparer(column, order, columns).Compare);
            return items.ConvertAll(i => i.SubItems[column].Text);
        }

        [Fact]
        public void ComparerSortsPriorityByRankAndCoresAndNumbersByValue()
        {
            // Priority sorts by rank, and RealTime's text is "Realtime".
            Assert.Equal(new[] { "Idle", "Normal", "High", "Realtime" }, Sorted(2, SortOrder.Ascending, "High", "Idle", "Realtime", "Normal"));
            // An empty core list sorts before any listed cores.
            Assert.Equal(new[] { "", "1,2", "1,2,4", "2" }, Sorted(3, SortOrder.Ascending, "2", "1,2,4", "", "1,2"));
            // An empty count sorts first, and numbers compare by value: 9 before 10.
            Assert.Equal(new[] { "", "9", "10" }, Sorted(5, SortOrder.Ascending, "10", "", "9"));
            Assert.Equal(new[] { "b", "a" }, Sorted(1, SortOrder.Descending, "a", "b"));
        }

        [Fact]
        public void ComparerFlipsTheOrderWhenTheSameColumnIsChosenAgain()
        {
            ListViewItemComparer comparer = new ListViewItemComparer(2, SortOrder.Ascending, null);
            // Choosing a different column gives Ascending; choosing the same column again flips it
            // to Descending.
            comparer.Column = 3;
            Assert.Equal(SortOrder.Ascending, comparer.Order);
            comparer.Column = 3;
            Assert.Equal(SortOrder.Descending, comparer.Order);
        }
    }
}
