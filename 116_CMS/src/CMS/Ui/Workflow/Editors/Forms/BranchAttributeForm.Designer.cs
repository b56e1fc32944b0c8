namespace CMS.Ui.Workflow.Editors.Forms
{
  partial class BranchAttributeForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BranchAttributeForm));
      this.fixBottomPanel = new System.Windows.Forms.Panel();
      this.acceptButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.attributeText = new System.Windows.Forms.TextBox();
      this.modelTreeView = new DataDrivenModelTreeView();
      this.clearButton = new System.Windows.Forms.Button();
      this.fixBottomPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // fixBottomPanel
      // 
      this.fixBottomPanel.Controls.Add(this.acceptButton);
      this.fixBottomPanel.Controls.Add(this.cancelButton);
      this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.fixBottomPanel.Location = new System.Drawing.Point(0, 223);
      this.fixBottomPanel.Name = "fixBottomPanel";
      this.fixBottomPanel.Size = new System.Drawing.Size(384, 43);
      this.fixBottomPanel.TabIndex = 3;
      // 
      // acceptButton
      // 
      this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.acceptButton.Location = new System.Drawing.Point(216, 10);
      this.acceptButton.Name = "acceptButton";
      this.acceptButton.Size = new System.Drawing.Size(75, 21);
      this.acceptButton.TabIndex = 1;
      this.acceptButton.Text = "&Apply";
      this.acceptButton.Click += new System.EventHandler(this.OnAcceptClick);
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.cancelButton.Location = new System.Drawing.Point(297, 10);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(75, 21);
      this.cancelButton.TabIndex = 0;
      this.cancelButton.Text = "&Cancel";
      // 
      // attributeText
      // 
      this.attributeText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.attributeText.BackColor = System.Drawing.SystemColors.Control;
      this.attributeText.Location = new System.Drawing.Point(12, 12);
      this.attributeText.Name = "attributeText";
      this.attributeText.ReadOnly = true;
      this.attributeText.Size = new System.Drawing.Size(314, 20);
      this.attributeText.TabIndex = 4;
      // 
      // modelTreeView
      // 
      this.modelTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.modelTreeView.Documents = true;
      this.modelTreeView.Location = new System.Drawing.Point(12, 38);
      this.modelTreeView.MultiSelect = false;
      this.modelTreeView.Name = "modelTreeView";
      this.modelTreeView.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("modelTreeView.SelectedNodes")));
      this.modelTreeView.Size = new System.Drawing.Size(360, 179);
      this.modelTreeView.Subs = true;
      this.modelTreeView.TabIndex = 5;
      this.modelTreeView.DoubleClick += new System.EventHandler(this.OnModelAttributeDoubleClicked);
      this.modelTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnModelAttributeSelected);
      // 
      // clearButton
      // 
      this.clearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.clearButton.Location = new System.Drawing.Point(332, 12);
      this.clearButton.Name = "clearButton";
      this.clearButton.Size = new System.Drawing.Size(40, 20);
      this.clearButton.TabIndex = 6;
      this.clearButton.Text = "Clear";
      this.clearButton.UseVisualStyleBackColor = true;
      this.clearButton.Click += new System.EventHandler(this.OnClearClicked);
      // 
      // BranchAttributeForm
      // 
      this.AcceptButton = this.acceptButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelButton;
      this.ClientSize = new System.Drawing.Size(384, 266);
      this.Controls.Add(this.clearButton);
      this.Controls.Add(this.modelTreeView);
      this.Controls.Add(this.attributeText);
      this.Controls.Add(this.fixBottomPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.Name = "BranchAttributeForm";
      this.Text = "{0} - Attribute";
      this.fixBottomPanel.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Panel fixBottomPanel;
    private System.Windows.Forms.Button acceptButton;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.TextBox attributeText;
    private DataDrivenModelTreeView modelTreeView;
    private System.Windows.Forms.Button clearButton;
  }
}
