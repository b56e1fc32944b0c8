using System;
using System.Windows.Forms;
using TALDAREN.Business.User;
using TALDAREN.Ui.SnapIn;
using TALDAREN.Ui.Desktop;
using TALDAREN.Ui.Localisation;


namespace TALDAREN.Ui.Forms.Risk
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
				Business.Util.TALDARENLogger.Logger.Error(@"Failed to display reporting ui", ex);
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
            // The key reads "taldaren.risk.display" and defaults to true. The snap-in is offered
            // unless configuration turns it off.
            return Config.TALDARENConfigurationSettings.GetConfigBoolean(@"taldaren.risk" + @".display", true);
        }

        //==========================
        public override string Title => Local.Instance.GetText(900000);
        #endregion
    }
}
