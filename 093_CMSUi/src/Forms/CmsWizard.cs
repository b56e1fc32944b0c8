/*
 * A wizard dialog base that applies the shared application icon and the wizard's logo picture. It
 * also sets font-based scaling at a 6x13 base and a fixed single border.
 */
using System.Resources;
using System.Windows.Forms;

using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Forms;

using CMS.Ui.Util;
using CMS.Ui.Forms.Properties;

namespace CMS.Ui.Forms
{
    public class CMSWizard : WizardDialog
    {
        #region Construction

        public CMSWizard()
        {
            ResourceManager resources = new ResourceManager(typeof(CMSForm));

            // Initialize all form common features
            Icon = CMS.Ui.Forms.Properties.Resources.App;

            wizardControl.Picture = CMS.Ui.Forms.Properties.Resources.EvolveLogo_64x64;

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        }
        #endregion
    }
}
