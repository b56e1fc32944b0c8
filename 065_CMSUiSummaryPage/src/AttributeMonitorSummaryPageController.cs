/*
 * Receives attributemonitor notifications from the business layer and forwards them to the
 * summary-page control. When first created, the singleton registers for all notification types and
 * keeps the returned cookie, which Shutdown uses to unregister before clearing the instance.
 * OnEvent does nothing until AttributeMonitorControl is set and ignores events whose object is not
 * an IAttributeMonitorInfo. Otherwise it pings the service and refreshes the tab for that
 * monitor's model and attribute.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.SummaryPage
{
    public class AttributeMonitorSummaryPageController : INotificationSink
    {
        #region Singleton Member Variables
        private static AttributeMonitorSummaryPageController _instance;
        #endregion

        #region Singleton Accessors
        /// <summary>
        /// Created on first access, and that creation also registers for notifications.
        /// </summary>
        public static AttributeMonitorSummaryPageController Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new AttributeMonitorSummaryPageController();
                return _instance;
            }
        }
        #endregion

        #region Constructor/Destructors
        private AttributeMonitorSummaryPageController()
        {
            RegisterForEvents();
        }
        #endregion

        #region Member Functions
        private void RegisterForEvents()
        {
            // The returned cookie identifies this registration to Unregister.
            _cookie = BusinessAdapter.Instance.Notification.Register(this, "attributemonitor", NotificationType.ALL);
        }

        public void Shutdown()
        {
            BusinessAdapter.Instance.Notification.Unregister(_cookie);
            // Clearing the instance lets the next Instance access build and register a new
            // controller.
            _instance = null;
        }

        public void AttributeMonitorItemClicked(Object sender, EventArgs e)
        { }
        #endregion

        #region Member Variables
        private AttributeMonitorSummaryPageControl _control = null;
        /// <summary>
        /// Stays -1 until RegisterForEvents stores the value returned by Register.
        /// </summary>
        private int _cookie = -1;
        #endregion
        #region Public Properties
        public AttributeMonitorSummaryPageControl AttributeMonitorControl 
        { 
            get { return _control; }
            set { _control = value; }
        }
        #endregion

        #region INotificationSink Members
        public void OnEvent(ObjectEventArgs eventArgs)
        {
            if (_control == null) { return; }

            if (eventArgs.EventObject == null || (!(eventArgs.EventObject is IAttributeMonitorInfo)))
            { return; }

            IAttributeMonitorInfo ami = eventArgs.EventObject as IAttributeMonitorInfo;
            if (ami == null) { return; }
            //
            // Ping the system to make sure it hasnt gone away
            // We can't be sure whether this is getting called before or after the
            // system goes away, so we're checking before actually going and looking
            if (!AttributeMonitorUtil.Instance.Ping()) { return;  }
            //
            // Get the items from this
            System.Collections.Generic.List<IAttributeMonitorInfo> list =
                AttributeMonitorUtil.Instance.Session.FindByAttribute(ami.MonitorModel, ami.MonitorAttribute);
            // No refresh happens when the query returns null or an empty list, so such a tab keeps
            // its last chart.
            if (list == null || list.Count == 0) { return; }
            //
            // Update the attribute monitor
            _control.UpdateAttributeMonitor(ami.MonitorModel, ami.MonitorAttribute, list);
        }
        #endregion
    }
}
