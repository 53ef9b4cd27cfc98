namespace ApplicationPriorityChanger
{
  partial class UserControlAdvancedSettings
  {
    /// <summary>
    /// 必要なデザイナー変数です。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// デザイナー サポートに必要なメソッドです。
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlAdvancedSettings));
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPage1 = new System.Windows.Forms.TabPage();
      this.comboBoxPriorityList = new System.Windows.Forms.ComboBox();
      this.textBoxPriorityDescription = new System.Windows.Forms.TextBox();
      this.tabPage2 = new System.Windows.Forms.TabPage();
      this.CpuList = new System.Windows.Forms.ListView();
      this.ProcessorEnable = new System.Windows.Forms.ColumnHeader();
      this.ProcessorAffinity = new System.Windows.Forms.ColumnHeader();
      this.buttonCpuAllUnCheck = new System.Windows.Forms.Button();
      this.buttonCpuCheckAll = new System.Windows.Forms.Button();
      this.tabPage3 = new System.Windows.Forms.TabPage();
      this.label2 = new System.Windows.Forms.Label();
      this.textBoxWaitTimeDescription = new System.Windows.Forms.TextBox();
      this.numericUpDownWaitTime = new System.Windows.Forms.NumericUpDown();
      this.tabControl1.SuspendLayout();
      this.tabPage1.SuspendLayout();
      this.tabPage2.SuspendLayout();
      this.tabPage3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWaitTime)).BeginInit();
      this.SuspendLayout();
      // 
      // tabControl1
      // 
      resources.ApplyResources(this.tabControl1, "tabControl1");
      this.tabControl1.Controls.Add(this.tabPage1);
      this.tabControl1.Controls.Add(this.tabPage2);
      this.tabControl1.Controls.Add(this.tabPage3);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      // 
      // tabPage1
      // 
      this.tabPage1.Controls.Add(this.comboBoxPriorityList);
      this.tabPage1.Controls.Add(this.textBoxPriorityDescription);
      resources.ApplyResources(this.tabPage1, "tabPage1");
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.UseVisualStyleBackColor = true;
      // 
      // comboBoxPriorityList
      // 
      resources.ApplyResources(this.comboBoxPriorityList, "comboBoxPriorityList");
      this.comboBoxPriorityList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxPriorityList.FormattingEnabled = true;
      this.comboBoxPriorityList.Name = "comboBoxPriorityList";
      this.comboBoxPriorityList.SelectedIndexChanged += new System.EventHandler(this.comboBoxPriorityList_SelectedIndexChanged);
      // 
      // textBoxPriorityDescription
      // 
      resources.ApplyResources(this.textBoxPriorityDescription, "textBoxPriorityDescription");
      this.textBoxPriorityDescription.BackColor = System.Drawing.Color.White;
      this.textBoxPriorityDescription.Name = "textBoxPriorityDescription";
      this.textBoxPriorityDescription.ReadOnly = true;
      // 
      // tabPage2
      // 
      this.tabPage2.Controls.Add(this.CpuList);
      this.tabPage2.Controls.Add(this.buttonCpuAllUnCheck);
      this.tabPage2.Controls.Add(this.buttonCpuCheckAll);
      resources.ApplyResources(this.tabPage2, "tabPage2");
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.UseVisualStyleBackColor = true;
      // 
      // CpuList
      // 
      resources.ApplyResources(this.CpuList, "CpuList");
      this.CpuList.AutoArrange = false;
      this.CpuList.CheckBoxes = true;
      this.CpuList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ProcessorEnable,
            this.ProcessorAffinity});
      this.CpuList.FullRowSelect = true;
      this.CpuList.GridLines = true;
      this.CpuList.HideSelection = false;
      this.CpuList.MultiSelect = false;
      this.CpuList.Name = "CpuList";
      this.CpuList.ShowItemToolTips = true;
      this.CpuList.UseCompatibleStateImageBehavior = false;
      this.CpuList.View = System.Windows.Forms.View.Details;
      this.CpuList.Resize += new System.EventHandler(this.CpuList_Resize);
      // 
      // ProcessorEnable
      // 
      resources.ApplyResources(this.ProcessorEnable, "ProcessorEnable");
      // 
      // ProcessorAffinity
      // 
      resources.ApplyResources(this.ProcessorAffinity, "ProcessorAffinity");
      // 
      // buttonCpuAllUnCheck
      // 
      resources.ApplyResources(this.buttonCpuAllUnCheck, "buttonCpuAllUnCheck");
      this.buttonCpuAllUnCheck.Name = "buttonCpuAllUnCheck";
      this.buttonCpuAllUnCheck.UseVisualStyleBackColor = true;
      this.buttonCpuAllUnCheck.Click += new System.EventHandler(this.buttonCpuAllUnCheck_Click);
      // 
      // buttonCpuCheckAll
      // 
      resources.ApplyResources(this.buttonCpuCheckAll, "buttonCpuCheckAll");
      this.buttonCpuCheckAll.Name = "buttonCpuCheckAll";
      this.buttonCpuCheckAll.UseVisualStyleBackColor = true;
      this.buttonCpuCheckAll.Click += new System.EventHandler(this.buttonCpuCheckAll_Click);
      // 
      // tabPage3
      // 
      this.tabPage3.Controls.Add(this.label2);
      this.tabPage3.Controls.Add(this.textBoxWaitTimeDescription);
      this.tabPage3.Controls.Add(this.numericUpDownWaitTime);
      resources.ApplyResources(this.tabPage3, "tabPage3");
      this.tabPage3.Name = "tabPage3";
      this.tabPage3.UseVisualStyleBackColor = true;
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // textBoxWaitTimeDescription
      // 
      resources.ApplyResources(this.textBoxWaitTimeDescription, "textBoxWaitTimeDescription");
      this.textBoxWaitTimeDescription.BackColor = System.Drawing.Color.White;
      this.textBoxWaitTimeDescription.Name = "textBoxWaitTimeDescription";
      this.textBoxWaitTimeDescription.ReadOnly = true;
      // 
      // numericUpDownWaitTime
      // 
      resources.ApplyResources(this.numericUpDownWaitTime, "numericUpDownWaitTime");
      this.numericUpDownWaitTime.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
      this.numericUpDownWaitTime.Name = "numericUpDownWaitTime";
      // 
      // UserControlAdvancedSettings
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tabControl1);
      this.Name = "UserControlAdvancedSettings";
      this.tabControl1.ResumeLayout(false);
      this.tabPage1.ResumeLayout(false);
      this.tabPage1.PerformLayout();
      this.tabPage2.ResumeLayout(false);
      this.tabPage3.ResumeLayout(false);
      this.tabPage3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWaitTime)).EndInit();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPage1;
    private System.Windows.Forms.TextBox textBoxPriorityDescription;
    private System.Windows.Forms.TabPage tabPage3;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox textBoxWaitTimeDescription;
    private System.Windows.Forms.NumericUpDown numericUpDownWaitTime;
    private System.Windows.Forms.ComboBox comboBoxPriorityList;
    private System.Windows.Forms.TabPage tabPage2;
    private System.Windows.Forms.ListView CpuList;
    private System.Windows.Forms.ColumnHeader ProcessorEnable;
    private System.Windows.Forms.ColumnHeader ProcessorAffinity;
    private System.Windows.Forms.Button buttonCpuAllUnCheck;
    private System.Windows.Forms.Button buttonCpuCheckAll;
  }
}
