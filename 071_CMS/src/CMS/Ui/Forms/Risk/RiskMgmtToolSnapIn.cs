using System;
using System.Windows.Forms;
using CMS.Business.User;
using CMS.Ui.SnapIn;
using CMS.Ui.Desktop;
using CMS.Business.Localisation;


namespace CMS.Ui.Forms.Risk
{
	/// <summary>
	/// The Risk Management (Risk View) snap in.
	/// </summary>
    public class RiskMgmtToolSnapIn : AToolSnapIn
    {
        #region ISnapIn Members

        //==========================
        public override int Group => 2;

        //==========================
        public override String IconName => "Risk";

        //==========================
        public override int Importance => 1;

        //==========================
        public override bool Invoke(IUserInfo userInfo, Form mdiParent)
        {
			try
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				RiskCentreForm riskForm = RiskCentreForm.Instance;
				// Nothing is done if the form is already the active MDI child. Otherwise it is
				// attached to the desktop MDI parent, maximised and shown.
				if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != riskForm)
				{	// create and show Risk ui if it's not already on
					//		display
					riskForm.MdiParent = DesktopMdiParent.Instance.MdiParent;
					//
					// maximise the risk centre
					riskForm.WindowState = FormWindowState.Maximized;
					riskForm.Show();
				}
			}
			catch(Exception ex)
			{
				Business.Util.CMSLogger.Logger.Error(@"Failed to display reporting ui", ex);
				// False reports a failed launch to the caller, after the error is logged.
				return false;
			}
			finally
			{
				// Restored in finally, so the wait cursor is cleared on failure as well.
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}

		    return true;
        }
        //==========================
        public override bool IsSupported(IUserInfo userInfo)
        {
            // The key reads "cms.risk.display" and defaults to true. The snap-in is offered
            // unless configuration turns it off.
            return Config.CMSConfigurationSettings.GetConfigBoolean(@"cms.risk" + @".display", true);
        }

        //==========================
        public override string Title => Local.Instance.GetText(900000);
        #endregion
    }
}
