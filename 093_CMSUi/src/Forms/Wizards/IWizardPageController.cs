/*
 * Wizard page contract with settable title text and description text.
 */
namespace CMS.Ui.Forms.Wizards
{
    public interface IWizardPageController
    {
        string Text { get; set; }

        string DescriptionText { get; set; }
    }
}
