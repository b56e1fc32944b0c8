/*
 * A fixed-layout options page collecting From, Subject, and whether recipients go in To, Cc or
 * Bcc; Bcc is checked by default. Its controls are built in CustomInitializeComponent rather than
 * by the designer.
 */
using System.Windows.Forms;
using CMS.Business.Localisation;
using CMS.Ui.OutlookAPI;

namespace CMS.Ui.Forms.Wizards
{
  public class SimpleEmailOptionWizardPage : CMSWizardPage
  {
    #region Constructors

    public SimpleEmailOptionWizardPage(WizardPageController simpleEmailOptionWizardPageController)
      : base(simpleEmailOptionWizardPageController)
    {
      CustomInitializeComponent();
    }

    #endregion Constructors

    #region Public Properties

    public string From
    {
      get { return fromTextBox.Text; }
    }

    public string Subject
    {
      get { return subjectTextBox.Text; }
    }

    public OutlookEmailCreator.RecipientField RecipientField
    {
      get
      {
        // The three radio buttons share one container, so at most one is checked; when neither Bcc
        // nor To is checked, Cc is returned.
        if(bccRadioButton.Checked)
        {
          return OutlookEmailCreator.RecipientField.Bcc;
        }
        else if(toRadioButton.Checked)
        {
          return OutlookEmailCreator.RecipientField.To;
        }
        else
        {
          return OutlookEmailCreator.RecipientField.Cc;
        }
      }
    }

    #endregion Public Properties

    #region Methods

    /// <summary>
    /// Deliberately does nothing, so the controls keep their fixed positions whatever page size the
    /// wizard passes.
    /// </summary>
    public override void ResizeAllItems(System.Drawing.Size pageSize)
    {
      // LEAVE IT THIS WAY!!
    }

    #endregion Methods

    #region CustomInitializeComponent with Dev Code Removed

    /// <summary>
    /// Layout is suspended while the eight controls are created and added, then resumed and
    /// performed once at the end.
    /// </summary>
    private void CustomInitializeComponent()
    {
      subjectTextBox = new System.Windows.Forms.TextBox();
      subjectLabel = new System.Windows.Forms.Label();
      sendLabel = new System.Windows.Forms.Label();
      ccRadioButton = new System.Windows.Forms.RadioButton();
      fromTextBox = new System.Windows.Forms.TextBox();
      fromLabel = new System.Windows.Forms.Label();
      toRadioButton = new System.Windows.Forms.RadioButton();
      bccRadioButton = new System.Windows.Forms.RadioButton();
      SuspendLayout();
      // 
      // subjectTextBox
      // 
      subjectTextBox.Location = new System.Drawing.Point(80, 102);
      subjectTextBox.Name = "subjectTextBox";
      subjectTextBox.Size = new System.Drawing.Size(500, 20);
      subjectTextBox.TabIndex = 5;
      // 
      // subjectLabel
      // 
      subjectLabel.AutoSize = true;
      subjectLabel.BackColor = System.Drawing.Color.Transparent;
      subjectLabel.Location = new System.Drawing.Point(3, 105);
      subjectLabel.Name = "subjectLabel";
      subjectLabel.Size = new System.Drawing.Size(46, 13);
      subjectLabel.TabIndex = 6;
      subjectLabel.Text = string.Format("{0}:", Local.Instance.GetText(200176));
      // 
      // sendLabel
      // 
      sendLabel.AutoSize = true;
      sendLabel.BackColor = System.Drawing.Color.Transparent;
      sendLabel.Location = new System.Drawing.Point(3, 35);
      sendLabel.Name = "sendLabel";
      sendLabel.Size = new System.Drawing.Size(35, 13);
      sendLabel.TabIndex = 5;
      sendLabel.Text = string.Format("{0}:", Local.Instance.GetText(200177));
      // 
      // ccRadioButton
      // 
      ccRadioButton.AutoSize = true;
      ccRadioButton.BackColor = System.Drawing.Color.Transparent;
      ccRadioButton.Location = new System.Drawing.Point(80, 56);
      ccRadioButton.Name = "ccRadioButton";
      ccRadioButton.Size = new System.Drawing.Size(38, 17);
      ccRadioButton.TabIndex = 3;
      ccRadioButton.TabStop = true;
      ccRadioButton.Text = string.Format("{0}", Local.Instance.GetText(200178));
      ccRadioButton.UseVisualStyleBackColor = false;
      // 
      // fromTextBox
      // 
      fromTextBox.Location = new System.Drawing.Point(80, 7);
      fromTextBox.Name = "fromTextBox";
      fromTextBox.Size = new System.Drawing.Size(193, 20);
      fromTextBox.TabIndex = 1;
      // 
      // fromLabel
      // 
      fromLabel.AutoSize = true;
      fromLabel.BackColor = System.Drawing.Color.Transparent;
      fromLabel.Location = new System.Drawing.Point(3, 10);
      fromLabel.Name = "fromLabel";
      fromLabel.Size = new System.Drawing.Size(33, 13);
      fromLabel.TabIndex = 2;
      fromLabel.Text = string.Format("{0}:", Local.Instance.GetText(200179));
      // 
      // toRadioButton
      // 
      toRadioButton.AutoSize = true;
      toRadioButton.BackColor = System.Drawing.Color.Transparent;
      toRadioButton.Location = new System.Drawing.Point(80, 33);
      toRadioButton.Name = "toRadioButton";
      toRadioButton.Size = new System.Drawing.Size(38, 17);
      toRadioButton.TabIndex = 2;
      toRadioButton.Text = string.Format("{0}", Local.Instance.GetText(200180));
      toRadioButton.UseVisualStyleBackColor = false;
      // 
      // bccRadioButton
      // 
      bccRadioButton.AutoSize = true;
      bccRadioButton.BackColor = System.Drawing.Color.Transparent;
      bccRadioButton.Checked = true;
      bccRadioButton.Location = new System.Drawing.Point(80, 79);
      bccRadioButton.Name = "bccRadioButton";
      bccRadioButton.Size = new System.Drawing.Size(120, 17);
      bccRadioButton.TabIndex = 4;
      bccRadioButton.TabStop = true;
      bccRadioButton.Text = string.Format("{0} ({1})", Local.Instance.GetText(200181), Local.Instance.GetText(200182));
      bccRadioButton.UseVisualStyleBackColor = false;
      // 
      // SimpleEmailOptionWizardPage
      // 
      Controls.Add(subjectTextBox);
      Controls.Add(subjectLabel);
      Controls.Add(sendLabel);
      Controls.Add(ccRadioButton);
      Controls.Add(fromTextBox);
      Controls.Add(fromLabel);
      Controls.Add(toRadioButton);
      Controls.Add(bccRadioButton);
      ResumeLayout(false);
      PerformLayout();

    } 

    #endregion
    #region Controls

    private System.Windows.Forms.RadioButton bccRadioButton;
    private System.Windows.Forms.RadioButton toRadioButton;
    private System.Windows.Forms.RadioButton ccRadioButton;
    private System.Windows.Forms.TextBox fromTextBox;
    private System.Windows.Forms.Label fromLabel;
    private System.Windows.Forms.TextBox subjectTextBox;
    private System.Windows.Forms.Label subjectLabel;
    private System.Windows.Forms.Label sendLabel;

    #endregion
  }
}
