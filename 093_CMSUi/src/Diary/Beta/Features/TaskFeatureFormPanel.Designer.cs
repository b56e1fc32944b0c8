namespace CMS.Ui.Diary.Beta.Features
{
    using System.Windows.Forms;
    using CMS.Ui.Forms;

    partial class TaskFeatureFormPanel
    {
        private System.ComponentModel.IContainer components = null;

        private SearchTextBox searchTextBox = null;

        private PropertiesListView propertiesListView;
        private CMS.Ui.Preference.CMSPreferencePanel attachmentPanel;
        private Panel taskPanel;
        private Splitter splitterHor;
        private CMS.Ui.Preference.CMSPreferencePanel messagePanel;
        private CMS.Ui.Preference.PreferenceGroupControl messageGroup;
        private TextBox messageText;
        private CMS.Ui.Preference.CMSPreferencePanel detailPanel;
        private Splitter detailSplitter;
        private TaskListViewControl taskControl;
        private ColumnHeader name;
        private ColumnHeader value;

        #region Designer Code

        private void InitializeComponent()
        {
            CustomItemSorter customItemSorter1 = new CustomItemSorter();
            this.name = new ColumnHeader();
            this.propertiesListView = new PropertiesListView();
            this.value = new ColumnHeader();
            this.attachmentPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.taskPanel = new Panel();
            this.taskControl = new TaskListViewControl();
            this.splitterHor = new Splitter();
            this.messagePanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.messageGroup = new CMS.Ui.Preference.PreferenceGroupControl();
            this.messageText = new TextBox();
            this.detailPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.detailSplitter = new Splitter();
            this.searchTextBox = new SearchTextBox();
            this.attachmentPanel.SuspendLayout();
            this.taskPanel.SuspendLayout();
            this.messagePanel.SuspendLayout();
            this.messageGroup.SuspendLayout();
            this.detailPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // name
            //
            this.name.Name = "name";
            this.name.Text = "Name";
            this.name.Width = 90;
            // 
            // propertiesListView
            // 
            this.propertiesListView.Columns.AddRange(new ColumnHeader[] {
            this.name,
            this.value});
            customItemSorter1.Column = 0;
            customItemSorter1.Order = SortOrder.Ascending;
            this.propertiesListView.CustomListItemComparer = customItemSorter1;
            this.propertiesListView.Dock = DockStyle.Fill;
            this.propertiesListView.FullRowSelect = true;
            this.propertiesListView.GridLines = true;
            this.propertiesListView.HideSelection = false;
            this.propertiesListView.Location = new System.Drawing.Point(0, 0);
            this.propertiesListView.MenuCommandsDisplayed = false;
            this.propertiesListView.MultiSelect = false;
            this.propertiesListView.Name = "propertiesListView";
            this.propertiesListView.PaintSortedColumnBackground = false;
            this.propertiesListView.Preferences = null;
            this.propertiesListView.Size = new System.Drawing.Size(294, 172);
            this.propertiesListView.Sorting = SortOrder.Descending;
            this.propertiesListView.SortingEnabled = true;
            this.propertiesListView.SortOrder = SortOrder.Ascending;
            this.propertiesListView.TabIndex = 0;
            this.propertiesListView.UseColumnMenuCommands = false;
            this.propertiesListView.UseCompatibleStateImageBehavior = false;
            this.propertiesListView.View = View.Details;
            //
            // value
            //
            this.value.Name = "value";
            this.value.Text = "Value";
            this.value.Width = 200;
            //
            // attachmentPanel
            // 
            this.attachmentPanel.Controls.Add(this.propertiesListView);
            this.attachmentPanel.Dock = DockStyle.Left;
            this.attachmentPanel.Location = new System.Drawing.Point(0, 0);
            this.attachmentPanel.Name = "attachmentPanel";
            this.attachmentPanel.Preferences = null;
            this.attachmentPanel.Size = new System.Drawing.Size(294, 172);
            this.attachmentPanel.TabIndex = 0;
            // 
            // searchTextBox
            // 
            this.searchTextBox.Dock = DockStyle.Fill;
            this.searchTextBox.ShowDefaultSearchOn = false;
            this.searchTextBox.ShowOptions = false;
            this.searchTextBox.Search += new System.EventHandler(this.OnTaskSearch);
            this.searchTextBox.ClearSearch += new System.EventHandler(this.OnClearTaskSearch);
            //
            // taskControl
            //
            this.taskControl.CurrentEndDate = new System.DateTime(2006, 10, 11, 15, 14, 1, 531);
            this.taskControl.CurrentStartDate = new System.DateTime(2006, 10, 11, 15, 14, 1, 531);
            this.taskControl.CurrentStatus = TaskStatus.AllActive;
            this.taskControl.CurrentUsers = new System.Collections.Generic.List<CMS.Business.User.IUserInfo>();
            this.taskControl.CurrentView = TaskViews.ByDay;
            this.taskControl.CurrentViewInfo = null;
            this.taskControl.Dock = DockStyle.Fill;
            this.taskControl.Location = new System.Drawing.Point(0, 0);
            this.taskControl.Name = "taskControl";
            this.taskControl.SelectedTask = null;
            this.taskControl.Size = new System.Drawing.Size(660, 673);
            this.taskControl.TabIndex = 0;
            this.taskControl.SelectedTaskChanged += new TaskEventHandler(this.OnSelectedTaskChanged);
            this.taskControl.TaskChecked += new TaskCancelEventHandler(this.OnTaskChecked);
            this.taskControl.TaskDeleted += new TaskEventHandler(this.OnTaskDeleted);
            //
            // panel1
            //
            Panel panel1 = new Panel();
            panel1.Dock = DockStyle.Top;
            panel1.Controls.Add(this.searchTextBox);
            panel1.Size = new System.Drawing.Size(10, 23);
            panel1.Padding = new Padding(0, 0, 0, 3);
            // 
            // panel2
            // 
            Panel panel2 = new Panel();
            panel2.Controls.Add(this.taskControl);
            panel2.Dock = DockStyle.Fill;
            //
            // taskPanel
            //
            this.taskPanel.Controls.Add(panel2);
            this.taskPanel.Controls.Add(panel1);
            this.taskPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskPanel.Location = new System.Drawing.Point(0, 0);
            this.taskPanel.Name = "taskPanel";
            this.taskPanel.Size = new System.Drawing.Size(660, 673);
            this.taskPanel.TabIndex = 7;
            // 
            // splitterHor
            // 
            this.splitterHor.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitterHor.Location = new System.Drawing.Point(0, 673);
            this.splitterHor.Name = "splitterHor";
            this.splitterHor.Size = new System.Drawing.Size(660, 3);
            this.splitterHor.TabIndex = 6;
            this.splitterHor.TabStop = false;
            // 
            // messagePanel
            // 
            this.messagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageGroup.Padding = new System.Windows.Forms.Padding(3);
            this.messagePanel.Controls.Add(this.messageGroup);	
            this.messagePanel.Location = new System.Drawing.Point(297, 0);
            this.messagePanel.Name = "messagePanel";
            this.messagePanel.Preferences = null;
            this.messagePanel.Size = new System.Drawing.Size(363, 172);
            this.messagePanel.TabIndex = 2;
            // 
            // messageGroup
            //
            this.messageGroup.Controls.Add(this.messageText);
            this.messageGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageGroup.Location = new System.Drawing.Point(0, 0);
            this.messageGroup.Name = "messageGroup";
            this.messageGroup.Size = new System.Drawing.Size(363, 172);
            this.messageGroup.TabIndex = 0;
            this.messageGroup.TabStop = false;
            this.messageGroup.Text = "Message";
            // 
            // messageText
            // 
            this.messageText.BackColor = System.Drawing.SystemColors.Window;
            this.messageText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageText.Location = new System.Drawing.Point(3, 16);
            this.messageText.Multiline = true;
            this.messageText.Name = "messageText";
            this.messageText.ReadOnly = true;
            this.messageText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.messageText.Size = new System.Drawing.Size(357, 153);
            this.messageText.TabIndex = 2;
            //
            // detailPanel
            // 
            this.detailPanel.Controls.Add(this.messagePanel);
            this.detailPanel.Controls.Add(this.detailSplitter);
            this.detailPanel.Controls.Add(this.attachmentPanel);
            this.detailPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.detailPanel.Location = new System.Drawing.Point(0, 676);
            this.detailPanel.Name = "detailPanel";
            this.detailPanel.Preferences = null;
            this.detailPanel.Size = new System.Drawing.Size(660, 172);
            this.detailPanel.TabIndex = 5;
            // 
            // detailSplitter
            // 
            this.detailSplitter.Location = new System.Drawing.Point(294, 0);
            this.detailSplitter.Name = "detailSplitter";
            this.detailSplitter.Size = new System.Drawing.Size(3, 172);
            this.detailSplitter.TabIndex = 1;
            this.detailSplitter.TabStop = false;
            // 
            // TaskFeatureFormPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.taskPanel);
            this.Controls.Add(this.splitterHor);
            this.Controls.Add(this.detailPanel);
            this.Name = "TaskFeatureFormPanel";
            this.Size = new System.Drawing.Size(660, 848);
            this.attachmentPanel.ResumeLayout(false);
            this.taskPanel.ResumeLayout(false);
            this.messagePanel.ResumeLayout(false);
            this.messageGroup.ResumeLayout(false);
            this.messageGroup.PerformLayout();
            this.detailPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
