namespace ApplicationPriorityChanger {
    partial class AddProcess {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddProcess));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxSelectProcessNames = new System.Windows.Forms.TextBox();
            this.buttonOpenProcessSelectForm = new System.Windows.Forms.Button();
            this.textBoxManualProcessNames = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ManualRadioButton = new System.Windows.Forms.RadioButton();
            this.ListRadioButton = new System.Windows.Forms.RadioButton();
            this.AddButton = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.userControlAdvancedSettings = new UserControlAdvancedSettings();
            this.groupBox1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox1
            //
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.textBoxSelectProcessNames);
            this.groupBox1.Controls.Add(this.buttonOpenProcessSelectForm);
            this.groupBox1.Controls.Add(this.textBoxManualProcessNames);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ManualRadioButton);
            this.groupBox1.Controls.Add(this.ListRadioButton);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            //
            // textBoxSelectProcessNames
            //
            resources.ApplyResources(this.textBoxSelectProcessNames, "textBoxSelectProcessNames");
            this.textBoxSelectProcessNames.BackColor = System.Drawing.Color.White;
            this.textBoxSelectProcessNames.Name = "textBoxSelectProcessNames";
            this.textBoxSelectProcessNames.ReadOnly = true;
            //
            // buttonOpenProcessSelectForm
            //
            resources.ApplyResources(this.buttonOpenProcessSelectForm, "buttonOpenProcessSelectForm");
            this.buttonOpenProcessSelectForm.Name = "buttonOpenProcessSelectForm";
            this.buttonOpenProcessSelectForm.UseVisualStyleBackColor = true;
            this.buttonOpenProcessSelectForm.Click += new System.EventHandler(this.buttonOpenProcessSelectForm_Click);
            //
            // textBoxManualProcessNames
            //
            resources.ApplyResources(this.textBoxManualProcessNames, "textBoxManualProcessNames");
            this.textBoxManualProcessNames.Name = "textBoxManualProcessNames";
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // ManualRadioButton
            //
            resources.ApplyResources(this.ManualRadioButton, "ManualRadioButton");
            this.ManualRadioButton.Name = "ManualRadioButton";
            this.ManualRadioButton.UseVisualStyleBackColor = true;
            this.ManualRadioButton.CheckedChanged += new System.EventHandler(this.ManualRadioButton_CheckedChanged);
            //
            // ListRadioButton
            //
            resources.ApplyResources(this.ListRadioButton, "ListRadioButton");
            this.ListRadioButton.Checked = true;
            this.ListRadioButton.Name = "ListRadioButton";
            this.ListRadioButton.TabStop = true;
            this.ListRadioButton.UseVisualStyleBackColor = true;
            this.ListRadioButton.CheckedChanged += new System.EventHandler(this.ListRadioButton_CheckedChanged);
            //
            // AddButton
            //
            resources.ApplyResources(this.AddButton, "AddButton");
            this.AddButton.Name = "AddButton";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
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
            // AddProcess
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.AddButton);
            this.MinimizeBox = false;
            this.Name = "AddProcess";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AddProcess_FormClosed);
            this.Load += new System.EventHandler(this.AddProcess_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton ListRadioButton;
        private System.Windows.Forms.RadioButton ManualRadioButton;
        private System.Windows.Forms.TextBox textBoxManualProcessNames;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button AddButton;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TextBox textBoxSelectProcessNames;
        private System.Windows.Forms.Button buttonOpenProcessSelectForm;
        private System.Windows.Forms.GroupBox groupBox5;
        private UserControlAdvancedSettings userControlAdvancedSettings;
    }
}
