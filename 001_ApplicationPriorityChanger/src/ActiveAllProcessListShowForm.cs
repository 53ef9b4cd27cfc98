/*
 * Shows a checkable list of running programs, one row per distinct executable path, so the user
 * can pick process names to add. On load the form locks its close box and OK button and starts a
 * BackgroundWorker. The worker enumerates processes on a background thread and builds rows into
 * addItemList without touching the ListView. The completion handler, back on the UI thread, adds
 * all rows at once, sorts by file name and unlocks the form. The caller sets
 * MainProcessWatchListItemNames before ShowDialog and reads AddedProcessNames after the dialog
 * closes; it stays null unless OK is pressed with rows checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace ApplicationPriorityChanger {
    public partial class ActiveAllProcessListShowForm : Form {
        /// <summary>
        /// These values match the cell order built in DoWork: item.Text is subitem 0, then path,
        /// process name, file name with extension and priority are added as subitems 1 to 4, so
        /// casting these values reads the right cells.
        /// </summary>
        private enum ProcessPrioritySetListIndex : int { CheckBox = 0, FilePath, ProcessName, FileName, Prioriry }
        /// <summary>
        /// Created in Load before the worker starts, filled only on the worker thread and read only
        /// in RunWorkerCompleted, so the two threads never use it at the same time.
        /// </summary>
        private List<ListViewItem> addItemList;
        private ListViewItemComparer listViewItemSorter;
        private SortOrder listViewLastItemSortOrder;
        /// <summary>
        /// Starts at 0 while listViewLastItemSortOrder starts at SortOrder.None, so even a first
        /// click on column 0 falls into the toggle branch and yields Ascending.
        /// </summary>
        private short listViewLastClickColumn = 0;

        /// <summary>
        /// Holds the ProcessName cell of each checked row, e.g. "notepad" for a row whose path ends
        /// in notepad.exe.
        /// </summary>
        public string[] AddedProcessNames { get; set; }
        /// <summary>
        /// The worker reads this to tint rows whose process name is already in the list, so it must
        /// be set before the dialog is shown.
        /// </summary>
        public List<string> MainProcessWatchListItemNames { get; set; }

        public ActiveAllProcessListShowForm() {
            InitializeComponent();

            //アプリケーションアイコンを設定します。
            this.Icon = (System.Drawing.Icon)Properties.Resources.icon.Clone();
        }

        //===================================================
        // フォームイベントデリゲードメソッド
        //===================================================
        /// <summary>
        /// フォームロードイベントです。
        /// </summary>
        private void ActiveAllProcessListShowForm_Load(object sender, EventArgs e) {
            // The close box and OK stay off until RunWorkerCompleted turns them back on, so the
            // dialog cannot close while the worker is still filling addItemList.
            this.ControlBox = false;
            this.buttonOk.Enabled = false;
            this.addItemList = new List<ListViewItem>();
            this.ProcessPrioritySetList.SuspendLayout();
            // DoWork runs on a thread-pool thread; RunWorkerCompleted is raised back on the UI
            // thread, where the ListView can be touched.
            this.backgroundWorker.RunWorkerAsync();
        }

        //---------------------------------------------------
        // OKボタンクリック
        //---------------------------------------------------
        private void buttonOk_Click(object sender, EventArgs e) {
            // Names are copied in CheckedItems order; the array is sized to the checked count so
            // every slot is filled.
            if(this.ProcessPrioritySetList.CheckedItems.Count > 0) {
                this.AddedProcessNames = new string[this.ProcessPrioritySetList.CheckedItems.Count];
                for(int i = 0; i < this.AddedProcessNames.Length; i++) {
                    this.AddedProcessNames[i] = this.ProcessPrioritySetList.CheckedItems[i].SubItems[(int)ProcessPrioritySetListIndex.ProcessName].Text;
                }
            } else {
                //チェックなしなら警告
                DialogResult drs = Message.Show(this, Properties.Resources.ActiveAllProcessListShowForm_buttonOk_Click_CheckedItemsError_MessageBox_Message,
                                                    Properties.Resources.ActiveAllProcessListShowForm_buttonOk_Click_CheckedItemsError_MessageBox_Title,
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk,
                                                    MessageBoxDefaultButton.Button2);
                // No keeps the dialog open; Yes falls through to Close with AddedProcessNames left
                // as it was, null on a first pass.
                if(drs == DialogResult.No) {
                    return;
                }
            }
            this.Close();
        }

        //---------------------------------------------------
        // 「ファイルのある場所を開く」メニュー
        //---------------------------------------------------
        private void OpenFileDirectoryToolStripMenuItem_Click(object sender, EventArgs e) {
            // The menu can open with no row selected; otherwise only the first selected row is
            // used.
            if(this.ProcessPrioritySetList.SelectedItems.Count == 0) {
                return;
            }

            // The "/select," switch followed by a path makes Explorer open the containing folder
            // with that file highlighted; any failure is reported with its trace instead of
            // propagating.
            try {
                //エクスプローラーに、ファイルの存在するディレクトリを開いてもらう。
                Process.Start("explorer.exe", @"/select," + this.ProcessPrioritySetList.SelectedItems[0].SubItems[(int)ProcessPrioritySetListIndex.FilePath].Text);
            } catch(Exception ex) {
                NiSysCore.ErrorTrace error = new NiSysCore.ErrorTrace();
                Message.Show(this, String.Format(Properties.Resources.ActiveAllProcessListShowForm_OpenFileDirectoryToolStripMenuItem_Click_Error_MessageBox_Message, error.ExceptionTrace(ex, null)), Properties.Resources.ActiveAllProcessListShowForm_OpenFileDirectoryToolStripMenuItem_Click_Error_MessageBox_Title,
                             MessageBoxButtons.OK, MessageBoxIcon.Error,
                             MessageBoxDefaultButton.Button1);
            }
        }

        //============================================
        // BackgroudWorkerイベントデリゲードメソッド
        //============================================
        /// <summary>
        /// 別スレッドで起動・実行する処理です。
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e) {
            // Frees each Process handle as soon as its row is built or skipped; exceptions from
            // Dispose are swallowed so one bad handle cannot stop the loop.
            Action<Process> disposingProcessAndSetNullAction = p => {
                try { p?.Dispose(); } catch(Exception) { }
                p = null;
            };

            string processName = null;
            string processFilePath = null;
            string priorityClass = null;
            bool checkPriorityClass = false;
            // A single template item is filled for each process and copied into addItemList, so
            // the template itself is never shown.
            ListViewItem item = new ListViewItem();
            // A snapshot taken once; processes started later do not appear.
            Process[] pArray = Process.GetProcesses();

            if(pArray != null && pArray.Length > 0) {
                List<string> doubleCheckList = new List<string>(pArray.Length);
                for(int i = 0; i < pArray.Length; i++) {
                    //プロセスの実ファイルのパスを取得します。
                    try {
                        // MainModule throws for processes whose modules this process cannot read,
                        // such as many system processes; those get no row at all.
                        processFilePath = pArray[i].MainModule.FileName;
                    } catch(Exception) {
                        disposingProcessAndSetNullAction(pArray[i]);
                        continue;
                    }

                    //リスト内に同じファイルがないかチェックします。
                    bool duplicate = false;
                    for(int j = 0; j < doubleCheckList.Count; j++) {
                        // Case-insensitive substring match: the new path counts as a duplicate if
                        // it occurs anywhere inside an earlier path, so a second instance of
                        // "C:\Apps\App.exe" finds the earlier "c:\apps\app.exe" and is skipped.
                        if(doubleCheckList[j].IndexOf(processFilePath, StringComparison.OrdinalIgnoreCase) > -1) {
                            duplicate = true;
                            break;
                        }
                    }
                    if(duplicate) {
                        disposingProcessAndSetNullAction(pArray[i]);
                        continue;
                    }
                    doubleCheckList.Add(processFilePath);

                    //プロセスの優先度クラスを取得します。
                    priorityClass = Properties.Resources.ProcessPriorityClass_Unknown;
                    // Writing the priority back as it was read tests whether this process may
                    // change it; if the read or the write throws, checkPriorityClass is false and
                    // the row is tinted Silver, but it is still listed, with the Unknown text if
                    // the read failed.
                    try {
                        priorityClass = PriorityInfo.PriorityClassToStr(pArray[i].PriorityClass);
                        //プロセスの優先度クラスを再度セットして権限を取得できるか調べます。
                        pArray[i].PriorityClass = pArray[i].PriorityClass; //これ大事。
                        checkPriorityClass = true;
                    } catch(Exception) {
                        checkPriorityClass = false;
                    }

                    //リストに設定します。
                    try {
                        // An exception while building the row skips only that row; the process is
                        // still disposed below.
                        processName = pArray[i].ProcessName;
                        // One item is reused for every row. Each row is a copy of it, and its
                        // subitems are cleared afterwards.
                        item.Checked = false;
                        // Setting Text first recreates subitem 0 after the previous Clear, so the
                        // path added next lands at index 1 again.
                        item.Text = "";
                        item.SubItems.Add(processFilePath); //パス
                        item.SubItems.Add(processName);     //ファイル名(拡張子なし)
                        item.SubItems.Add(Path.GetFileName(processFilePath)); //ファイル名(拡張子あり)
                        item.SubItems.Add(priorityClass);   //現在の優先度
                        //既にメイン監視リスト内にあったら色変え
                        if(this.MainProcessWatchListItemNames.Contains(processName)) {
                            // Pink takes precedence: a process already in the list is pink even if
                            // its priority could not be set.
                            item.BackColor = System.Drawing.Color.Pink;
                        } else {
                            //権限をなしによる制限を受けたら色変え
                            if(!checkPriorityClass) { item.BackColor = System.Drawing.Color.Silver; }
                        }
                        //リスト追加
                        this.addItemList.Add(ListItem.Copy(item));
                        // Drops this row's cells so the next process does not add its cells after
                        // these ones.
                        item.SubItems.Clear();
                    } catch(Exception) {
                    }
                    disposingProcessAndSetNullAction(pArray[i]);
                }
                doubleCheckList.Clear();
                doubleCheckList = null;
            }
            pArray = null;
            item = null;
        }
        /// <summary>
        /// 別スレッドでの処理が完了した時に実行する処理です。
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // All rows go in with one AddRange while layout is suspended from Load, instead of one
            // insert per process.
            if(this.addItemList.Count > 0) { this.ProcessPrioritySetList.Items.AddRange(this.addItemList.ToArray()); }
            this.addItemList.Clear();
            //ファイル名で並び替え
            this.ProcessPrioritySetList_Sort((int)ProcessPrioritySetListIndex.FileName);
            //フォームを閉じるボタン有効
            this.ControlBox = true;
            //OKボタン有効
            this.buttonOk.Enabled = true;
            //説明パネル無効にする
            this.panel.Enabled = false;
            //説明パネル非表示にする
            this.panel.Visible = false;
        }

        //===================================================
        // フォーム終了イベントデリゲードメソッド
        //===================================================
        private void ActiveAllProcessListShowForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Drops the comparer and the item buffer when the dialog closes.
            if(this.listViewItemSorter != null) {
                this.listViewItemSorter = null;
            }
            if(this.addItemList != null) {
                this.addItemList.Clear();
                this.addItemList = null;
            }
#pragma warning disable 0219
            // The icon is the clone made in the constructor, so disposing it leaves the shared
            // resource icon untouched.
            if(this.Icon != null) this.Icon.Dispose(); //MSDN的にはフォームでは呼ばなくてもいいらしいけど一応。
#pragma warning restore 0219
        }

        //===================================================
        // ヘルプボタンメソッド
        //===================================================
        private void buttonHelp_Click(object sender, EventArgs e) {
            Message.Show(this, Properties.Resources.ActiveAllProcessListShowForm_buttonHelp_Click_MessageBox_Message,
                               Properties.Resources.ActiveAllProcessListShowForm_buttonHelp_Click_MessageBoxTitle,
                               MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        //===================================================
        // ProcessPrioritySetListイベントデリゲードメソッド
        //===================================================
        /// <summary>
        /// クリックで並び替えイベントです。
        /// </summary>
        private void ProcessPrioritySetList_ColumnClick(object sender, ColumnClickEventArgs e) {
            // Each header click re-sorts on that column; see the sort method for how the direction
            // toggles.
            this.ProcessPrioritySetList_Sort(e.Column);
        }

        //===================================================
        // サブメソッド
        //===================================================
        //---------------------------------------------------
        // プロセスリストの並び替え
        //---------------------------------------------------
        private void ProcessPrioritySetList_Sort(int colmun) {
            this.ProcessPrioritySetList.SuspendLayout();

            // A new comparer is built on every call; the index array lists the five fields in the
            // same order as the ListView columns.
            this.listViewItemSorter = new ListViewItemComparer();
            this.listViewItemSorter.ColumnsList = new ListItem.ProcessPriorityListIndex[] {
                ListItem.ProcessPriorityListIndex.Check,
                ListItem.ProcessPriorityListIndex.FilePath,
                ListItem.ProcessPriorityListIndex.ProcessName,
                ListItem.ProcessPriorityListIndex.FileName,
                ListItem.ProcessPriorityListIndex.ProcessPriority,
            };
            //ListViewItemSorter プロパティでカスタム並べ替えオブジェクトを少なくとも 1 つ割り当てます。
            this.ProcessPrioritySetList.ListViewItemSorter = this.listViewItemSorter;

            //ユーザーがリストビュー コントロールの列をクリックしたときの並び替え列を変更。
            this.listViewItemSorter.Column = colmun;

            //ソート順序決定
            if(this.listViewLastClickColumn == colmun) {
                // Same column as last time flips the direction: after load sorts by FileName (3)
                // ascending, clicking that header again gives Descending, while clicking the path
                // column (1) gives Ascending and makes 1 the last column.
                if(this.listViewLastItemSortOrder == SortOrder.Ascending) {
                    this.listViewLastItemSortOrder = SortOrder.Descending;
                } else {
                    this.listViewLastItemSortOrder = SortOrder.Ascending;
                }
            } else {
                this.listViewLastItemSortOrder = SortOrder.Ascending;
                this.listViewLastClickColumn = (short)colmun;
            }
            //カスタム リスト ビュー アイテム コンパレータのソート オーダーを設定
            this.listViewItemSorter.Order = this.listViewLastItemSortOrder;

            //ソートを実行します。
            this.ProcessPrioritySetList.Sort();

            // Ends the layout suspension begun at the top of this method.
            this.ProcessPrioritySetList.ResumeLayout();
        }
    }
}
