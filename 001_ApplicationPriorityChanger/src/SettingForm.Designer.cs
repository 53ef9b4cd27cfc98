namespace ApplicationPriorityChanger
{
    internal partial class SettingForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.CheckBox checkBoxStartForHide;
        private System.Windows.Forms.NumericUpDown numericUpDownProcessWatchInterval;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxAutoSave;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.GroupBox groupBoxProcessWatchTime;
        private System.Windows.Forms.RadioButton radioButtonProcessWatchTimeMilliSec;
        private System.Windows.Forms.RadioButton radioButtonProcessWatchTimeSec;
        private System.Windows.Forms.Button buttonStartStartupRegister;
        private System.Windows.Forms.Label label2;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingForm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonStartStartupRegister = new System.Windows.Forms.Button();
            this.checkBoxStartForHide = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBoxProcessWatchTime = new System.Windows.Forms.GroupBox();
            this.radioButtonProcessWatchTimeMilliSec = new System.Windows.Forms.RadioButton();
            this.radioButtonProcessWatchTimeSec = new System.Windows.Forms.RadioButton();
            this.numericUpDownProcessWatchInterval = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxAutoSave = new System.Windows.Forms.CheckBox();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBoxProcessWatchTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownProcessWatchInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.buttonStartStartupRegister);
            this.tabPage1.Controls.Add(this.checkBoxStartForHide);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // buttonStartStartupRegister
            // 
            resources.ApplyResources(this.buttonStartStartupRegister, "buttonStartStartupRegister");
            this.buttonStartStartupRegister.Name = "buttonStartStartupRegister";
            this.buttonStartStartupRegister.UseVisualStyleBackColor = true;
            this.buttonStartStartupRegister.Click += new System.EventHandler(this.buttonStartStartupRegister_Click);
            // 
            // checkBoxStartForHide
            // 
            resources.ApplyResources(this.checkBoxStartForHide, "checkBoxStartForHide");
            this.checkBoxStartForHide.Name = "checkBoxStartForHide";
            this.checkBoxStartForHide.UseVisualStyleBackColor = true;
            this.checkBoxStartForHide.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Controls.Add(this.groupBoxProcessWatchTime);
            this.tabPage2.Controls.Add(this.numericUpDownProcessWatchInterval);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.checkBoxAutoSave);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBoxProcessWatchTime
            // 
            resources.ApplyResources(this.groupBoxProcessWatchTime, "groupBoxProcessWatchTime");
            this.groupBoxProcessWatchTime.Controls.Add(this.radioButtonProcessWatchTimeMilliSec);
            this.groupBoxProcessWatchTime.Controls.Add(this.radioButtonProcessWatchTimeSec);
            this.groupBoxProcessWatchTime.Name = "groupBoxProcessWatchTime";
            this.groupBoxProcessWatchTime.TabStop = false;
            // 
            // radioButtonProcessWatchTimeMilliSec
            // 
            resources.ApplyResources(this.radioButtonProcessWatchTimeMilliSec, "radioButtonProcessWatchTimeMilliSec");
            this.radioButtonProcessWatchTimeMilliSec.Name = "radioButtonProcessWatchTimeMilliSec";
            this.radioButtonProcessWatchTimeMilliSec.TabStop = true;
            this.radioButtonProcessWatchTimeMilliSec.UseVisualStyleBackColor = true;
            this.radioButtonProcessWatchTimeMilliSec.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // radioButtonProcessWatchTimeSec
            // 
            resources.ApplyResources(this.radioButtonProcessWatchTimeSec, "radioButtonProcessWatchTimeSec");
            this.radioButtonProcessWatchTimeSec.Name = "radioButtonProcessWatchTimeSec";
            this.radioButtonProcessWatchTimeSec.TabStop = true;
            this.radioButtonProcessWatchTimeSec.UseVisualStyleBackColor = true;
            this.radioButtonProcessWatchTimeSec.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // numericUpDownProcessWatchInterval
            // 
            resources.ApplyResources(this.numericUpDownProcessWatchInterval, "numericUpDownProcessWatchInterval");
            this.numericUpDownProcessWatchInterval.Maximum = new decimal(new int[] { int.MaxValue, 0, 0, 0 });
            this.numericUpDownProcessWatchInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownProcessWatchInterval.Name = "numericUpDownProcessWatchInterval";
            this.numericUpDownProcessWatchInterval.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownProcessWatchInterval.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            this.numericUpDownProcessWatchInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDown1_KeyPress);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // checkBoxAutoSave
            // 
            resources.ApplyResources(this.checkBoxAutoSave, "checkBoxAutoSave");
            this.checkBoxAutoSave.Name = "checkBoxAutoSave";
            this.checkBoxAutoSave.UseVisualStyleBackColor = true;
            this.checkBoxAutoSave.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // SettingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.tabControl1);
            this.MaximizeBox = false;
            this.Name = "SettingForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SettingForm_FormClosed);
            this.Load += new System.EventHandler(this.Setting_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.groupBoxProcessWatchTime.ResumeLayout(false);
            this.groupBoxProcessWatchTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownProcessWatchInterval)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
