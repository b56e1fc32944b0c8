using CMS.Ui.Forms;

namespace cms.ui.doc.forms
{
    partial class UpdateLibraryTagsForm
    {
        private System.Windows.Forms.CheckedListBox libraryCheckedListBox;
        private CMS.Ui.Preference.PreferenceGroupControl libraryGroupBox;
        private CMS.Ui.Preference.PreferenceGroupControl tagsGroup;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Panel findTagsPanel;
        private System.Windows.Forms.Panel libraryPanel;
        private System.Windows.Forms.Button findTagsButton;
        private System.Windows.Forms.Panel tagListPanel;
        private System.Windows.Forms.Button updateDocumentsButton;
        private System.Windows.Forms.Button exportButton;
        private System.Windows.Forms.Button importButton;

        private CMS.Ui.Forms.List.ListViewEx tagListViewEx;
        private System.Windows.Forms.ColumnHeader existingColumnHeader;
        private System.Windows.Forms.ColumnHeader newColumnHeader;
        private System.Windows.Forms.Button resetButton;
        private System.Windows.Forms.Button cancelButton;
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.libraryCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.libraryGroupBox = new CMS.Ui.Preference.PreferenceGroupControl();
            this.findTagsPanel = new System.Windows.Forms.Panel();
            this.resetButton = new System.Windows.Forms.Button();
            this.findTagsButton = new System.Windows.Forms.Button();
            this.libraryPanel = new System.Windows.Forms.Panel();
            this.tagsGroup = new CMS.Ui.Preference.PreferenceGroupControl();
            this.tagListViewEx = new CMS.Ui.Forms.List.ListViewEx();
            this.existingColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.newColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tagListPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.exportButton = new System.Windows.Forms.Button();
            this.importButton = new System.Windows.Forms.Button();
            this.updateDocumentsButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.libraryGroupBox)).BeginInit();
            this.findTagsPanel.SuspendLayout();
            this.libraryPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tagsGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tagListPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // libraryCheckedListBox
            // 
            this.libraryCheckedListBox.CheckOnClick = true;
            this.libraryCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.libraryCheckedListBox.FormattingEnabled = true;
            this.libraryCheckedListBox.Location = new System.Drawing.Point(0, 0);
            this.libraryCheckedListBox.Name = "libraryCheckedListBox";
            this.libraryCheckedListBox.Size = new System.Drawing.Size(758, 172);
            this.libraryCheckedListBox.TabIndex = 0;
            // 
            // libraryGroupBox
            // 
            this.libraryGroupBox.Controls.Add(this.libraryPanel);
            this.libraryGroupBox.Controls.Add(this.findTagsPanel);
            this.libraryGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.libraryGroupBox.Location = new System.Drawing.Point(0, 0);
            this.libraryGroupBox.Name = "libraryGroupBox";
            this.libraryGroupBox.Padding = new System.Windows.Forms.Padding(3);
            this.libraryGroupBox.Preferences = null;
            this.libraryGroupBox.Size = new System.Drawing.Size(768, 201);
            this.libraryGroupBox.TabIndex = 1;
            this.libraryGroupBox.Text = "Select Libraries to Apply changes";
            // 
            // findTagsPanel
            // 
            this.findTagsPanel.AutoSize = true;
            this.findTagsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.findTagsPanel.Controls.Add(this.resetButton);
            this.findTagsPanel.Controls.Add(this.findTagsButton);
            this.findTagsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.findTagsPanel.Location = new System.Drawing.Point(5, 166);
            this.findTagsPanel.Name = "findTagsPanel";
            this.findTagsPanel.Size = new System.Drawing.Size(758, 30);
            this.findTagsPanel.TabIndex = 2;
            // 
            // resetButton
            // 
            this.resetButton.Enabled = false;
            this.resetButton.Location = new System.Drawing.Point(84, 4);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(75, 23);
            this.resetButton.TabIndex = 1;
            this.resetButton.Text = "Reset";
            this.resetButton.UseVisualStyleBackColor = true;
            // 
            // findTagsButton
            // 
            this.findTagsButton.Location = new System.Drawing.Point(3, 4);
            this.findTagsButton.Name = "findTagsButton";
            this.findTagsButton.Size = new System.Drawing.Size(75, 23);
            this.findTagsButton.TabIndex = 0;
            this.findTagsButton.Text = "Find Tags";
            this.findTagsButton.UseVisualStyleBackColor = true;
            // 
            // libraryPanel
            // 
            this.libraryPanel.Controls.Add(this.libraryCheckedListBox);
            this.libraryPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.libraryPanel.Location = new System.Drawing.Point(5, 24);
            this.libraryPanel.Name = "libraryPanel";
            this.libraryPanel.Size = new System.Drawing.Size(758, 172);
            this.libraryPanel.TabIndex = 1;
            // 
            // tagsGroup
            // 
            this.tagsGroup.Controls.Add(this.tagListViewEx);
            this.tagsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tagsGroup.Location = new System.Drawing.Point(0, 0);
            this.tagsGroup.Name = "tagsGroup";
            this.tagsGroup.Padding = new System.Windows.Forms.Padding(3);
            this.tagsGroup.Preferences = null;
            this.tagsGroup.Size = new System.Drawing.Size(768, 315);
            this.tagsGroup.TabIndex = 1;
            this.tagsGroup.Text = "Document Tags";
            // 
            // tagListViewEx
            // 
            this.tagListViewEx.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.existingColumnHeader,
            this.newColumnHeader});
            this.tagListViewEx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tagListViewEx.FullRowSelect = true;
            this.tagListViewEx.GridLines = true;
            this.tagListViewEx.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tagListViewEx.LabelEdit = true;
            this.tagListViewEx.Location = new System.Drawing.Point(5, 24);
            this.tagListViewEx.MultiSelect = false;
            this.tagListViewEx.Name = "tagListViewEx";
            this.tagListViewEx.Size = new System.Drawing.Size(758, 286);
            this.tagListViewEx.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.tagListViewEx.TabIndex = 0;
            this.tagListViewEx.UseCompatibleStateImageBehavior = false;
            this.tagListViewEx.View = System.Windows.Forms.View.Details;
            // 
            // existingColumnHeader
            // 
            this.existingColumnHeader.Text = "Existing Tag";
            this.existingColumnHeader.Width = 300;
            // 
            // newColumnHeader
            // 
            this.newColumnHeader.Text = "New Tag";
            this.newColumnHeader.Width = -2;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(3, 3);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.libraryGroupBox);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.tagsGroup);
            this.splitContainer.Panel2.Controls.Add(this.tagListPanel);
            this.splitContainer.Size = new System.Drawing.Size(768, 552);
            this.splitContainer.SplitterDistance = 201;
            this.splitContainer.TabIndex = 2;
            // 
            // tagListPanel
            // 
            this.tagListPanel.AutoSize = true;
            this.tagListPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tagListPanel.Controls.Add(this.cancelButton);
            this.tagListPanel.Controls.Add(this.exportButton);
            this.tagListPanel.Controls.Add(this.importButton);
            this.tagListPanel.Controls.Add(this.updateDocumentsButton);
            this.tagListPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tagListPanel.Location = new System.Drawing.Point(0, 315);
            this.tagListPanel.Name = "tagListPanel";
            this.tagListPanel.Size = new System.Drawing.Size(768, 32);
            this.tagListPanel.TabIndex = 3;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(690, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Close";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // exportButton
            // 
            this.exportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.exportButton.Location = new System.Drawing.Point(528, 6);
            this.exportButton.Name = "exportButton";
            this.exportButton.Size = new System.Drawing.Size(75, 23);
            this.exportButton.TabIndex = 1;
            this.exportButton.Text = "Export";
            this.exportButton.UseVisualStyleBackColor = true;
            // 
            // importButton
            // 
            this.importButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.importButton.Location = new System.Drawing.Point(609, 6);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(75, 23);
            this.importButton.TabIndex = 2;
            this.importButton.Text = "Import";
            this.importButton.UseVisualStyleBackColor = true;
            // 
            // updateDocumentsButton
            // 
            this.updateDocumentsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.updateDocumentsButton.Location = new System.Drawing.Point(447, 6);
            this.updateDocumentsButton.Name = "updateDocumentsButton";
            this.updateDocumentsButton.Size = new System.Drawing.Size(75, 23);
            this.updateDocumentsButton.TabIndex = 0;
            this.updateDocumentsButton.Text = "Update";
            this.updateDocumentsButton.UseVisualStyleBackColor = true;
            // 
            // UpdateLibraryTagsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(774, 558);
            this.Controls.Add(this.splitContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "UpdateLibraryTagsForm";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Text = "UpdateLibraryTagsForm";
            ((System.ComponentModel.ISupportInitialize)(this.libraryGroupBox)).EndInit();
            this.findTagsPanel.ResumeLayout(false);
            this.libraryPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tagsGroup)).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.tagListPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
