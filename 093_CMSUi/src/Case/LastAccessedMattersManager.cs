/*
 * Keeps a most-recent-first list of up to 50 case IDs, saved as a preference string. One lazily
 * created instance registers for case-open notifications and reloads the saved IDs in its
 * constructor. For each opened case it moves or inserts that ID at the front, trims the oldest
 * entry once past the limit, and saves the list again. Each change is republished as a
 * CASE_LAST_ACCESSED notification (CREATE, UPDATE or DELETE), so viewers can mirror the list
 * without reloading it, and all list changes happen under one lock object.
 */
namespace CMS.Ui.Case
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading;

    using CMS.Business.DataDriven;
    using CMS.Business.Notification;
    using CMS.Business.Util;

    using CMS.Util;
    using Business.Util;
    using Config;
    using Notification;
    using Preference;
    using Shared;
    using SnapIn;
    using Ui.Util;
    using User;
    using Util;

    public class LastAccessedMattersManager : UiEventSink
    {
        #region "Constants"

        private const string PREFERENCE_LEY = "oe.ui.case.lastaccessed";

        #endregion

        #region "Accessors"

        /// <summary>
        /// Hands back the instance's own list, newest ID first; the lock covers only the read of
        /// the field.
        /// </summary>
        public List<int> LastAccessed
        {
            get
            {
                lock (this._locker)
                {
                    return this._lastAccessed;
                }
            }
        }

        #endregion

        #region "Accessors"

        /// <summary>
        /// Built on first read with the SynchronizationContext current on the calling thread, which
        /// goes to the UiEventSink base; later reads return the same instance.
        /// </summary>
        public static LastAccessedMattersManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LastAccessedMattersManager(SynchronizationContext.Current);
                }
                return _instance;
            }
        }

        #endregion

        #region "Members"

        /// <summary>
        /// the list of last 50 cases accessed per user
        /// </summary>
        private List<int> _lastAccessed = new List<int>();

        /// <summary>
        /// syncro stuffs
        /// </summary>
        private object _locker = new object();
        /// <summary>
        /// Registration handle from the notification service; -1 means not registered, which
        /// Shutdown checks before unregistering.
        /// </summary>
        private int _openCaseCookie = -1;

        private static LastAccessedMattersManager _instance;

        /// <summary>
        /// number of cases to track is 50
        /// </summary>
        private int _total = 50;

        #endregion

        /// <summary>
        /// updates the last accessed - 50 cases
        /// </summary>
        /// <param name="caseDes"></param>
        private void UpdateLastAccessed(ICaseInfoDescriptor caseDes)
        {
            // Example: with [7, 3, 9] and case 3 opened, 3 is removed and then inserted first to
            // give [3, 7, 9], an UPDATE is published, and the preference is saved as "3;7;9;". A
            // case not yet tracked gives CREATE instead.
            lock (this._locker)
            {
                // if there is an entry in the current last accessed, take it out
                // the case will be pushed to most recent position
                bool needToRemove = false;
                if (this._lastAccessed.Contains(caseDes.ID))
                {
                    this._lastAccessed.Remove(caseDes.ID);
                    needToRemove = true;
                }

                // Both branches leave the ID at index 0.
                if (this._lastAccessed.Count == 0)
                {
                    this._lastAccessed.Add(caseDes.ID);
                }
                else
                {
                    this._lastAccessed.Insert(0, caseDes.ID);
                }

                // UPDATE tells viewers to move an existing node to the top; CREATE
                // tells them to add a new one.
                CMS.Business.Notification.NotificationType notificationType = (needToRemove) ? NotificationType.UPDATE : NotificationType.CREATE;
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE_LAST_ACCESSED, notificationType, caseDes));              

                // if we have more than 'total' cases tracked, let's expire the older case in request
                if (this._lastAccessed.Count > this._total)
                {
                    int numToRemove = this._lastAccessed[this._lastAccessed.Count - 1];

                    this._lastAccessed.Remove(numToRemove);

                    ICaseInfoDescriptor expiredCaseDes = BusinessAdapter.Instance.Case.GetCaseDescriptorById(numToRemove);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE_LAST_ACCESSED, CMS.Business.Notification.NotificationType.DELETE, expiredCaseDes));
                }

                // refresh last 50 cases
                StringBuilder values = new StringBuilder();
                // Each ID is written followed by a semicolon, the format the constructor splits
                // apart again; the whole list is saved on every access, while the lock is still
                // held.
                foreach (int i in this._lastAccessed)
                {
                    values.Append(i);
                    values.Append(";");
                }
                PreferenceController.Instance.SavePreferences(new Dictionary<string, object>() { { LastAccessedMattersManager.PREFERENCE_LEY, values.ToString() } });

            }
        }

        public void Shutdown()
        {
            // Stops case-open notifications only if the constructor registered for them.
            if (this._openCaseCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(this._openCaseCookie);
            }
        }

        #region "Constructors"

        private LastAccessedMattersManager(SynchronizationContext context)
            : base(context)
        {
            // register with notification services - used by external and internal to signal last access
            INotificationSink sink = this;

            this._openCaseCookie = BusinessAdapter.Instance.Notification.Register(sink
                , NotificationClass.OPEN_CASE.GetDescription()
                , default(NotificationType));

            // With nothing stored for this key the list stays empty, and only the registration
            // above has taken effect.
            Dictionary<string, object> data = PreferenceController.Instance.ReadPreferences(PREFERENCE_LEY);
            if (data.Count == 0 || !data.ContainsKey(PREFERENCE_LEY))
                return;

            string generalURLs = data[PREFERENCE_LEY] as string;
            // Empty pieces, such as the one after the trailing semicolon, are dropped, and any
            // piece that does not parse as an integer is skipped.
            string[] urls = generalURLs.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string id in urls)
            {
                int iDS = -1;
                bool isValid = Int32.TryParse(id, out iDS);
                if (isValid)
                {
                    lock (this._locker)
                    {
                        this._lastAccessed.Add(iDS);
                    }
                }
            }
        }
        #endregion

        #region IUiEventSink Members
        /// <summary>
        /// Listens for AccessCase events and records the accessed case
        /// </summary>
        /// <param name="e"></param>
        public override void OnUiEvent(CMS.Business.Notification.ObjectEventArgs e)
        {
            try
            {
                // Only events whose class string equals OPEN_CASE's ToString() are handled; all
                // others return at once.
                if (e.EventClass != NotificationClass.OPEN_CASE.ToString())
                {
                    return;
                }
                // Event objects that are not case descriptors are ignored, and exceptions from the
                // update are logged rather than passed back to the notifier.
                ICaseInfoDescriptor caseDes = e.EventObject as ICaseInfoDescriptor;
                if (caseDes != null)
                    UpdateLastAccessed(caseDes);

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        #endregion
    }

}
