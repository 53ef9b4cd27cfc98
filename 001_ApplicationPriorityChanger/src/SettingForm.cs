/*
 * Loads Config.UserSettings into the controls, turns on the Apply button whenever a control is
 * edited, and writes the controls back to Config.UserSettings on Apply, or on OK while Apply is
 * still on. SettingChange is cleared on load and set by each save, so after the form closes it
 * shows whether anything was saved. The form can also run StartupRegister.exe from the entry
 * assembly's folder and blocks until that program exits.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using NiMessage;

namespace ApplicationPriorityChanger
{
    internal partial class SettingForm : Form
    {
        private string startupRegisterPath = null;

        public bool SettingChange {
            get;
            set;
        }

        private string StartupRegisterPath {
            get {
                return startupRegisterPath;
            }
        }

        public SettingForm()
        {
            this.InitializeComponent();
            // The form owns this cloned icon and disposes it in SettingForm_FormClosed.
            this.Icon = (Icon)ApplicationPriorityChanger.Properties.Resources.icon.Clone();
        }

        /// <summary>
        /// Setting the checkboxes, radio buttons and interval fires their changed handlers, which
        /// turn Apply on, so Apply is turned off again only after every value has been assigned. An
        /// interval outside the control's range of 1 to int.MaxValue makes the Value setter throw.
        /// </summary>
        private void Setting_Load(object sender, EventArgs e)
        {
            //スタートアップ時に最小化させる
            this.checkBoxStartForHide.Checked = Config.UserSettings.hideStart;

            //設定を保存時に自動で反映する
            this.checkBoxAutoSave.Checked = Config.UserSettings.autoSave;

            //プロセス監視間隔の設定
            this.numericUpDownProcessWatchInterval.Value = Config.UserSettings.processWatchTimerInterval;
            this.radioButtonProcessWatchTimeSec.Checked = Config.UserSettings.processWatchTimerSecondInterval;
            // The unit is one bool, true for seconds and false for milliseconds, so exactly one
            // radio button ends up checked.
            this.radioButtonProcessWatchTimeMilliSec.Checked = !Config.UserSettings.processWatchTimerSecondInterval;

            //スタートアップ登録アプリケーション
            startupRegisterPath = Assembly.GetEntryAssembly().Location;
            // If Location is empty, the path stays empty, File.Exists returns false, and the
            // button is disabled.
            if(!string.IsNullOrEmpty(startupRegisterPath)) {
                startupRegisterPath = Path.GetDirectoryName(startupRegisterPath) + Path.DirectorySeparatorChar + "StartupRegister.exe";
            }
            if(!File.Exists(this.StartupRegisterPath)) {
                this.buttonStartStartupRegister.Enabled = false;
            }

            //設定変更を一つのフォーム上のみで更新判定
            this.SettingChange = false;

            //フォーム読み込み時は、適用ボタンを無効化する
            this.buttonApply.Enabled = false;
        }

        private void Save()
        {
            //通常設定の保存
            //スタートアップ時に最小化させる
            Config.UserSettings.hideStart = this.checkBoxStartForHide.Checked;

            //設定を保存時に自動で反映する
            Config.UserSettings.autoSave = this.checkBoxAutoSave.Checked;

            //プロセス監視間隔の設定
            Config.UserSettings.processWatchTimerInterval = (int)this.numericUpDownProcessWatchInterval.Value;
            // Only the seconds button is read, so milliseconds is stored as false.
            Config.UserSettings.processWatchTimerSecondInterval = this.radioButtonProcessWatchTimeSec.Checked;

            // This is set even when the saved values equal the old ones.
            this.SettingChange = true; 
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // An enabled Apply means there are unsaved edits, and after Apply has saved, OK does
            // not save a second time.
            if(this.buttonApply.Enabled) {
                this.Save();
            }
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            //設定フォームを閉じるだけ
            this.Close();
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            //通常設定の保存
            this.Save();

            //適用ボタンのみ無効化する
            this.buttonApply.Enabled = false;
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            this.buttonApply.Enabled = true;
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            this.buttonApply.Enabled = true;

        }

        private void numericUpDown1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing in the box enables Apply before ValueChanged fires, so OK still saves a value
            // that is only typed.
            this.buttonApply.Enabled = true;
        }

        private void buttonStartStartupRegister_Click(object sender, EventArgs e)
        {
            //StartupRegisterアプリケーションを起動する
            try {
                // WaitForExit runs on the UI thread, so the settings form stays unresponsive until
                // StartupRegister exits.
                using(Process proc = Process.Start(this.StartupRegisterPath)) {
                    proc.WaitForExit();
                }
            } catch(Exception ex) {
                // Any start or wait failure is shown with an empty caption and is not thrown
                // further.
                Message.Show(this, ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void SettingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if(this.Icon != null) {
                this.Icon.Dispose();
            }
        }
    }
}
