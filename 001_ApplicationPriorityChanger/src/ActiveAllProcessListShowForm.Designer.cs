namespace ApplicationPriorityChanger {
    partial class ActiveAllProcessListShowForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActiveAllProcessListShowForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel = new System.Windows.Forms.Panel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ProcessPrioritySetList = new System.Windows.Forms.ListView();
            this.GetProcessCheckBox = new System.Windows.Forms.ColumnHeader();
            this.GetProcessFilePath = new System.Windows.Forms.ColumnHeader();
            this.GetProcessName = new System.Windows.Forms.ColumnHeader();
            this.GetProcessFileName = new System.Windows.Forms.ColumnHeader();
            this.GetProcessCurrentPriority = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OpenFileDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonOk = new System.Windows.Forms.Button();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.panel.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox1
            //
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.panel);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ProcessPrioritySetList);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            //
            // panel
            //
            resources.ApplyResources(this.panel, "panel");
            this.panel.BackColor = System.Drawing.Color.White;
            this.panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel.Controls.Add(this.progressBar);
            this.panel.Controls.Add(this.label3);
            this.panel.Name = "panel";
            //
            // progressBar
            //
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.MarqueeAnimationSpeed = 10;
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            //
            // label3
            //
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // ProcessPrioritySetList
            //
            resources.ApplyResources(this.ProcessPrioritySetList, "ProcessPrioritySetList");
            this.ProcessPrioritySetList.AutoArrange = false;
            this.ProcessPrioritySetList.CheckBoxes = true;
            this.ProcessPrioritySetList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.GetProcessCheckBox,
                this.GetProcessFilePath,
                this.GetProcessName,
                this.GetProcessFileName,
                this.GetProcessCurrentPriority});
            this.ProcessPrioritySetList.ContextMenuStrip = this.contextMenuStrip;
            this.ProcessPrioritySetList.FullRowSelect = true;
            this.ProcessPrioritySetList.GridLines = true;
            this.ProcessPrioritySetList.HideSelection = false;
            this.ProcessPrioritySetList.Name = "ProcessPrioritySetList";
            this.ProcessPrioritySetList.ShowItemToolTips = true;
            this.ProcessPrioritySetList.UseCompatibleStateImageBehavior = false;
            this.ProcessPrioritySetList.View = System.Windows.Forms.View.Details;
            this.ProcessPrioritySetList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ProcessPrioritySetList_ColumnClick);
            //
            // GetProcessCheckBox
            //
            resources.ApplyResources(this.GetProcessCheckBox, "GetProcessCheckBox");
            //
            // GetProcessFilePath
            //
            resources.ApplyResources(this.GetProcessFilePath, "GetProcessFilePath");
            //
            // GetProcessName
            //
            resources.ApplyResources(this.GetProcessName, "GetProcessName");
            //
            // GetProcessFileName
            //
            resources.ApplyResources(this.GetProcessFileName, "GetProcessFileName");
            //
            // GetProcessCurrentPriority
            //
            resources.ApplyResources(this.GetProcessCurrentPriority, "GetProcessCurrentPriority");
            //
            // contextMenuStrip
            //
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.OpenFileDirectoryToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            //
            // OpenFileDirectoryToolStripMenuItem
            //
            resources.ApplyResources(this.OpenFileDirectoryToolStripMenuItem, "OpenFileDirectoryToolStripMenuItem");
            this.OpenFileDirectoryToolStripMenuItem.Name = "OpenFileDirectoryToolStripMenuItem";
            this.OpenFileDirectoryToolStripMenuItem.Click += new System.EventHandler(this.OpenFileDirectoryToolStripMenuItem_Click);
            //
            // buttonOk
            //
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            //
            // backgroundWorker
            //
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            //
            // buttonHelp
            //
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            //
            // ActiveAllProcessListShowForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBox1);
            this.MinimizeBox = false;
            this.Name = "ActiveAllProcessListShowForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ActiveAllProcessListShowForm_FormClosing);
            this.Load += new System.EventHandler(this.ActiveAllProcessListShowForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.ListView ProcessPrioritySetList;
        private System.Windows.Forms.ColumnHeader GetProcessCheckBox;
        private System.Windows.Forms.ColumnHeader GetProcessName;
        private System.Windows.Forms.ColumnHeader GetProcessFileName;
        private System.Windows.Forms.ColumnHeader GetProcessCurrentPriority;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem OpenFileDirectoryToolStripMenuItem;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label label3;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.ColumnHeader GetProcessFilePath;
        private System.Windows.Forms.Button buttonHelp;
    }
}
