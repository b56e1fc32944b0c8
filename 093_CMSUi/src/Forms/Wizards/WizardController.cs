/*
 * Holds the wizard-wide texts: the wizard title, the introduction and completion page titles and
 * descriptions, and an optional size. Every value is a plain read-write property.
 */
using Localisation = CMS.Business.Localisation.Local;

namespace CMS.Ui.Forms.Wizards
{
  public class WizardController
  {
    #region Constructors

    /// <summary>
    /// Constructor for the WizardController
    /// </summary>
    public WizardController(string wizardTitle, string introTitle, string introDescription, string completionTitle, string completionDescription)
    {
      _wizardTitle = wizardTitle;
      _introTitle = introTitle;
      _introDescription = introDescription;
      _completionTitle = completionTitle;
      _completionDescription = completionDescription;
    }

    /// <summary>
    /// Chains to the first constructor for the texts, then sets the size.
    /// </summary>
    public WizardController(string wizardTitle, string introTitle, string introDescription, string completionTitle, string completionDescription, System.Drawing.Size size)
      : this(wizardTitle, introTitle, introDescription, completionTitle, completionDescription)
    {
      _size = size;
    }

    #endregion Constructors

    #region Member Variables

    private string _wizardTitle;
    private string _introTitle;
    private string _introDescription;
    private string _completionTitle;
    private string _completionDescription;
    /// <summary>
    /// Stays at the default Size, 0 by 0, unless the second constructor or SizeOfWizard sets it.
    /// </summary>
    private System.Drawing.Size _size;

    #endregion Member Variables

    #region Properties

    public string WizardTitle
    {
      get { return _wizardTitle; }
      set { _wizardTitle = value; }
    }

    public string IntroductionPageTitle
    {
      get { return _introTitle; }
      set { _introTitle = value; }
    }

    public string IntroductionPageDescription
    {
      get { return _introDescription; }
      set { _introDescription = value; }
    }
    
    public string CompletionPageTitle
    {
      get { return _completionTitle; }
      set { _completionTitle = value; }
    }

    public string CompletionPageDescription
    {
      get { return _completionDescription; }
      set { _completionDescription = value; }
    }

    public System.Drawing.Size SizeOfWizard
    {
      get { return _size; }
      set { _size = value; }
    }

    #endregion
  }
}
