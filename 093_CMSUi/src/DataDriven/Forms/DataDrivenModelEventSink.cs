/*
 * Subscribes to every schema notification type when built and passes UI events carrying a
 * ModelChangeEvent on to ModelChanged handlers; Unregister ends the subscription using the stored
 * cookie.
 */
using System;
using System.Threading;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Business.DataDriven;

namespace CMS.Ui.DataDriven.Forms
{
    public class DataDrivenModelEventSink : UiEventSink
    {
        public delegate void DataDrivenModelEventHandler(Object sender, ModelChangeEvent args);
        [field: NonSerialized]
        public event DataDrivenModelEventHandler ModelChanged;

        /// <summary>
        /// Registration handle returned by the session, needed later by Unregister.
        /// </summary>
        private int cookie = Business.Util.InfoBase.INVALID_ID;

        public DataDrivenModelEventSink(SynchronizationContext context) : base(context)
        {
            cookie = CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register(this, NotificationClass.SCHEMA.ToString(), NotificationType.ALL);
        }

        public void Unregister()
        {
            CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Unregister(cookie);
        }

        public override void OnUiEvent(ObjectEventArgs e)
        {
            // Events whose object is not a ModelChangeEvent are ignored, as are all events when
            // nobody subscribes.
            ModelChangeEvent mce = e.EventObject as ModelChangeEvent;
            if(mce != null && ModelChanged != null)
            {
                ModelChanged(this, mce);
            }
        }
    }
}
