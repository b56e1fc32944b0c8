namespace CMS.Ui.Workflow.Editors.Forms
{
  public partial class GetUserFeedbackForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public string Title
    {
      get { return titleLabel.Text; }
      set
      {
        titleLabel.Text = value;
        topPanel.Size = titleLabel.Size;
      }
    }

    public string Feedback
    {
      get { return feedbackText.Text.Trim(); }
      set { feedbackText.Text = value; }
    }

    #region extras

    protected override void OnLoad(System.EventArgs e)
    {
      base.OnLoad(e);
      this.Text = string.Format(this.Text, CMS.Business.Domain.DomainManager.Instance.Domain);

      AcceptButton = acceptButton;
      CancelButton = cancelButton;
    }
    #endregion

    private void OnCancelClicked(object sender, System.EventArgs e)
    {
      DialogResult = System.Windows.Forms.DialogResult.Cancel;
      Close();
    }

    private void OnAcceptClicked(object sender, System.EventArgs e)
    {
      DialogResult = System.Windows.Forms.DialogResult.OK;
      Close();
    }

    private void OnFeedbackEntered(object sender, System.EventArgs e)
    {
      acceptButton.Enabled = Feedback.Length > 0;
    }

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GetUserFeedbackForm));
      southPanel = new System.Windows.Forms.Panel();
      acceptButton = new System.Windows.Forms.Button();
      cancelButton = new System.Windows.Forms.Button();
      topPanel = new System.Windows.Forms.Panel();
      titleLabel = new System.Windows.Forms.Label();
      topTopPanel = new System.Windows.Forms.Panel();
      feedbackGroup = new System.Windows.Forms.GroupBox();
      feedbackText = new System.Windows.Forms.TextBox();
      southPanel.SuspendLayout();
      feedbackGroup.SuspendLayout();
      SuspendLayout();
      // 
      // southPanel
      // 
      southPanel.Controls.Add(acceptButton);
      southPanel.Controls.Add(cancelButton);
      southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      southPanel.Location = new System.Drawing.Point(0, 320);
      southPanel.Name = "southPanel";
      southPanel.Size = new System.Drawing.Size(468, 42);
      southPanel.TabIndex = 1;
      // 
      // acceptButton
      // 
      acceptButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      acceptButton.Enabled = false;
      acceptButton.Location = new System.Drawing.Point(305, 7);
      acceptButton.Name = "acceptButton";
      acceptButton.Size = new System.Drawing.Size(75, 23);
      acceptButton.TabIndex = 0;
      acceptButton.Text = "OK";
      acceptButton.UseVisualStyleBackColor = true;
      acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
      // 
      // cancelButton
      // 
      cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      cancelButton.Location = new System.Drawing.Point(386, 6);
      cancelButton.Name = "cancelButton";
      cancelButton.Size = new System.Drawing.Size(75, 23);
      cancelButton.TabIndex = 1;
      cancelButton.Text = "Cancel";
      cancelButton.UseVisualStyleBackColor = true;
      cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
      // 
      // topPanel
      // 
      topPanel.Dock = System.Windows.Forms.DockStyle.Top;
      topPanel.Location = new System.Drawing.Point(0, 0);
      topPanel.Name = "topPanel";
      topPanel.Size = new System.Drawing.Size(468, 8);
      topPanel.TabIndex = 2;
      // 
      // titleLabel
      // 
      titleLabel.AutoSize = true;
      titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
      titleLabel.Location = new System.Drawing.Point(0, 8);
      titleLabel.Name = "titleLabel";
      titleLabel.Size = new System.Drawing.Size(27, 13);
      titleLabel.TabIndex = 3;
      titleLabel.Text = "Title";
      titleLabel.Size = new System.Drawing.Size(460, 13);
      titleLabel.MaximumSize = new System.Drawing.Size(460, 500);
      titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // topTopPanel
      // 
      topTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
      topTopPanel.Location = new System.Drawing.Point(0, 21);
      topTopPanel.Name = "topTopPanel";
      topTopPanel.Size = new System.Drawing.Size(468, 8);
      topTopPanel.TabIndex = 4;
      // 
      // feedbackGroup
      // 
      feedbackGroup.Controls.Add(feedbackText);
      feedbackGroup.Dock = System.Windows.Forms.DockStyle.Fill;
      feedbackGroup.Location = new System.Drawing.Point(0, 29);
      feedbackGroup.Name = "feedbackGroup";
      feedbackGroup.Size = new System.Drawing.Size(468, 291);
      feedbackGroup.TabIndex = 5;
      feedbackGroup.TabStop = false;
      feedbackGroup.Text = "Feedback";
      // 
      // feedbackText
      // 
      feedbackText.AcceptsReturn = true;
      feedbackText.AcceptsTab = true;
      feedbackText.Dock = System.Windows.Forms.DockStyle.Fill;
      feedbackText.HideSelection = false;
      feedbackText.Location = new System.Drawing.Point(3, 16);
      feedbackText.MaxLength = 3000;
      feedbackText.Multiline = true;
      feedbackText.Name = "feedbackText";
      feedbackText.Size = new System.Drawing.Size(462, 272);
      feedbackText.TabIndex = 0;
      feedbackText.TextChanged += new System.EventHandler(this.OnFeedbackEntered);
      // 
      // GetUserFeedbackForm
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(468, 362);
      Controls.Add(feedbackGroup);
      Controls.Add(topTopPanel);
      Controls.Add(titleLabel);
      Controls.Add(topPanel);
      Controls.Add(southPanel);
      Name = "GetUserFeedbackForm";
      Text = "{0} - Feedback";
      southPanel.ResumeLayout(false);
      feedbackGroup.ResumeLayout(false);
      feedbackGroup.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Panel southPanel;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Button acceptButton;
    private System.Windows.Forms.Panel topPanel;
    private System.Windows.Forms.Label titleLabel;
    private System.Windows.Forms.Panel topTopPanel;
    private System.Windows.Forms.GroupBox feedbackGroup;
    private System.Windows.Forms.TextBox feedbackText;
  }
}
