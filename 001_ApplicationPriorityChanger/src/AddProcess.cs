/*
 * Collects the settings for new processes to add: one or more names, a priority class, a CPU
 * affinity string and a wait time. Names come either from a read-only box filled by
 * ActiveAllProcessListShowForm or from a box the user types into, chosen by two radio buttons that
 * leave one input enabled at a time. AddButton_Click checks the inputs, fills the public
 * properties and sets ChangeEnable just before closing, so the caller should read the properties
 * only when ChangeEnable is true; every early return leaves it false. Priority, CPU list and wait
 * time are read from userControlAdvancedSettings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace ApplicationPriorityChanger {
    /// <summary>
    /// プロセスの追加用入力フォームクラスです。
    /// </summary>
    internal partial class AddProcess : Form {
        /// <summary>
        /// フォーム上で追加が確定したかどうかを取得または設定します。
        /// </summary>
        public bool ChangeEnable { get; set; }

        /// <summary>
        /// フォーム上で入力された監視対象プロセス名を取得または設定します。
        /// </summary>
        public string[] ProcessNames { get; set; }

        /// <summary>
        /// フォーム上で入力されたCPUの優先度を取得または設定します。
        /// </summary>
        public ProcessPriorityClass ProcessPriority { get; set; }
        /// <summary>
        /// フォーム上で入力されたCPUスレッドの割り当てを取得または設定します。
        /// </summary>
        public string ProcessAffinity { get; set; }
        /// <summary>
        /// フォーム上で入力された変更間隔を取得または設定します。
        /// </summary>
        public int WaitTime { get; set; }

        /// <summary>
        /// Passed on to the selection dialog so names already in the list are tinted there.
        /// </summary>
        public List<string> MainProcessWatchListItemNames { get; set; }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="parentVisible">親フォームが出ているかどうかです。</param>
        public AddProcess(bool parentVisible) {
            this.InitializeComponent();

            // When the parent window is hidden, Windows picks the position instead of the start
            // position set in the designer.
            if(!parentVisible) this.StartPosition = FormStartPosition.WindowsDefaultLocation;
            //アプリケーションアイコンを設定します。
            this.Icon = (System.Drawing.Icon)Properties.Resources.icon.Clone();
        }

        //===================================================
        // フォームメソッド
        //===================================================
        //---------------------------------------------------
        // ロードメソッド
        //---------------------------------------------------
        private void AddProcess_Load(object sender, EventArgs e) {
            //優先度項目を標準に選択
            this.userControlAdvancedSettings.PriorityComboBox_SetIndex(ProcessPriorityClass.Normal);
            //手動にチェック
            this.ManualRadioButton.Checked = true;
            //リストにチェック
            this.ListRadioButton.Checked = true;
            //CPUリストのチェックを全て入れる
            this.userControlAdvancedSettings.CpuList_SetCheckAll();
        }

        //---------------------------------------------------
        // ラジオボタン切り替えメソッド
        //---------------------------------------------------
        private void ListRadioButton_CheckedChanged(object sender, EventArgs e) {
            // Also runs when List is unchecked by picking Manual, so the selection button and box
            // are disabled then; Load checks Manual and then List so both handlers run and the
            // enabled states start in step.
            this.buttonOpenProcessSelectForm.Enabled = this.ListRadioButton.Checked;
            this.textBoxSelectProcessNames.Enabled = this.ListRadioButton.Checked;
        }
        private void ManualRadioButton_CheckedChanged(object sender, EventArgs e) {
            this.textBoxManualProcessNames.Enabled = this.ManualRadioButton.Checked;
        }

        //---------------------------------------------------
        // サブメソッド
        //---------------------------------------------------
        /// <summary>
        /// 渡されたカンマ区切りの文字列を解析して文字列配列に変換して返します。
        /// </summary>
        /// <param name="processName">カンマ区切りの文字列です。</param>
        /// <returns>処理結果が代入された文字列配列です。</returns>
        private string[] GetProcessNames(string processName) {
            // "a, b ,c" becomes {"a","b","c"}; "a,,b" keeps an empty middle element; a name with
            // no comma is not trimmed, so " a " stays as typed.
            string[] processNames = null;
            //カンマが含まれているかどうかで分岐。
            if(processName.Contains(",")) {
                //カンマが含まれている場合はカンマで分けます。
                processNames = processName.Split(',');
                //各要素の前後のスペースをTrimしておく
                for(int i = 0; i < processNames.Length; i++) {
                    processNames[i] = processNames[i].Trim();
                }
            } else {
                //カンマが含まれていない場合は単一アイテムのために新規配列を作成します。
                processNames = new string[] { processName };
            }
            return processNames;
        }

        //===================================================
        // 追加ボタンメソッド
        //===================================================
        //---------------------------------------------------
        // 追加ボタンクリックメソッド
        //---------------------------------------------------
        private void AddButton_Click(object sender, EventArgs e) {
            //カンマ区切りでプロセス名を分離させ配列で取得します。
            if(this.ListRadioButton.Checked && (!string.IsNullOrEmpty(this.textBoxSelectProcessNames.Text))) {
                // The selection box was filled by joining with ", ", so splitting and trimming
                // restores the original names.
                this.ProcessNames = this.GetProcessNames(this.textBoxSelectProcessNames.Text);
            } else if(this.ManualRadioButton.Checked && (!string.IsNullOrEmpty(this.textBoxManualProcessNames.Text))) {
                this.ProcessNames = this.GetProcessNames(this.textBoxManualProcessNames.Text);
            } else {
                // Reached when the chosen input is empty; nothing is set and ChangeEnable stays
                // false.
                Message.Show(this, Properties.Resources.AddProcess_AddButton_Click_Message, Properties.Resources.AddProcess_AddButton_Click_Title,
                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            //進行
            //優先番号を取得して対応するProcessPriorityClassに変換します。
            this.ProcessPriority = PriorityInfo.StrToPriorityClass(this.userControlAdvancedSettings.PriorityComboBox_GetSelectText());

            //注意(必ず注意)
            if(this.ProcessPriority == ProcessPriorityClass.RealTime) {
                // RealTime needs an explicit Yes; the default button is No, and No returns without
                // closing.
                DialogResult drs = Message.Show(this, Properties.Resources.AddProcess_AddButton_Click_ProcessPriorityClass_RealTime_Message,
                                                      Properties.Resources.AddProcess_AddButton_Click_ProcessPriorityClass_RealTime_Title,
                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                                                      MessageBoxDefaultButton.Button2);
                if(drs == DialogResult.No) { return; }
            }

            //CPU番号を取得して'0'を'1'に直し文字列に並び変えます。
            string processAffinity = null;
            // On false the method returns before setting ProcessAffinity, WaitTime or
            // ChangeEnable; on true the ref string holds the affinity text.
            if(!this.userControlAdvancedSettings.CpuList_CheckProcessorAffinitys(this, ref processAffinity)) {
                return;
            }
            this.ProcessAffinity = processAffinity;

            //待機時間を取得します。
            this.WaitTime = (int)this.userControlAdvancedSettings.NumericUpDownWaitTime.Value;

            processAffinity = null;
            // Set last, only after every property has been filled, so the caller never sees true
            // with partial values.
            this.ChangeEnable = true;

            this.Close();
        }

        //===================================================
        // リスト項目選択ボタンメソッド
        //===================================================
        //---------------------------------------------------
        // リスト項目選択ボタンクリックメソッド
        //---------------------------------------------------
        private void buttonOpenProcessSelectForm_Click(object sender, EventArgs e) {
            // The using block disposes the dialog after its AddedProcessNames has been read.
            using(ActiveAllProcessListShowForm processSelectForm = new ActiveAllProcessListShowForm()) {
                processSelectForm.MainProcessWatchListItemNames = this.MainProcessWatchListItemNames;
                processSelectForm.ShowDialog(this);
                // Null when the dialog closed without checked rows, which leaves the box
                // unchanged; {"notepad","calc"} becomes "notepad, calc".
                if(processSelectForm.AddedProcessNames != null) this.textBoxSelectProcessNames.Text = String.Join(", ", processSelectForm.AddedProcessNames);
            }
        }

        //===================================================
        // フォーム終了イベント
        //===================================================
        private void AddProcess_FormClosed(object sender, FormClosedEventArgs e) {
#pragma warning disable 0219
            // Disposes the icon clone created in the constructor.
            if(this.Icon != null) this.Icon.Dispose();
#pragma warning restore 0219
        }
    }
}
