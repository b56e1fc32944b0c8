using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{
  /// <summary>
  /// Description of NumericEditorForm.
  /// </summary>
  public partial class NumericEditorForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public const int LEFT_RIGHT_MARGIN_WIDTH = 8;
    public const int ROW_COLUMN_WIDTH = 12;
    public const int MARGIN_WIDTH_SIZE = 28;
    public const int HEIGHT_SEPERATION = 4;
    public const int SINGLELINE_HEIGHT = 90;
    public const int SINGLELINE_WIDTH = 550;
    public const int MULTILINE_HEIGHT = 210;
    public const int MULTILINE_WIDTH = 550;

    /// <summary>
    /// Gets/Sets the Property that is being edited by the form.
    /// </summary>
    public string Property
    {
      set
      {
        valueLabel.AutoSize = true;
        valueLabel.Text = value;
        valueLabel.Location = new System.Drawing.Point(LEFT_RIGHT_MARGIN_WIDTH, HEIGHT_SEPERATION);
        valueLabel.Size = new System.Drawing.Size(value.Length, valueLabel.Size.Height);

        numericUpDown1.Location = new System.Drawing.Point(valueLabel.Location.X + valueLabel.Width + ROW_COLUMN_WIDTH, HEIGHT_SEPERATION);
        numericUpDown1.Size = new System.Drawing.Size(this.Size.Width - (numericUpDown1.Location.X + 20), this.Size.Height - HEIGHT_SEPERATION * 2);        
      }
    }
    
    /// <summary>
    /// Gets/Sets the value of the resolution input in the form.
    /// </summary>
    public int Value
    {
      get { return (int)numericUpDown1.Value; }
      set { numericUpDown1.Value = value; }
    }    

    private void CustomInitializeComponent()
    {
      this.Text = string.Format(this.Text, CMS.Business.Domain.DomainManager.Instance.Domain);

      valueLabel.AutoSize = false;
    }

    private void acceptButton_Click(object sender, System.EventArgs e)
    {          
      DialogResult = DialogResult.OK;
      Close();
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
      this.fixBottomPanel = new System.Windows.Forms.Panel();
      this.acceptButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.valueLabel = new System.Windows.Forms.Label();
      this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
      this.fixBottomPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
      this.SuspendLayout();
      // 
      // fixBottomPanel
      // 
      this.fixBottomPanel.Controls.Add(this.acceptButton);
      this.fixBottomPanel.Controls.Add(this.cancelButton);
      this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.fixBottomPanel.Location = new System.Drawing.Point(0, 46);
      this.fixBottomPanel.Name = "fixBottomPanel";
      this.fixBottomPanel.Size = new System.Drawing.Size(542, 43);
      this.fixBottomPanel.TabIndex = 3;
      // 
      // acceptButton
      // 
      this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.acceptButton.Location = new System.Drawing.Point(374, 10);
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
      this.cancelButton.Location = new System.Drawing.Point(455, 10);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(75, 21);
      this.cancelButton.TabIndex = 0;
      this.cancelButton.Text = "&Cancel";
      // 
      // valueLabel
      // 
      this.valueLabel.Location = new System.Drawing.Point(12, 9);
      this.valueLabel.Name = "valueLabel";
      this.valueLabel.Size = new System.Drawing.Size(64, 23);
      this.valueLabel.TabIndex = 4;
      this.valueLabel.Text = "Value:";
      this.valueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // numericUpDown1
      // 
      this.numericUpDown1.Location = new System.Drawing.Point(62, 12);
      this.numericUpDown1.Name = "numericUpDown1";
      this.numericUpDown1.Size = new System.Drawing.Size(468, 20);
      this.numericUpDown1.TabIndex = 5;
      // 
      // SpinEditEditorForm
      // 
      this.AcceptButton = this.acceptButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelButton;
      this.ClientSize = new System.Drawing.Size(542, 89);
      this.Controls.Add(this.numericUpDown1);
      this.Controls.Add(this.valueLabel);
      this.Controls.Add(this.fixBottomPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SpinEditEditorForm";
      this.Text = "{0}";
      this.fixBottomPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    private System.Windows.Forms.Panel fixBottomPanel;
    private System.Windows.Forms.Button acceptButton;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Label valueLabel;
    private System.Windows.Forms.NumericUpDown numericUpDown1;
  }

}
