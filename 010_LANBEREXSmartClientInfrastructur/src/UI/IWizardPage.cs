/*
 * Contract for one wizard page, which receives its host on activation, validates its input and
 * commits its changes.
 */
namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    public interface IWizardPage
    {
        IWizardHostView WizardHost { get; }
        string Title { get; set; }
        string Description { get; set; }

        void Activate(IWizardHostView host);
        void Deactivate();
        /// <summary>
        /// Returns false when the page's input is not valid.
        /// </summary>
        bool ValidatePage();
        void Commit();
    }
}
