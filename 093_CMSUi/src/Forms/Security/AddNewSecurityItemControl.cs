/*
 * A thin bar control with a fill panel taking the spare width and a right-docked 27-pixel panel
 * holding a 20x20 image label. Clicking that label raises AddClicked, with this control as the
 * sender and empty event data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Forms.Security
{
  public class AddNewSecurityItemControl : System.Windows.Forms.UserControl
  {
    private System.Windows.Forms.Panel rightPanel;
    private System.Windows.Forms.Panel fillPanel;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label optionLabel;

    public AddNewSecurityItemControl()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

    }

    /// <summary>
    /// The event is fired when the option is clicked.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler AddClicked;

    private void OnOptionClicked(object sender, EventArgs e)
    {
      // A handler must be attached to AddClicked before the label can be clicked, because Invoke
      // is called on the delegate field directly and that field is null while nothing is
      // subscribed.
      AddClicked.Invoke(this, EventArgs.Empty);
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Child components are released only on the explicit Dispose path, not when called from a
      // finalizer.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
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
      this.rightPanel = new System.Windows.Forms.Panel();
      this.optionLabel = new System.Windows.Forms.Label();
      this.fillPanel = new System.Windows.Forms.Panel();
      this.rightPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // rightPanel
      // 
      this.rightPanel.Controls.Add(this.optionLabel);
      this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
      this.rightPanel.Location = new System.Drawing.Point(714, 0);
      this.rightPanel.Name = "rightPanel";
      this.rightPanel.Size = new System.Drawing.Size(27, 26);
      this.rightPanel.TabIndex = 3;
      // 
      // optionLabel
      // 
      this.optionLabel.Image = global::CMS.Ui.Forms.Properties.Resources.add;
      this.optionLabel.Location = new System.Drawing.Point(3, 3);
      this.optionLabel.Name = "optionLabel";
      this.optionLabel.Size = new System.Drawing.Size(20, 20);
      this.optionLabel.TabIndex = 0;
      this.optionLabel.Click += new System.EventHandler(this.OnOptionClicked);
      // 
      // fillPanel
      // 
      this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.fillPanel.Location = new System.Drawing.Point(0, 0);
      this.fillPanel.Name = "fillPanel";
      this.fillPanel.Size = new System.Drawing.Size(714, 26);
      this.fillPanel.TabIndex = 2;
      // 
      // AddNewSecurityItemControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.fillPanel);
      this.Controls.Add(this.rightPanel);
      this.Name = "AddNewSecurityItemControl";
      this.Size = new System.Drawing.Size(741, 26);
      this.rightPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

  }
}
