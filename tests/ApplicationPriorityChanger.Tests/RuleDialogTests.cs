/*
 * Tests of the rule dialogs as the main window opens them. Each lambda passed to OnForm acts on
 * one dialog: it fills in fields, answers boxes and clicks that dialog's buttons, and the
 * following click on the main window opens that dialog. Afterwards the test checks the list rows,
 * the log, the collected box titles and config.xml. Tests that need a real program to watch start
 * one with StartOwnProcess and kill it in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ApplicationPriorityChanger.Properties;
using Xunit;

namespace ApplicationPriorityChanger.Tests
{
    /// <summary>
    /// The rule dialogs as the main window opens them: add typed or picked, edit, delete, save, sort.
    /// </summary>
    public class RuleDialogTests
    {
        /// <summary>
        /// Checking only core 0 is stored as "1", its 1-based number. On a one-core machine that
        /// one core is every core, and every core is stored as "" (see
        /// CheckedCoresBecomeTextAndAllCoresBecomeEmpty).
        /// </summary>
        private static readonly string FirstCoreOnly = Environment.ProcessorCount > 1 ? "1" : "";

        private static void ShowProcessTab(Main main)
        {
            // Switches MainTabControl to its second tab before rows are selected or checked.
            UI.Get<TabControl>(main, "MainTabControl").SelectedIndex = 1;
        }

        private static void Select(Main main, int row)
        {
            ShowProcessTab(main);
            main.ProcessPrioritySetList.Items[row].Selected = true;
        }

        private static void TypeRule(AddProcess dialog, string names, ProcessPriorityClass priority)
        {
            // The manual radio button picks typed names over picked ones. The names are one
            // comma-separated string.
            UI.Get<RadioButton>(dialog, "ManualRadioButton").Checked = true;
            UI.Get<TextBox>(dialog, "textBoxManualProcessNames").Text = names;
            UI.Get<UserControlAdvancedSettings>(dialog, "userControlAdvancedSettings").PriorityComboBox_SetIndex(priority);
        }

        [Fact]
        public void AddTypedAddsARowPerNameAndReplacesAListedName()
        {
            string folder = UI.FreshSettings();
            Main main = UI.StartMain();
            try
            {
                UI.OnForm<AddProcess>(dialog =>
                {
                    TypeRule(dialog, "apcadd1, apcadd2", ProcessPriorityClass.BelowNormal);
                    UserControlAdvancedSettings advanced = UI.Get<UserControlAdvancedSettings>(dialog, "userControlAdvancedSettings");
                    // Unchecking all cores and then checking core 0 leaves exactly one core, so
                    // both rows are expected to show FirstCoreOnly.
                    advanced.CpuList_SetUncheckAll();
                    advanced.CpuList_ItemCheck(0, true);
                    advanced.NumericUpDownWaitTime.Value = 4;
                    UI.Click(dialog, "Add");
                });
                UI.Click(main, "Add");
                // One typed string "apcadd1, apcadd2" becomes two rows with the same settings.
                // BelowNormal is shown as "Below normal", and the wait as "4".
                Assert.Equal(new[] { "", "apcadd1", "Below normal", FirstCoreOnly, "4", "" }, UI.Row(main.ProcessPrioritySetList.Items[0]));
                Assert.Equal(new[] { "", "apcadd2", "Below normal", FirstCoreOnly, "4", "" }, UI.Row(main.ProcessPrioritySetList.Items[1]));
                Assert.Contains(string.Format(Resources.Main_AddProcessButton_Click_Message, "apcadd2"), UI.Log(main));
                // No Save click comes before this read, yet config.xml already holds the new rule
                // and its wait.
                string saved = File.ReadAllText(Path.Combine(folder, "config.xml"));
                Assert.Contains("<Name>apcadd2</Name>", saved);
                Assert.Contains("<WaitTime>4</WaitTime>", saved);

                // A fresh dialog starts with every core checked and a wait of 0. That is why the
                // replaced row shows "" and "0".
                UI.OnForm<AddProcess>(dialog => { TypeRule(dialog, "apcadd1", ProcessPriorityClass.High); UI.Click(dialog, "Add"); });
                UI.Click(main, "Add");
                // Adding a name that is already listed replaces its row instead of adding one. The
                // count stays 2, and the new apcadd1 row now sits at index 1, after apcadd2.
                Assert.Equal(2, main.ProcessPrioritySetList.Items.Count);
                Assert.Equal(new[] { "", "apcadd1", "High", "", "0", "" }, UI.Row(main.ProcessPrioritySetList.Items[1]));
            }
            finally
            {
                UI.Close(main);
            }
        }

        [Fact]
        public void AddPickedListsRunningProgramsAndAddsTheCheckedOnes()
        {
            string watched, other;
            Process first = UI.StartOwnProcess(out watched);
            Process second = UI.StartOwnProcess(out other);
            string folder = UI.FreshSettings();
            // The watched program is already a disabled rule, so the picker is expected to mark
            // its row.
            UI.WriteConfig(folder, "config.xml", UI.Rule(watched, "Normal", "", 0, false));
            Main main = UI.StartMain();
            List<string> titles = new List<string>();
            try
            {
                UI.OnForm<AddProcess>(dialog =>
                {
                    UI.OnForm<ActiveAllProcessListShowForm>(picker =>
                    {
                        ListView list = UI.Get<ListView>(picker, "ProcessPrioritySetList");
                        // The picker's list is read only once buttonOk is enabled.
                        Assert.True(UI.WaitFor(() => UI.Get<Button>(picker, "buttonOk").Enabled));
                        List<string> fileNames = new List<string>();
                        foreach (ListViewItem item in list.Items)
                        {
                            // Picker columns as used here: 1 is the full path, 2 the process name,
                            // 3 the file name and 4 the priority text.
                            fileNames.Add(item.SubItems[3].Text);
                            if (item.SubItems[2].Text == watched)
                            {
                                // A running program that is already in the main list is shown
                                // pink.
                                Assert.Equal(Color.Pink, item.BackColor);
                                Assert.Equal(Path.Combine(Path.GetTempPath(), watched), item.SubItems[1].Text);
                                Assert.Equal("Normal", item.SubItems[4].Text);
                            }
                            // Only the two programs this test started are checked; every other
                            // running program is left unchecked.
                            item.Checked = item.SubItems[2].Text == watched || item.SubItems[2].Text == other;
                        }
                        List<string> sortedNames = new List<string>(fileNames);
                        sortedNames.Sort((a, b) => string.Compare(a, b));
                        // The list first comes ordered by file name with string.Compare, checked
                        // against a copy sorted the same way.
                        Assert.Equal(sortedNames, fileNames);

                        UI.ClickColumn(list, 2);
                        UI.ClickColumn(list, 2);
                        // Two clicks on the name column leave it descending, so the first name
                        // compares greater than the last.
                        Assert.True(string.Compare(list.Items[0].SubItems[2].Text, list.Items[list.Items.Count - 1].SubItems[2].Text) > 0);

                        UI.Answer("OK", titles);
                        // Help shows one box, whose title is the only one expected in titles at
                        // the end.
                        UI.Click(picker, "Help");
                        UI.Click(picker, "OK");
                    });
                    UI.Click(dialog, "...");
                    string picked = UI.Get<TextBox>(dialog, "textBoxSelectProcessNames").Text;
                    // The picked names come back joined by ", " in list order, which is not fixed,
                    // so both sides are sorted before comparing.
                    Assert.Equal(new[] { other, watched }.OrderBy(n => n), picked.Split(new[] { ", " }, StringSplitOptions.None).OrderBy(n => n));
                    UI.Click(dialog, "Add");
                });
                UI.Click(main, "Add");
                Assert.Equal(new[] { Resources.ActiveAllProcessListShowForm_buttonHelp_Click_MessageBoxTitle }, titles);
                // The watched rule is replaced and the other program is added, giving two rows and
                // not three.
                Assert.Equal(2, main.ProcessPrioritySetList.Items.Count);
                Assert.Contains(string.Format(Resources.Main_AddProcessButton_Click_Message, other), UI.Log(main));
            }
            finally
            {
                first.Kill();
                second.Kill();
                UI.Close(main);
            }
        }

        [Fact]
        public void AddWarnsAndAddsNothingWithNoNameNoCoreOrARefusedRealtime()
        {
            UI.FreshSettings();
            Main main = UI.StartMain();
            List<string> titles = new List<string>();
            try
            {
                UI.OnForm<AddProcess>(dialog =>
                {
                    UI.Answer("OK", titles);
                    // With no name typed, Add warns and adds nothing.
                    UI.Click(dialog, "Add");

                    TypeRule(dialog, "apcnone", ProcessPriorityClass.Normal);
                    UI.Get<UserControlAdvancedSettings>(dialog, "userControlAdvancedSettings").CpuList_SetUncheckAll();
                    UI.Answer("OK", titles);
                    UI.Click(dialog, "Add");
                    // With no core checked, the core-list warning keeps the dialog open.
                    Assert.True(dialog.Visible);

                    UI.Get<UserControlAdvancedSettings>(dialog, "userControlAdvancedSettings").CpuList_SetCheckAll();
                    TypeRule(dialog, "apcnone", ProcessPriorityClass.RealTime);
                    // RealTime asks for confirmation first. No refuses it, so the dialog again
                    // stays open and nothing is added.
                    UI.Answer("No", titles);
                    UI.Click(dialog, "Add");
                    Assert.True(dialog.Visible);
                    dialog.Close();
                });
                UI.Click(main, "Add");
                // The three warnings are expected in this order: missing name, missing core,
                // refused RealTime.
                Assert.Equal(new[] { Resources.AddProcess_AddButton_Click_Title,
                                     Resources.UserControlAdvancedSettings_CpuList_CheckProcessorAffinitys_ErrorMessage_Title,
                                     Resources.AddProcess_AddButton_Click_ProcessPriorityClass_RealTime_Title }, titles);
                Assert.Empty(main.ProcessPrioritySetList.Items);
            }
            finally
            {
                UI.Close(main);
            }
        }

        [Fact]
        public void PickerAsksBeforeClosingWithNothingCheckedAndShowsWhyAFolderCantOpen()
        {
            List<string> titles = new List<string>();
            // The picker is built directly, with an empty list of names already watched, so no row
            // is marked.
            using (ActiveAllProcessListShowForm picker = new ActiveAllProcessListShowForm { MainProcessWatchListItemNames = new List<string>() })
            {
                UI.OnForm<ActiveAllProcessListShowForm>(shown =>
                {
                    Assert.True(UI.WaitFor(() => UI.Get<Button>(shown, "buttonOk").Enabled));
                    UI.Answer("No", titles);
                    UI.Click(shown, "OK");
                    // OK with nothing checked asks first, and No keeps the picker open.
                    Assert.True(shown.Visible);

                    UI.Get<ListView>(shown, "ProcessPrioritySetList").Items[0].Selected = true;
                    UI.Answer("OK", titles);
                    // Opening the folder of the first listed program is expected to show an error
                    // box here, whose title is the second one in the assert below.
                    UI.Get<ToolStripMenuItem>(shown, "OpenFileDirectoryToolStripMenuItem").PerformClick();

                    UI.Answer("Yes", titles);
                    // Yes on the same question closes the picker with nothing picked.
                    UI.Click(shown, "OK");
                });
                picker.ShowDialog();
                // Closing with nothing checked leaves AddedProcessNames null rather than an empty
                // list.
                Assert.Null(picker.AddedProcessNames);
            }
            Assert.Equal(new[] { Resources.ActiveAllProcessListShowForm_buttonOk_Click_CheckedItemsError_MessageBox_Title,
                                 Resources.ActiveAllProcessListShowForm_OpenFileDirectoryToolStripMenuItem_Click_Error_MessageBox_Title,
                                 Resources.ActiveAllProcessListShowForm_buttonOk_Click_CheckedItemsError_MessageBox_Title }, titles);
        }

        [Fact]
        public void EditShowsTheRowChangesItAndTheWatcherUsesIt()
        {
            string name;
            Process process = UI.StartOwnProcess(out name);
            string folder = UI.FreshSettings();
            // The rule starts as Normal with FirstCoreOnly and a wait of 3. The 200 ms watch
            // interval lets the edited rule take effect within the test.
            UI.WriteConfig(folder, "config.xml", UI.WatchEvery200Milliseconds + UI.Rule(name, "Normal", FirstCoreOnly, 3));
            Main main = UI.StartMain();
            try
            {
                Select(main, 0);
                UI.OnForm<EditProcess>(dialog =>
                {
                    UserControlAdvancedSettings advanced = UI.Get<UserControlAdvancedSettings>(dialog, "userControlAdvancedSettings");
                    Assert.Equal(name, UI.Get<TextBox>(dialog, "textBoxProcessName").Text);
                    Assert.Equal("Normal", advanced.PriorityComboBox_GetSelectText());
                    // Whether the stored text is "1" or "" (one core), exactly one core shows as
                    // checked.
                    Assert.Equal(Environment.ProcessorCount > 1 ? 1 : Environment.ProcessorCount, advanced.CpuList_CheckedItemsCount);
                    Assert.Equal(3, advanced.NumericUpDownWaitTime.Value);
                    advanced.PriorityComboBox_SetIndex(ProcessPriorityClass.Idle);
                    advanced.CpuList_SetCheckAll();
                    advanced.NumericUpDownWaitTime.Value = 0;
                    UI.Click(dialog, "Save");
                });
                UI.Click(main, "Edit");
                // Only the first five columns are compared, because the watcher may already have
                // filled in the change count.
                Assert.Equal(new[] { "", name, "Idle", "", "0" }, UI.Row(main.ProcessPrioritySetList.Items[0]).Take(5));
                string changed = string.Format(Resources.ProcessWatcher_SetProcessPriority_Log_Message, name, "Idle", process.Id);
                // The watcher picks up the edit and logs the change to Idle for the running
                // program.
                Assert.True(UI.WaitFor(() => UI.Log(main).Contains(changed)));

                UI.OnForm<EditProcess>(dialog =>
                {
                    UI.Get<CheckBox>(dialog, "checkBoxEditProcessName").Checked = true;
                    UI.Get<TextBox>(dialog, "textBoxProcessName").Text = "";
                    // With name editing on and the name blanked, Save is refused and the dialog
                    // stays open.
                    UI.Click(dialog, "Save");
                    Assert.True(dialog.Visible);
                    dialog.Close();
                });
                UI.Click(main, "Edit");
                // The closed dialog leaves the row's name as it was.
                Assert.Equal(name, main.ProcessPrioritySetList.Items[0].SubItems[1].Text);
            }
            finally
            {
                process.Kill();
                UI.Close(main);
            }
        }

        [Fact]
        public void DeleteRemovesTheRowOnlyAfterYes()
        {
            string folder = UI.FreshSettings();
            UI.WriteConfig(folder, "config.xml", UI.Rule("apcdelete", "Normal", "", 0, false));
            Main main = UI.StartMain();
            try
            {
                Select(main, 0);
                // No keeps the selected row.
                UI.Answer("No");
                UI.Click(main, "Delete");
                Assert.Single(main.ProcessPrioritySetList.Items);
                UI.Answer("Yes");
                UI.Click(main, "Delete");
                Assert.Empty(main.ProcessPrioritySetList.Items);
                Assert.Contains(string.Format(Resources.Main_DeleteButton_Click_Message, "apcdelete"), UI.Log(main));
                // Deleting also saves: the name is gone from config.xml without a Save click.
                Assert.DoesNotContain("apcdelete", File.ReadAllText(Path.Combine(folder, "config.xml")));
            }
            finally
            {
                UI.Close(main);
            }
        }

        [Fact]
        public void SaveWritesTheListWhenAutoSaveIsOffAndKeepsABackup()
        {
            string folder = UI.FreshSettings();
            // With autoSave off, changes stay in the list until Save is clicked.
            string config = UI.WriteConfig(folder, "config.xml", "<autoSave>false</autoSave>" + UI.Rule("apcsave", "Normal", "", 0, true));
            Main main = UI.StartMain();
            List<string> titles = new List<string>();
            try
            {
                ShowProcessTab(main);
                main.ProcessPrioritySetList.Items[0].Checked = false;
                // Unchecking the row has not touched the file yet.
                Assert.Contains("<Enable>true</Enable>", File.ReadAllText(config));
                UI.Answer("OK", titles);
                UI.Click(main, "Save");
                Assert.Equal(new[] { Resources.Main_SaveButton_Click_Title }, titles);
                Assert.Contains("<Enable>false</Enable>", File.ReadAllText(config));
                // Save leaves the previous content, with Enable still true, in config_backup.xml
                // and writes the new content to config.xml.
                Assert.Contains("<Enable>true</Enable>", File.ReadAllText(Path.Combine(folder, "config_backup.xml")));
            }
            finally
            {
                UI.Close(main);
            }
        }

        [Fact]
        public void ClickingAColumnHeaderSortsByItAndAgainReverses()
        {
            string folder = UI.FreshSettings();
            // Waits of 10, 9 and 100 and the priorities High, Idle and Normal would sort
            // differently by text than by value.
            UI.WriteConfig(folder, "config.xml", "<checkProcessList>"
                + "<CheckProcessInfo><Name>apcs1</Name><Priority>High</Priority><WaitTime>10</WaitTime></CheckProcessInfo>"
                + "<CheckProcessInfo><Name>apcs2</Name><Priority>Idle</Priority><WaitTime>9</WaitTime></CheckProcessInfo>"
                + "<CheckProcessInfo><Name>apcs3</Name><Priority>Normal</Priority><WaitTime>100</WaitTime></CheckProcessInfo></checkProcessList>");
            Main main = UI.StartMain();
            try
            {
                ShowProcessTab(main);
                Func<int, string[]> column = c => new[] { main.ProcessPrioritySetList.Items[0].SubItems[c].Text,
                                                          main.ProcessPrioritySetList.Items[1].SubItems[c].Text,
                                                          main.ProcessPrioritySetList.Items[2].SubItems[c].Text };
                UI.ClickColumn(main.ProcessPrioritySetList, 2);
                // Priority sorts by rank, Idle < Normal < High; by text it would be High, Idle,
                // Normal.
                Assert.Equal(new[] { "Idle", "Normal", "High" }, column(2));
                UI.ClickColumn(main.ProcessPrioritySetList, 2);
                // A second click on the same column reverses the order.
                Assert.Equal(new[] { "High", "Normal", "Idle" }, column(2));
                UI.ClickColumn(main.ProcessPrioritySetList, 4);
                // A new column starts ascending and compares numbers by value: 9, 10, 100 rather
                // than the text order 10, 100, 9.
                Assert.Equal(new[] { "9", "10", "100" }, column(4));
            }
            finally
            {
                UI.Close(main);
            }
        }

        [Fact]
        public void TypedNamesAreSplitAtCommasAndTrimmed()
        {
            using (AddProcess dialog = new AddProcess(true))
            {
                // GetProcessNames is private, so it is reached by reflection.
                MethodInfo split = typeof(AddProcess).GetMethod("GetProcessNames", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.Equal(new[] { "a", "b", "c" }, (string[])split.Invoke(dialog, new object[] { "a, b ,c" }));
                // A string without a comma comes back as it was typed, spaces included; only names
                // split at commas are trimmed.
                Assert.Equal(new[] { " one " }, (string[])split.Invoke(dialog, new object[] { " one " }));
            }
        }

        [Fact]
        public void CheckedCoresBecomeTextAndAllCoresBecomeEmpty()
        {
            using (UserControlAdvancedSettings advanced = new UserControlAdvancedSettings())
            {
                string cores = null;
                advanced.CpuList_SetCheckAll();
                // With every core checked the core text is "" and the check passes.
                Assert.True(advanced.CpuList_CheckProcessorAffinitys(null, ref cores));
                Assert.Equal("", cores);
                advanced.CpuList_SetUncheckAll();
                advanced.CpuList_ItemCheck(Environment.ProcessorCount - 1, true);
                Assert.True(advanced.CpuList_CheckProcessorAffinitys(null, ref cores));
                // Only the last core checked gives its 1-based number, e.g. "8" on eight cores. On
                // one core that core is every core, so the text is "".
                Assert.Equal(Environment.ProcessorCount > 1 ? Environment.ProcessorCount.ToString() : "", cores);
            }
        }
    }
}
