using CMS.Ui.Forms;
namespace CMS.Ui.Diary.Beta.Features
{
	public partial class OldCallLogFeatureFormPanel
	{
        private void InitializeComponent() {
            this.detailPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.messagePanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.messageGroup = new CMS.Ui.Preference.PreferenceGroupControl();
            this.messageText = new System.Windows.Forms.TextBox();
            this.detailSplitter = new System.Windows.Forms.Splitter();
            this.attachmentPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.propertiesListView = new CMS.Ui.Forms.PropertiesListView();
            this.name = new System.Windows.Forms.ColumnHeader();
            this.value = new System.Windows.Forms.ColumnHeader();
            this.splitterHor = new System.Windows.Forms.Splitter();
            this.callLogPanel = new CMS.Ui.Preference.CMSPreferencePanel();
            this.callLogControl = new CMS.Ui.Diary.Beta.Features.CallLogListViewControl();
            this.detailPanel.SuspendLayout();
            this.messagePanel.SuspendLayout();
            this.messageGroup.SuspendLayout();
            this.attachmentPanel.SuspendLayout();
            this.callLogPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // detailPanel
            // 
            this.detailPanel.Controls.Add(this.messagePanel);
            this.detailPanel.Controls.Add(this.detailSplitter);
            this.detailPanel.Controls.Add(this.attachmentPanel);
            this.detailPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.detailPanel.Location = new System.Drawing.Point( 0, 676 );
            this.detailPanel.Name = "detailPanel";
            this.detailPanel.Preferences = null;
            this.detailPanel.Size = new System.Drawing.Size( 752, 172 );
            this.detailPanel.TabIndex = 2;
            // 
            // messagePanel
            // 
            this.messagePanel.Controls.Add(this.messageGroup);
            this.messagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messagePanel.Location = new System.Drawing.Point( 297, 0 );
            this.messagePanel.Name = "messagePanel";
            this.messagePanel.Preferences = null;
            this.messagePanel.Size = new System.Drawing.Size( 455, 172 );
            this.messagePanel.TabIndex = 2;
            // 
            // messageGroup
            // 
            this.messageGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageGroup.Padding = new System.Windows.Forms.Padding( 3 );
            this.messageGroup.Controls.Add(this.messageText);
            this.messageGroup.Location = new System.Drawing.Point( 0, 0 );
            this.messageGroup.Name = "messageGroup";
            this.messageGroup.Size = new System.Drawing.Size( 455, 172 );
            this.messageGroup.TabIndex = 0;
            this.messageGroup.TabStop = false;
            this.messageGroup.Text = "Message";
            // 
            // messageText
            // 
            this.messageText.BackColor = System.Drawing.SystemColors.Window;
            this.messageText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageText.Location = new System.Drawing.Point( 3, 16 );
            this.messageText.Multiline = true;
            this.messageText.Name = "messageText";
            this.messageText.ReadOnly = true;
            this.messageText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.messageText.Size = new System.Drawing.Size( 449, 153 );
            this.messageText.TabIndex = 2;
            // 
            // detailSplitter
            // 
            this.detailSplitter.Location = new System.Drawing.Point( 294, 0 );
            this.detailSplitter.Name = "detailSplitter";
            this.detailSplitter.Size = new System.Drawing.Size( 3, 172 );
            this.detailSplitter.TabIndex = 1;
            this.detailSplitter.TabStop = false;
            // 
            // attachmentPanel
            // 
            this.attachmentPanel.Controls.Add(this.propertiesListView);
            this.attachmentPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.attachmentPanel.Location = new System.Drawing.Point( 0, 0 );
            this.attachmentPanel.Name = "attachmentPanel";
            this.attachmentPanel.Preferences = null;
            this.attachmentPanel.Size = new System.Drawing.Size( 294, 172 );
            this.attachmentPanel.TabIndex = 0;
            // 
            // propertiesListView
            // 
            this.propertiesListView.AllowColumnReorder = true;
            this.propertiesListView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.name,
            this.value } );
            this.propertiesListView.CustomListItemComparer = new CMS.Ui.Forms.CustomItemSorter() {
                Column = 0,
                Order = System.Windows.Forms.SortOrder.Ascending};
            this.propertiesListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertiesListView.FullRowSelect = true;
            this.propertiesListView.GridLines = true;
            this.propertiesListView.HideSelection = false;
            this.propertiesListView.Location = new System.Drawing.Point( 0, 0 );
            this.propertiesListView.MenuCommandsDisplayed = false;
            this.propertiesListView.MultiSelect = false;
            this.propertiesListView.Name = "propertiesListView";
            this.propertiesListView.PaintSortedColumnBackground = false;
            this.propertiesListView.Preferences = null;
            this.propertiesListView.Size = new System.Drawing.Size( 294, 172 );
            this.propertiesListView.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.propertiesListView.SortingEnabled = true;
            this.propertiesListView.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.propertiesListView.TabIndex = 0;
            this.propertiesListView.UseColumnMenuCommands = false;
            this.propertiesListView.UseCompatibleStateImageBehavior = false;
            this.propertiesListView.View = System.Windows.Forms.View.Details;
            // 
            // name
            // 
            this.name.Name = "name";
            this.name.Text = "Name";
            this.name.Width = 90;
            // 
            // value
            // 
            this.value.Name = "value";
            this.value.Text = "Value";
            this.value.Width = 200;
            // 
            // splitterHor
            // 
            this.splitterHor.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitterHor.Location = new System.Drawing.Point( 0, 673 );
            this.splitterHor.Name = "splitterHor";
            this.splitterHor.Size = new System.Drawing.Size( 752, 3 );
            this.splitterHor.TabIndex = 3;
            this.splitterHor.TabStop = false;
            // 
            // callLogPanel
            // 
            this.callLogPanel.Controls.Add(this.callLogControl);
            this.callLogPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.callLogPanel.Location = new System.Drawing.Point( 0, 0 );
            this.callLogPanel.Name = "callLogPanel";
            this.callLogPanel.Preferences = null;
            this.callLogPanel.Size = new System.Drawing.Size( 752, 673 );
            this.callLogPanel.TabIndex = 4;
            // 
            // callLogControl
            // 
            this.callLogControl.AutoScroll = true;
            this.callLogControl.CheckBoxes = false;
            this.callLogControl.CurrentEndDate = new System.DateTime( 2006, 10, 11, 15, 10, 6, 125 );
            this.callLogControl.CurrentStartDate = new System.DateTime( 2006, 10, 11, 15, 10, 6, 125 );
            this.callLogControl.CurrentUser = null;
            this.callLogControl.CurrentViewInfo = null;
            this.callLogControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.callLogControl.Location = new System.Drawing.Point( 0, 0 );
            this.callLogControl.Name = "callLogControl";
            this.callLogControl.SelectedCallLog = null;
            this.callLogControl.Size = new System.Drawing.Size( 752, 673 );
            this.callLogControl.TabIndex = 1;
            this.callLogControl.SelectedCallLogChanged += new CallLogEventHandler( this.OnSelectedCallLogChanged );
            this.callLogControl.CallLogHandled += new CallLogEventHandler( this.OnCallLogHandled );
            // 
            // OldCallLogFeatureFormPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.callLogPanel);
            this.Controls.Add(this.splitterHor);
            this.Controls.Add(this.detailPanel);
            this.Name = "OldCallLogFeatureFormPanel";
            this.Size = new System.Drawing.Size( 752, 848 );
            this.detailPanel.ResumeLayout( false );
            this.messagePanel.ResumeLayout( false );
            this.messageGroup.ResumeLayout( false );
            this.messageGroup.PerformLayout();
            this.attachmentPanel.ResumeLayout( false );
            this.callLogPanel.ResumeLayout( false );
            this.ResumeLayout( false );

        }
        private CMS.Ui.Preference.CMSPreferencePanel detailPanel;
        private System.Windows.Forms.Splitter detailSplitter;
        private CMS.Ui.Preference.CMSPreferencePanel attachmentPanel;
        private CMS.Ui.Preference.CMSPreferencePanel messagePanel;
        private CMS.Ui.Forms.PropertiesListView propertiesListView;
        private System.Windows.Forms.Splitter splitterHor;
        private CMS.Ui.Preference.CMSPreferencePanel callLogPanel;
        private CallLogListViewControl callLogControl;
        private CMS.Ui.Preference.PreferenceGroupControl messageGroup;
        private System.Windows.Forms.TextBox messageText;
        private System.Windows.Forms.ColumnHeader name;
        private System.Windows.Forms.ColumnHeader value;
	}
}
