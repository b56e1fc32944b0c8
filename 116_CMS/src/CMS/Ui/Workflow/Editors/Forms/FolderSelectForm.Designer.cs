using System.Windows.Forms;

using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.Scanning.Wizard.TreeView;

namespace CMS.Ui.Workflow.Editors.Forms
{
    partial class FolderSelectForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            CMS.Ui.Forms.CustomItemSorter customItemSorter1 = new CMS.Ui.Forms.CustomItemSorter();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderSelectForm));
            this.southPanel = new System.Windows.Forms.Panel();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.foldersListView = new CMS.Ui.Forms.BaseListView();
            this.nameHeader = new System.Windows.Forms.ColumnHeader();
            this.splitter = new System.Windows.Forms.Splitter();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.explorerTreeView = new CMS.Ui.Forms.BaseTreeView();
            this.cancelButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.southPanel.SuspendLayout();
            this.rightPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // southPanel
            // 
            this.southPanel.Controls.Add(this.acceptButton);
            this.southPanel.Controls.Add(this.cancelButton);
            this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.southPanel.Location = new System.Drawing.Point(0, 318);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(609, 43);
            this.southPanel.TabIndex = 0;
            // 
            // rightPanel
            // 
            this.rightPanel.Controls.Add(this.foldersListView);
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightPanel.Location = new System.Drawing.Point(401, 0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(208, 318);
            this.rightPanel.TabIndex = 1;
            // 
            // foldersListView
            // 
            this.foldersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameHeader});
            customItemSorter1.Column = 0;
            customItemSorter1.Order = System.Windows.Forms.SortOrder.Ascending;
            this.foldersListView.CustomListItemComparer = customItemSorter1;
            this.foldersListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.foldersListView.FullRowSelect = true;
            this.foldersListView.GridLines = true;
            this.foldersListView.HideSelection = false;
            this.foldersListView.Location = new System.Drawing.Point(0, 0);
            this.foldersListView.MenuCommandsDisplayed = false;
            this.foldersListView.MultiSelect = false;
            this.foldersListView.Name = "foldersListView";
            this.foldersListView.PaintSortedColumnBackground = false;
            this.foldersListView.Preferences = null;
            this.foldersListView.Size = new System.Drawing.Size(208, 318);
            this.foldersListView.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.foldersListView.SortingEnabled = true;
            this.foldersListView.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.foldersListView.TabIndex = 0;
            this.foldersListView.UseColumnMenuCommands = false;
            this.foldersListView.UseCompatibleStateImageBehavior = false;
            this.foldersListView.View = System.Windows.Forms.View.Details;
            this.foldersListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSelectedFolderKeyDown);
            // 
            // nameHeader
            // 
            this.nameHeader.Text = "Name";
            this.nameHeader.Width = 204;
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter.Location = new System.Drawing.Point(398, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(3, 318);
            this.splitter.TabIndex = 2;
            this.splitter.TabStop = false;
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.explorerTreeView);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(398, 318);
            this.fillPanel.TabIndex = 3;
            // 
            // explorerTreeView
            // 
            this.explorerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.explorerTreeView.ImageIndex = 0;
            this.explorerTreeView.Location = new System.Drawing.Point(0, 0);
            this.explorerTreeView.MultiSelect = false;
            this.explorerTreeView.Name = "explorerTreeView";
            this.explorerTreeView.SelectedImageIndex = 0;
            this.explorerTreeView.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("explorerTreeView.SelectedNodes")));
            this.explorerTreeView.Size = new System.Drawing.Size(398, 318);
            this.explorerTreeView.TabIndex = 0;
            this.explorerTreeView.DoubleClick += new System.EventHandler(this.OnFolderSelected);
            this.explorerTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFolderSelected);
            this.explorerTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnBeforeExpand);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(531, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // acceptButton
            // 
            this.acceptButton.Location = new System.Drawing.Point(450, 8);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 0;
            this.acceptButton.Text = "OK";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // FolderSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(609, 361);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.rightPanel);
            this.Controls.Add(this.southPanel);
            this.Name = "FolderSelectForm";
            this.Text = "{0} - Select Folder";
            this.southPanel.ResumeLayout(false);
            this.rightPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Panel southPanel;
        private Panel rightPanel;
        private Splitter splitter;
        private Panel fillPanel;
        private BaseListView foldersListView;
        private ColumnHeader nameHeader;
        private BaseTreeView explorerTreeView;
        private Button acceptButton;
        private Button cancelButton;
    }
}
