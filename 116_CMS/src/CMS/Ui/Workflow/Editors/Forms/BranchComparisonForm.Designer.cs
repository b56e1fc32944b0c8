namespace CMS.Ui.Workflow.Editors.Forms
{
  partial class BranchComparisonForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BranchComparisonForm));
      this.fixBottomPanel = new System.Windows.Forms.Panel();
      this.acceptButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.comparisonListBox = new System.Windows.Forms.ListBox();
      this.fixBottomPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // fixBottomPanel
      // 
      this.fixBottomPanel.Controls.Add(this.acceptButton);
      this.fixBottomPanel.Controls.Add(this.cancelButton);
      this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.fixBottomPanel.Location = new System.Drawing.Point(0, 141);
      this.fixBottomPanel.Name = "fixBottomPanel";
      this.fixBottomPanel.Size = new System.Drawing.Size(334, 43);
      this.fixBottomPanel.TabIndex = 3;
      // 
      // acceptButton
      // 
      this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.acceptButton.Location = new System.Drawing.Point(166, 10);
      this.acceptButton.Name = "acceptButton";
      this.acceptButton.Size = new System.Drawing.Size(75, 21);
      this.acceptButton.TabIndex = 1;
      this.acceptButton.Text = "&Apply";
      this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.cancelButton.Location = new System.Drawing.Point(247, 10);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(75, 21);
      this.cancelButton.TabIndex = 0;
      this.cancelButton.Text = "&Cancel";
      // 
      // comparisonListBox
      // 
      this.comparisonListBox.FormattingEnabled = true;
      this.comparisonListBox.Items.AddRange(new object[] {
            "Equal To",
            "Not Equal To",
            "Less Than",
            "Less Than Or Equal To",
            "Greater Than",
            "Greater Than Or Equal To",
            "Otherwise"});
      this.comparisonListBox.Location = new System.Drawing.Point(12, 12);
      this.comparisonListBox.Name = "comparisonListBox";
      this.comparisonListBox.Size = new System.Drawing.Size(310, 121);
      this.comparisonListBox.TabIndex = 4;
      // 
      // BranchComparisonForm
      // 
      this.AcceptButton = this.acceptButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelButton;
      this.ClientSize = new System.Drawing.Size(334, 184);
      this.Controls.Add(this.comparisonListBox);
      this.Controls.Add(this.fixBottomPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "BranchComparisonForm";
      this.Text = "{0} - Comparison Operator";
      this.fixBottomPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Panel fixBottomPanel;
    private System.Windows.Forms.Button acceptButton;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.ListBox comparisonListBox;
  }
}
