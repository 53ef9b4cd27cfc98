/*
 * A dialog for editing one list entry. The caller fills ProcessName, ProcessPriority,
 * ProcessorAffinitys and WaitTime before showing it, and Load copies those values into the
 * controls. Save copies the edited values back into the same properties, sets ChangeEnable and
 * closes the form. If the dialog is closed any other way, ChangeEnable keeps whatever value the
 * caller left in it, which is false unless the caller set it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationPriorityChanger
{
    /// <summary>
    /// List項目編集用Form
    /// </summary>
    public partial class EditProcess : Form
    {
        /// <summary>
        /// 編集後の設定を適用するかどうか
        /// </summary>
        public bool ChangeEnable { get; set; }

        /// <summary>
        /// 編集後の設定 プロセス名
        /// </summary>
        public string ProcessName { get; set; }

        /// <summary>
        /// 編集後の設定 プロセス優先度
        /// </summary>
        public string ProcessPriority { get; set; }

        /// <summary>
        /// 編集後の設定 プロセスアフィニティ設定
        /// </summary>
        public string ProcessorAffinitys { get; set; }

        /// <summary>
        /// 編集後の設定 優先度監視間隔
        /// </summary>
        public int WaitTime { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EditProcess()
        {
            // The icon is cloned so this form owns its own Icon object, which
            // EditProcess_FormClosed then disposes.
            InitializeComponent();

            // アイコン設定
            this.Icon = ((Icon)Properties.Resources.icon.Clone());
        }

        /// <summary>
        /// フォームロード時イベント
        /// </summary>
        private void EditProcess_Load(object sender, EventArgs e)
        {
            //現行のプロセス設定値をフォームに反映
            this.textBoxProcessName.Text = this.ProcessName;
            // Selects the priority entry that matches the stored priority text.
            this.userControlAdvancedSettings.PriorityComboBox_SetIndex(this.ProcessPriority);

            // An empty or null affinity string means no restriction, so every core is checked.
            if (string.IsNullOrEmpty(this.ProcessorAffinitys))
            {
                //設定が無い場合は全部使用する
                this.userControlAdvancedSettings.CpuList_SetCheckAll();
            }
            else
            {
                //コンマで文字列分割し配列に格納
                string[] arrayAffinityList = this.ProcessorAffinitys.Split(',');
                // The affinity string holds 1-based core numbers separated by commas. For example,
                // "1,3" checks the items with keys 0 and 2. Entries that do not parse as integers
                // are skipped.
                int coreIndex = 0;
                for (int iterator = 0; iterator < arrayAffinityList.Length; iterator++)
                {
                    //intに変換
                    if (Int32.TryParse(arrayAffinityList[iterator], out coreIndex))
                    {
                        //checkbox用のキーに変換(1オリジン→0オリジン)
                        coreIndex--;
                        //checkboxキーにマッチしているアイテムのチェックボックスをON
                        this.userControlAdvancedSettings.CpuList_ItemCheck(coreIndex, true);
                    }
                }
                arrayAffinityList = null;
            }

            //数値をNumUpDownに設定
            this.userControlAdvancedSettings.NumericUpDownWaitTime.Value = this.WaitTime;
        }

        /// <summary>
        /// The process name field is read-only until this box is ticked.
        /// </summary>
        private void checkBoxEditProcessName_CheckedChanged(object sender, EventArgs e)
        {
            //チェックしていたらプロセス名編集可能
            this.textBoxProcessName.ReadOnly = !this.checkBoxEditProcessName.Checked;
        }

        /// <summary>
        /// An empty name leaves the dialog open and changes nothing. Otherwise the values are
        /// copied back in order, and ChangeEnable is set last.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            //テキストが未入力なら処理しない
            if (string.IsNullOrEmpty(this.textBoxProcessName.Text)) return;
            //変更後の設定を読み込み格納
            this.ProcessName = this.textBoxProcessName.Text;
            // The selected priority is stored as text, the same form that Load passes to
            // PriorityComboBox_SetIndex.
            this.ProcessPriority = this.userControlAdvancedSettings.PriorityComboBox_GetSelectText() ;
            string processAffinity = null;
            // On success processAffinity carries the comma-separated core list to store; on failure
            // the dialog stays open and the properties set above are already overwritten.
            if (this.userControlAdvancedSettings.CpuList_CheckProcessorAffinitys(this, ref processAffinity))
            {
                this.ProcessorAffinitys = processAffinity;
            }
            else
            {
                return;
            }
            processAffinity = null;
            this.WaitTime = (int)this.userControlAdvancedSettings.NumericUpDownWaitTime.Value;
            // The caller reads this flag after the dialog closes to decide whether to apply the
            // properties. It is reached only after every value above has been stored.
            this.ChangeEnable = true;

            // Closing raises FormClosed, which disposes the icon cloned in the constructor.
            this.Close();
        }

        /// <summary>
        /// フォーム解放時の処理
        /// </summary>
        private void EditProcess_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Disposes the icon cloned in the constructor.
            if (this.Icon != null) this.Icon.Dispose();
        }
    }
}
