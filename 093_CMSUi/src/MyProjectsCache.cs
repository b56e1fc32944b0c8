/*
 * Keeps an in-memory list of the IDs of cases the logged-on user is related to, so that commands
 * can check membership. The single instance is created on first access; it loads the user's cases
 * from the business layer and then registers for notifications. OnUiEvent keeps the list current:
 * a relation created for this user adds its case, a relation deleted for this user removes it, and
 * any case deletion removes that case.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.Relations;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Business.Util;
using System.Threading;

namespace CMS.Ui
{
    public class MyProjectsCache : UiEventSink
    {
        /// <summary>
        /// Created lazily by Instance, since the constructor is private.
        /// </summary>
        static MyProjectsCache _instance;

        List<int>       _myProjectsCache = null;

        /// <summary>
        /// A value of -1 marks a registration that was not made, and Unregister skips such cookies.
        /// </summary>
        int             _cookie = -1;
        int             _caseCookie = -1;

        public static MyProjectsCache Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Captures the SynchronizationContext of the thread that first reads Instance
                    // and passes it to the base sink.
                    _instance = new MyProjectsCache(SynchronizationContext.Current);
                }

                return _instance;
            }
        }

        MyProjectsCache(SynchronizationContext context) : base(context)
        {
            _myProjectsCache = new List<int>();
            // The list is filled before registering, so notifications are received only after the
            // initial load.
            InitializeCache();
            Register();
        }

        ~MyProjectsCache()
        {
            Unregister();
        }

        public bool Contains(int caseId)
        {
            return _myProjectsCache.Contains(caseId);
        }

        void Unregister()
        {
            if (_cookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(_cookie);
            }
            if (_caseCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(_caseCookie);
            }
        }

        void Register()
        {
            // One registration covers every notification type for user-case relations; the other
            // covers only deletions of cases.
            _cookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.MYCASE.ToString(), NotificationType.ALL);
            _caseCookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.CASE.ToString(), NotificationType.DELETE);
        }

        void InitializeCache()
        {
            try
            {
                // A failed load is logged and leaves the list empty or partly filled, and
                // construction still completes.
                List<ICaseInfoDescriptor> cases = BusinessAdapter.Instance.UserCase.GetCasesForUser(Authentication.Instance.LoggedOnUser.ID);
                foreach (ICaseInfoDescriptor ddInfoDesc in cases)
                {
                    if (ddInfoDesc != null)
                    {
                        _myProjectsCache.Add(ddInfoDesc.ID);
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnDeleteCaseEvent(ObjectEventArgs e)
        {
            try
            {
                ICaseInfoDescriptor deletedCase = e.EventObject as ICaseInfoDescriptor;
                if (deletedCase != null && _myProjectsCache.Contains(deletedCase.ID))
                {
                    _myProjectsCache.Remove(deletedCase.ID);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        public override void OnUiEvent(ObjectEventArgs e)
        {
            try
            {
                // If a case is deleted it can no longer be in my cases (A removed case can no longer have a relationship)
                if (e.EventClass.IsEqual(NotificationClass.CASE) && e.EventType==NotificationType.DELETE)
                {
                    OnDeleteCaseEvent(e);
                    return;
                }

                // Events of any class other than MYCASE stop here, because case deletions were
                // already handled above.
                if (e.EventClass.IsNotEqual(NotificationClass.MYCASE))
                {
                    return;
                }

                UserCaseRelationInfo ucr = e.EventObject as UserCaseRelationInfo;

                if (ucr == null)
                {
                    return;
                }

                // Relation events for other users are ignored, so the list tracks only the
                // logged-on user's cases.
                if (ucr.UserID != Authentication.Instance.LoggedOnUser.ID)
                {
                    return;
                }

                // Create and delete both check membership first, so each ID is held at most once;
                // other event types leave the list unchanged.
                switch (e.EventType)
                {
                    case NotificationType.CREATE:
                        if (!_myProjectsCache.Contains(ucr.Case.ID))
                        {
                            _myProjectsCache.Add(ucr.Case.ID);
                        }
                        break;
                    case NotificationType.DELETE:
                        if (_myProjectsCache.Contains(ucr.Case.ID))
                        {
                            _myProjectsCache.Remove(ucr.Case.ID);
                        }
                        break;
                }
            }
            catch(Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}
