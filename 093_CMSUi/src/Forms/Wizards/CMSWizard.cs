/*
 * A generic wizard form built around a DevExpress WizardControl whose welcome and completion pages
 * come from the designer and whose title, page texts and size come from a WizardController.
 * Callers add their own CMSWizardPage steps with AddWizardPage, which keeps them between the
 * welcome and completion pages. On each resize the form hands every custom page the space left for
 * its content, and SetSizeBounds, called once pages are added and Resizable is chosen, fixes the
 * allowed window size.
 */
using DevExpress.XtraWizard;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Forms.Wizards
{
    public partial class CMSWizard : Form
    {
        /// <summary>
        /// Read only by SetSizeBounds, so changing it has no effect until that method runs again.
        /// </summary>
        private bool _resizable;

        public CMSWizard(WizardController wizardController)
            :base()
        {            
            InitializeComponent();
            Resizable = false;
           
            this.Text = wizardController.WizardTitle;
            welcomeWizardPage1.Text = wizardController.IntroductionPageTitle;
            welcomeWizardPage1.IntroductionText = wizardController.IntroductionPageDescription;
            completionWizardPage1.Text = wizardController.CompletionPageTitle;
            completionWizardPage1.FinishText = wizardController.CompletionPageDescription;

            // Set after InitializeComponent so the controller's size replaces the designer's.
            this.Width = wizardController.SizeOfWizard.Width;
            this.Height = wizardController.SizeOfWizard.Height;

            // Subscribed last, so the size changes above do not trigger page resizing.
            this.Resize += new EventHandler(CMSWizard_Resize);
        }

        public bool Resizable
        {
            get { return _resizable ; }
            set { _resizable = value; }
        }
        
        public CompletionWizardPage CompletionPage
        {
            get { return completionWizardPage1; }
        }
        
        public WelcomeWizardPage WelcomePage
        {
            get { return welcomeWizardPage1; }
        }

        public WizardControl Wizard
        {
            get { return wizardControl1; }
        }

        protected Size WizardPageSize 
        {
            // Content size after subtracting fixed margins of 50 pixels in width and 183 in
            // height; a 633 by 347 form gives 583 by 164.
            get { return new Size(this.Width - 50, this.Height - 183); }
        }

        public bool AddWizardPage(CMSWizardPage wizardPage)
        {
            wizardControl1.Controls.Add(wizardPage);
            wizardControl1.Name = wizardPage.Name;
            // Inserting at Count - 1 places the page just before the last page, the completion
            // page, so custom steps keep the order of the calls and the completion page stays
            // last; the result is what Pages.Insert returns.
            return wizardControl1.Pages.Insert(wizardControl1.Pages.Count - 1, wizardPage);
        }

        public void CMSWizard_Resize(object sender, EventArgs e)
        {            
            foreach(BaseWizardPage page in wizardControl1.Pages)
            {
                // Only CMSWizardPage steps are resized; the designer's welcome and completion
                // pages are left to the control.
                if(page is CMSWizardPage)
                    (page as CMSWizardPage).ResizeAllItems(WizardPageSize);                
            }
        }

        public void SetSizeBounds()
        {
            Size size;
            if (!_resizable)
            {
                // With Resizable false, the size is pinned to the current size.
                this.MinimumSize = size = this.Size;
                this.MaximumSize = size;
            }
            else
            {
                // A resizable wizard may grow to the maximized bounds and shrinks to at least 100
                // by 50, raised per dimension to the largest page minimum; pages with minimums of
                // 300 by 200 and 250 by 400 give 300 by 400.
                this.MaximumSize = MaximizedBounds.Size;
                this.MinimumSize = new Size(100, 50);

                foreach (BaseWizardPage page in wizardControl1.Pages)
                {
                    if (page is CMSWizardPage)
                    {
                        if (this.MinimumSize.Width < (page as CMSWizardPage).MinimumSize.Width)
                        {
                            this.MinimumSize = new Size((page as CMSWizardPage).MinimumSize.Width, this.MinimumSize.Height);
                        }

                        if (this.MinimumSize.Height < (page as CMSWizardPage).MinimumSize.Height)
                        {
                            this.MinimumSize = new Size(this.MinimumSize.Width, (page as CMSWizardPage).MinimumSize.Height);
                        }
                    }
                }
            }
        }
    }
}
