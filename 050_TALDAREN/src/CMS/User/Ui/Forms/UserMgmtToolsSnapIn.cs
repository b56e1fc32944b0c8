/*
 * Offers the Users tool of the desktop, opening one UserManagementForm as a maximised MDI child. A
 * nested wrapper keeps a single form and builds a new one once the previous one is disposed. Each
 * Invoke gives that form a new UserManagementViewController before loading the view. IsSupported
 * decides availability from a configuration switch, the Administrator role and READ permission on
 * the user model.
 */
using System;

using System.Windows.Forms;

using AlteMex;

using CMS.Ui.Desktop;
using CMS.User.Ui;
using CMS.Ui.Util;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Security.Shared;
using CMS.Business.Util;

namespace CMS.User.Ui.Forms
{
	public class UserMgmtToolsSnapIn : CMS.Ui.SnapIn.AToolSnapIn
	{
        /// <summary>
        /// This singleton wrapper class restricts the number of form instances that can be created 
        /// in a single client session to one.
        /// </summary>
        private class UserMgmtFormSingletonWrapper
        {
            private static UserMgmtFormSingletonWrapper _instance;

            public static UserMgmtFormSingletonWrapper Instance
            {
                get
                {
                    // create new form instance if none exists, or if the form object has been disposed 
                    // (e.g. the user has closed the form)
                    if (_instance == null || _instance.Form == null || _instance.Form.IsDisposed)
                    {
                        _instance = new UserMgmtFormSingletonWrapper();
                    }
                    return _instance;
                }
            }

            public UserManagementForm Form { get; private set; }

            private UserMgmtFormSingletonWrapper()
            {
                Form = new UserManagementForm();
            }
        }

		public override int Group
		{
			get { return 2; }
		}

		public override string IconName
		{
			get { return "User"; } // @ see cms.ui.images.CMSImageList class
		}

		public override int Importance
		{
			get { return 2; }
		}

        /// <summary>
        /// Each call replaces the form's controller with a new one bound to the synchronization
        /// context of the calling thread. Errors are logged and shown, and true is returned either
        /// way.
        /// </summary>
        public override bool Invoke(CMS.Business.User.IUserInfo userInfo, System.Windows.Forms.Form mdiParent)
        {
            try
            {
                UserManagementForm frm = UserMgmtFormSingletonWrapper.Instance.Form;

                UserManagementViewController vc = new UserManagementViewController(frm, RoleController.Instance, System.Threading.SynchronizationContext.Current);
                frm.Controller = vc;

                FormWindowState currentState = FormWindowState.Minimized,
                                previousState = FormWindowState.Maximized;
                if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
                {
                    currentState = previousState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
                }

                frm.MdiParent = DesktopMdiParent.Instance.MdiParent;
                frm.WindowState = FormWindowState.Maximized;
                frm.Show();
                frm.BringToFront();
                // Runs after the form is shown; the controller loads the view through the form.
                vc.LoadView();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                MessageBox.Show("An error occurred while starting the User Management form.",
                    CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return true;
        }
        private IDataDrivenModel TryGetUserSecurityModel()
        {
            return DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.USER);
        }

		/// <summary>
		/// Returns false when cms.usermgmt.display is off, and that setting defaults to on.
		/// Otherwise the Administrator role on userInfo is enough. Failing that, the logged-on user
		/// needs READ permission on the user model, and when GetModel returns null permission
		/// counts as granted.
		/// </summary>
		public override bool IsSupported(CMS.Business.User.IUserInfo userInfo)
		{
			if (!Config.CMSConfigurationSettings.GetConfigBoolean("cms.usermgmt.display", true))
			{
				return false;
			}

			IDataDrivenModel ddm = TryGetUserSecurityModel();

            bool hasPermission = true;
            if (ddm != null)
                hasPermission = RoleController.Instance.HasPermission(ddm.ModelName, new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID);

			return (userInfo.HasRole("Administrator") || hasPermission);
		}

		public override string Title
		{
			get { return "Users"; }
		}
	}
}
