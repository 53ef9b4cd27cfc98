/*
 * Finds, loads and saves the settings XML under ApplicationDataPath, and turns failures into
 * prompts and a State result. Paths are built by plain string concatenation, so
 * ApplicationDataPath must end with a directory separator. XmlSave first makes sure the folder
 * exists through CreateAppSaveDirectory, then writes the settings through setting.SaveToXmlFile
 * and reports the outcome to the caller's AddLog callback. XmlLoad lets exceptions through;
 * ShowLoadErrorMessage takes such an exception, asks the user what to do and returns whether to
 * exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace ApplicationPriorityChanger {
    class Config {
        private const string CONFIG_FILE_NAME = "config.xml";
        private const string CONFIG_BACKUP_NAME = "config_backup.xml";

        //===================================================
        // プロパティメソッド
        //===================================================
        public static string ApplicationDataPath { get; set; }
        /// <summary>
        /// "C:\Data\" gives "C:\Data\config.xml"; without the trailing separator the result would
        /// be "C:\Dataconfig.xml".
        /// </summary>
        public static string ConfigFilePath { get { return ApplicationDataPath + CONFIG_FILE_NAME; } }
        public static string ConfigBackupFilePath { get { return ApplicationDataPath + CONFIG_BACKUP_NAME; } }
        /// <summary>
        /// Always returns setting.Instance, so every caller shares one settings object.
        /// </summary>
        public static setting UserSettings { get { return setting.Instance; } }

        //===================================================
        // フォルダがなければセーブ
        //===================================================
        public Exception CreateAppSaveDirectory() {
            // The failure is returned instead of thrown; null means the folder already existed or
            // was created.
            Exception exception = null;
            //ファイルが保存されているフォルダが無ければ作成する
            if(Directory.Exists(ApplicationDataPath) == false) {
                try {
                    Directory.CreateDirectory(ApplicationDataPath);
                } catch(Exception ex) {
                    exception = ex;
                }
            }
            return exception;
        }

        //===================================================
        // xml ロードするメソッド
        //===================================================
        public void XmlLoad(string path) {
            // Exceptions from loading reach the caller, which can pass them to
            // ShowLoadErrorMessage.
            setting.LoadFromXmlFile(path);
        }

        //===================================================
        // ファイル読み込みエラーの為の処理メソッド
        //===================================================
        public State ShowLoadErrorMessage(Exception exc) {
            bool exit = false;
            NiSysCore.ErrorTrace error = new NiSysCore.ErrorTrace();
            DialogResult drs = Message.Show(null, false,
                                            Properties.Resources.Config_ShowLoadErrorMessage_Message + "\r\n\r\n" + error.ExceptionTrace(exc, null), Properties.Resources.Config_ShowLoadErrorMessage_Title,
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Error,
                                            MessageBoxDefaultButton.Button1);
            // Yes opens the settings folder in the shell and ends with Exit; No leads to a second
            // question whose Yes also means Exit.
            if(drs == DialogResult.Yes) {
                Process.Start(Path.GetDirectoryName(Config.ConfigFilePath));
                exit = true;
            } else {
                drs = Message.Show(null, false,
                                   Properties.Resources.Config_ShowLoadErrorMessage_Exit_Message, Properties.Resources.Config_ShowLoadErrorMessage_Title,
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                                   MessageBoxDefaultButton.Button1);
                if(drs == DialogResult.Yes) exit = true;
            }
            // Exit tells the caller to quit; NG means the user chose to carry on despite the load
            // failure.
            if(exit) { return State.Exit; } else { return State.NG; }
        }

        //===================================================
        // ファイルセーブのための処理メソッド
        //===================================================
        public State XmlSave(IWin32Window owner, bool visible, Action<string, bool> AddLog) {
            Exception exception = null;

            //フォルダがなければ作る
            exception = this.CreateAppSaveDirectory();

            // A folder failure returns NG without trying to write the file.
            if(exception != null) {
                NiSysCore.ErrorTrace error = new NiSysCore.ErrorTrace();
                Message.Show(owner, false,
                             Properties.Resources.Config_XmlSave_CreatreDirectoryError_Message + System.Environment.NewLine + System.Environment.NewLine + error.ExceptionTrace(exception, null), Properties.Resources.Config_XmlSave_CreatreDirectoryError_Title,
                             MessageBoxButtons.OK, MessageBoxIcon.Error,
                             MessageBoxDefaultButton.Button1);
                error = null;
                exception = null;
                return State.NG;
            } else {
                try {
                    setting.SaveToXmlFile(Config.ConfigFilePath);
                    // AddLog's second argument is false here on success and true on the failure
                    // path below.
                    AddLog(Properties.Resources.Config_XmlSave_OK_Message, false);
                } catch(Exception ex) {
                    NiSysCore.ErrorTrace error = new NiSysCore.ErrorTrace();
                    // This save-error message passes the caller's visible flag, while the
                    // folder-error message above always passes false.
                    Message.Show(owner, visible,
                                 Properties.Resources.Config_XmlSave_FileSaveError_Message + System.Environment.NewLine + System.Environment.NewLine + error.ExceptionTrace(ex, null), Properties.Resources.Config_XmlSave_FileSaveError_Title,
                                 MessageBoxButtons.OK, MessageBoxIcon.Error,
                                 MessageBoxDefaultButton.Button1);
                    AddLog(Properties.Resources.Config_XmlSave_FileSaveError_Title + " → " + ex.Message, true);
                    return State.NG;
                }
                return State.OK;
            }
        }

        //===================================================
        // ステート
        //===================================================
        public enum State : short {
            /// <summary>
            /// Stored as short: OK is 0, NG 1 and Exit 2.
            /// </summary>
            OK = 0,
            NG,
            Exit,
        }
    }
}
