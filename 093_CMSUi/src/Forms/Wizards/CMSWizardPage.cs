/*
 * Base for custom wizard steps: the constructor copies a page controller's title and description
 * into the DevExpress page's Text and DescriptionText, and each subclass supplies ResizeAllItems,
 * which CMSWizard calls with the available content size whenever the wizard form resizes.
 */
using DevExpress.XtraWizard;
using System.Drawing;

namespace CMS.Ui.Forms.Wizards
{
    public abstract class CMSWizardPage : WizardPage
    {
        #region Constructors 

        public CMSWizardPage(IWizardPageController wizardPageController)
            : base()
        {
            PageText = wizardPageController.Text;
            PageDescription = wizardPageController.DescriptionText;
        }

        #endregion Constructors

        #region Methods

        public abstract void ResizeAllItems(Size pageSize);
        
        #endregion Methods

        #region Properties

        public string PageText
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string PageDescription
        {
            get { return this.DescriptionText; }
            set { this.DescriptionText = value; }
        }

        #endregion Properties
    }
}
