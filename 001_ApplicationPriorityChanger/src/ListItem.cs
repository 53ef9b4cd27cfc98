using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ApplicationPriorityChanger
{
    /// <summary>
    /// ListViewItemの設定用クラス
    /// </summary>
    public class ListItem
    {
        /// <summary>
        /// One item is reused for every row and a copy is returned, so rows handed out never share
        /// state with later calls.
        /// </summary>
        private ListViewItem item = null;

        /// <summary>
        /// ListViewItemのサブアイテム番号
        /// </summary>
        public enum ProcessPriorityListIndex
        {
            /// <summary>
            /// チェック有無
            /// </summary>
            Check = 0,
            /// <summary>
            /// プロセス名
            /// </summary>
            ProcessName = 1,
            /// <summary>
            /// プロセス優先度
            /// </summary>
            ProcessPriority = 2,
            /// <summary>
            /// プロセスアフィニティ
            /// </summary>
            ProcessAffinity = 3,
            /// <summary>
            /// 優先度監視間隔
            /// </summary>
            WaitTime = 4,
            /// <summary>
            /// プロセス優先度変更回数
            /// </summary>
            ChangedCount = 5,
            /// <summary>
            /// ファイルパス
            /// </summary>
            FilePath = 6,
            /// <summary>
            /// ファイル名
            /// </summary>
            FileName = 7
        }

        /// <summary>
        /// ListViewItemのアイテム作成
        /// </summary>
        /// <returns>ListViewItem</returns>
        public ListViewItem CreateProcessPriorityListItem(bool check, string pName, ProcessPriorityClass pPriority, string pAffinitys, int waitTime)
        {
            // Clearing subitems also removes the item's own text slot, so the empty text below
            // recreates index 0 for the Check column.
            this.item.SubItems.Clear();	//サブアイテムをクリア
            this.item.Checked = check;	    //チェックボックスを設定
            this.item.Text = "";	        //テキストを設定

            this.item.SubItems.Add(pName);	//サブアイテムを追加
            this.item.SubItems.Add(PriorityInfo.PriorityClassToStr( pPriority));	//サブアイテムを追加
            this.item.SubItems.Add(pAffinitys);	//サブアイテムを追加
            this.item.SubItems.Add(waitTime.ToString());	//サブアイテムを追加
            // Placeholder for the change count column; FilePath and FileName slots are not added
            // here, so rows built this way hold indexes 0 to 5 only.
            this.item.SubItems.Add("");	//サブアイテムを追加

            return Copy(this.item);
        }

        /// <summary>
        /// A copy of the item made from its texts, check and colour. Mono's ListViewItem.Clone
        /// leaves the copy's subitems tied to the source item, and a list then draws them blank.
        /// </summary>
        public static ListViewItem Copy(ListViewItem item)
        {
            string[] texts = new string[item.SubItems.Count];
            for (int i = 0; i < texts.Length; i++)
                texts[i] = item.SubItems[i].Text;
            return new ListViewItem(texts) { Checked = item.Checked, BackColor = item.BackColor };
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ListItem()
        {
            this.item = new ListViewItem();
        }
    }
}
