namespace CMS.Ui.Tag
{
    partial class TagValueInterviewControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            CMS.Ui.Forms.CustomItemSorter customItemSorter = new CMS.Ui.Forms.CustomItemSorter();
            this.optionsPanel = new System.Windows.Forms.Panel();
            this.optionsControl = new DevExpress.XtraEditors.GroupControl();
            this.optionsListView = new CMS.Ui.Forms.DragAndDropRowReorderListView();
            this.valueColumn = new System.Windows.Forms.ColumnHeader();
            this.contextHeader = new System.Windows.Forms.ColumnHeader();
            this.alsoEffectedPanel = new System.Windows.Forms.Panel();
            this.alsoEffectedGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.alsoEffectedFillPanel = new System.Windows.Forms.Panel();
            this.alsoEffectedList = new System.Windows.Forms.ListView();
            this.nameHeader = new System.Windows.Forms.ColumnHeader();
            this.alsoEffectedTopPanel = new System.Windows.Forms.Panel();
            this.applyChangesCheckBox = new System.Windows.Forms.CheckBox();
            this.valueGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.valueText = new TagOptionValueControl();
            this.previewPanel = new System.Windows.Forms.Panel();
            this.topBottomSplitter = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.optionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optionsControl)).BeginInit();
            this.alsoEffectedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alsoEffectedGroupControl)).BeginInit();
            this.alsoEffectedFillPanel.SuspendLayout();
            this.alsoEffectedTopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.valueGroupControl)).BeginInit();
            this.previewPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // optionsPanel
            // 
            this.optionsPanel.Controls.Add(this.optionsControl);
            this.optionsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.optionsPanel.Location = new System.Drawing.Point(0, 0);
            this.optionsPanel.Name = "optionsPanel";
            this.optionsPanel.Padding = new System.Windows.Forms.Padding(3);
            this.optionsPanel.Size = new System.Drawing.Size(483, 152);
            this.optionsPanel.TabIndex = 0;
            // 
            // optionsControl
            // 
            this.optionsControl.Controls.Add(this.optionsListView);
            this.optionsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsControl.Location = new System.Drawing.Point(3, 3);
            this.optionsControl.Name = "groupControl";
            this.optionsControl.Size = new System.Drawing.Size(477, 146);
            this.optionsControl.TabIndex = 3;
            this.optionsControl.Text = "Options";
            // 
            // optionsListView
            // 
            this.optionsListView.AllowDrop = true;
            this.optionsListView.AllowRowReorder = true;
            this.optionsListView.CheckBoxes = true;
            this.optionsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.valueColumn,
            this.contextHeader});
            customItemSorter.Column = 0;
            customItemSorter.Order = System.Windows.Forms.SortOrder.None;
            this.optionsListView.CustomListItemComparer = customItemSorter;
            this.optionsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsListView.FullRowSelect = true;
            this.optionsListView.GridLines = true;
            this.optionsListView.HideSelection = false;
            this.optionsListView.Location = new System.Drawing.Point(2, 21);
            this.optionsListView.MenuCommandsDisplayed = false;
            this.optionsListView.Name = "optionsListView";
            this.optionsListView.PaintSortedColumnBackground = false;
            this.optionsListView.Preferences = null;
            this.optionsListView.Size = new System.Drawing.Size(473, 123);
            this.optionsListView.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.optionsListView.SortingEnabled = true;
            this.optionsListView.SortOrder = System.Windows.Forms.SortOrder.None;
            this.optionsListView.TabIndex = 4;
            this.optionsListView.UseColumnMenuCommands = false;
            this.optionsListView.UseCompatibleStateImageBehavior = false;
            this.optionsListView.View = System.Windows.Forms.View.Details;
            // 
            // valueColumn
            // 
            this.valueColumn.Text = "Value";
            this.valueColumn.Width = 199;
            // 
            // contextHeader
            // 
            this.contextHeader.Text = "Role";
            this.contextHeader.Width = 129;
            // 
            // alsoEffectedPanel
            // 
            this.alsoEffectedPanel.Controls.Add(this.alsoEffectedGroupControl);
            this.alsoEffectedPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.alsoEffectedPanel.Location = new System.Drawing.Point(253, 0);
            this.alsoEffectedPanel.Name = "alsoEffectedPanel";
            this.alsoEffectedPanel.Padding = new System.Windows.Forms.Padding(3);
            this.alsoEffectedPanel.Size = new System.Drawing.Size(230, 220);
            this.alsoEffectedPanel.TabIndex = 2;
            // 
            // alsoEffectedGroupControl
            // 
            this.alsoEffectedGroupControl.Controls.Add(this.alsoEffectedFillPanel);
            this.alsoEffectedGroupControl.Controls.Add(this.alsoEffectedTopPanel);
            this.alsoEffectedGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alsoEffectedGroupControl.Location = new System.Drawing.Point(3, 3);
            this.alsoEffectedGroupControl.Name = "groupControl";
            this.alsoEffectedGroupControl.Size = new System.Drawing.Size(224, 214);
            this.alsoEffectedGroupControl.TabIndex = 3;
            this.alsoEffectedGroupControl.Text = "Related Tags";
            // 
            // alsoEffectedFillPanel
            // 
            this.alsoEffectedFillPanel.Controls.Add(this.alsoEffectedList);
            this.alsoEffectedFillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alsoEffectedFillPanel.Location = new System.Drawing.Point(2, 47);
            this.alsoEffectedFillPanel.Name = "alsoEffectedFillPanel";
            this.alsoEffectedFillPanel.Size = new System.Drawing.Size(220, 165);
            this.alsoEffectedFillPanel.TabIndex = 6;
            // 
            // alsoEffectedList
            // 
            this.alsoEffectedList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameHeader});
            this.alsoEffectedList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alsoEffectedList.FullRowSelect = true;
            this.alsoEffectedList.GridLines = true;
            this.alsoEffectedList.Location = new System.Drawing.Point(0, 0);
            this.alsoEffectedList.Name = "alsoEffectedList";
            this.alsoEffectedList.Size = new System.Drawing.Size(220, 165);
            this.alsoEffectedList.TabIndex = 0;
            this.alsoEffectedList.UseCompatibleStateImageBehavior = false;
            this.alsoEffectedList.View = System.Windows.Forms.View.Details;
            // 
            // nameHeader
            // 
            this.nameHeader.Text = "Name";
            this.nameHeader.Width = 215;
            // 
            // alsoEffectedTopPanel
            // 
            this.alsoEffectedTopPanel.Controls.Add(this.applyChangesCheckBox);
            this.alsoEffectedTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.alsoEffectedTopPanel.Location = new System.Drawing.Point(2, 21);
            this.alsoEffectedTopPanel.Name = "alsoEffectedTopPanel";
            this.alsoEffectedTopPanel.Size = new System.Drawing.Size(220, 26);
            this.alsoEffectedTopPanel.TabIndex = 5;
            // 
            // applyChangesCheckBox
            // 
            this.applyChangesCheckBox.AutoSize = true;
            this.applyChangesCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.applyChangesCheckBox.Checked = true;
            this.applyChangesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.applyChangesCheckBox.Location = new System.Drawing.Point(117, 6);
            this.applyChangesCheckBox.Name = "applyChangesCheckBox";
            this.applyChangesCheckBox.Size = new System.Drawing.Size(97, 17);
            this.applyChangesCheckBox.TabIndex = 8;
            this.applyChangesCheckBox.Text = "Apply Changes";
            this.applyChangesCheckBox.UseVisualStyleBackColor = true;
            // 
            // valueGroupControl
            // 
            this.valueGroupControl.Controls.Add(this.valueText);
            this.valueGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valueGroupControl.Location = new System.Drawing.Point(3, 3);
            this.valueGroupControl.Name = "valueGroupControl";
            this.valueGroupControl.Size = new System.Drawing.Size(247, 214);
            this.valueGroupControl.TabIndex = 0;
            this.valueGroupControl.Text = "Preview";
            // 
            // valueText
            // 
            this.valueText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valueText.Location = new System.Drawing.Point(2, 21);
            this.valueText.Name = "valueText";
            this.valueText.Options = null;
            this.valueText.Separator = ", ";
            this.valueText.SeparatorColor = System.Drawing.SystemColors.ControlDarkDark;
            this.valueText.Size = new System.Drawing.Size(243, 191);
            this.valueText.TabIndex = 1;
            this.valueText.Text = "";
            // 
            // previewPanel
            // 
            this.previewPanel.Controls.Add(this.valueGroupControl);
            this.previewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPanel.Location = new System.Drawing.Point(0, 0);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Padding = new System.Windows.Forms.Padding(3);
            this.previewPanel.Size = new System.Drawing.Size(253, 220);
            this.previewPanel.TabIndex = 4;
            // 
            // topBottomSplitter
            // 
            this.topBottomSplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.topBottomSplitter.Location = new System.Drawing.Point(0, 152);
            this.topBottomSplitter.Name = "topBottomSplitter";
            this.topBottomSplitter.Size = new System.Drawing.Size(483, 3);
            this.topBottomSplitter.TabIndex = 4;
            this.topBottomSplitter.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.previewPanel);
            this.panel1.Controls.Add(this.alsoEffectedPanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 155);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(483, 220);
            this.panel1.TabIndex = 5;
            // 
            // TagValueInterviewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.topBottomSplitter);
            this.Controls.Add(this.optionsPanel);
            this.Name = "TagValueInterviewControl";
            this.Size = new System.Drawing.Size(483, 375);
            this.optionsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optionsControl)).EndInit();
            this.alsoEffectedPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.alsoEffectedGroupControl)).EndInit();
            this.alsoEffectedFillPanel.ResumeLayout(false);
            this.alsoEffectedTopPanel.ResumeLayout(false);
            this.alsoEffectedTopPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.valueGroupControl)).EndInit();
            this.previewPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel optionsPanel;
        private System.Windows.Forms.Panel alsoEffectedPanel;
        private System.Windows.Forms.Panel previewPanel;
        private DevExpress.XtraEditors.GroupControl alsoEffectedGroupControl;
        private DevExpress.XtraEditors.GroupControl optionsControl;
        private DevExpress.XtraEditors.GroupControl valueGroupControl;
        private CMS.Ui.Forms.DragAndDropRowReorderListView optionsListView;
        private System.Windows.Forms.ColumnHeader valueColumn;
        private System.Windows.Forms.ColumnHeader contextHeader;
        private TagOptionValueControl valueText;
        private System.Windows.Forms.Panel alsoEffectedFillPanel;
        private System.Windows.Forms.Panel alsoEffectedTopPanel;
        private System.Windows.Forms.ListView alsoEffectedList;
        private System.Windows.Forms.ColumnHeader nameHeader;
        private System.Windows.Forms.Splitter topBottomSplitter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox applyChangesCheckBox;
    }
}
