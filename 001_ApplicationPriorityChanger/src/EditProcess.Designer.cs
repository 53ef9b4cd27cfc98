namespace ApplicationPriorityChanger
{
    partial class EditProcess
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定します。</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditProcess));
            this.textBoxProcessName = new System.Windows.Forms.TextBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxEditProcessName = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.userControlAdvancedSettings = new ApplicationPriorityChanger.UserControlAdvancedSettings();
            this.groupBox1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxProcessName
            // 
            resources.ApplyResources(this.textBoxProcessName, "textBoxProcessName");
            this.textBoxProcessName.Name = "textBoxProcessName";
            this.textBoxProcessName.ReadOnly = true;
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.checkBoxEditProcessName);
            this.groupBox1.Controls.Add(this.textBoxProcessName);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBoxEditProcessName
            // 
            resources.ApplyResources(this.checkBoxEditProcessName, "checkBoxEditProcessName");
            this.checkBoxEditProcessName.Name = "checkBoxEditProcessName";
            this.checkBoxEditProcessName.UseVisualStyleBackColor = true;
            this.checkBoxEditProcessName.CheckedChanged += new System.EventHandler(this.checkBoxEditProcessName_CheckedChanged);
            // 
            // groupBox5
            // 
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Controls.Add(this.userControlAdvancedSettings);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // userControlAdvancedSettings
            // 
            resources.ApplyResources(this.userControlAdvancedSettings, "userControlAdvancedSettings");
            this.userControlAdvancedSettings.Name = "userControlAdvancedSettings";
            // 
            // EditProcess
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonSave);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Name = "EditProcess";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EditProcess_FormClosed);
            this.Load += new System.EventHandler(this.EditProcess_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TextBox textBoxProcessName;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxEditProcessName;
        private System.Windows.Forms.GroupBox groupBox5;
        private UserControlAdvancedSettings userControlAdvancedSettings;
    }
}
