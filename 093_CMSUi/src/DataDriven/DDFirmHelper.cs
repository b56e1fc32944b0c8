/*
 * Provides one cached firm record to the UI and keeps it current through change notifications. The
 * single instance is created lazily on first access. Supported combines a flag fixed at
 * construction (the firm model exists and the "cms.dd.firm.on" setting is on) with a READ
 * permission check for the logged-on user, made on every call. GetFirm loads the record once,
 * registers this object as a notification sink, and returns the cached copy on later calls.
 * OnEvent clears and reloads that cache on CREATE or UPDATE events, and the finalizer releases the
 * registration cookie.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Config;

namespace CMS.Ui.DataDriven
{
    public class DDFirmHelper : INotificationSink
    {
        /// <summary>
        /// Stays null until Instance is first read.
        /// </summary>
        private static DDFirmHelper instance;
        
        public static DDFirmHelper Instance
        {
            get { if (instance == null)
                instance = new DDFirmHelper();
              return instance;
            }
        }
        
        private bool supported = false;
        /// <summary>
        /// -1 means no notification registration is held.
        /// </summary>
        private int cookie = -1;
        /// <summary>
        /// Null means the record must be loaded on the next GetFirm call.
        /// </summary>
        private IDataDrivenInfo firmInfo = null;

        private DDFirmHelper()
        {
            // The config value is read with true passed as its default.
            supported = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.FIRM) != null
                       && CMSConfigurationSettings.GetConfigBoolean("cms.dd.firm.on", true);                        
        }

        ~DDFirmHelper()
        {
             // Exceptions are swallowed because a finalizer has no caller to report them to.
             if (cookie != -1)
             {                            
                 try
                 {
                     CMS.Business.Notification.NotificationMgmtSessionSingleton.Session.Unregister(cookie);                         
                     cookie = -1;
                 }
                 catch (Exception)
                 {
                 }
             }  
        }

        public bool Supported
        {
            get { if (supported == false)
                    return false;
                  // The model is looked up again on each call, so losing it from the cache later
                  // turns support off.
                  IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.FIRM);
                  if (model == null)
                      return false;
                  // READ is the only permission asked for, checked for the current logged-on user.
                  return RoleController.Instance.HasPermission(model.ModelName, new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID);;                                
            }
        }

        public IDataDrivenInfo GetFirm()
        {
            try
            {
                if (!Supported)
                    return null;
                if (firmInfo == null)
                {                                    
                   List<IDataDrivenEntityInfoDescriptor> list = EntityUtil.Instance.Session.FindAll(KnownDataDrivenEntities.FIRM);                                    
                   // Uses the first record found, e.g. of three results only list[0].ID is loaded;
                   // with none, a fresh instance is made from the model instead.
                   firmInfo = (list.Count == 0) ? DDMdlCache.Instance.MakeInstance(KnownDataDrivenEntities.FIRM, true) :  EntityUtil.Instance.FindByPrimaryKey(KnownDataDrivenEntities.FIRM, list[0].ID);
                   // Registers after loading so that later CREATE or UPDATE events for the firm
                   // entity reach OnEvent.
                   cookie = CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register(this, KnownDataDrivenEntities.FIRM, NotificationType.ALL);
                }
                return firmInfo;
            }
            catch (NotAuthorizedException)
            {
            }
            // A NotAuthorizedException gives the same null result as an unsupported firm.
            return null;
        }

        #region INotificationSink Members

        public void OnEvent(ObjectEventArgs newEvent)
        {
            // DELETE events leave the cached record untouched.
            if (newEvent == null || newEvent.EventType == NotificationType.DELETE)
                return;

            try
            {
                switch (newEvent.EventType)
                {
                    case NotificationType.CREATE:
                    case NotificationType.UPDATE:
                        // Clearing the cache first forces GetFirm to reload and register again.
                        firmInfo = null;
                        GetFirm();
                        break;
                    case NotificationType.DELETE:
                        break;
                }
            }
            catch (Exception e)
            {
                // Errors are logged rather than thrown back into the notification caller.
                CMSLogger.Logger.Error(e);
            }
        }
        #endregion
    }
}
