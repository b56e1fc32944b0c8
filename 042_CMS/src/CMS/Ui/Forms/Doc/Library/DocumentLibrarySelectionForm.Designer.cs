namespace CMS.Ui.Forms.Doc.Library
{
  partial class DocumentLibrarySelectionForm
  {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button acceptButton;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Panel eastPanel;
    private System.Windows.Forms.Splitter splitter;
    private System.Windows.Forms.Panel centrePanel;
    private System.Windows.Forms.Panel centreNorthPanel;
	protected CMS.Ui.Preference.CMSPreferenceComboBox documentLibraryComboBox;
	private System.Windows.Forms.Label documentLibraryLabel;
	protected DocumentExplorerTreeView documentLibraryTreeView;

	protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentLibrarySelectionForm));
		this.acceptButton = new System.Windows.Forms.Button();
		this.cancelButton = new System.Windows.Forms.Button();
		this.eastPanel = new System.Windows.Forms.Panel();
		this.splitter = new System.Windows.Forms.Splitter();
		this.centrePanel = new System.Windows.Forms.Panel();
		this.documentLibraryTreeView = new DocumentExplorerTreeView();
		this.centreNorthPanel = new System.Windows.Forms.Panel();
		this.documentLibraryComboBox = new CMS.Ui.Preference.CMSPreferenceComboBox();
		this.documentLibraryLabel = new System.Windows.Forms.Label();
		this.centrePanel.SuspendLayout();
		this.centreNorthPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// eastPanel
		// 
		this.eastPanel.Dock = System.Windows.Forms.DockStyle.Right;
		this.eastPanel.Location = new System.Drawing.Point(411, 0);
		this.eastPanel.Name = "eastPanel";
		this.eastPanel.Size = new System.Drawing.Size(200, 371);
		this.eastPanel.TabIndex = 18;
		// 
		// splitter
		// 
		this.splitter.Dock = System.Windows.Forms.DockStyle.Right;
		this.splitter.Location = new System.Drawing.Point(408, 0);
		this.splitter.Name = "splitter";
		this.splitter.Size = new System.Drawing.Size(3, 371);
		this.splitter.TabIndex = 19;
		this.splitter.TabStop = false;
		// 
		// centrePanel
		// 
		this.centrePanel.Controls.Add(this.documentLibraryTreeView);
		this.centrePanel.Controls.Add(this.centreNorthPanel);
		this.centrePanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.centrePanel.Location = new System.Drawing.Point(0, 0);
		this.centrePanel.Name = "centrePanel";
		this.centrePanel.Size = new System.Drawing.Size(408, 371);
		this.centrePanel.TabIndex = 20;
		// 
		// documentLibraryTreeView
		// 
		this.documentLibraryTreeView.CheckBoxes = true;
		this.documentLibraryTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
		this.documentLibraryTreeView.DocumentCheck = true;
		this.documentLibraryTreeView.FolderCheck = true;
		this.documentLibraryTreeView.ImageIndex = 0;
		this.documentLibraryTreeView.InfoDes = null;
		this.documentLibraryTreeView.Location = new System.Drawing.Point(0, 39);
		this.documentLibraryTreeView.MultiCheck = true;
		this.documentLibraryTreeView.MultiSelect = false;
		this.documentLibraryTreeView.Name = "documentLibraryTreeView";
		this.documentLibraryTreeView.SelectedDocument = null;
		this.documentLibraryTreeView.SelectedDocuments = ((System.Collections.Generic.List<CMS.Business.Doc.IDocumentInfo>)(resources.GetObject("documentLibraryTreeView.SelectedDocuments")));
		this.documentLibraryTreeView.SelectedFolder = null;
		this.documentLibraryTreeView.SelectedFolders = ((System.Collections.Generic.List<CMS.Business.Doc.Folder.IFolderInfo>)(resources.GetObject("documentLibraryTreeView.SelectedFolders")));
		this.documentLibraryTreeView.SelectedImageIndex = 0;
		this.documentLibraryTreeView.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("documentLibraryTreeView.SelectedNodes")));
		this.documentLibraryTreeView.Size = new System.Drawing.Size(408, 332);
		this.documentLibraryTreeView.Sorted = true;
		this.documentLibraryTreeView.TabIndex = 3;
		// 
		// centreNorthPanel
		// 
		this.centreNorthPanel.Controls.Add(this.documentLibraryComboBox);
		this.centreNorthPanel.Controls.Add(this.documentLibraryLabel);
		this.centreNorthPanel.Dock = System.Windows.Forms.DockStyle.Top;
		this.centreNorthPanel.Location = new System.Drawing.Point(0, 0);
		this.centreNorthPanel.Name = "centreNorthPanel";
		this.centreNorthPanel.Size = new System.Drawing.Size(408, 39);
		this.centreNorthPanel.TabIndex = 0;
		// 
		// documentLibraryComboBox
		// 
		this.documentLibraryComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.documentLibraryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.documentLibraryComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.documentLibraryComboBox.FormattingEnabled = true;
		this.documentLibraryComboBox.Location = new System.Drawing.Point(74, 8);
		this.documentLibraryComboBox.Name = "documentLibraryComboBox";
		this.documentLibraryComboBox.Preferences = null;
		this.documentLibraryComboBox.Size = new System.Drawing.Size(328, 21);
		this.documentLibraryComboBox.Sorted = true;
		this.documentLibraryComboBox.TabIndex = 3;
		this.documentLibraryComboBox.SelectedIndexChanged += new System.EventHandler(this.OnDocumentLibraryChanged);
		// 
		// documentLibraryLabel
		// 
		this.documentLibraryLabel.Location = new System.Drawing.Point(12, 9);
		this.documentLibraryLabel.Name = "documentLibraryLabel";
		this.documentLibraryLabel.Size = new System.Drawing.Size(56, 20);
		this.documentLibraryLabel.TabIndex = 2;
		this.documentLibraryLabel.Text = "Library:";
		this.documentLibraryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// DocumentLibrarySelectionForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(611, 410);
		this.dialogPanel.Controls.Add(this.centrePanel);
		this.dialogPanel.Controls.Add(this.splitter);
		this.dialogPanel.Controls.Add(this.eastPanel);
		this.Name = "DocumentLibrarySelectionForm";
		this.Text = "{0} - Template Selection";
		this.centrePanel.ResumeLayout(false);
		this.centreNorthPanel.ResumeLayout(false);
		this.ResumeLayout(false);

    }

    #endregion
  }
}
