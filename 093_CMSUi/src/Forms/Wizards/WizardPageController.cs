using System.Windows.Forms;

namespace CMS.Ui.Forms.Wizards
{
  /// <summary>
  /// A plain holder for a page's title and description. Page-specific controllers such as
  /// DDInfoChooserWizardPageController derive from it.
  /// </summary>
  public class WizardPageController : IWizardPageController
  {
    #region Member Variables

    private string _text;
    private string _descriptionText; 
    #endregion

    #region Public Access Methods

    /// <summary>
    /// The text associated with the wizard page.
    /// </summary>
    public string Text
    {
      get { return _text; }
      set { _text = value; }
    }

    /// <summary>
    /// The description text associated with the wizard page.
    /// </summary>
    public string DescriptionText
    {
      get { return _descriptionText; }
      set { _descriptionText = value; }
    } 
    #endregion Public Access Methods
  }
}
