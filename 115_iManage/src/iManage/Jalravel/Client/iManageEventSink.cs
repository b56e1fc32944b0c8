/*
 * Listens for an unauthorised notification and prompts the logged-on user to sign in to iManage.
 * Register subscribes only when the plugin is enabled and stores the cookie that Stop and the
 * login path use to unsubscribe. OnUiEvent passes events for the current user with the
 * unauthorised class to OpenImanageLogin. That method does nothing for users who ignore iManage,
 * shows the auth form when no user token is cached, and stores the resulting tokens.
 * DoiManageLogin moves to the control's UI thread before it shows the form.
 */
using System;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Ui.Notification;
using NotificationMgmtSessionSingleton = CMS.Ui.Notification.NotificationMgmtSessionSingleton;
using iManage.Jalravel.Interface;
using iManage.Jalravel.Interface.Plugin;

namespace iManage.Jalravel.Client
{
    using System.Threading;
    using System.Windows.Forms;
    using LANBEREX.WebService.ServiceContracts;
    using CMS.Ui.Util;

    public class iManageEventSink : UiEventSink
    {
        private const string IMANAGEUNAUTHORISED = "IMANAGEUNAUTHORISED";

        /// <summary>
        /// Returned by Register; OpenImanageLogin and Stop pass it back to unregister this sink.
        /// </summary>
        private int cookie;

        private readonly Control control;

        public bool UseInvoke { get; set; } = true;
        private IConfigurationService _configurationService;

        public iManageEventSink(Control control,SynchronizationContext context, IConfigurationService configurationService)
            : base(context)
        {
            this.control = control;
            _configurationService = configurationService;
        }

        public void Register()
        {
            if (!iManageDocumentStoragePlugin.Instance.IsEnabled)
                return;

            this.cookie = NotificationMgmtSessionSingleton.Session.Register(this, IMANAGEUNAUTHORISED, NotificationType.NOTYPE);
        }

        public void Stop()
        {
            NotificationMgmtSessionSingleton.Session.Unregister(cookie);
        }

        public override void OnUiEvent(ObjectEventArgs e)
        {
            if (e == null)
            {
                CMSLogger.Logger.Warn("A null event has been passed to the event preprocessor");
                ImanageLoggerHelper.Instance.LogWarn("A null event has been passed to the event preprocessor");
                return;
            }

            try
            {
                // Events for other users or other event classes are ignored.
                if (e.UserID == Authentication.Instance.LoggedOnUser.ID
                    && e.EventClass == IMANAGEUNAUTHORISED)
                {
                    OpenImanageLogin();
                }
            }
            catch (Exception ex)
            {
                // Login errors are logged to both loggers and swallowed, so the exception does not
                // leave the event handler.
                CMSLogger.Logger.Error($"Firing Internal Event [{e.EventKey}]", ex);
                ImanageLoggerHelper.Instance.LogError($"Firing Internal Event [{e.EventKey}]", ex);
            }
        }

        private void OpenImanageLogin()
        {
            if (iManageMgmtSession.GetUserIgnoreiManage())
                return;

            if (string.IsNullOrEmpty(iManageMgmtSession.GetUseriManageToken()))
            {
                var iManageConfig = iManageMgmtSession.GetiManageConfig();
                iManageConfig.AdminUser = iManageConfig.AdminUser != string.Empty ? iManageConfig.AdminUser : string.Empty;
                // The stored admin password is decrypted before it reaches the form, and an empty
                // value stays empty.
                iManageConfig.AdminPassword = iManageConfig.AdminPassword != string.Empty ? iManageMgmtSession.Decrypt(iManageConfig.AdminPassword) : string.Empty ;

                if (DoiManageLogin(iManageConfig))
                {
                    iManageMgmtSession.UpdateUseriManageToken(iManageAuthResult.access_token, iManageAuthResult.expires_in);
                    iManageMgmtSession.UpdateAdminUseriManageToken(iManageAdminAuthResult.access_token, iManageAdminAuthResult.refresh_token,iManageAdminAuthResult.expires_in);
                    // After a successful login the sink unsubscribes, so later unauthorised events
                    // no longer open the form.
                    NotificationMgmtSessionSingleton.Session.Unregister(cookie);
                }
                else
                {
                    // On cancel or failure the cache is reset and the sink stays registered, so
                    // the next unauthorised event prompts again.
                    iManageMgmtSession.ResetUseriManageCache();
                }
            }
            else
            {
                // A token is already cached, so the sink unsubscribes without showing the form.
                NotificationMgmtSessionSingleton.Session.Unregister(cookie);
            }
        }

        private delegate bool InvokeiManageDelegate(iManageConfig iManageConfig);
        public AuthResult iManageAuthResult;
        public AuthResult iManageAdminAuthResult;
        internal bool DoiManageLogin(iManageConfig iManageConfig)
        {
            // Called from another thread, Invoke reruns this method on the control's thread and
            // returns its boxed bool.
            if (control.InvokeRequired)
                return (bool)control.Invoke(new InvokeiManageDelegate(DoiManageLogin), iManageConfig);

            using(var iManageAuth = new iManageAuthForm(iManageConfig, _configurationService))
            {
                iManageAuth.ResetMessage();

                if (iManageAuth.DisplayForm(control))
                {
                    // These fields are read by OpenImanageLogin straight after this returns true.
                    iManageAuthResult = iManageAuth.result;
                    iManageAdminAuthResult = iManageAuth.adminResult;

                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Resolved again on every access by interface type and name.
        /// </summary>
        public IiManageInterface iManageMgmtSession => (IiManageInterface)SessionResolver.Resolve(typeof(IiManageInterface), "iManageMgmtSession");

    }
}
