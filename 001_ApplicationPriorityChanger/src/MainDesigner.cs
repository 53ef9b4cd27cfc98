/*
 * Creates the form's controls, applies their text, layout and tooltips from the form resources,
 * and wires their events to handlers in Main. The tray menu's add and settings items reuse the
 * button handlers. The three log check boxes, ColumnClick and ItemChecked are not wired here; Main
 * hooks them at run time.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace ApplicationPriorityChanger
{
    public partial class Main
    {
        private IContainer components = null;

        /// <summary>
        /// components holds the tray icon, its context menu and the tooltip, so they are disposed
        /// together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on the form and its containers while the controls are built, and
        /// resumed once at the end.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.MainTabControl = new System.Windows.Forms.TabControl();
            this.LogTabPage = new System.Windows.Forms.TabPage();
            this.WeightSavingLogCheckBox = new System.Windows.Forms.CheckBox();
            this.DoNotErrorLogCheckBox = new System.Windows.Forms.CheckBox();
            this.LogClearButton = new System.Windows.Forms.Button();
            this.LogDisableCheckBox = new System.Windows.Forms.CheckBox();
            this.LogTextBox = new System.Windows.Forms.TextBox();
            this.ProcessTabPage = new System.Windows.Forms.TabPage();
            this.ProcessPrioritySetList = new System.Windows.Forms.ListView();
            this.ProcessEnable = new System.Windows.Forms.ColumnHeader();
            this.ProcessName = new System.Windows.Forms.ColumnHeader();
            this.ProcessAppointPriority = new System.Windows.Forms.ColumnHeader();
            this.ProcessorAffinity = new System.Windows.Forms.ColumnHeader();
            this.ProcessWaitTime = new System.Windows.Forms.ColumnHeader();
            this.ProcessPriorityChangeCount = new System.Windows.Forms.ColumnHeader();
            this.HideButton = new System.Windows.Forms.Button();
            this.SettingButton = new System.Windows.Forms.Button();
            this.AddProcessButton = new System.Windows.Forms.Button();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.iconContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ShowMainFormToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.AddProcessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.FormCloseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditButton = new System.Windows.Forms.Button();
            this.DeleteButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.ExitButton = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.MainTabControl.SuspendLayout();
            this.LogTabPage.SuspendLayout();
            this.ProcessTabPage.SuspendLayout();
            this.iconContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTabControl
            // 
            resources.ApplyResources(this.MainTabControl, "MainTabControl");
            this.MainTabControl.Controls.Add(this.LogTabPage);
            this.MainTabControl.Controls.Add(this.ProcessTabPage);
            this.MainTabControl.Name = "MainTabControl";
            this.MainTabControl.SelectedIndex = 0;
            this.toolTip.SetToolTip(this.MainTabControl, resources.GetString("MainTabControl.ToolTip"));
            this.MainTabControl.SelectedIndexChanged += new System.EventHandler(this.MainTabControl_SelectedIndexChanged);
            // 
            // LogTabPage
            // 
            resources.ApplyResources(this.LogTabPage, "LogTabPage");
            this.LogTabPage.Controls.Add(this.WeightSavingLogCheckBox);
            this.LogTabPage.Controls.Add(this.DoNotErrorLogCheckBox);
            this.LogTabPage.Controls.Add(this.LogClearButton);
            this.LogTabPage.Controls.Add(this.LogDisableCheckBox);
            this.LogTabPage.Controls.Add(this.LogTextBox);
            this.LogTabPage.Name = "LogTabPage";
            this.toolTip.SetToolTip(this.LogTabPage, resources.GetString("LogTabPage.ToolTip"));
            this.LogTabPage.UseVisualStyleBackColor = true;
            // 
            // WeightSavingLogCheckBox
            // 
            resources.ApplyResources(this.WeightSavingLogCheckBox, "WeightSavingLogCheckBox");
            this.WeightSavingLogCheckBox.Name = "WeightSavingLogCheckBox";
            this.toolTip.SetToolTip(this.WeightSavingLogCheckBox, resources.GetString("WeightSavingLogCheckBox.ToolTip"));
            this.WeightSavingLogCheckBox.UseVisualStyleBackColor = true;
            // 
            // DoNotErrorLogCheckBox
            // 
            resources.ApplyResources(this.DoNotErrorLogCheckBox, "DoNotErrorLogCheckBox");
            this.DoNotErrorLogCheckBox.Name = "DoNotErrorLogCheckBox";
            this.toolTip.SetToolTip(this.DoNotErrorLogCheckBox, resources.GetString("DoNotErrorLogCheckBox.ToolTip"));
            this.DoNotErrorLogCheckBox.UseVisualStyleBackColor = true;
            // 
            // LogClearButton
            // 
            resources.ApplyResources(this.LogClearButton, "LogClearButton");
            this.LogClearButton.Name = "LogClearButton";
            this.toolTip.SetToolTip(this.LogClearButton, resources.GetString("LogClearButton.ToolTip"));
            this.LogClearButton.UseVisualStyleBackColor = true;
            this.LogClearButton.Click += new System.EventHandler(this.LogClearButton_Click);
            // 
            // LogDisableCheckBox
            // 
            resources.ApplyResources(this.LogDisableCheckBox, "LogDisableCheckBox");
            this.LogDisableCheckBox.Name = "LogDisableCheckBox";
            this.toolTip.SetToolTip(this.LogDisableCheckBox, resources.GetString("LogDisableCheckBox.ToolTip"));
            this.LogDisableCheckBox.UseVisualStyleBackColor = true;
            // 
            // LogTextBox
            // 
            resources.ApplyResources(this.LogTextBox, "LogTextBox");
            this.LogTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.LogTextBox.Name = "LogTextBox";
            this.LogTextBox.ReadOnly = true;
            this.toolTip.SetToolTip(this.LogTextBox, resources.GetString("LogTextBox.ToolTip"));
            // 
            // ProcessTabPage
            // 
            resources.ApplyResources(this.ProcessTabPage, "ProcessTabPage");
            this.ProcessTabPage.Controls.Add(this.ProcessPrioritySetList);
            this.ProcessTabPage.Name = "ProcessTabPage";
            this.toolTip.SetToolTip(this.ProcessTabPage, resources.GetString("ProcessTabPage.ToolTip"));
            this.ProcessTabPage.UseVisualStyleBackColor = true;
            // 
            // ProcessPrioritySetList
            // 
            resources.ApplyResources(this.ProcessPrioritySetList, "ProcessPrioritySetList");
            this.ProcessPrioritySetList.AutoArrange = false;
            this.ProcessPrioritySetList.CheckBoxes = true;
            this.ProcessPrioritySetList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ProcessEnable,
            this.ProcessName,
            this.ProcessAppointPriority,
            this.ProcessorAffinity,
            this.ProcessWaitTime,
            this.ProcessPriorityChangeCount});
            this.ProcessPrioritySetList.FullRowSelect = true;
            this.ProcessPrioritySetList.GridLines = true;
            this.ProcessPrioritySetList.HideSelection = false;
            this.ProcessPrioritySetList.MultiSelect = false;
            this.ProcessPrioritySetList.Name = "ProcessPrioritySetList";
            this.ProcessPrioritySetList.ShowItemToolTips = true;
            this.toolTip.SetToolTip(this.ProcessPrioritySetList, resources.GetString("ProcessPrioritySetList.ToolTip"));
            this.ProcessPrioritySetList.UseCompatibleStateImageBehavior = false;
            this.ProcessPrioritySetList.View = System.Windows.Forms.View.Details;
            // 
            // ProcessEnable
            // 
            resources.ApplyResources(this.ProcessEnable, "ProcessEnable");
            // 
            // ProcessName
            // 
            resources.ApplyResources(this.ProcessName, "ProcessName");
            // 
            // ProcessAppointPriority
            // 
            resources.ApplyResources(this.ProcessAppointPriority, "ProcessAppointPriority");
            // 
            // ProcessorAffinity
            // 
            resources.ApplyResources(this.ProcessorAffinity, "ProcessorAffinity");
            // 
            // ProcessWaitTime
            // 
            resources.ApplyResources(this.ProcessWaitTime, "ProcessWaitTime");
            // 
            // ProcessPriorityChangeCount
            // 
            resources.ApplyResources(this.ProcessPriorityChangeCount, "ProcessPriorityChangeCount");
            // 
            // HideButton
            // 
            resources.ApplyResources(this.HideButton, "HideButton");
            this.HideButton.Name = "HideButton";
            this.toolTip.SetToolTip(this.HideButton, resources.GetString("HideButton.ToolTip"));
            this.HideButton.UseVisualStyleBackColor = true;
            this.HideButton.Click += new System.EventHandler(this.HideButton_Click);
            // 
            // SettingButton
            // 
            resources.ApplyResources(this.SettingButton, "SettingButton");
            this.SettingButton.Name = "SettingButton";
            this.toolTip.SetToolTip(this.SettingButton, resources.GetString("SettingButton.ToolTip"));
            this.SettingButton.UseVisualStyleBackColor = true;
            this.SettingButton.Click += new System.EventHandler(this.SettingButton_Click);
            // 
            // AddProcessButton
            // 
            resources.ApplyResources(this.AddProcessButton, "AddProcessButton");
            this.AddProcessButton.Name = "AddProcessButton";
            this.toolTip.SetToolTip(this.AddProcessButton, resources.GetString("AddProcessButton.ToolTip"));
            this.AddProcessButton.UseVisualStyleBackColor = true;
            this.AddProcessButton.Click += new System.EventHandler(this.AddProcessButton_Click);
            // 
            // notifyIcon
            // 
            resources.ApplyResources(this.notifyIcon, "notifyIcon");
            this.notifyIcon.ContextMenuStrip = this.iconContextMenuStrip;
            this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // 
            // iconContextMenuStrip
            // 
            resources.ApplyResources(this.iconContextMenuStrip, "iconContextMenuStrip");
            this.iconContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ShowMainFormToolStripMenuItem,
            this.toolStripSeparator1,
            this.AddProcessToolStripMenuItem,
            this.SettingToolStripMenuItem,
            this.toolStripSeparator2,
            this.FormCloseToolStripMenuItem});
            this.iconContextMenuStrip.Name = "iconContextMenuStrip";
            this.toolTip.SetToolTip(this.iconContextMenuStrip, resources.GetString("iconContextMenuStrip.ToolTip"));
            // 
            // ShowMainFormToolStripMenuItem
            // 
            resources.ApplyResources(this.ShowMainFormToolStripMenuItem, "ShowMainFormToolStripMenuItem");
            this.ShowMainFormToolStripMenuItem.Name = "ShowMainFormToolStripMenuItem";
            this.ShowMainFormToolStripMenuItem.Click += new System.EventHandler(this.ShowMainFormToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // AddProcessToolStripMenuItem
            // 
            resources.ApplyResources(this.AddProcessToolStripMenuItem, "AddProcessToolStripMenuItem");
            this.AddProcessToolStripMenuItem.Name = "AddProcessToolStripMenuItem";
            this.AddProcessToolStripMenuItem.Click += new System.EventHandler(this.AddProcessButton_Click);
            // 
            // SettingToolStripMenuItem
            // 
            resources.ApplyResources(this.SettingToolStripMenuItem, "SettingToolStripMenuItem");
            this.SettingToolStripMenuItem.Name = "SettingToolStripMenuItem";
            this.SettingToolStripMenuItem.Click += new System.EventHandler(this.SettingButton_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // FormCloseToolStripMenuItem
            // 
            resources.ApplyResources(this.FormCloseToolStripMenuItem, "FormCloseToolStripMenuItem");
            this.FormCloseToolStripMenuItem.Name = "FormCloseToolStripMenuItem";
            this.FormCloseToolStripMenuItem.Click += new System.EventHandler(this.FormCloseToolStripMenuItem_Click);
            // 
            // EditButton
            // 
            resources.ApplyResources(this.EditButton, "EditButton");
            this.EditButton.Name = "EditButton";
            this.toolTip.SetToolTip(this.EditButton, resources.GetString("EditButton.ToolTip"));
            this.EditButton.UseVisualStyleBackColor = true;
            this.EditButton.Click += new System.EventHandler(this.EditButton_Click);
            // 
            // DeleteButton
            // 
            resources.ApplyResources(this.DeleteButton, "DeleteButton");
            this.DeleteButton.Name = "DeleteButton";
            this.toolTip.SetToolTip(this.DeleteButton, resources.GetString("DeleteButton.ToolTip"));
            this.DeleteButton.UseVisualStyleBackColor = true;
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // SaveButton
            // 
            resources.ApplyResources(this.SaveButton, "SaveButton");
            this.SaveButton.Name = "SaveButton";
            this.toolTip.SetToolTip(this.SaveButton, resources.GetString("SaveButton.ToolTip"));
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // ExitButton
            // 
            resources.ApplyResources(this.ExitButton, "ExitButton");
            this.ExitButton.Name = "ExitButton";
            this.toolTip.SetToolTip(this.ExitButton, resources.GetString("ExitButton.ToolTip"));
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // Main
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.EditButton);
            this.Controls.Add(this.AddProcessButton);
            this.Controls.Add(this.SettingButton);
            this.Controls.Add(this.HideButton);
            this.Controls.Add(this.MainTabControl);
            this.Name = "Main";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Main_FormClosed);
            this.Load += new System.EventHandler(this.Main_Load);
            this.MainTabControl.ResumeLayout(false);
            this.LogTabPage.ResumeLayout(false);
            this.LogTabPage.PerformLayout();
            this.ProcessTabPage.ResumeLayout(false);
            this.iconContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private TabControl MainTabControl;
        private TabPage LogTabPage;
        private TabPage ProcessTabPage;
        private System.Windows.Forms.CheckBox LogDisableCheckBox;
        private System.Windows.Forms.TextBox LogTextBox;
        private System.Windows.Forms.Button HideButton;
        /// <summary>
        /// Public, unlike the other controls. Its six columns are added in the same order as the
        /// ColumnsList built in ProcessPrioritySetList_ColumnClick.
        /// </summary>
        public System.Windows.Forms.ListView ProcessPrioritySetList;
        private System.Windows.Forms.ColumnHeader ProcessEnable;
        private System.Windows.Forms.ColumnHeader ProcessName;
        private System.Windows.Forms.ColumnHeader ProcessAppointPriority;
        private System.Windows.Forms.Button SettingButton;
        private System.Windows.Forms.Button AddProcessButton;
        private System.Windows.Forms.ColumnHeader ProcessorAffinity;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip iconContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem ShowMainFormToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem AddProcessToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SettingToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem FormCloseToolStripMenuItem;
        private Button EditButton;
        private ColumnHeader ProcessWaitTime;
        private ColumnHeader ProcessPriorityChangeCount;
        private Button DeleteButton;
        private Button SaveButton;
        private Button ExitButton;
        private Button LogClearButton;
        private CheckBox DoNotErrorLogCheckBox;
        private CheckBox WeightSavingLogCheckBox;
        private ToolTip toolTip;
    }
}
