/*
 * Orders ListView rows for column sorting. _columnsList maps each displayed column index to the
 * kind of data that column holds, and that kind picks the comparison. The text is always read from
 * the subitem at the displayed index. Setting Column to the column already being sorted flips the
 * order, which supports click-to-toggle sorting. The raw result is negated for Descending and
 * forced to 0 for None.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace ApplicationPriorityChanger
{
    /// <summary>
    /// ListViewItemのソート用クラス
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        /// <summary>
        /// ソート情報のみを格納するプロパティ
        /// </summary>
        private int _column;
        /// <summary>
        /// Ascending or Descending is flipped by the Column setter. None is left unchanged.
        /// </summary>
        private SortOrder _order;
        /// <summary>
        /// Indexed by displayed column number. Each entry names which field that column shows.
        /// </summary>
        private ListItem.ProcessPriorityListIndex[] _columnsList;

        /// <summary>
        /// ソート対象のColumn番号
        /// </summary>
        public int Column
        {
            get
            {
                return _column;
            }

            // Example: the sort is on column 2, Ascending. Setting column 2 again makes it
            // Descending. Setting column 3 then keeps Descending and only changes the column.
            set
            {
                //ソート対象のColumnが直前のソート対象の列と同じなら、SortOrderも判定しなおす
                if (_column == value)
                {
                    if (_order == SortOrder.Ascending)
                        _order = SortOrder.Descending;
                    else if (_order == SortOrder.Descending)
                        _order = SortOrder.Ascending;
                }

                _column = value;
            }
        }

        /// <summary>
        /// ソートの昇降
        /// </summary>
        public SortOrder Order
        {
            get
            {
                return _order;
            }
            set
            {
                _order = value;
            }
        }

        /// <summary>
        /// ListviewのSubItemの配置に関するプロパティ
        /// </summary>
        public ListItem.ProcessPriorityListIndex[] ColumnsList
        {
            // Lets the owner replace the column map when the column layout changes.
            set
            {
                _columnsList = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="col">ソートの対象列</param>
        /// <param name="ord">ソートの昇順・降順</param>
        /// <param name="cmod">Columnのインデックス早見表</param>
        public ListViewItemComparer(int col, SortOrder ord, ListItem.ProcessPriorityListIndex[] cmod)
        {
            // 既定のコンストラクター値をセットする
            _column = col;
            _order = ord;
            _columnsList = cmod;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ListViewItemComparer()
        {
            // 既定のコンストラクター値をセットする
            _column = 0;
            _order = SortOrder.Ascending;
            // The single default entry is Check, so column 0 compares every pair as equal until
            // ColumnsList is assigned.
            _columnsList = new ListItem.ProcessPriorityListIndex[1];
        }

        /// <summary>
        /// ListViewItemのソート
        /// </summary>
        public int Compare(object x, object y)
        {
            // The result is held as a long and cast back to int on return.
            long sortResult = 0;

            //丸ごと受け取り
            ListViewItem listItemX = (ListViewItem)x;
            ListViewItem listItemY = (ListViewItem)y;

            //優先度と待ち時間の比較用の数値用意
            int itemValueX = 0;
            int itemValueY = 0;

            // The field kind comes from the map, while the text is read from the subitem at
            // _column.
            switch (_columnsList[_column])
            {
                //チェックボックス
                case ListItem.ProcessPriorityListIndex.Check:
                    // Checkbox columns impose no order, so every pair stays 0.
                    break;
                //プロセス優先度
                case ListItem.ProcessPriorityListIndex.ProcessPriority:
                    // Priority names are turned into numbers, and their difference gives the
                    // order.
                    itemValueX = PriorityInfo.PriorityStrToInt(listItemX.SubItems[_column].Text);
                    itemValueY = PriorityInfo.PriorityStrToInt(listItemY.SubItems[_column].Text);
                    sortResult = itemValueX - itemValueY;
                    break;
                //プロセスアフィニティ
                //プロセスの中でアフィニティだけ、複雑なリストを格納してるので専用の処理を入れる
                case ListItem.ProcessPriorityListIndex.ProcessAffinity:

                    //アフィニティのリストを格納する配列
                    string[] affinityX = null;
                    string[] affinityY = null;

                    //nullまたは空文字だったらコンマで分割しない
                    if (!string.IsNullOrEmpty(listItemX.SubItems[_column].Text))
                    {
                        // Absent affinity lists are left null, so the cases below can rank them.
                        affinityX = listItemX.SubItems[_column].Text.Split(',');
                    }
                    if (!string.IsNullOrEmpty(listItemY.SubItems[_column].Text))
                    {
                        affinityY = listItemY.SubItems[_column].Text.Split(',');
                    }

                    //両方ともにアフィニティを指定してなければ
                    if (affinityX == null && affinityY == null)
                    {
                        // A row with no affinity sorts before a row that has one.
                        sortResult = 0;
                    }
                    else if (affinityX != null && affinityY == null)
                    {
                        sortResult = 1;
                    }
                    else if (affinityX == null && affinityY != null)
                    {
                        sortResult = -1;
                    }
                    else
                    {
                        //最大値確定
                        int affinityLengthMax = affinityX.Length;
                        // Compares entry by entry up to the shorter list's length.
                        if (affinityLengthMax > affinityY.Length) affinityLengthMax = affinityY.Length;

                        //データ型変換
                        for (int i = 0; i < affinityLengthMax; i++)
                        {
                            // Each entry must be an integer text, because int.Parse throws
                            // otherwise. Example: "1,2" vs "1,3" differs at index 1 and gives -1.
                            itemValueX = int.Parse(affinityX[i]);
                            itemValueY = int.Parse(affinityY[i]);

                            if (itemValueX != itemValueY)
                            {
                                sortResult = itemValueX - itemValueY;
                                break;
                            }
                        }

                        //先頭から一致していたら、要素数が多い方が大きい
                        if (sortResult == 0)
                        {
                            // With an equal prefix, the longer list ranks higher. Example: "1,2"
                            // vs "1,2,3" gives -1.
                            if (affinityX.Length > affinityY.Length)
                            {
                                sortResult = 1;
                            }
                            else if (affinityX.Length < affinityY.Length)
                            {
                                sortResult = -1;
                            }
                        }
                    }
                    break;
                //優先度監視間隔&&プロセス優先度変更回数
                //とりあえず何とか文字列をint型に変換してから比較
                case ListItem.ProcessPriorityListIndex.WaitTime:
                case ListItem.ProcessPriorityListIndex.ChangedCount:

                    // Empty text counts as 0, which matches the blank change-count subitem that
                    // ListItem creates for new rows.
                    if (!string.IsNullOrEmpty(listItemX.SubItems[_column].Text))
                        itemValueX = int.Parse(listItemX.SubItems[_column].Text);
                    if (!string.IsNullOrEmpty(listItemY.SubItems[_column].Text))
                        itemValueY = int.Parse(listItemY.SubItems[_column].Text);

                    sortResult = itemValueX - itemValueY;

                    break;
                //ProcessName,FileName,FilePath
                default:
                    // Name, path and file name columns use the culture-sensitive string.Compare.
                    sortResult = string.Compare(
                    listItemX.SubItems[_column].Text,
                    listItemY.SubItems[_column].Text);
                    break;
            }
            // ソート順が昇順なら、そのまま結果を返し、降順ならば結果を反転させて返す。
            if (_order == SortOrder.Descending)
                sortResult = -sortResult;
            else if (_order == SortOrder.None)
                sortResult = 0;

            // The value is already negated for Descending or zeroed for None.
            return (int)(sortResult);
        }
    }
}
