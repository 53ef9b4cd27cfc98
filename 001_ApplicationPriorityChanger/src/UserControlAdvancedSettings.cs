/*
 * Builds a tabbed settings panel where the user picks a process priority class, the processors a
 * process may run on, and a wait time. The constructor fills the priority combo box with six
 * priority names, adds one checkable row per logical processor, sizes the columns once, and loads
 * the wait-time description. Choosing a priority shows its description, taken from a dictionary
 * keyed by ProcessPriorityClass, and then raises this control's own SelectedIndexChanged event.
 * Callers set and read the priority by index, text or enum, set processor checks, and turn the
 * checked rows into a comma-separated list of 1-based processor numbers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace ApplicationPriorityChanger
{
  /// <summary>
  /// 詳細設定項目
  /// </summary>
  public partial class UserControlAdvancedSettings : UserControl
  {
    /// <summary>
    /// 垂直スクロールバーの幅
    /// </summary>
    private const int SCROLL_BAR_SIZE = 25;
    /// <summary>
    /// 優先度の説明
    /// </summary>
    readonly Dictionary<ProcessPriorityClass, string> processPriorityDescriptionDic = new Dictionary<ProcessPriorityClass, string>()
    {
      { ProcessPriorityClass.RealTime, Properties.Resources.UserControlAdvancedSettings_processPriorityDescriptionDic_RealTime },
      { ProcessPriorityClass.High, Properties.Resources.UserControlAdvancedSettings_processPriorityDescriptionDic_High },
      { ProcessPriorityClass.AboveNormal, Properties.Resources.UserControlAdvancedSettings_processPriorityDescriptionDic_AboveNormal},
      { ProcessPriorityClass.Normal, Properties.Resources.UserControlAdvancedSettings_processPriorityDescriptionDic_Normal},
      { ProcessPriorityClass.BelowNormal, Properties.Resources.UserControlAdvancedSettings_processPriorityDescriptionDic_BelowNormal},
      { ProcessPriorityClass.Idle, Properties.Resources.UserControlAdvancedSettings_processPriorityDescriptionDic_Idle}
    };

    /// <summary>
    /// 待機時間のNUDを返す
    /// </summary>
    public NumericUpDown NumericUpDownWaitTime
    {
      // Returns the control itself, so callers read and set Value on it directly. The designer
      // caps Value at 9999.
      get { return numericUpDownWaitTime; }
      set { numericUpDownWaitTime = value; }
    }

    /// <summary>
    /// SelectedIndexプロパティの値が変更するときに発生します
    /// </summary>
    public event EventHandler<EventArgs> SelectedIndexChanged;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public UserControlAdvancedSettings()
    {
      //コントロール設定
      InitializeComponent();

      //優先度を設定
      this.comboBoxPriorityList.Items.AddRange(new string[] {
                PriorityInfo.PriorityClassToStr(ProcessPriorityClass.RealTime),
                PriorityInfo.PriorityClassToStr(ProcessPriorityClass.High),
                PriorityInfo.PriorityClassToStr(ProcessPriorityClass.AboveNormal),
                PriorityInfo.PriorityClassToStr(ProcessPriorityClass.Normal),
                PriorityInfo.PriorityClassToStr(ProcessPriorityClass.BelowNormal),
                PriorityInfo.PriorityClassToStr(ProcessPriorityClass.Idle)});

      //CPUリストを設定
      SetCpuList();
      //CPUの割り当てのリストのリサイズをイベント発生させる
      CpuList_Resize(null, EventArgs.Empty);

      //待機時間の説明を設定
      this.textBoxWaitTimeDescription.Text = Properties.Resources.UserControlAdvancedSettings_textBoxWaitTimeDescription_Text;
    }

    /// <summary>
    /// 優先度のイベント処理
    /// </summary>
    /// <param name="sender">イベント発生元</param>
    /// <param name="e">イベント</param>
    private void comboBoxPriorityList_SelectedIndexChanged(object sender, EventArgs e)
    {
      //説明を追加
      this.textBoxPriorityDescription.Text = PriorityComboBox_GetDescription();

      //イベント発生
      //デザイナからプロパティで追加
      OnSelectedIndexChanged(e);
    }

    /// <summary>
    /// SelectedIndexプロパティの値が変更するときに発生します
    /// </summary>
    /// <param name="e">イベント</param>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("SelectedIndexプロパティの値が変更するときに発生します")]
    protected virtual void OnSelectedIndexChanged(EventArgs e)
    {
      //SelectedIndexChanged(...)のイベントがnull出ない場合、処理を実行する。
      SelectedIndexChanged?.Invoke(this, e);
    }

    /// <summary>
    /// 処理優先度を設定する
    /// </summary>
    /// <param name="index">優先度番機</param>
    public void PriorityComboBox_SetIndex(int index)
    {
      // Only the upper bound is checked, so an index of -1 passes and clears the selection. A
      // changed index raises the combo box's SelectedIndexChanged, which updates the description
      // and raises this control's event.
      if (this.comboBoxPriorityList.Items.Count > index)
        this.comboBoxPriorityList.SelectedIndex = index;
    }

    /// <summary>
    /// 処理優先度を設定する
    /// </summary>
    /// <param name="text">処理優先度</param>
    public void PriorityComboBox_SetIndex(string text)
    {
      // Matches the displayed names exactly. Text that matches no item leaves the current
      // selection as it is.
      for (int i = 0; i < this.comboBoxPriorityList.Items.Count; i++)
      {
        // Item names come from PriorityInfo.PriorityClassToStr, so the enum overload below only
        // finds a match when it produces the same string.
        if (this.comboBoxPriorityList.Items[i].ToString() == text)
        {
          //処理優先度を設定
          PriorityComboBox_SetIndex(i);
          // Stops at the first match, so if the list held duplicate names, the earliest one would
          // be selected.
          return;
        }
      }
    }

    /// <summary>
    /// 処理優先度を設定する
    /// </summary>
    /// <param name="priorityClass">処理優先度</param>
    public void PriorityComboBox_SetIndex(ProcessPriorityClass priorityClass)
    {
      //処理優先度を設定
      PriorityComboBox_SetIndex(PriorityInfo.PriorityClassToStr(priorityClass));
    }

    /// <summary>
    /// 処理優先度のリストを返す
    /// </summary>
    /// <returns>優先度</returns>
    public string[] PriorityComboBox_GetItemsText()
    {
      // If an exception is swallowed below, the caller gets whatever was filled in so far, or null
      // if the array was never created.
      string[] priotityItems = null;

      try
      {
        // The array is sized once from the current item count. With the six names added in the
        // constructor, this gives six strings in list order.
        priotityItems = new string[this.comboBoxPriorityList.Items.Count];
        for (int i = 0; i < priotityItems.Length; i++)
        {
          priotityItems[i] = this.comboBoxPriorityList.Items[i].ToString();
        }
      }
      catch
      {

      }

      return priotityItems;
    }

    /// <summary>
    /// 処理優先度の選択中の番号を返す
    /// </summary>
    /// <returns>処理優先度の番号</returns>
    public int PriorityComboBox_GetSelectIndex()
    {
      // Returns -1 when nothing is selected.
      return this.comboBoxPriorityList.SelectedIndex;
    }

    /// <summary>
    /// 処理優先度の選択中のテキストを返す
    /// </summary>
    /// <returns>処理優先度</returns>
    public string PriorityComboBox_GetSelectText()
    {
      // SelectedItem is null until a priority is chosen, so calling this before any selection
      // throws.
      return this.comboBoxPriorityList.SelectedItem.ToString();
    }

    /// <summary>
    /// 処理優先度の説明のテキストを返す
    /// </summary>
    /// <returns>処理優先度の説明</returns>
    public string PriorityComboBox_GetDescription()
    {
      try
      {
        // Maps the selected name back to its enum and then to its description. For example,
        // selecting the name for ProcessPriorityClass.High returns the High description text from
        // the resources.
        return processPriorityDescriptionDic[PriorityInfo.StrToPriorityClass(PriorityComboBox_GetSelectText())];
      }
      catch
      {
        // Covers both the no-selection case and a name that StrToPriorityClass or the dictionary
        // cannot resolve, so the description box is simply emptied.
        return "";
      }
    }

    /// <summary>
    /// CpuListを初期化する
    /// </summary>
    private void SetCpuList()
    {
      //リストに表示する前に、コントロール全体を更新を停止
      this.CpuList.SuspendLayout();

      var listItem = new ListViewItem();
      // Rows are numbered from 1. On a machine with 4 logical processors, this adds four rows
      // whose second column reads 1, 2, 3 and 4.
      for (int i = 1; i <= Environment.ProcessorCount; i++)
      {
        // A single item is reused for every row. Each row gets its own copy, and its subitems are
        // cleared afterwards, so each copy carries only its own number. The first column holds
        // the checkbox, so its text stays empty.
        listItem.Text = "";//CheckBoxのスペースとして必要（2行目以降から）
        // The number goes into the second column, ProcessorAffinity. The first column,
        // ProcessorEnable, only holds the checkbox.
        listItem.SubItems.Add(i.ToString());

        this.CpuList.Items.Add(ListItem.Copy(listItem));

        // Without clearing, the next row would also carry the numbers of all earlier rows.
        listItem.SubItems.Clear();
      }
      listItem = null;

      //リストの更新を許可
      this.CpuList.ResumeLayout();
    }

    /// <summary>
    /// すべてのアイテムのチェック状態切り替え
    /// </summary>
    /// <param name="check">true:チェックあり　false:チェックなし</param>
    private void SetCheckState(bool check)
    {
      //リストに表示する前に、コントロール全体を更新を停止
      this.CpuList.SuspendLayout();

      // Setting Checked row by row also raises the ListView's item-check events for each row.
      for (int i = 0; i < this.CpuList.Items.Count; i++)
      {
        this.CpuList.Items[i].Checked = check;
      }

      //リストの更新を許可
      this.CpuList.ResumeLayout();
    }

    /// <summary>
    /// リストのすべてのアイテムのチェックを入れる
    /// </summary>
    public void CpuList_SetCheckAll()
    {
      SetCheckState(true);
    }

    /// <summary>
    /// リストのすべてのアイテムのチェックをなくす
    /// </summary>
    public void CpuList_SetUncheckAll()
    {
      SetCheckState(false);
    }

    /// <summary>
    /// リストの指定したアイテムのチェック状態切り替え
    /// </summary>
    /// <param name="index">チェック状態を切り替えるアイテムのキー　0～</param>
    /// <param name="check">true:チェックをつける　false:チェックを外す</param>
    /// <returns>true:切り替えを実施　false:切り替えを実施せず</returns>
    public bool CpuList_ItemCheck(int index, bool check)
    {
      //切り替えなしで初期化する
      bool bCheck = false;

      //リストに表示する前に、コントロール全体を更新を停止
      this.CpuList.SuspendLayout();

      //index番目のアイテムが存在しているか確認
      if (this.CpuList_ItemsCount > index)
      {
        //index番目のアイテムのチェック状態切り替え
        this.CpuList.Items[index].Checked = check;
        //切り替えありに変更
        bCheck = true;
      }

      //リストの更新を許可
      this.CpuList.ResumeLayout();

      // Returns false when index is past the last row, and the list is left unchanged.
      return bCheck;
    }
 
    /// <summary>
    /// リストのアイテム数を返す
    /// </summary>
    public int CpuList_ItemsCount
    {
      get
      {
        return this.CpuList.Items.Count;
      }
    }
    /// <summary>
    /// チェック状態のリストのアイテム数を返す
    /// </summary>
    public int CpuList_CheckedItemsCount
    {
      get
      {
        return this.CpuList.CheckedItems.Count;
      }
    }

    /// <summary>
    /// リストのアイテムを返す
    /// </summary>
    public ListViewItem[] CpuList_Items
    {
      get
      {
        //リストに表示する前に、コントロール全体を更新を停止
        this.CpuList.SuspendLayout();

        // Each element is a Clone of a row, so changing a returned item does not change the list.
        var listItems = new ListViewItem[this.CpuList_ItemsCount];
        for (int i = 0; i < listItems.Length; i++)
        {
          // Row i here is processor i + 1, as numbered in SetCpuList.
          listItems[i] = (ListViewItem)this.CpuList.Items[i].Clone();
        }

        //リストの更新を許可
        this.CpuList.ResumeLayout();


        return listItems;
      }
    }

    /// <summary>
    /// チェック状態のリストのアイテムを返す
    /// </summary>
    public ListViewItem[] CpuList_CheckedItems
    {
      get
      {
        //リストに表示する前に、コントロール全体を更新を停止
        this.CpuList.SuspendLayout();

        // The array is sized from CheckedItems.Count and filled in list order.
        var listItems = new ListViewItem[this.CpuList_CheckedItemsCount];
        for (int i = 0; i < listItems.Length; i++)
        {
          // As with CpuList_Items, each element is a clone and is detached from the ListView.
          listItems[i] = (ListViewItem)this.CpuList.CheckedItems[i].Clone();
        }

        //リストの更新を許可
        this.CpuList.ResumeLayout();

        return listItems;
      }
    }

    /// <summary>
    /// リストの内容を確認して、正しいデータなら登録する処理続行
    /// </summary>
    /// <param name="owner">オーナー画面</param>
    /// <param name="processorAffinitys">変換設定</param>
    /// <returns>true:処理続行　false:中止</returns>
    public bool CpuList_CheckProcessorAffinitys(IWin32Window owner, ref string processorAffinitys)
    {
      //1つでもCPU割り当てがあるか
      if (this.CpuList_CheckedItemsCount > 0)
      {
        // When every row is checked, the loop below is skipped and the result stays an empty
        // string. So an empty string means all processors, while no checks at all take the error
        // branch.
        processorAffinitys = "";
        //全部チェック外して登録のはずは無いが、すべてにチェックがあるなら変更なし
        if (this.CpuList_ItemsCount != this.CpuList_CheckedItemsCount)
        {
          // For example, with 4 processors and rows 0 and 2 checked, the loop builds "1,3,".
          // TrimEnd then turns this into "1,3".
          for (int i = 0; i < this.CpuList_ItemsCount; i++)
          {
            //チェックされているなら登録
            if (this.CpuList.Items[i].Checked)
              processorAffinitys = processorAffinitys + (i + 1).ToString() + ",";
          }
        }

        //末尾のカンマを削除
        processorAffinitys = processorAffinitys.TrimEnd(new char[] { ',' });

        // The ref argument is only overwritten on this path. When false is returned, the caller's
        // value is left untouched.
        return true;
      }
      else
      {
        // With no processor checked, the message and title are shown from the resources, and the
        // caller is told to stop.
        Message.Show(owner,
          Properties.Resources.UserControlAdvancedSettings_CpuList_CheckProcessorAffinitys_ErrorMessage_Message,
          Properties.Resources.UserControlAdvancedSettings_CpuList_CheckProcessorAffinitys_ErrorMessage_Title,
          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

        // The caller is expected to cancel its registration when this returns false.
        return false;
      }
    }

    /// <summary>
    /// ListViewのカラム幅をリサイズする
    /// </summary>
    /// <param name="sender">イベント発生元</param>
    /// <param name="e">イベント</param>
    private void CpuList_Resize(object sender, EventArgs e)
    {
      //表示更新を停止
      this.CpuList.SuspendLayout();

      //スクロールバーを考えてカラム幅を設定
      this.ProcessorAffinity.Width = this.CpuList.Width - (this.ProcessorEnable.Width + SCROLL_BAR_SIZE);

      //表示更新を再開
      this.CpuList.ResumeLayout();
    }

    /// <summary>
    /// Cpuを全てチェックするボタンのイベント処理
    /// </summary>
    /// <param name="sender">イベント発生元</param>
    /// <param name="e">イベント</param>
    private void buttonCpuCheckAll_Click(object sender, EventArgs e)
    {
      // Behaves the same as the public CpuList_SetCheckAll.
      SetCheckState(true);
    }

    /// <summary>
    /// Cpuを全てチェック外すボタンのイベント処理
    /// </summary>
    /// <param name="sender">イベント発生元</param>
    /// <param name="e">イベント</param>
    private void buttonCpuAllUnCheck_Click(object sender, EventArgs e)
    {
      SetCheckState(false);
    }
  }
}
