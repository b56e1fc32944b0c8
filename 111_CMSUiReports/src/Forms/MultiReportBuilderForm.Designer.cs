namespace CMS.Ui.Reports.Forms	
{
	partial class MultiReportBuilderForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiReportBuilderForm));
            this.southPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.topPanel = new System.Windows.Forms.Panel();
            this.userRolesGroupBox = new System.Windows.Forms.GroupBox();
            this.userRoleListView = new System.Windows.Forms.ListView();
            this.topLeftPanel = new System.Windows.Forms.Panel();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.categoryTextBox = new System.Windows.Forms.TextBox();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.categoryLabel = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.reportsGroupbox = new System.Windows.Forms.GroupBox();
            this.splitter = new System.Windows.Forms.Splitter();
            this.reportsListView = new CMS.Ui.Forms.DragAndDropRowReorderListView();
            this.groupHeader = new System.Windows.Forms.ColumnHeader();
            this.reportHeader = new System.Windows.Forms.ColumnHeader();
            this.categoryHeader = new System.Windows.Forms.ColumnHeader();
            this.reportsPanel = new System.Windows.Forms.Panel();
            this.southPanel.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.userRolesGroupBox.SuspendLayout();
            this.topLeftPanel.SuspendLayout();
            this.reportsGroupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // southPanel
            // 
            this.southPanel.Controls.Add(this.acceptButton);
            this.southPanel.Controls.Add(this.cancelButton);
            this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.southPanel.Location = new System.Drawing.Point(0, 419);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(713, 43);
            this.southPanel.TabIndex = 1;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Location = new System.Drawing.Point(545, 3);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 0;
            this.acceptButton.Text = "Save";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.OnSaveClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(626, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelledClicked);
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.userRolesGroupBox);
            this.topPanel.Controls.Add(this.topLeftPanel);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(713, 159);
            this.topPanel.TabIndex = 2;
            // 
            // userRolesGroupBox
            // 
            this.userRolesGroupBox.Controls.Add(this.userRoleListView);
            this.userRolesGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userRolesGroupBox.Location = new System.Drawing.Point(343, 0);
            this.userRolesGroupBox.Name = "userRolesGroupBox";
            this.userRolesGroupBox.Size = new System.Drawing.Size(370, 159);
            this.userRolesGroupBox.TabIndex = 3;
            this.userRolesGroupBox.TabStop = false;
            this.userRolesGroupBox.Text = "Security Access";
            // 
            // userRoleListView
            // 
            this.userRoleListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.userRoleListView.CheckBoxes = true;
            this.userRoleListView.Location = new System.Drawing.Point(6, 19);
            this.userRoleListView.Name = "userRoleListView";
            this.userRoleListView.Size = new System.Drawing.Size(358, 134);
            this.userRoleListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.userRoleListView.TabIndex = 0;
            this.userRoleListView.UseCompatibleStateImageBehavior = false;
            this.userRoleListView.View = System.Windows.Forms.View.List;
            // 
            // topLeftPanel
            // 
            this.topLeftPanel.Controls.Add(this.descriptionTextBox);
            this.topLeftPanel.Controls.Add(this.categoryTextBox);
            this.topLeftPanel.Controls.Add(this.nameTextBox);
            this.topLeftPanel.Controls.Add(this.descriptionLabel);
            this.topLeftPanel.Controls.Add(this.categoryLabel);
            this.topLeftPanel.Controls.Add(this.nameLabel);
            this.topLeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.topLeftPanel.Location = new System.Drawing.Point(0, 0);
            this.topLeftPanel.Name = "topLeftPanel";
            this.topLeftPanel.Size = new System.Drawing.Size(343, 159);
            this.topLeftPanel.TabIndex = 0;
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.descriptionTextBox.Location = new System.Drawing.Point(75, 65);
            this.descriptionTextBox.MaxLength = 500;
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.Size = new System.Drawing.Size(265, 91);
            this.descriptionTextBox.TabIndex = 10;
            // 
            // categoryTextBox
            // 
            this.categoryTextBox.Location = new System.Drawing.Point(75, 39);
            this.categoryTextBox.MaxLength = 75;
            this.categoryTextBox.Name = "categoryTextBox";
            this.categoryTextBox.Size = new System.Drawing.Size(161, 20);
            this.categoryTextBox.TabIndex = 9;
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(75, 11);
            this.nameTextBox.MaxLength = 75;
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(161, 20);
            this.nameTextBox.TabIndex = 8;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(10, 65);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(69, 23);
            this.descriptionLabel.TabIndex = 13;
            this.descriptionLabel.Text = "Description:";
            this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // categoryLabel
            // 
            this.categoryLabel.Location = new System.Drawing.Point(12, 35);
            this.categoryLabel.Name = "categoryLabel";
            this.categoryLabel.Size = new System.Drawing.Size(57, 23);
            this.categoryLabel.TabIndex = 12;
            this.categoryLabel.Text = "Category:";
            this.categoryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nameLabel
            // 
            this.nameLabel.Location = new System.Drawing.Point(12, 9);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(57, 23);
            this.nameLabel.TabIndex = 11;
            this.nameLabel.Text = "Name:";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // reportsGroupbox
            // 
            this.reportsGroupbox.Controls.Add(this.splitter);
            this.reportsGroupbox.Controls.Add(this.reportsListView);
            this.reportsGroupbox.Controls.Add(this.reportsPanel);
            this.reportsGroupbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportsGroupbox.Location = new System.Drawing.Point(0, 159);
            this.reportsGroupbox.Name = "reportsGroupbox";
            this.reportsGroupbox.Size = new System.Drawing.Size(713, 260);
            this.reportsGroupbox.TabIndex = 3;
            this.reportsGroupbox.TabStop = false;
            this.reportsGroupbox.Text = "Reports";
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter.Location = new System.Drawing.Point(255, 16);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(3, 241);
            this.splitter.TabIndex = 2;
            this.splitter.TabStop = false;
            // 
            // reportsListView
            // 
            this.reportsListView.CheckBoxes = true;
            this.reportsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.groupHeader,
            this.reportHeader,
            this.categoryHeader});
            this.reportsListView.Dock = System.Windows.Forms.DockStyle.Right;
            this.reportsListView.FullRowSelect = true;
            this.reportsListView.GridLines = true;
            this.reportsListView.HideSelection = false;
            this.reportsListView.Location = new System.Drawing.Point(258, 16);
            this.reportsListView.Name = "reportsListView";
            this.reportsListView.Size = new System.Drawing.Size(452, 241);
            this.reportsListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.reportsListView.TabIndex = 1;
            this.reportsListView.UseCompatibleStateImageBehavior = false;
            this.reportsListView.View = System.Windows.Forms.View.Details;
            // 
            // groupHeader
            // 
            this.groupHeader.Text = "Merge Criteria";
            this.groupHeader.Width = 84;
            // 
            // reportHeader
            // 
            this.reportHeader.Text = "Report";
            this.reportHeader.Width = 265;
            // 
            // categoryHeader
            // 
            this.categoryHeader.Text = "Category";
            this.categoryHeader.Width = 99;
            // 
            // reportsPanel
            // 
            this.reportsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportsPanel.Location = new System.Drawing.Point(3, 16);
            this.reportsPanel.Name = "reportsPanel";
            this.reportsPanel.Size = new System.Drawing.Size(707, 241);
            this.reportsPanel.TabIndex = 0;
            // 
            // MultiReportBuilderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(713, 462);
            this.Controls.Add(this.reportsGroupbox);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.southPanel);
            this.Name = "MultiReportBuilderForm";
            this.Text = "{0} - Multi Report Builder";
            this.southPanel.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.userRolesGroupBox.ResumeLayout(false);
            this.topLeftPanel.ResumeLayout(false);
            this.topLeftPanel.PerformLayout();
            this.reportsGroupbox.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel southPanel;
		private System.Windows.Forms.Button acceptButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.Panel topLeftPanel;
		private System.Windows.Forms.TextBox descriptionTextBox;
		private System.Windows.Forms.TextBox categoryTextBox;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.Label descriptionLabel;
		private System.Windows.Forms.Label categoryLabel;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.GroupBox userRolesGroupBox;
		private System.Windows.Forms.ListView userRoleListView;
		private System.Windows.Forms.GroupBox reportsGroupbox;
		private System.Windows.Forms.Splitter splitter;
		private CMS.Ui.Forms.DragAndDropRowReorderListView reportsListView;
		private System.Windows.Forms.ColumnHeader groupHeader;
		private System.Windows.Forms.ColumnHeader reportHeader;
		private System.Windows.Forms.Panel reportsPanel;
		private System.Windows.Forms.ColumnHeader categoryHeader;

	}
}
