/*
 * Main window of a tray tool that keeps a list of process names, each with a priority, affinity
 * and wait time, and hands that list to a ProcessWatcher that runs on a timer. Main_Load sets the
 * config path, runs StartUp, fills the list view, logs start-up problems and then starts the
 * watcher. Every change to the list rows is wrapped in SetListHandling, which pauses the watcher
 * through its Stop flag. listChanged and saveFlag record unsaved work, and XmlSave copies the rows
 * into Config.UserSettings before writing. AddLog writes the log tab and marshals calls from other
 * threads onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace ApplicationPriorityChanger
{
    public partial class Main : Form
    {
        /// <summary>
        /// True while Main_Load runs. AutoSave and Main_FormClosing return at once while it is set,
        /// so check-box states pushed in at start-up do not trigger saves.
        /// </summary>
        private bool bootingFlag = false;
        /// <summary>
        /// Mirrors the last SetListHandling value. XmlSave reads it to decide whether to wait for
        /// the watcher, and to restore processWatcher.Stop after a manual save times out.
        /// </summary>
        private static bool listHandling = false;
        /// <summary>
        /// Set when a change is made while auto-save is off; Main_FormClosing then tries to save
        /// before closing.
        /// </summary>
        private static bool saveFlag = false;
        /// <summary>
        /// True when the ListView rows differ from Config.UserSettings.checkProcessList. XmlSave
        /// copies the rows only when it is set, and clears it only after a successful write.
        /// </summary>
        private bool listChanged = false;
        /// <summary>
        /// Stays true until XmlSave manages one backup copy, so the config file is backed up before
        /// the first save of a run and not again after that.
        /// </summary>
        private bool configBackup = true;
        /// <summary>
        /// True for the duration of XmlSave; the settings and add-process handlers refuse to open
        /// their dialogs while it is set.
        /// </summary>
        private static bool savingFlag = false;
        /// <summary>
        /// Sort direction of the last column click, toggled by ProcessPrioritySetList_ColumnClick.
        /// </summary>
        private SortOrder listViewLastItemSortOrder;
        private short listViewLastClickColumn = 0;
        /// <summary>
        /// Created at the end of Main_Load and disposed and nulled in Main_FormClosing.
        /// </summary>
        private static ProcessWatcher processWatcher = null;

        /// <summary>
        /// Holds AddLog as an Action&lt;string, bool&gt; so AddLog can re-run itself on the UI
        /// thread; it is assigned in Main_Load.
        /// </summary>
        private static Delegate addLogInvoke;
        public Main()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Callable from any thread: off the UI thread it re-enters itself through Invoke, which
        /// blocks the caller until the UI thread has run it. An entry is dropped when logging is
        /// disabled, or when it is an error and error logging is switched off. Each line is
        /// prefixed with the current time.
        /// </summary>
        public void AddLog(string log, bool error)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(addLogInvoke, new object[] { log, error });
            }
            else
            {
                if (!LogDisableCheckBox.Checked && !(error && DoNotErrorLogCheckBox.Checked))
                {
                    LogTextBox.SuspendLayout();
                    // If the append throws, the box is emptied through the clear button, the
                    // exception message is logged, and the original entry is then appended to the
                    // empty box.
                    try
                    {
                        LogTextBox.AppendText(DateTime.Now.ToString() + " - " + log + Environment.NewLine);
                    }
                    catch (Exception exc)
                    {
                        LogClearButton.PerformClick();
                        LogTextBox.AppendText(DateTime.Now.ToString() + " - " + Properties.Resources.Main_AddLog_Exception + " -> " + exc.Message + Environment.NewLine);
                        LogTextBox.AppendText(DateTime.Now.ToString() + " - " + log + Environment.NewLine);
                    }
                    LogTextBox.ResumeLayout();
                    // Moves the caret to the end so that the newest entry is visible.
                    ScrollLogTextBox();
                }
            }
        }

        /// <summary>
        /// Attached only while the lightweight log option is checked. It keeps roughly the last
        /// 2048 characters and cuts at a line break so that no partial line is left. For example,
        /// with 3000 characters, the search for the next line break starts at index 952.
        /// </summary>
        private void LogTextBox_TextChanged(object sender, EventArgs e)
        {
            if (LogTextBox.Text.Length < 2048)
                return;
            // Assigning Text raises TextChanged again. When a line break is found, the kept tail
            // is shorter than 2048 characters, so the nested call returns at once.
            LogTextBox.Text = LogTextBox.Text.Substring(LogTextBox.Text.IndexOf(Environment.NewLine, LogTextBox.Text.Length - 2048) + Environment.NewLine.Length);
        }

        /// <summary>
        /// Runs once. Order matters here: the data path must be set before StartUp.Boot, and the
        /// check-box handlers are hooked before the saved states are applied, so the handlers' side
        /// effects (control enabling, trim handler) take effect while AutoSave is blocked by
        /// bootingFlag.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            bootingFlag = true;
            // Unhooks itself so that a later Load cannot run start-up again.
            this.Load -= Main_Load;
            //<起動作業>
            string[] beginingApplicationDataPathArray = new string[]{
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                Path.DirectorySeparatorChar.ToString(),
                "Solneno",
                Path.DirectorySeparatorChar.ToString(),
                "Application Priority Changer",
                Path.DirectorySeparatorChar.ToString()
            };
            // The resulting path ends with a directory separator.
            Config.ApplicationDataPath = string.Concat(beginingApplicationDataPathArray);
            StartUp startUp = new StartUp();
            // On Exit the form is closed right away. bootingFlag stays true, so Main_FormClosing
            // does nothing and nothing is saved.
            StartUp.ResultState resultState = startUp.Boot();
            //</起動作業>
            if (resultState == StartUp.ResultState.Exit)
            {
                this.Close();
            }
            else
            {
                //<起動作業続き>
                //<イベント追加>
                AddEventHandle();
                //</イベント追加>
                LogDisableCheckBox.Checked = Config.UserSettings.logDisable;
                WeightSavingLogCheckBox.Checked = Config.UserSettings.logWeightSave;
                DoNotErrorLogCheckBox.Checked = Config.UserSettings.doNotErrorLog;
                try
                {
                    // If the main config loaded, a backup is made only when none exists yet. If
                    // the backup had to be loaded, this is logged as an error and the backup is
                    // copied over the main file. Any exception here is ignored.
                    switch (startUp.LoadConfigState)
                    {
                        case StartUp.LoadedConfigFile.Main:
                            //バックアップファイルが存在しない場合に作成
                            if (!File.Exists(Config.ConfigBackupFilePath))
                            {
                                ConfigBackup(Config.ConfigFilePath, Config.ConfigBackupFilePath);
                            }
                            break;
                        case StartUp.LoadedConfigFile.Backup:
                            AddLog(Properties.Resources.Main_Main_Load_StartUp_LoadedConfigFile_Backup_Message, true);
                            ConfigBackup(Config.ConfigBackupFilePath, Config.ConfigFilePath);
                            break;
                    }
                }
                catch
                {
                }

                // Must be set before anything calls AddLog from another thread, because AddLog
                // passes this delegate to Invoke.
                addLogInvoke = new Action<string, bool>(AddLog);

                // A zero value triggers a warning log that includes the machine's processor count
                // and IntPtr.Size.
                if (ProcessorInfo.MaxProcessorAffinityNumber == IntPtr.Zero)
                {
                    string message = string.Format(Properties.Resources.Main_Main_Load_Attention, Environment.ProcessorCount, IntPtr.Size); //{実行マシンのCPU数}{プロセスアドレスサイズ}
                    AddLog(message, true);
                }
                // Appends the assembly version to the tray icon's tooltip text.
                notifyIcon.Text += Environment.NewLine + "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                notifyIcon.Icon = Properties.Resources.icon;
                //</起動作業続き>

                //<ListViewへ追加>
                List<ListViewItem> ProcessPriorityListViewItemArray = null;
                List<ErrorProcessInfo> errorProcessInfoList = null;
                Exception exception = null;
                long overProcessorAffinityNumber = -1;
                // Returns the rows, the processes whose priority could not be read, an exception
                // (not used here), and the largest affinity number seen (-1 unless set by
                // StartUp).
                startUp.CreateListItem(out ProcessPriorityListViewItemArray, out errorProcessInfoList, out exception, out overProcessorAffinityNumber);
                //</ListViewへ追加>

                if (ProcessPriorityListViewItemArray == null || ProcessPriorityListViewItemArray.Count == 0)
                {
                    // An empty or null row list only logs an information message.
                    AddLog(Properties.Resources.Main_Main_Load_Information, false);
                }
                else
                {
                    ProcessPrioritySetList.SuspendLayout();
                    ProcessPrioritySetList.Items.AddRange(ProcessPriorityListViewItemArray.ToArray());
                    ProcessPrioritySetList.ResumeLayout();
                    // The ListView now holds the items, so the temporary list is emptied and
                    // trimmed.
                    ProcessPriorityListViewItemArray.Clear();
                    ProcessPriorityListViewItemArray.TrimExcess();
                }

                //<エラーログ作成>
                if (overProcessorAffinityNumber > (long)ProcessorInfo.MaxProcessorAffinityNumber)
                {
                    notifyIcon.BalloonTipTitle = Properties.Resources.Main_Main_Load_ProcessorAffinityError_BalloonTipTitle;
                    notifyIcon.BalloonTipText = Properties.Resources.Main_Main_Load_ProcessorAffinityError_Message;
                    notifyIcon.BalloonTipIcon = ToolTipIcon.Warning;
                    // This check reads the saved settings directly, although AddLog would also
                    // filter the entry through the check boxes.
                    if (!Config.UserSettings.logDisable && !Config.UserSettings.doNotErrorLog)
                        AddLog("\r\n" + Properties.Resources.Main_Main_Load_ProcessorAffinityError_Message + "\r\n", true);
                }

                // Builds one error entry that lists each distinct process name once. For example,
                // errors for A, B and A produce lines for A and B only. Every list entry is nulled
                // whether or not logging is on.
                if (errorProcessInfoList != null && errorProcessInfoList.Count > 0)
                {
                    StringBuilder log = null;
                    if (!Config.UserSettings.logDisable && !Config.UserSettings.doNotErrorLog)
                    {
                        log = new StringBuilder(1024);
                        log.Append(Properties.Resources.Main_Main_Load_PriorityClassGetErrorList_Message);
                    }
                    List<string> errorProName = new List<string>(errorProcessInfoList.Count);

                    for (int i = 0; i < errorProcessInfoList.Count; i++)
                    {
                        if (log != null)
                        {
                            if (!errorProName.Contains(errorProcessInfoList[i].Name))
                            {
                                errorProName.Add(errorProcessInfoList[i].Name);
                                log.AppendLine(errorProcessInfoList[i].Name);
                            }
                        }

                        errorProcessInfoList[i] = null;
                    }
                    if (log != null)
                    {
                        log.Append(Properties.Resources.Main_Main_Load_PriorityClassGetErrorList_Info_Message);
                        AddLog(log.ToString(), true);
                        log.Remove(0, log.Length);
                        log = null;
                    }
                    errorProName = null;
                    errorProcessInfoList.Clear();
                }
                //</エラーログ作成>

                //<初期化>
                ProcessPriorityListViewItemArray = null;
                exception = null;
                errorProcessInfoList = null;
                startUp = null;

                // With column 0 and None as the starting state, a first click on column 0 sorts
                // ascending. A first click on any other column also sorts ascending and records
                // that column.
                listViewLastItemSortOrder = SortOrder.None;

                // Hooked only after the list is filled, so start-up never sorts.
                ProcessPrioritySetList.ColumnClick += new ColumnClickEventHandler(ProcessPrioritySetList_ColumnClick);
                AddLog(Properties.Resources.Main_Main_Load_Booted, false);

                // The watcher receives the form and starts its timer only once the list is
                // populated.
                processWatcher = new ProcessWatcher(this);
                processWatcher.CreateTimer();
                //</初期化>

                //<フォーム表示状態>
                // Hidden only once the message loop runs, since Application.Run shows the form
                // after Load.
                if (Config.UserSettings.hideStart)
                    this.BeginInvoke(new Action(this.HideMainForm));
                else
                    this.ShowMainForm();
                //</フォーム表示状態>

                while (processWatcher.ThreadWait)
                {
                    Thread.Sleep(10);
                }
                //起動時エラーチェック
                if (!string.IsNullOrEmpty(notifyIcon.BalloonTipText))
                {
                    notifyIcon.ShowBalloonTip(10000);
                    notifyIcon.BalloonTipText = null;
                }

                // From here on, AutoSave and Main_FormClosing act normally.
                bootingFlag = false;
            }
        }

        /// <summary>
        /// Called after every user change. During start-up it does nothing. With auto-save on, it
        /// writes at once in auto-save mode, so a busy watcher does not abort the write. Otherwise
        /// it only marks the change for the close prompt.
        /// </summary>
        private void AutoSave()
        {
            if (bootingFlag)
                return;
            if (Config.UserSettings.autoSave)
                XmlSave(true);
            else
                saveFlag = true;
        }

        /// <summary>
        /// Call with true before touching the ListView rows and with false afterwards, so the
        /// watcher is paused for exactly that span.
        /// </summary>
        private void SetListHandling(bool value)
        {
            listHandling = value;
            processWatcher.Stop = value;
        }

        /// <summary>
        /// The destination is deleted first because File.Copy without overwrite throws if the file
        /// exists. A failed delete is swallowed, so the copy then fails and false is returned.
        /// </summary>
        private bool ConfigBackup(string source, string dest)
        {
            try
            {
                if (File.Exists(dest))
                    File.Delete(dest);
            }
            catch { }//握りつぶす

            try
            {
                File.Copy(source, dest);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// autoSave chooses how a watcher that fails to go idle is handled. Returns true only when
        /// Config.XmlSave reports OK.
        /// </summary>
        private bool XmlSave(bool autoSave)
        {
            savingFlag = true;
            // Backs up the existing file before it is overwritten.
            if (configBackup)
            {
                if (ConfigBackup(Config.ConfigFilePath, Config.ConfigBackupFilePath))
                    configBackup = false;
            }

            if (listHandling || listChanged)
            {
                // Waits up to 600 × 5 ms, about 3 seconds, for the watcher to go idle. A manual
                // save gives up with a warning and lets the watcher go on; an auto-save carries on
                // regardless.
                processWatcher.Stop = true;
                int i = 0;
                while (!processWatcher.ThreadWait && i < 600)
                {
                    Thread.Sleep(5);
                    i++;
                }
                // i == 600 means the wait timed out without the watcher reporting ThreadWait.
                if (autoSave == false && i == 600)
                {
                    savingFlag = false;
                    // Puts Stop back to the value SetListHandling last set, so the watcher resumes
                    // unless a list edit is still in progress.
                    processWatcher.Stop = listHandling;
                    Message.Show(this, this.Visible, Properties.Resources.Main_XmlSave_Exception_Message, Properties.Resources.Main_XmlSave_Exception_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return false;
                }
            }

            // Rebuilds checkProcessList from the rows in their current display order, so a column
            // sort also changes the saved order.
            if (listChanged)
            {
                SetListHandling(true);
                Config.UserSettings.checkProcessList.Clear();
                foreach (ListViewItem item in ProcessPrioritySetList.Items)
                {
                    Config.UserSettings.checkProcessList.Add(new setting.CheckProcessInfo
                       {
                           Enable = item.Checked,
                           Name = item.SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessName].Text,
                           Priority = PriorityInfo.StrToPriorityClass(item.SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessPriority].Text),
                           ProcessorAffinity = item.SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessAffinity].Text,
                           WaitTime = ushort.Parse(item.SubItems[(int)ListItem.ProcessPriorityListIndex.WaitTime].Text)
                       });
                }
                SetListHandling(false);
            }
            // The check-box states are copied again so that the written file matches what is on
            // screen.
            Config.UserSettings.logDisable = LogDisableCheckBox.Checked;
            Config.UserSettings.logWeightSave = WeightSavingLogCheckBox.Checked;
            Config.UserSettings.doNotErrorLog = DoNotErrorLogCheckBox.Checked;
            // Config.XmlSave gets the visibility flag and AddLog so it can report to the user and
            // the log itself.
            Config.State xmlSaveState = new Config().XmlSave(this, this.Visible, new Action<string, bool>(AddLog));
            savingFlag = false;

            if (xmlSaveState == Config.State.OK)
            {
                // On success, the watcher is told through ChangedList that the list was rewritten.
                // On failure listChanged stays set, so a later save copies the rows again.
                if (listChanged)
                {
                    processWatcher.ChangedList = true;
                    listChanged = false;
                }
                return true;//保存成功
            }
            else
            {
                return false;//保存失敗
            }
        }

        private void HideMainForm()
        {
            SetVisibleMainForm(false);
        }

        /// <summary>
        /// Activates the form and scrolls the log to its newest line.
        /// </summary>
        private void ShowMainForm()
        {
            SetVisibleMainForm(true);
            this.Activate();
            ScrollLogTextBox();
        }

        [StructLayout(LayoutKind.Auto)]
        private struct VisibleState
        {
            public Main form;
            public bool visible;
        }

        /// <summary>
        /// ItemChecked is detached for the switch and re-attached only when the form is shown with
        /// the process tab selected, the same rule as MainTabControl_SelectedIndexChanged. Showing
        /// resumes layout and reloads the icon before the window appears. Hiding makes the window
        /// invisible first, then disposes the icon and suspends layout.
        /// </summary>
        private void SetVisibleMainForm(bool visible)
        {
            VisibleState state;

            state.form = this;
            state.visible = visible;

            ProcessPrioritySetListItemCheckedEvent(false);

            if (state.visible)
            {
                //表示
                this.ResumeLayout();
                MainTabControl.ResumeLayout();
                // A fresh clone is needed because hiding disposes the form's icon.
                this.Icon = (Icon)Properties.Resources.icon.Clone();
                SetVisibleMainFormMethod(ref state);
            }
            else
            {
                SetVisibleMainFormMethod(ref state);
                //非表示
                if (this.Icon != null)
                {
                    this.Icon.Dispose();
                }
                MainTabControl.SuspendLayout();
                this.SuspendLayout();
            }
            if (state.visible && MainTabControl.SelectedTab == ProcessTabPage)
                ProcessPrioritySetListItemCheckedEvent(true);
        }

        /// <summary>
        /// ShowInTaskbar comes first: changing it recreates the window, and the new window takes
        /// the visibility set after it.
        /// </summary>
        private void SetVisibleMainFormMethod(ref VisibleState state)
        {
            ShowInTaskbar = state.visible;
            this.Visible = state.visible;
        }

        #region ボタン押下イベント

        private void LogDisableCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Turning logging off disables the log box and all other log controls.
            LogTextBox.Enabled = !LogDisableCheckBox.Checked;
            WeightSavingLogCheckBox.Enabled = !LogDisableCheckBox.Checked;
            LogClearButton.Enabled = !LogDisableCheckBox.Checked;
            DoNotErrorLogCheckBox.Enabled = !LogDisableCheckBox.Checked;
            Config.UserSettings.logDisable = LogDisableCheckBox.Checked;
            AutoSave();
        }
        private void WeightSavingLogCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires only on a real change, so the trim handler is never attached
            // twice.
            if (WeightSavingLogCheckBox.Checked)
                LogTextBox.TextChanged += LogTextBox_TextChanged;
            else
                LogTextBox.TextChanged -= LogTextBox_TextChanged;
            AutoSave();
        }

        private void DoNotErrorLogCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Config.UserSettings.doNotErrorLog = DoNotErrorLogCheckBox.Checked;
            AutoSave();
        }

        private void LogClearButton_Click(object sender, EventArgs e)
        {
            LogTextBox.Text = "";
        }

        private void HideButton_Click(object sender, EventArgs e)
        {
            HideMainForm();
        }

        private void ShowSavingMessage()
        {
            //保存中メッセージ
            Message.Show(this, this.Visible, Properties.Resources.Main_ShowSavingMessage_Message, Properties.Resources.Main_ShowSavingMessage_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Also the handler for the tray menu's settings item. The dialog is centred on the form
        /// only when the form is visible in the taskbar. A settings change reloads the watcher's
        /// timer and then saves.
        /// </summary>
        private void SettingButton_Click(object sender, EventArgs e)
        {
            if (savingFlag)
            {
                ShowSavingMessage();
                return;
            }
            using (SettingForm settingForm = new SettingForm())
            {
                if (this.Visible && this.ShowInTaskbar)
                    settingForm.StartPosition = FormStartPosition.CenterParent;
                settingForm.ShowDialog();
                if (settingForm.SettingChange)
                {
                    processWatcher.ChangeTimer();
                    AutoSave();
                }
            }
        }

        /// <summary>
        /// Also the handler for the tray menu's add item. The current row names are passed to the
        /// dialog. Its results are copied out, with the names array cloned, before the dialog is
        /// disposed.
        /// </summary>
        private void AddProcessButton_Click(object sender, EventArgs e)
        {
            if (savingFlag)
            {
                ShowSavingMessage();
                return;
            }
            string[] processNames = null;
            ProcessPriorityClass priority = ProcessPriorityClass.Normal;
            string affinity = null;
            int waitTime = 0;
            using (AddProcess addProcess = new AddProcess(this.Visible))
            {
                List<string> processNameList = new List<string>(ProcessPrioritySetList.Items.Count);
                ProcessPrioritySetList.SuspendLayout();
                for (int i = 0; i < ProcessPrioritySetList.Items.Count; i++)
                {
                    processNameList.Add(ProcessPrioritySetList.Items[i].SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessName].Text);
                }
                ProcessPrioritySetList.ResumeLayout();
                addProcess.MainProcessWatchListItemNames = processNameList;
                addProcess.ShowDialog(this);
                if (addProcess.ChangeEnable && addProcess.ProcessNames != null && addProcess.ProcessNames.Length > 0)
                {
                    processNames = (string[])addProcess.ProcessNames.Clone();
                    priority = addProcess.ProcessPriority;
                    affinity = addProcess.ProcessAffinity;
                    waitTime = addProcess.WaitTime;
                }
            }
            if (processNames != null)
            {
                // ItemChecked is detached so that adding rows does not run its save for each row.
                ProcessPrioritySetListItemCheckedEvent(false);
                SetListHandling(true);
                ListItem listItem = new ListItem();
                // A name that is already listed has its old row removed before the new row is
                // appended, so each name appears in at most one row. Each new row is scrolled into
                // view and logged.
                foreach (string item in processNames)
                {
                    for (int i = 0; i < ProcessPrioritySetList.Items.Count; i++)
                    {
                        if (ProcessPrioritySetList.Items[i].SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessName].Text == item)
                        {
                            ProcessPrioritySetList.Items.RemoveAt(i);
                            // Leaving right after RemoveAt keeps the index loop from reading past
                            // the shifted items.
                            break;//foreach が壊れない
                        }
                    }
                    ProcessPrioritySetList.Items.Add(listItem.CreateProcessPriorityListItem(true, item, priority, affinity, waitTime));
                    foreach (ListViewItem listViewItem in ProcessPrioritySetList.Items)
                    {
                        if (listViewItem.SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessName].Text == item)
                        {
                            listViewItem.EnsureVisible();
                            break;
                        }
                    }
                    AddLog(string.Format(Properties.Resources.Main_AddProcessButton_Click_Message, item), false);
                }
                listItem = null;
                processNames = null;
                affinity = null;
                SetListHandling(false);
                listChanged = true;
                AutoSave();
                // Re-attached only when the process tab is on screen, matching SetVisibleMainForm.
                if (this.Visible && MainTabControl.SelectedTab == ProcessTabPage)
                    ProcessPrioritySetListItemCheckedEvent(true);
            }
        }

        /// <summary>
        /// Acts only on the first selected row, and only while the process tab is active. The
        /// watcher stays paused for as long as the edit dialog is open.
        /// </summary>
        private void EditButton_Click(object sender, EventArgs e)
        {
            if (ProcessPrioritySetList.SelectedItems.Count == 0 || MainTabControl.SelectedTab != ProcessTabPage)
                return;
            bool changeItems = false;
            SetListHandling(true);
            using (EditProcess editProcess = new EditProcess())
            {
                ListViewItem selectedProcessItem = ProcessPrioritySetList.SelectedItems[0];
                editProcess.ProcessName = selectedProcessItem.SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessName].Text;
                editProcess.ProcessPriority = selectedProcessItem.SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessPriority].Text;
                editProcess.ProcessorAffinitys = selectedProcessItem.SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessAffinity].Text;
                editProcess.WaitTime = int.Parse(selectedProcessItem.SubItems[(int)ListItem.ProcessPriorityListIndex.WaitTime].Text);
                editProcess.ShowDialog(this);
                changeItems = editProcess.ChangeEnable;
                if (changeItems)
                {
                    // The old name is captured before the cell is overwritten so that the log
                    // entry names the row as it was.
                    string oldName = selectedProcessItem.SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessName].Text;
                    selectedProcessItem.SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessName].Text = editProcess.ProcessName;
                    selectedProcessItem.SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessPriority].Text = editProcess.ProcessPriority;
                    selectedProcessItem.SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessAffinity].Text = editProcess.ProcessorAffinitys;
                    selectedProcessItem.SubItems[(int)ListItem.ProcessPriorityListIndex.WaitTime].Text = editProcess.WaitTime.ToString();
                    AddLog(string.Format(Properties.Resources.Main_EditButton_Click_Message, oldName), false);
                }
                selectedProcessItem = null;
            }
            SetListHandling(false);
            if (changeItems)
            {
                listChanged = true;
                AutoSave();
            }
        }

        /// <summary>
        /// The watcher stays paused while the confirmation is open. The dialog defaults to No
        /// (Button2), so pressing Enter keeps the row.
        /// </summary>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            if (ProcessPrioritySetList.SelectedItems.Count == 0 || MainTabControl.SelectedTab != ProcessTabPage)
                return;
            SetListHandling(true);
            bool changeItems = false;
            ListViewItem selectedProcessItem = ProcessPrioritySetList.SelectedItems[0];
            string removeProcessName = selectedProcessItem.SubItems[(int)ListItem.ProcessPriorityListIndex.ProcessName].Text;
            DialogResult result = Message.Show(this, this.Visible, string.Format(Properties.Resources.Main_DeleteButton_Click_MessageBox_Message, removeProcessName), Properties.Resources.Main_DeleteButton_Click_MessageBox_Title, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
                selectedProcessItem.Remove();
                changeItems = true;
                AddLog(string.Format(Properties.Resources.Main_DeleteButton_Click_Message, removeProcessName), false);
            }
            SetListHandling(false);
            if (changeItems)
            {
                listChanged = true;
                AutoSave();
            }
            selectedProcessItem = null;
            removeProcessName = null;
        }
        private void SaveButton_Click(object sender, EventArgs e)
        {
            // The confirmation is shown only on success. A watcher timeout has already shown its
            // own warning inside XmlSave.
            if (XmlSave(false))
            {
                Message.Show(this, this.Visible, Properties.Resources.Main_SaveButton_Click_Message, Properties.Resources.Main_SaveButton_Click_Title, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            AppExit();
        }

        #endregion

        #region リスト操作イベント

        /// <summary>
        /// Sorting reorders the rows, and the saved list follows row order, so a sort counts as a
        /// list change. Clicking the same column again flips between ascending and descending: for
        /// example, three clicks on column 1 give ascending, then descending, then ascending.
        /// </summary>
        private void ProcessPrioritySetList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listChanged = true;
            SetListHandling(true);
            ProcessPrioritySetList.SuspendLayout();
            ListViewItemComparer comparer = new ListViewItemComparer();
            // Maps each column index to a list field. Its order must match the column order of the
            // ListView.
            comparer.ColumnsList = new ListItem.ProcessPriorityListIndex[]
            {
                ListItem.ProcessPriorityListIndex.Check,
                ListItem.ProcessPriorityListIndex.ProcessName,
                ListItem.ProcessPriorityListIndex.ProcessPriority,
                ListItem.ProcessPriorityListIndex.ProcessAffinity,
                ListItem.ProcessPriorityListIndex.WaitTime,
                ListItem.ProcessPriorityListIndex.ChangedCount
            };
            ProcessPrioritySetList.ListViewItemSorter = comparer;
            comparer.Column = e.Column;
            if (listViewLastClickColumn == e.Column)
            {
                if (listViewLastItemSortOrder != SortOrder.Ascending)
                    listViewLastItemSortOrder = SortOrder.Ascending;
                else
                    listViewLastItemSortOrder = SortOrder.Descending;
            }
            else
            {
                listViewLastItemSortOrder = SortOrder.Ascending;
                listViewLastClickColumn = (short)e.Column;
            }
            comparer.Order = listViewLastItemSortOrder;
            ProcessPrioritySetList.Sort();
            comparer = null;
            ProcessPrioritySetList.ResumeLayout();
            SetListHandling(false);
        }

        /// <summary>
        /// Any checkbox toggle marks the list changed and triggers AutoSave. The handler is
        /// attached only while the process tab is shown.
        /// </summary>
        private void ProcessPrioritySetList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            listChanged = true;
            AutoSave();
        }
        #endregion

        private void MainTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Leaving the process tab detaches ItemChecked, and switching to the log tab scrolls
            // the log to its end.
            if (MainTabControl.SelectedTab == ProcessTabPage)
            {
                ProcessPrioritySetListItemCheckedEvent(true);
            }
            else
            {
                ProcessPrioritySetListItemCheckedEvent(false);
                ScrollLogTextBox();
            }
        }

        private void ScrollLogTextBox()
        {
            if (LogTextBox.TextLength > 0)
            {
                LogTextBox.SelectionStart = LogTextBox.Text.Length;
                LogTextBox.ScrollToCaret();
            }
        }

        private void ProcessPrioritySetListItemCheckedEvent(bool add)
        {
            if (add)
            {
                ProcessPrioritySetList.ItemChecked += new ItemCheckedEventHandler(ProcessPrioritySetList_ItemChecked);
            }
            else
            {
                // Removing works with a new delegate instance because delegates compare equal when
                // their target and method match.
                ProcessPrioritySetList.ItemChecked -= new ItemCheckedEventHandler(ProcessPrioritySetList_ItemChecked);
            }
        }

        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowMainForm();
        }

        private void ShowMainFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowMainForm();
        }

        private void FormCloseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppExit();
        }

        private void AddEventHandle()
        {
            WeightSavingLogCheckBox.CheckedChanged += new EventHandler(WeightSavingLogCheckBox_CheckedChanged);
            DoNotErrorLogCheckBox.CheckedChanged += new EventHandler(DoNotErrorLogCheckBox_CheckedChanged);
            LogDisableCheckBox.CheckedChanged += new EventHandler(LogDisableCheckBox_CheckedChanged);
        }

        private void RemoveEventHandle()
        {
            WeightSavingLogCheckBox.CheckedChanged -= WeightSavingLogCheckBox_CheckedChanged;
            DoNotErrorLogCheckBox.CheckedChanged -= DoNotErrorLogCheckBox_CheckedChanged;
            LogDisableCheckBox.CheckedChanged -= LogDisableCheckBox_CheckedChanged;
        }

        /// <summary>
        /// Skipped during start-up. If there are unsaved changes, a save is attempted. If that
        /// fails, the user is asked whether to close anyway: No cancels the close and leaves the
        /// watcher running, while Yes closes without saving.
        /// </summary>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bootingFlag)
                return;
            if (saveFlag)
            {
                if (!XmlSave(false))
                {
                    DialogResult result = Message.Show(this, this.Visible, Properties.Resources.Main_Main_FormClosing_MessageBox_Message, Properties.Resources.Main_Main_FormClosing_MessageBox_Title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                    saveFlag = false;
                }
            }
            // The watcher is disposed only when the close goes ahead.
            if (processWatcher != null)
            {
                processWatcher.Dispose();
                processWatcher = null;
            }
        }

        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Hides the tray icon, so it does not stay in the notification area after exit, and
            // unhooks the three check-box handlers.
            notifyIcon.Visible = false;
            RemoveEventHandle();
        }

        /// <summary>
        /// Goes through Close so that the save prompt in Main_FormClosing still runs.
        /// </summary>
        private void AppExit()
        {
            this.Close();
        }
    }
}
