/*
 * Runs the startup checks and loads the configuration. Boot write-tests the app data folder only
 * when that folder does not exist yet and lets the user quit if the test fails. It then loads the
 * main config file and falls back to the backup, and LoadConfigState records which one succeeded.
 * After loading, CreateListItem converts the old array-based process settings into
 * checkProcessList and builds one list view item per entry. For each enabled entry it also tests
 * whether the running processes' priority can be changed, and it finds the largest affinity value.
 * XmlLoadHelper retries loads that fail with IOException.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using NiSysCore;
using NiMessage;
using static ApplicationPriorityChanger.setting;

namespace ApplicationPriorityChanger
{
    internal class StartUp
    {
        /// <summary>
        /// Exit is returned only when the user chooses to quit at one of Boot's prompts.
        /// </summary>
        public enum ResultState : short
        {
            OK,
            Exit
        }

        /// <summary>
        /// None remains when no file loaded, including when neither the main nor the backup config
        /// file exists.
        /// </summary>
        public enum LoadedConfigFile : short
        {
            None,
            Main,
            Backup
        }

        private const string BOOTING_TEST_FILE_NAME = "booting.lock";

        private LoadedConfigFile _loadConfigState = LoadedConfigFile.None;

        public LoadedConfigFile LoadConfigState {
            get {
                return this._loadConfigState;
            }
        }

        /// <summary>
        /// アプリケーションディレクトリに保存できるかテスト
        /// </summary>
        /// <param name="appFolderPath">Environment.マジックストリングの後に/を付けて渡してください</param>
        private Exception FolderWriteTest(string appFolderPath)
        {
            // CreateAppSaveDirectory reports failure as a returned exception, and the file test
            // runs only when it returns null.
            Exception exception = new Config().CreateAppSaveDirectory();

            if(exception == null) {
                try {
                    string testFilePath = appFolderPath + BOOTING_TEST_FILE_NAME;

                    if(File.Exists(testFilePath)) {
                        File.Delete(testFilePath);
                    }
                    // CreateText returns an open writer, and closing it releases the handle so the
                    // following Delete can succeed.
                    File.CreateText(testFilePath).Close();
                    if(File.Exists(testFilePath)) {
                        File.Delete(testFilePath);
                    }
                } catch(Exception ex) {
                    // Failures are returned, not thrown, so Boot can show them and ask the user.
                    exception = ex;
                }
            }

            return exception;
        }

        /// <summary>
        /// 優先度変更できるかテスト
        /// </summary>
        private Exception ChangePriorityTest(string pName, ref List<ErrorProcessInfo> errorProcessNames)
        {
            Exception error = null;
            Process[] setProcess = null;
            // A failed name lookup counts as no running processes, so the method returns null.
            try {
                setProcess = Process.GetProcessesByName(pName);
            } catch {
                setProcess = null;
            }
            int max = setProcess != null ? setProcess.Length : 0;
            for(int i = 0; i < max; i++) {
                try {
                    // Assigning the current priority changes nothing but still needs the right to
                    // modify the process, so a denial shows up as an exception.
                    setProcess[i].PriorityClass = setProcess[i].PriorityClass;
                } catch(Exception ex) {
                    // Only the last failure is kept.
                    error = ex;
                    //アクセス拒否正常に取れているかテスト
                    try {
                        bool isHit = false;
                        // Entries are matched by process Id, so a process hit again, for example
                        // by a duplicate name in the settings, is listed once.
                        for(int errorProcessIndex = 0; errorProcessIndex < errorProcessNames.Count; errorProcessIndex++) {
                            if(errorProcessNames[errorProcessIndex].ID == setProcess[i].Id) {
                                isHit = true;
                                break;
                            }
                        }
                        if(!isHit) {
                            errorProcessNames.Add(new ErrorProcessInfo() { ID = setProcess[i].Id, Name = pName });
                        }
                    } catch {
                    }
                }
                // Each process object is disposed whether or not the test failed.
                setProcess[i].Dispose();
                setProcess[i] = null;
            }
            setProcess = null;

            return error;
        }

        /// <summary>
        /// ~Ver0.3.0 設定フォーマットを更新するために作った関数
        /// </summary>
        private void UpdateCheckProcessConfig()
        {
            // Conversion runs only while the new list has no entries.
            if(Config.UserSettings.checkProcessList == null || Config.UserSettings.checkProcessList.Count == 0) {
                // The loop stops at the shortest of the three rows: with 3 names, 2 priorities and
                // 3 enable flags, 2 entries are made.
                for(int i = 0; i < Config.UserSettings.checkProcess[(int)SettingCheckProcess.ProcessName].Length
                    && i < Config.UserSettings.checkProcess[(int)SettingCheckProcess.Priority].Length
                    && i < Config.UserSettings.checkProcess[(int)SettingCheckProcess.Enable].Length; i++) {
                    string processorAffinity = "";
                    // When checkProcess has no affinity row, the affinity stays an empty string.
                    if(Config.UserSettings.checkProcess.Length > (int)SettingCheckProcess.ProcessorAffinity) {
                        processorAffinity = Config.UserSettings.checkProcess[(int)SettingCheckProcess.ProcessorAffinity][i];
                    }
                    // bool.Parse throws on any text other than true or false in any letter case,
                    // and that exception leaves this method.
                    bool isEnableFlag = bool.Parse(Config.UserSettings.checkProcess[(int)SettingCheckProcess.Enable][i]);

                    Config.UserSettings.checkProcessList.Add(
                        new CheckProcessInfo() {
                            Enable = isEnableFlag,
                            Name = Config.UserSettings.checkProcess[(int)SettingCheckProcess.ProcessName][i],
                            Priority = PriorityInfo.StrToPriorityClass(Config.UserSettings.checkProcess[(int)SettingCheckProcess.Priority][i]),
                            ProcessorAffinity = processorAffinity
                        });
                }
                // The old rows are dropped after copying, so later saves contain only
                // checkProcessList.
                Config.UserSettings.checkProcess[(int)SettingCheckProcess.ProcessName] = null;
                Config.UserSettings.checkProcess[(int)SettingCheckProcess.Priority] = null;
                Config.UserSettings.checkProcess[(int)SettingCheckProcess.Enable] = null;
                Config.UserSettings.checkProcess = null;
            }
        }

        public void CreateListItem(out List<ListViewItem> listViewItems, out List<ErrorProcessInfo> errorProcessNames, out Exception exception, out long maxProcessorAffinityNumber)
        {
            //Ver0.3.0 設定フォーマットを更新
            this.UpdateCheckProcessConfig();

            listViewItems = new List<ListViewItem>();
            errorProcessNames = new List<ErrorProcessInfo>();
            exception = null;
            // -1 stays the result when no entry has an affinity string.
            maxProcessorAffinityNumber = -1;

            ListItem listitem = new ListItem();
            foreach(CheckProcessInfo userSettingCheckProcessInfoOne in Config.UserSettings.checkProcessList) {
                listViewItems.Add(listitem.CreateProcessPriorityListItem(userSettingCheckProcessInfoOne.Enable,
                    userSettingCheckProcessInfoOne.Name, userSettingCheckProcessInfoOne.Priority, userSettingCheckProcessInfoOne.ProcessorAffinity, userSettingCheckProcessInfoOne.WaitTime));
                // Disabled entries get a list item but no priority test.
                if(userSettingCheckProcessInfoOne.Enable) {
                    Exception ex = this.ChangePriorityTest(userSettingCheckProcessInfoOne.Name, ref errorProcessNames);
                    if(ex != null) {
                        // A later failing entry overwrites an earlier one, so only the last error
                        // is reported, while errorProcessNames collects every denied process.
                        exception = ex;
                    }
                }
                if(!string.IsNullOrEmpty(userSettingCheckProcessInfoOne.ProcessorAffinity)) {
                    // The affinity text is converted by ProcessorInfo.GetProcessorAffinitySum and
                    // kept as a long for the running maximum.
                    long processorAffinity = (long)ProcessorInfo.GetProcessorAffinitySum(userSettingCheckProcessInfoOne.ProcessorAffinity);
                    if(processorAffinity > maxProcessorAffinityNumber) {
                        maxProcessorAffinityNumber = processorAffinity;
                    }
                }
            }
        }

        public ResultState Boot()
        {
            //フォルダ書き込みテスト
            Exception exception = null;
            // If the folder already exists, no write test runs and exception stays null.
            if(!Directory.Exists(Config.ApplicationDataPath)) {
                exception = this.FolderWriteTest(Config.ApplicationDataPath);
                if(exception != null) {
                    ErrorTrace trace = new ErrorTrace();
                    Message.Show(null, false, string.Format(Properties.Resources.StartUp_Boot_FolderWriteTestError1_Message, trace.ExceptionTrace(exception, null))
                            , Properties.Resources.StartUp_Boot_FolderWriteTestError1_Title, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    DialogResult ret = Message.Show(null, false, Properties.Resources.StartUp_Boot_FolderWriteTestError2_Message,
                            Properties.Resources.StartUp_Boot_FolderWriteTestError2_Title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    // No, the default button, quits; Yes goes on to load the config anyway.
                    if(ret == DialogResult.No) {
                        return ResultState.Exit;
                    }
                }
            }

            //Config Load

            bool mainFileExists = File.Exists(Config.ConfigFilePath);
            // The state is set to Main even if that load failed; a failure is corrected to Backup
            // or None below.
            if(mainFileExists) {
                exception = XmlLoadHelper(Config.ConfigFilePath);
                _loadConfigState = LoadedConfigFile.Main;
            }
            // The backup is tried when the main file is missing or failed to load.
            if(!mainFileExists || exception != null) {
                if(File.Exists(Config.ConfigBackupFilePath)) {
                    Exception exception2 = XmlLoadHelper(Config.ConfigBackupFilePath);
                    // A successful backup load clears the main file's error. A failed backup load
                    // is discarded, so the main file's error is the one reported.
                    if(exception2 == null) {
                        _loadConfigState = LoadedConfigFile.Backup;
                        exception = null;
                    }
                }
            }

            // With neither file present, exception is still null, so Boot returns OK with
            // LoadConfigState None.
            if(exception != null) {
                //コンフィグファイル壊れてるかな？
                _loadConfigState = LoadedConfigFile.None;
                // ShowLoadErrorMessage decides whether startup continues, and only its Exit result
                // stops startup.
                Config.State configState = new Config().ShowLoadErrorMessage(exception);
                if(configState == Config.State.Exit) {
                    return ResultState.Exit;
                }
            }
            return ResultState.OK;
        }

        /// <summary>
        /// Returns null on success, or else the exception from the last attempt.
        /// </summary>
        internal static Exception XmlLoadHelper(string path)
        {
            Exception exception = null;
            // There are up to 15 attempts, with a 1 second pause after each IOException except the
            // last, so a locked file is waited on for about 14 seconds in all.
            for(int i = 0; i < 15; i++) {
                try {
                    new Config().XmlLoad(path);
                    exception = null;
                } catch(IOException ex) {
                    exception = ex;
                    if(i + 1 < 15) {
                        Thread.Sleep(1000);
                        continue;
                    }
                } catch(Exception ex) {
                    // Any exception other than IOException ends the retries at once.
                    exception = ex;
                }
                // Reached after a success or a failure that is not retried, and it ends the loop.
                break;
            }
            return exception;
        }
    }
}
