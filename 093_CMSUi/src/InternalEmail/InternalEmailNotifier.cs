using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Ui.Diary;
using CMS.Ui.Desktop;
using CMS.Ui.Util;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.InternalEmail;
using CMS.Ui.Forms;
using CMS.Ui.Controls.InternalEmail;

namespace CMS.Ui.InternalEmail
{
    /// <summary>
    /// A class to listen to internal emails and respond appropriately
    /// </summary>
    public class InternalEmailNotifier
    {
        /// <summary>
        /// Instance contact variable.
        /// </summary>
        private static InternalEmailNotifier instance = new InternalEmailNotifier();

        /// <summary>
        /// Static method to return the singleton.
        /// </summary>
        public static InternalEmailNotifier Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Internal email cookie.
        /// </summary>
        private int internalEmailCookie = -1;

        /// <summary>
        /// Protected constructor so only this class can instantiate itself
        /// </summary>
        protected InternalEmailNotifier()
        {
            
        }

        /// <summary>
        /// Method to start listening
        /// </summary>
        public void Start()
        {
            // The sink keeps the SynchronizationContext current when Start is called, so Start
            // decides which thread the sink is bound to.
            EventSink sink = new EventSink(SynchronizationContext.Current);
            // The cookie is kept so Shutdown can unregister this same subscription.
            internalEmailCookie = BusinessAdapter.Instance.Notification.Register(sink, NotificationClass.INTERNALEMAIL.ToString(), NotificationType.CREATE);
        }

        /// <summary>
        /// Method to stop listening
        /// </summary>
        public void Shutdown()
        {
            // -1 means Start never registered, so there is nothing to unregister.
            if (internalEmailCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(internalEmailCookie);
            }
        }

        #region Event Sink

        /// <summary>
        /// Event sink for the internalEmail
        /// </summary>
        private class EventSink : UiEventSink
        {
            /// <summary>
            /// Showing tracking variable.
            /// </summary>
            bool isShowing = false;

            /// <summary>
            /// showing property.
            /// </summary>
            private bool Showing
            {
                get { return isShowing; }
                set { isShowing = value; }
            }

            /// <summary>
            /// Class constructor
            /// </summary>
            /// <param name="context"></param>
            public EventSink(SynchronizationContext context) : base(context)
            {
            }

            /// <summary>
            /// Method called when this class is notified of a change
            /// </summary>
            /// <param name="e">Event arguments</param>
            public override void OnUiEvent(ObjectEventArgs e)
            {
                // Notifications that do not carry an InternalEmailInfo are ignored.
                InternalEmailInfo internalEmailInfo = (e.EventObject as InternalEmailInfo);
                if (internalEmailInfo == null)
                {
                    return;
                }

                // Every failure is logged here, so nothing thrown while handling a notification
                // reaches the notification source.
                try
                {

                    // Check that the user is the intended addressee
                    if (internalEmailInfo.ToId != Authentication.Instance.LoggedOnUser.ID)
                        return;

                    // check its not a sent or archive item
                    if (InternalEmailInfo.SENT_ITEMS_FOLDER_NAME.CompareTo(internalEmailInfo.Folder) == 0 ||
                        InternalEmailInfo.ARCHIVED_ITEMS_FOLDER_NAME.CompareTo(internalEmailInfo.Folder) == 0)
                        return;

                    // Update the document access
                    if (internalEmailInfo.UnRead &&
                        internalEmailInfo.ToId == Authentication.Instance.LoggedOnUser.ID &&
                        DocumentMgmtSessionSingleton.MasterSession.GetDocument(internalEmailInfo.Document.ID, null) != null)
                    {
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, null));
                    }


                    // The toast path returns at once and shows no modal prompt, so the Showing
                    // guard only applies to the message box path.
                    if (TaskbarNotifyController.Instance.UseTaskbarPopups)
                    {
                        // Get the options action is a toast
                        string titlemsg = TaskbarNotifyController.FormatTitleMessage(DomainManager.Instance.Domain,
                            "Internal Mail Notification", internalEmailInfo.Name);

                        TaskbarNotifyController.DisplayMessage(titlemsg, "Click here to view",
                            internalEmailInfo, new Action<object[]>(ThreadSafeShowInternalEmail));

                        return;
                    }
                    else
                    {
                        // While a prompt is open, later emails are dropped instead of stacking
                        // more dialogs.
                        if (Showing)
                        {
                            return;
                        }

                        try
                        {
                            Showing = true;

                            if (ReminderMessageBox.Show("A new Internal Mail has arrived, would you like to view it?",
                                DomainManager.Instance.Domain + " - Internal Mail Notification", true) == DialogResult.Yes)
                            {
                                // The outer array is Invoke's argument list and the inner array is
                                // the single object[] parameter of ThreadSafeShowInternalEmail.
                                DesktopMdiParent.Instance.MdiParent.Invoke(new ThreadSafeMethod(ThreadSafeShowInternalEmail),
                                    new object[] { new object[] { internalEmailInfo } });
                            }
                        }
                        catch (Exception ex)
                        {
                            CMSLogger.Logger.Error(ex);
                        }
                        finally
                        {
                            // This is reset in finally so a failed prompt cannot block every later
                            // notification.
                            Showing = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }

            /// <summary>
            /// Define method for threadsafe invoking
            /// </summary>
            protected delegate void ThreadSafeMethod(object[] args);

            /// <summary>
            /// Each element of args is cast to InternalEmailInfo, and null entries are skipped.
            /// </summary>
            protected void ThreadSafeShowInternalEmail(object[] args)
            {
                try
                {
                    // Get a list of e-mails to show
                    List<InternalEmailInfo> emails = new List<InternalEmailInfo>();
                    foreach (InternalEmailInfo ie in args)
                    {
                        if (ie == null) continue;

                        emails.Add(ie);
                    }

                    // show the ie window
                    InternalEmailGridViewer ieViewer = InternalEmailGridViewer.ShowInstance();

                    // show them
                    ieViewer.Select(emails);

                    // And restore the window if it was minimised
                    DesktopMdiParent.Instance.MdiParent.BringToFront();
                    // A minimised window is restored to Maximized, not to the size it had before.
                    if (DesktopMdiParent.Instance.MdiParent.WindowState == FormWindowState.Minimized)
                    {
                        DesktopMdiParent.Instance.MdiParent.WindowState = FormWindowState.Maximized;
                    }

                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }
        #endregion
    }
}
