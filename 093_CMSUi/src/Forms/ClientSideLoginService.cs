/*
 * A singleton that sets up the client session from a logon context. It installs the default thread
 * principal for the application domain and stores the user in both ExecutionSpace and
 * Authentication. It then initialises Authentication and starts the notification thread. The user
 * is assigned before Initialise runs.
 */
using System;

using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using System.Windows.Forms;

namespace CMS.Ui.Forms
{
    public class ClientSideLoginService
    {
        private static ClientSideLoginService _instance = null;

        public static ClientSideLoginService Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ClientSideLoginService();

                return _instance;
            }
        }

        private ClientSideLoginService()
        {
        }

        public void SetLoginInfo(ILogonContext logonContext)
        {
            // AppDomain.SetThreadPrincipal can only be set once per domain, so a second call in
            // the same domain throws. The principal carries no roles.
            AppDomain.CurrentDomain.SetThreadPrincipal(new UserLogonContext(new UserLogonIdentity(logonContext.UserInfo.Name, logonContext.SessionId, logonContext.UserInfo.ID), new string[] { }, Application.ProductName));
            ExecutionSpace.ClientSideLoggedOnUser = Authentication.Instance.LoggedOnUser = logonContext.UserInfo;
            Authentication.Instance.Initialise();
            NotificationMgmtSessionSingleton.Session.StartThread();
        }
    }
}
