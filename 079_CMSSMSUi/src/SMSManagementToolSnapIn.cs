/*
 * A desktop tool snap-in that opens the SMS management window as an MDI child. Invoke reuses an
 * open child that implements ISMSManagementView. If there is none, it resolves the remote
 * configuration and SMS management sessions, builds a Neon sender, the configuration control, the
 * form and its controllers, and loads the first view. The form is then shown and brought to front,
 * taking on the window state of the currently active child. IsSupported needs both the
 * cms.sms.enabled setting and the SMS READ permission.
 */
using System;
using System.Windows.Forms;
using CMS.SMS.Shared;
using CMS.SMS.Shared.Neon;
using CMS.Business.Security.Shared;
using log4net;
using CMS.Business.Util;
using CMS.SMS.Ui.Neon;
using CMS.Ui.Desktop;
using CMS.Ui.SnapIn;
using CMS.Business.Configuration;
using CMS.Business.User;
using CMS.Config;


namespace CMS.SMS.Ui
{
	public class SMSManagementToolSnapIn : IToolSnapIn
	{
        #region ISnapIn Members

        public int Group
        {
            get
            {
                return 1;
            }
        }

        public string IconName
        {
            get
            {
                return "SMS";
            }
        }

        public int Importance
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Works through DesktopMdiParent.Instance.MdiParent rather than the mdiParent argument,
        /// which is not read.
        /// </summary>
        public bool Invoke( CMS.Business.User.IUserInfo userInfo,Form mdiParent )
        {
            ISMSManagementView view = null;

            foreach( Form form in DesktopMdiParent.Instance.MdiParent.MdiChildren )
            {
                if( form is ISMSManagementView )
                {
                    view = form as ISMSManagementView;
                    break;
                }
            }

            if( view == null )
            {
                IRemoteConfiguration remoteConfigSession = 
                    (IRemoteConfiguration)SessionResolver.Resolve( typeof( IRemoteConfiguration ),
                    CMS.Business.Configuration.ConfigurationMgmtSessionName.NAME );

                ISMSMgmtSession session = SessionResolver.Resolve<ISMSMgmtSession>( "SMSMgmtSession" );

                NeonSMSSender senderService = new NeonSMSSender();
                
                NeonCMSConfigurationControl configControl = new NeonCMSConfigurationControl( remoteConfigSession );
                // The same sender instance is shared by the sent-items controller, the
                // configuration controller and the management controller.
                view = new SMSManagementForm( new SMSSentItemsListViewController(session,senderService), configControl );
                NeonSMSConfigViewController configViewController = new NeonSMSConfigViewController( configControl,
                                                                                                    senderService, view,
                                                                                                    CMSLogger.Logger );


                ISMSManagementController controller = new SMSManagementController( view, senderService, CMSLogger.Logger );
                controller.LoadInitialView();
            }

            Form actualView = view as Form;

            // If the SMS window is already the active child, Invoke returns at once without
            // changing its state.
            if( DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == actualView )
            {
                return true;
            }

            // add the form to desktop and set its window state to last active form
            FormWindowState startWindowState    = FormWindowState.Minimized;
            // With no active child the form is shown minimized and then maximized. Otherwise both
            // values become the active child's state, so a normal-state child gives a normal-state
            // window.
            FormWindowState endWindowState      = FormWindowState.Maximized;

            if( DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null )
            {
                startWindowState = endWindowState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
            }

            actualView.MdiParent    = DesktopMdiParent.Instance.MdiParent;
            actualView.WindowState  = startWindowState;
            actualView.Show();
            actualView.BringToFront();
            // Set after Show and BringToFront so the form ends in the chosen state once it is part
            // of the MDI parent.
            actualView.WindowState  = endWindowState;

            return true;
        }

        public bool IsSupported( IUserInfo userInfo )
        {
            // The permission check runs only when the configuration flag is true, which defaults
            // to false if the setting is absent.
            return CMSConfigurationSettings.GetConfigBoolean("cms.sms.enabled", false) && RoleController.Instance.HasPermission( "SMS"
                ,new string[] { "READ" },userInfo.ID );
        }

        public string Title
        {
            get
            {
                return "SMS";
            }
        }

        public event EventHandler NameChanged;

        #endregion
    }
}
