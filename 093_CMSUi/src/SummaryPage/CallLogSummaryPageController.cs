/*
 * Keeps one shared listener for call log notifications, passes changes on to the call log summary
 * control, and handles clicks on that control's items. Creating the instance registers for every
 * notification type of the call log class. Shutdown unregisters and drops the instance, so the
 * next Instance access builds a new, re-registered controller. Incoming events are filtered to
 * call logs addressed to the logged-on user and applied one at a time as an add, update or remove
 * on the control set through CallLogControl. Marking an item as returned saves the change and
 * raises a local update notification carrying the modified call log.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Ui.CallLog.Wizards;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Business.CallLog;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Ui.SummaryPage
{
    /// <summary>
    /// A singleton to install events to call logs.
    /// </summary>
    public class CallLogSummaryPageController : INotificationSink
    {
        private static CallLogSummaryPageController _instance = null;
        /// <summary>
        /// Static accessor.
        /// </summary>
        public static CallLogSummaryPageController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CallLogSummaryPageController();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The call log control.
        /// </summary>
        public CallLogsSummaryPageControl CallLogControl
        {
            get { return _callLogControl; }
            set { _callLogControl = value; }
        }
        CallLogsSummaryPageControl _callLogControl = null;

        /// <summary>
        /// Registration handle from Register, used by Shutdown to unregister; it stays -1 until the
        /// constructor runs.
        /// </summary>
        int _callLogCookie = -1;

        CallLogSummaryPageController()
        {
            RegisterForEvents();
        }

        void RegisterForEvents()
        {
            // Register for call log event changes
            _callLogCookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.CALLLOG.ToString(), NotificationType.ALL);            
        }

        /// <summary>
        /// Unregister for any events and cleanup _instance.
        /// </summary>
        public void Shutdown()
        {
            BusinessAdapter.Instance.Notification.Unregister(_callLogCookie);
            _instance = null;
        }

        public void CallLogItemClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Only left-button clicks open the wizard; clicks with other buttons are ignored.
                if (e.Button != MouseButtons.Left)
                    return;

                Control c = sender as Control;
                if (c != null && c.Parent!=null && c.Parent.Tag != null)
                {
                    // The call log is read from the Tag of the clicked control's parent, so the
                    // link is expected to sit inside a container whose Tag holds the CallLogInfo.
                    CallLogInfo callLogInfo = c.Parent.Tag as CallLogInfo;
                    CallLogWizard callLogWiz = new CallLogWizard(callLogInfo);
                    callLogWiz.StartPosition = FormStartPosition.CenterParent;
                    // The wizard is shown modally, so this handler waits until it closes.
                    callLogWiz.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        public void CallLogCheckBoxClicked(object sender, EventArgs e)
        {
            try
            {
                Control c = sender as Control;
                if (c != null && c.Parent != null && c.Parent.Tag != null)
                {
                    CallLogInfo callLogInfo = c.Parent.Tag as CallLogInfo;
                    // Answering No unticks the check box again and leaves the call log unchanged.
                    if (MessageBox.Show("Are you sure this Call Log has been Returned?", DomainManager.Instance.Domain,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        (sender as CheckBox).Checked = false;
                        return;
                    }
                    callLogInfo.Status = CallLogStatus.Returned;
                    // The status change is stored first, then announced as a local UPDATE event
                    // carrying the same object, so notification listeners see the new status.
                    BusinessAdapter.Instance.CallLog.UpdateCallLog(callLogInfo, Authentication.Instance.LoggedOnUser);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CALLLOG, NotificationType.UPDATE, callLogInfo));
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }            
        }

        #region INotificationSink Members
        /// <summary>
        /// Notification received - if it is of the correct type, then update the Control. 
        /// </summary>
        /// <param name="eventArgs"></param>
        public void OnEvent(ObjectEventArgs eventArgs)
        {
            // If the control is null, then simply return
            if (_callLogControl == null)
            {
                return;
            }

            // For CallLogs
            if (eventArgs.EventObject != null && eventArgs.EventObject is CallLogInfo)
            {
                CallLogInfo callLogInfo = eventArgs.EventObject as CallLogInfo;
                // Call logs addressed to anyone other than the logged-on user are ignored,
                // whatever the event type.
                if (callLogInfo.To.ID != Authentication.Instance.LoggedOnUser.ID)
                    return;
                // Unlike the appointment controller, each event type maps to a matching
                // single-item change on the control; types other than CREATE, UPDATE and DELETE do
                // nothing.
                switch (eventArgs.EventType)
                {
                    case NotificationType.CREATE:
                        _callLogControl.AddCallLog(callLogInfo);
                        break;
                    case NotificationType.UPDATE:
                        _callLogControl.UpdateCallLog(callLogInfo);
                        break;
                    case NotificationType.DELETE:
                        _callLogControl.RemoveCallLog(callLogInfo.ID);
                        break;
                }
            }
        }
        #endregion
    }
}
