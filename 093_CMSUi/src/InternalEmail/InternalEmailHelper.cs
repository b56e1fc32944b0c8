/*
 * Creates, forwards and archives internal mail items through
 * BusinessAdapter.Instance.InternalEmail and announces changes through EventSinkResponse as
 * INTERNALEMAIL notifications. The send entry points pack their arguments into an object array,
 * queue InternalEmailDocuments on the thread pool, and block the UI thread on a modal
 * ProgressWindow that the worker reports to through IProgressCallback. The worker stores one mail
 * per document and recipient and publishes them after progress ends. GetInternalMailsToForward
 * turns received mails into replies to their senders, while ForwardEmails takes recipients from
 * InternalEmailCreatorDialog and re-sends each mail, archiving originals first when configured.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Collections;

using CMS.Business.Util;
using CMS.Business.Localisation;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.Doc;
using CMS.Business.InternalEmail;
using CMS.Ui.Util;
using CMS.Ui.User;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Business.Notification;

namespace CMS.Ui.InternalEmail
{
    /// <summary>
    /// Summary description for Sending internal email.
    /// </summary>
    public class InternalEmailHelper
    {
        /// <summary>
        /// Sends the document.
        /// </summary>
        /// <param name="from">From.</param>
        /// <param name="to">To.</param>
        /// <param name="status">The status.</param>
        /// <param name="memo">The memo.</param>
        /// <param name="documents">List of documents to email.</param>
        /// <returns></returns>
        public static bool sendEmails(IUserInfo from, ArrayList to, string status, string memo, List<IDocumentInfo> documents)
        {
            try
            {
                // A null or empty recipient list counts as success: nothing is queued, no window
                // is shown and true is returned.
                if (to == null || to.Count == 0)
                {
                    return true;
                }

                Cursor.Current = Cursors.WaitCursor;

                ProgressWindow progressWindow = new ProgressWindow();

                progressWindow.Text = "Internal Mail";

                // The order here must match the indices InternalEmailDocuments reads: progress
                // window, memo, status, sender, recipients, then documents as a sixth entry.
                object[] threadParams = new object[] { progressWindow, memo, status, from, to, documents };

                // The worker runs on a pool thread while ShowDialog blocks this one until the
                // progress window closes.
                ThreadPool.QueueUserWorkItem(InternalEmailDocuments, threadParams);

                progressWindow.ShowDialog();
            }
            catch (Exception e)
            {
                // Only exceptions raised on this thread land here, such as failures creating or
                // showing the window; errors inside the worker never reach this catch.
                CMSLogger.Logger.Error(e);

                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Internally Email the document(s).", DomainManager.Instance.Domain + " - Internal Mail Documents", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // True once the progress window has closed, even if the worker reported failures for
            // some documents or recipients.
            return true;
        }

        /// <summary>
        /// Sends the Internal Email.
        /// </summary>
        /// <param name="from">From.</param>
        /// <param name="to">To.</param>
        /// <param name="status">The status.</param>
        /// <param name="memo">The subject.</param>
        /// <returns></returns>
        public static bool SendEmails(IUserInfo from, ArrayList to, string status, string memo)
        {
            // Same flow as sendEmails but with five thread parameters, so the worker treats the
            // document list as empty and takes its no-document branch.
            try
            {
                if (to == null || to.Count == 0)
                {
                    return true;
                }

                Cursor.Current = Cursors.WaitCursor;

                ProgressWindow progressWindow = new ProgressWindow();

                progressWindow.Text = "Internal Mail";

                object[] threadParams = new object[] { progressWindow, memo, status, from, to };

                ThreadPool.QueueUserWorkItem(InternalEmailDocuments, threadParams);

                progressWindow.ShowDialog();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);

                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Internally Email the document(s).", DomainManager.Instance.Domain + " - Internal Mail Documents", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return true;
        }



        #region Private Methods

        /// <summary>
        /// Internals the email documents.
        /// </summary>
		/// <param name="threadState">Info required to send the mails: [0] - Progress Window
		/// [1] - Memo
		/// [2] - Status
		/// [3] - From
		/// [4] - To
		/// [5] - List of Documents (optional)</param>
		private static void InternalEmailDocuments(object threadState)
        {
            Cursor.Current = Cursors.WaitCursor;

            object[] parameters = threadState as object[];

            // Fewer than five entries cannot be unpacked; the exception is thrown on the pool
            // thread, not to the caller of sendEmails or SendEmails.
            if (parameters == null || parameters.Length < 5)
            {
                CMSLogger.Logger.Error("Incorrect number of arguments.");
                throw new ArgumentException("Incorrect number of arguments.");
            }

            IProgressCallback progressCallback = parameters[0] as IProgressCallback;
            string memo = parameters[1] as string;
            string status = parameters[2] as string;
            IUserInfo from = parameters[3] as IUserInfo;
            ArrayList to = parameters[4] as ArrayList;
            // Only an array of exactly six entries supplies documents; with five the list is a new
            // empty one, and a sixth entry of another type becomes null.
            List<IDocumentInfo> documents = parameters.Length == 6 ? parameters[5] as List<IDocumentInfo> : new List<IDocumentInfo>();

            // Status is not checked and may be null; a missing or mistyped callback, memo, sender
            // or recipient list, or an empty list, stops the send before anything is stored.
            if (progressCallback == null || memo == null || from == null || to == null || to.Count == 0)
            {
                CMSLogger.Logger.Warn("Cannot send internal email as arguments are not valid");
                progressCallback.End();
                throw new ArgumentException("Argument is null.");
            }

            // Collects every stored mail so the notifications are raised after progress has ended
            // rather than one by one during the send.
            List<InternalEmailInfo> informFromList = new List<InternalEmailInfo>();

            progressCallback.Begin(0, documents.Count);

            if (documents.Count == 0)
            {
                try
                {
                    foreach (IUserInfo user in to)
                    {
                        InternalEmailInfo newEmail = new InternalEmailInfo(documents[0], DateTime.Now, status, memo, user.ID, from.ID);
                        InternalEmailInfo retEmail = BusinessAdapter.Instance.InternalEmail.AddDocumentToInternalEmail(ref newEmail, Authentication.Instance.LoggedOnUser);

                        if (retEmail != null)
                        {
                            // When a user mails themselves, both the object passed by ref to the
                            // store and the returned one are queued, giving that user two
                            // notifications.
                            if (user.ID == (Authentication.Instance.LoggedOnUser).ID)
                            {
                                informFromList.Add(newEmail);
                            }
                            informFromList.Add(retEmail);
                        }
                    }

                    if (progressCallback.IsAborting)
                    {
                        progressCallback.End();
                        return;
                    }
                }
                catch (Exception e)
                {
                    // The try wraps the whole recipient loop, so one failure skips the remaining
                    // recipients and is reported in a message box shown from the worker thread.
                    CMSLogger.Logger.Error("Adding Internal Email", e);
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("Failed to add the internal mail.", DomainManager.Instance.Domain + " - Internal Mail Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                for (int i = 0; i < documents.Count; i++)
                {
                    IDocumentInfo document = documents[i];

                    if (document == null)
                    {
                        continue;
                    }

                    progressCallback.SetText("Internally Emailing " + document.Name);
                    // Progress is set to the zero-based index before the document is sent: with
                    // three documents it steps to 0, 1 and 2.
                    progressCallback.StepTo(i);

                    // Abort is checked before each document and again after all its recipients, so
                    // a document already started is finished for its recipients before stopping.
                    if (progressCallback.IsAborting)
                    {
                        progressCallback.End();
                        return;
                    }

                    try
                    {
                        // A failure for one recipient skips the rest of this document's
                        // recipients, but the loop moves on to the next document; a failure at the
                        // second of three recipients of document A still lets document B go to all
                        // three.
                        foreach (IUserInfo user in to)
                        {
                            InternalEmailInfo newEmail = new InternalEmailInfo(document, DateTime.Now, status, memo, user.ID, from.ID);
                            InternalEmailInfo retEmail = BusinessAdapter.Instance.InternalEmail.AddDocumentToInternalEmail(ref newEmail, Authentication.Instance.LoggedOnUser);

                            if (retEmail != null)
                            {
                                if (user.ID == (Authentication.Instance.LoggedOnUser).ID)
                                {
                                    informFromList.Add(newEmail);
                                }
                                informFromList.Add(retEmail);
                            }
                        }

                        if (progressCallback.IsAborting)
                        {
                            progressCallback.End();
                            return;
                        }

                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error("Adding Documents to Internal Email", e);
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show("Failed to add the document '" + document.Name + "' to the Internal Mail.", DomainManager.Instance.Domain + " - Internal Mail Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            // End is called before the notifications are raised; the abort returns above skip the
            // loop below, so mails stored before an abort are not announced.
            progressCallback.End();

            foreach (InternalEmailInfo info in informFromList)
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.INTERNALEMAIL, NotificationType.CREATE, info));
            }

            Cursor.Current = Cursors.Default;
        }

        #endregion

        /// <summary>
        /// Stores one prepared mail synchronously and, only if the store returns a result,
        /// announces the returned copy, plus the submitted object when it is addressed to the
        /// logged-on user.
        /// </summary>
        public static void ForwardInternalMail(InternalEmailInfo forwardInternalEmail)
        {
            InternalEmailInfo retEmail = BusinessAdapter.Instance.InternalEmail.AddDocumentToInternalEmail(ref forwardInternalEmail, Authentication.Instance.LoggedOnUser);

            if (retEmail != null)
            {
                if ((forwardInternalEmail.ToId) == (Authentication.Instance.LoggedOnUser).ID)
                {
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.INTERNALEMAIL, NotificationType.CREATE, forwardInternalEmail));
                }
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.INTERNALEMAIL, NotificationType.CREATE, retEmail));
            }
        }

        /// <summary>
        /// Builds replies without storing them: each non-null mail not sent by the logged-on user
        /// is deleted from the store, its deletion announced, and a new mail with the same document
        /// is returned for its original sender. Mails the logged-on user sent are neither removed
        /// nor returned, so the result can be shorter than the input.
        /// </summary>
        public static List<InternalEmailInfo> GetInternalMailsToForward(List<InternalEmailInfo> originalMails)
        {
            var returnMails = new List<InternalEmailInfo>();

            foreach (var mail in originalMails)
            {
                if (mail == null)
                {
                    continue;
                }

                if (mail.FromId == (Authentication.Instance.LoggedOnUser).ID)
                {
                    continue;
                }

                // The sender lookup may return null, in which case the quoted header keeps only
                // the separator and day, as "[ - day]".
                var user = BusinessAdapter.Instance.User.GetUserByID(mail.FromId);

                // The opening line is the text Local.Instance returns for 200075, formatted with
                // the logged-on user's friendly name.
                string message = string.Format(Local.Instance.GetText(200075), Authentication.Instance.LoggedOnUser.FriendlyName);

                // Compares against string.Empty only, so a null memo still takes this path and
                // appends nothing after the header. The result reads: opening line, blank line,
                // "-----Original Message-----", "[sender name - day]", then the original memo.
                if (mail.Memo != string.Empty)
                {
                    var messageBuilder = new StringBuilder(message);
                    messageBuilder.AppendLine();
                    messageBuilder.AppendLine();
                    messageBuilder.Append("-----Original Message-----");
                    messageBuilder.AppendLine();
					messageBuilder.Append("[");
                    if (user != null) messageBuilder.Append(user.FriendlyName);
					messageBuilder.Append(" - "); 
                    messageBuilder.Append(mail.Day);
					messageBuilder.Append("]");
					messageBuilder.AppendLine();                    
                    messageBuilder.Append(mail.Memo);
                    message = messageBuilder.ToString();
                }


                // The original is removed here, before the caller has sent the reply, so it is
                // gone even if the returned mails are never stored.
                InternalEmailInfo removedEmail = mail;
                //Remove selected email
                BusinessAdapter.Instance.InternalEmail.RemoveDocumentFromInternalEmail(ref removedEmail, Authentication.Instance.LoggedOnUser.ID);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.INTERNALEMAIL, NotificationType.DELETE, removedEmail));

                var eMail = new InternalEmailInfo(mail.Document, DateTime.Now, string.Empty, message, mail.FromId, Authentication.Instance.LoggedOnUser.ID);
                returnMails.Add(eMail);
            }

            return returnMails;
        }

        /// <summary>
        /// Empty input returns before any dialog opens. One mail gets a prefilled dialog; several
        /// mails open it blank, and the same recipients and memo then apply to every mail.
        /// </summary>
        public static void ForwardEmails(List<InternalEmailInfo> internalEmails, StringBuilder message, string action)
        {
            if (internalEmails.Count == 0)
            {
                return;
            }

            try
            {
                var dialog = new InternalEmailCreatorDialog() {StartPosition = FormStartPosition.CenterParent};
                dialog.To = new ArrayList();

                if (internalEmails.Count == 1)
                {
                    var user = UserSessionProxy.Instance.GetUserByID(internalEmails[0].FromId);

                    if (user != null && user.ID != Authentication.Instance.LoggedOnUser.ID)
                    {
                        dialog.To = new ArrayList() {user};
                    }

                    var memoBuilder = new StringBuilder();
                    if (message.Length > 0) memoBuilder.Append(message);
                    if (!string.IsNullOrEmpty(internalEmails[0].Memo))
                    {
                        // When both the caller's message and the original memo are present,
                        // NewLine plus AppendLine leaves a blank line between them; the quoted day
                        // is converted to local time here.
                        if (memoBuilder.Length > 0) memoBuilder.Append(Environment.NewLine);
                        memoBuilder.AppendLine();
                        memoBuilder.Append("-----Original Message-----");
                        memoBuilder.AppendLine();
                        memoBuilder.Append("[");
                        if (user != null) memoBuilder.Append(user.FriendlyName);
                        memoBuilder.Append(" - ");
                        memoBuilder.Append(internalEmails[0].Day.ToLocalTime());
                        memoBuilder.Append("]");
                        memoBuilder.AppendLine();
                        memoBuilder.Append(internalEmails[0].Memo);
                    }

                    dialog.Memo = memoBuilder.ToString();
                }

                // Only Cancel stops here; nothing has been archived or stored before this point.
                if (dialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                var users = dialog.To;

                for (int i = 0; i < internalEmails.Count; ++i)
                {
                    var internalEmail = internalEmails[i];

                    //automatically archive mail forwarded once
                    bool AutoArchiveOnceForwarded = Config.CMSConfigurationSettings.GetConfigBoolean("cms.internalmail.replyorforward.autoarchive", true);

                    // The setting, read once per mail and defaulting to true, archives and then
                    // removes each original before forwarding it; if archiving returns null the
                    // mail is logged and not forwarded at all.
                    if (AutoArchiveOnceForwarded)
                    {
                        InternalEmailInfo retEmail = BusinessAdapter.Instance.InternalEmail.ArchiveInternalEmail(ref internalEmail);

                        if (retEmail == null)
                        {
                            CMSLogger.Logger.Error("Failed to archive internal mail " + internalEmail.ID);
                            continue;
                        }

                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.INTERNALEMAIL, NotificationType.CREATE, retEmail));

                        //Remove selected email
                        BusinessAdapter.Instance.InternalEmail.RemoveDocumentFromInternalEmail(ref internalEmail, Authentication.Instance.LoggedOnUser.ID);
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.INTERNALEMAIL, NotificationType.DELETE, internalEmail));
                    }

                    foreach (IUserInfo user in users)
                    {
                        // Every copy carries the dialog's trimmed memo and the logged-on user as
                        // sender; action is set only when non-empty.
                        var eMail = new InternalEmailInfo(internalEmail.Document, DateTime.Now, string.Empty, dialog.Memo, user.ID, dialog.From.ID);

                        if (!string.IsNullOrEmpty(action))
                        {
                            eMail.Action = action;
                        }

                        InternalEmailInfo retEmail = BusinessAdapter.Instance.InternalEmail.AddDocumentToInternalEmail(ref eMail, Authentication.Instance.LoggedOnUser);

							// A null result skips both notifications for that recipient, but the
							// remaining recipients still get their copies.
							if (retEmail == null)
							{
								continue;
							}

							if (user.ID == Authentication.Instance.LoggedOnUser.ID)
							{
								EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.INTERNALEMAIL, NotificationType.CREATE, eMail));
							}

							EventSinkResponse.Instance.Respond(
								new LocalObjectEventArgs(NotificationClass.INTERNALEMAIL, NotificationType.CREATE, retEmail));
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);

                // Any failure ends the whole forward at that point, and the message box shows the
                // full exception text; mails already archived or sent stay that way.
                MessageBox.Show("Failed to Forward the Internal Mail. " + e.ToString(), "CMS - Internal Mail - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
