/*
 * Manages internal emails attached to documents: creating them with a sent-items copy, updating,
 * archiving, deleting, listing by folder, and counting unread mail. Storage goes through an
 * InternalEmailSqlDataSession, and each create, update or delete fires an INTERNALEMAIL event on
 * the notification session. The class also stores and removes internal-email follow-ups, answers
 * activity queries, and listens for document DELETE events so that emails for a deleted document
 * are removed. ComponentStartupPhase2 must run before any other member, because it creates the
 * data session and notification reference the other methods use. Some methods report failure by
 * returning null, false or -1 after logging; others throw CMSException.
 */
#nullable enable

using System;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Exceptions;
using CMS.Business.FollowUp;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Data.InternalEmail;
using CMS.Business.Util;
using System.Collections.Generic;
using CMS.Data.FollowUp;
using CMS.Business.DataDriven;
using System.Collections;
using CMS.Business.Doc;
using System.Linq;
using CMS.Data.User;
using CMS.Business.Doc.Audit;
using CMS.Security;

namespace CMS.Business.InternalEmail
{
    /// <summary>
    /// Business logic management component for the current InternalEmail management logic.
    /// </summary>
    public class InternalEmailMgmtSession : AMgmtSession, IFollowUpMgmtSession, INotificationSink, IActivityMgmtSession
    {
        #region Member Variables
        /// <summary>
        /// Holds the notification session reference.
        /// </summary>
        private NotificationMgmtSession notificationConnection = null;
        /// <summary>
        /// Session used to manage interactions with the persistent store of Internal Emails.
        /// </summary>
        private InternalEmailSqlDataSession internalEmailDataSession = null;
        /// <summary>
        /// The cookie that corresponds to the type of object events to listen for.
        /// </summary>
        private int _notificationCookie = -1;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public InternalEmailMgmtSession() : base()
        {
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The unique identifier for this session.
        /// </summary>
        public override string Name
        {
            get { return "InternalEmailMgmtSession"; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// ComponentStartupPhase1 implementation.
        /// </summary>
        public override bool ComponentStartupPhase1()
        {
            // Nothing is set up here, so the data session and notification fields stay null until
            // ComponentStartupPhase2 runs.
            return true;
        }
        /// <summary>
        /// ComponentStartupPhase2 implementation.
        /// </summary>
        public override bool ComponentStartupPhase2()
        {
            // Create a session for the data
            internalEmailDataSession = new InternalEmailSqlDataSession();

            // The cast throws if the resolver returns an object of another type. This reference is
            // used to fire the INTERNALEMAIL events from the add, remove, update and follow-up
            // methods.
            notificationConnection = (NotificationMgmtSession)SessionResolver.Resolve(typeof(NotificationMgmtSession), "NotificationMgmtSession");
            // Registers this object as a sink for DOCUMENT DELETE events, which arrive in OnEvent.
            // The class is passed by its enum name as a string, and the returned cookie is kept so
            // ComponentShutdown can unregister.
            _notificationCookie = PullNotificationSessionProxy.Instance.Register(this, Enum.GetName(typeof(NotificationClass), NotificationClass.DOCUMENT), NotificationType.DELETE);
            return true;
        }
        /// <summary>
        /// ComponentShutdown method implementation 
        /// </summary>
        public override bool ComponentShutdown()
        {
            try
            {
                // A cookie of -1 means registration never happened, for example when phase 2 did
                // not run, so there is nothing to unregister.
                if (_notificationCookie != -1)
                {
                    PullNotificationSessionProxy.Instance.Unregister(_notificationCookie);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // A failed unregister is logged and reported as a failed shutdown rather than
                // thrown.
                return false;
            }
            return true;
        }
        /// <summary>
        /// Marks the Internal Email as read for the Connected Session
        /// </summary>
        /// <param name="internalMailId">The internal email to be mark as read</param>
        /// <returns>True when Successful. False when Error has Occured</returns>
        public bool MarkAsRead(int internalMailId)
        {
            try
            {                
                //Retrieve the client Logon Context for use
                UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
                // The email id alone is passed to the data session. Any failure is logged and
                // reported as false, including a null data session before phase 2.
                internalEmailDataSession.MarkAsRead(internalMailId);
                return true;
            }
            catch (Exception except)
            {
                CMSLogger.Logger.Error(except);
                return false;
            }
        }

        /// <summary>
        /// Counts a user's unread inbox emails whose document the user may READ. For example, with
        /// three unread inbox emails, one of which is on a document without READ permission for the
        /// user, the result is 2.
        /// </summary>
        public int GetUnreadCount(int userId)
        {
            try
            {
                int count = 0;
                // get the user
                IUserInfo user = UserDataSession.Instance.FindByPrimaryKey(userId);

                foreach (InternalEmailInfo email in internalEmailDataSession.FindFolderContentsSentToUser(InternalEmailInfo.INBOX_FOLDER_NAME, user, true))
                {
                    // The && short-circuits, so the access-control check runs only for unread
                    // emails.
                    if (email.UnRead &&
                        AccessControlListController.HasPermission(user, email.Document.ModelId, email.Document.AccessControlList, new string [] { "READ" }))
                        count++;
                }
                return count;
            }
            catch (Exception except)
            {
                CMSLogger.Logger.Error(except);
                // -1 separates a failure from a real count of zero.
                return -1;
            }
        }

        /// <summary>
        /// Validates the dependencies and arguments, then persists the recipient's email, fires
        /// CREATE, persists a read copy in the sent-items folder, and writes document history. The
        /// return value is the sent-items copy, not the recipient's email; null means a failed
        /// check or an exception.
        /// </summary>
        public InternalEmailInfo AddDocumentToInternalEmail(ref InternalEmailInfo internalEmailInfo, IUserInfo userInfo)
        {
            if (internalEmailDataSession == null)
            {
                CMSLogger.Logger.Warn("InternalEmailMgmtSession: The InternalEmail Data session is null.");
                return null;
            }
            else if (notificationConnection == null)
            {
                CMSLogger.Logger.Warn("InternalEmailMgmtSession: The NotificationMgmtSession reference is null.");
                return null;
            }
            else if (internalEmailInfo == null)
            {
                CMSLogger.Logger.Warn("InternalEmailMgmtSession: The InternalEmail Info object is null.");
                return null;
            }
            else if (userInfo == null)
            {
                CMSLogger.Logger.Error("Associated user was null.");
                return null;
            }
            else
            {
                try
                {
                    // The names are resolved for the logged-on user, not for userInfo. Index 0 is
                    // the FS-ID name and index 1 the info-ID name; both are empty when the case
                    // permission check fails or a lookup throws.
                    string[] sd = GetFsIdAndInfoIdNames(internalEmailInfo, UserLogonContextHelper.LogonContext.UserId);

                    internalEmailInfo.FsIdName = sd[0];
                    internalEmailInfo.InfoIdName = sd[1];


                    // The recipient's email is stored before the event is built, so the event
                    // carries the object as left by Create, which may replace the reference
                    // through ref.
                    internalEmailDataSession.Create(ref internalEmailInfo);

                    // Fire the event of adding the email
                    ObjectEventArgs eventArgs = new ObjectEventArgs(NotificationClass.INTERNALEMAIL,
                                                                    NotificationType.CREATE,
                                                                    internalEmailInfo,
                                                                    userInfo.ID);

                    // The CREATE event is fired before the sent copy is stored. If a later step
                    // throws, the recipient's email and its event remain, and the method returns
                    // null.
                    notificationConnection.Fire(eventArgs);

                    // DuplicateEmailForSentItems does not carry the name fields over, so they are
                    // set again from sd.
                    InternalEmailInfo info = DuplicateEmailForSentItems(internalEmailInfo);
                    info.FsIdName = sd[0];
                    info.InfoIdName = sd[1];


                    // Create the duplicate email and mark it as the
                    // corresponding sent item
                    internalEmailDataSession.Create(ref info);

                    // Every successful add logs INTERNALLYEMAILED with the recipient message. A
                    // second entry is logged only when Action is non-empty, under the sender's
                    // friendly name, or an empty string if the sender is not found.
                    DocumentMgmtSessionSingleton.MasterSession.Log(internalEmailInfo.Document, DocumentHistoryInfo.Operations.INTERNALLYEMAILED, internalEmailInfo.SentToMessage(UserMgmtSingleton.Session), null); 
                    if (!string.IsNullOrEmpty(internalEmailInfo.Action))
                        DocumentMgmtSessionSingleton.MasterSession.Log(internalEmailInfo.Document, internalEmailInfo.Action, UserMgmtSingleton.Session.GetUserByID(internalEmailInfo.FromId)?.FriendlyName ?? string.Empty, null);
                    return info;
                }
                catch (Exception except)
                {
                    CMSLogger.Logger.Error(except);
                    return null;
                }
            }
        }

        /// <summary>
        /// Builds an unsaved copy with the same document, day, status, memo, recipient and sender.
        /// The copy is marked read, keeps the Action, and is placed in the sent-items folder; the
        /// caller is responsible for persisting it. Failures are rethrown as CMSException.
        /// </summary>
        private InternalEmailInfo DuplicateEmailForSentItems(InternalEmailInfo internalEmailInfo)
        {
            try
            {
                InternalEmailInfo info = new InternalEmailInfo(internalEmailInfo.Document, internalEmailInfo.Day,
                    internalEmailInfo.Status, internalEmailInfo.Memo, internalEmailInfo.ToId, internalEmailInfo.FromId);
                info.UnRead = false;
                info.Action = internalEmailInfo.Action;
                info.Folder = InternalEmailInfo.SENT_ITEMS_FOLDER_NAME;

                return info;
            }
            catch (Exception except)
            {
                CMSLogger.Logger.Error(except);
                throw new CMSException("InternalEmailMgmtSession: Failed to DuplicateEmailForSentItems");
            }
        }

        /// <summary>
        /// Persists a read copy of the email, with its names and Action, in the archived-items
        /// folder and returns that copy. The passed email is neither deleted nor changed here.
        /// Unlike AddDocumentToInternalEmail, failures throw CMSException instead of returning
        /// null.
        /// </summary>
        public InternalEmailInfo ArchiveInternalEmail(ref InternalEmailInfo internalEmailInfo)
        {
            try
            {
                InternalEmailInfo info = new InternalEmailInfo(internalEmailInfo.Document, internalEmailInfo.Day,
                    internalEmailInfo.Status, internalEmailInfo.Memo, internalEmailInfo.ToId, internalEmailInfo.FromId);
                info.FsIdName = internalEmailInfo.FsIdName;
                info.InfoIdName = internalEmailInfo.InfoIdName;
                info.Action = internalEmailInfo.Action;
                info.Folder = InternalEmailInfo.ARCHIVED_ITEMS_FOLDER_NAME;

                info.UnRead = false;

                internalEmailDataSession.Create(ref info);

                return info;
            }
            catch (Exception except)
            {
                CMSLogger.Logger.Error(except);
                throw new CMSException("InternalEmailMgmtSession: Failed to ArchiveInternalEmail");
            }
        }

        /// <summary>
        /// Removes every internal email that the data session finds for the document ID and user.
        /// Each email goes through the ref overload, whose result is not checked, so true only
        /// means the lookup and loop finished without an exception.
        /// </summary>
        public bool RemoveDocumentFromInternalEmail(IDocumentInfo documentInfo, int userId)
        {
            if (documentInfo == null)
            {
                CMSLogger.Logger.Warn("InternalEmailMgmtSession: The Document Info passed is null.");
                return false;
            }
            else if (internalEmailDataSession == null)
            {
                CMSLogger.Logger.Warn("InternalEmailMgmtSession: The InternalEmail Data session is null.");
                return false;
            }
            else if (userId == -1)
            {
                // A userId of -1 is treated as no associated user.
                CMSLogger.Logger.Error("Associated user was null.");
                return false;
            }
            else
            {
                try
                {
                    ArrayList result = internalEmailDataSession.FindByDocumentID(documentInfo.ID, userId);

                    foreach (object o in result)
                    {
                        InternalEmailInfo infoObject = o as InternalEmailInfo;

                        if (o == null)
                            continue;

                        // An element that is not an InternalEmailInfo arrives here as null, and
                        // the ref overload then logs a warning and returns false.
                        RemoveDocumentFromInternalEmail(ref infoObject, userId);
                    }

                    return true;
                }
                catch (Exception except)
                {
                    CMSLogger.Logger.Error(except);
                    return false;
                }
            }
        }
        /// <summary>
        /// Deletes one email, then its follow-ups, then fires a DELETE event attributed to userId.
        /// It returns false after logging when a dependency or argument is missing, or when any
        /// step throws.
        /// </summary>
        public bool RemoveDocumentFromInternalEmail(ref InternalEmailInfo internalEmailInfo, int userId)
        {
            if (internalEmailDataSession == null)
            {
                CMSLogger.Logger.Warn("InternalEmailMgmtSession: The InternalEmail Data session is null.");
                return false;
            }
            else if (notificationConnection == null)
            {
                CMSLogger.Logger.Warn("InternalEmailMgmtSession: The NotificationMgmtSession reference is null.");
                return false;
            }
            else if (internalEmailInfo == null)
            {
                CMSLogger.Logger.Warn("InternalEmailMgmtSession: The InternalEmail Info object is null.");
                return false;
            }
            else if (userId == -1)
            {
                CMSLogger.Logger.Error("Associated user was null.");
                return false;
            }
            else
            {
                try
                {
                    // The email row is deleted first. If the follow-up delete then throws, the
                    // email is already gone, no DELETE event is fired, and the result is false.
                    internalEmailDataSession.Delete(ref internalEmailInfo);

                    // If there are associated followups, delete them
                    FollowUpDataSession.Instance.Delete(internalEmailInfo);

                    ObjectEventArgs eventArgs = new ObjectEventArgs(NotificationClass.INTERNALEMAIL,
                                                                    NotificationType.DELETE,
                                                                    internalEmailInfo,
                                                                    userId);

                    notificationConnection.Fire(eventArgs);

                    return true;
                }
                catch (Exception except)
                {
                    CMSLogger.Logger.Error(except);
                    return false;
                }
            }
        }

        /// <summary>
        /// Persists changes to the email, then fires an UPDATE event under userInfo.ID. No event is
        /// fired if the update throws, and in that case the result is false.
        /// </summary>
        public bool UpdateDocumentInInternalEmail(ref InternalEmailInfo internalEmailInfo, IUserInfo userInfo)
        {
            if (internalEmailDataSession == null)
            {
                CMSLogger.Logger.Warn("InternalEmailMgmtSession: The InternalEmail Data session is null.");
                return false;
            }
            else if (notificationConnection == null)
            {
                CMSLogger.Logger.Warn("InternalEmailMgmtSession: The NotificationMgmtSession reference is null.");
                return false;
            }
            else if (internalEmailInfo == null)
            {
                CMSLogger.Logger.Warn("InternalEmailMgmtSession: The InternalEmail Info object is null.");
                return false;
            }
            else if (userInfo == null)
            {
                CMSLogger.Logger.Error("Associated user was null.");
                return false;
            }
            else
            {
                try
                {
                    internalEmailDataSession.Update(ref internalEmailInfo);

                    // Fire the event of updateing the information
                    ObjectEventArgs eventArgs = new ObjectEventArgs(NotificationClass.INTERNALEMAIL,
                                                                    NotificationType.UPDATE,
                                                                    internalEmailInfo,
                                                                    userInfo.ID);

                    notificationConnection.Fire(eventArgs);

                    return true;
                }
                catch (Exception except)
                {
                    CMSLogger.Logger.Error(except);
                    return false;
                }
            }
        }

        public InternalEmailIterator GetDocumentsInInternalEmail(IUserInfo userInfo)
        {
            try
            {
                // Returns every email for the user in one iterator. Null signals a failure, so
                // callers must check for it.
                return new InternalEmailIterator(internalEmailDataSession.FindAllUserEmails(userInfo));
            }
            catch (Exception except)
            {
                CMSLogger.Logger.Error(except);
                return null;
            }
        }

        /// <summary>
        /// Find all Internal Email objects associated to a user.
        /// </summary>
        /// <returns>An iterator of Internal Email objects that can be iterated over.</returns>
        public InternalEmailIterator FindEmailsSentToUserInFolder(string folder, IUserInfo userInfo)
        {
            try
            {
                return new InternalEmailIterator(internalEmailDataSession.FindFolderContentsSentToUser(folder, userInfo, false));
            }
            catch (Exception except)
            {
                CMSLogger.Logger.Error(except);
                return null;
            }
        }

        /// <summary>
        /// Find all Internal Email objects associated to a user.
        /// </summary>
        /// <returns>A paged collection of Internal Email objects.</returns>
        public DataDrivenPagedCollection<InternalEmailInfo> FindEmailsSentToUserInFolder(string folder, IUserInfo userInfo, DataDrivenPageDetail pageDetail)
        {
            try
            {
                // Paging is applied by the data session from pageDetail; this method only forwards
                // the call and turns any failure into null.
                return internalEmailDataSession.FindFolderContentsSentToUser(folder, userInfo, false, pageDetail);
            }
            catch (Exception except)
            {
                CMSLogger.Logger.Error(except);
                return null;
            }
        }

        /// <summary>
        /// Find all Internal Email objects associated to a user.
        /// </summary>
        /// <returns>A paged collection of Internal Email objects.</returns>
        public DataDrivenPagedCollection<InternalEmailInfo> FindEmailsSentByUserInFolder(string folder, IUserInfo userInfo, DataDrivenPageDetail pageDetail)
        {
            try
            {
                return internalEmailDataSession.FindFolderContentsSentByUser(folder, userInfo, false, pageDetail);
            }
            catch (Exception except)
            {
                CMSLogger.Logger.Error(except);
                return null;
            }
        }

        /// <summary>
        /// Find all Internal Email objects associated to a user.
        /// </summary>
        /// <returns>An iterator of Internal Email objects that can be iterated over.</returns>
        public InternalEmailIterator FindEmailsSentByUserInFolder(string folder, IUserInfo userInfo)
        {
            try
            {
                // The unpaged sent-by lookup calls the two-argument data-session overload, without
                // the false flag used by the paged version.
                return new InternalEmailIterator(internalEmailDataSession.FindFolderContentsSentByUser(folder, userInfo));
            }
            catch (Exception except)
            {
                CMSLogger.Logger.Error(except);
                return null;
            }
        }

        /// <summary>
        /// Find all Archived Internal Email objects associated to a user.
        /// </summary>
        /// <returns>A paged collection of Internal Email objects.</returns>
        public DataDrivenPagedCollection<InternalEmailInfo> FindEmailsArchivedByUserInFolder(string folder, IUserInfo userInfo, DataDrivenPageDetail pageDetail)
        {
            try
            {
                // This uses the same sent-to-user query as FindEmailsSentToUserInFolder, so the
                // caller's folder argument alone selects which items are returned.
                return internalEmailDataSession.FindFolderContentsSentToUser(folder, userInfo, false, pageDetail);
            }
            catch (Exception except)
            {
                CMSLogger.Logger.Error(except);
                return null;
            }
        }

        /// <summary>
        /// Find all Archived Internal Email objects associated to a user.
        /// </summary>
        /// <returns>An iterator of Internal Email objects that can be iterated over.</returns>
        public InternalEmailIterator FindEmailsArchivedByUserInFolder(string folder, IUserInfo userInfo)
        {
            try
            {
                // Same query as the unpaged FindEmailsSentToUserInFolder, so the caller's folder
                // argument alone decides the result.
                return new InternalEmailIterator(internalEmailDataSession.FindFolderContentsSentToUser(folder, userInfo, false));
            }
            catch (Exception except)
            {
                CMSLogger.Logger.Error(except);
                return null;
            }
        }

        /// <summary>
        /// Get an Internal Email object by a unique id.
        /// </summary>
        /// <param name="internalEmailId">The unique identifier for an Internal Email object.</param>
        /// <returns>An Internal Email object if the id is found. Null otherwise.</returns>
        public InternalEmailInfo GetInternalEmailById(int internalEmailId)
        {
            // The lookup is scoped to the logged-on user's id. Failures are rethrown as
            // CMSException with the requested id in the message.
            try
            {
                // Retrieve the client Logon Context for use 
                UserLogonContext logonContext = UserLogonContextHelper.LogonContext;

                // Finally find the object and return it
                return internalEmailDataSession.FindByInternalEmailId(internalEmailId , logonContext.UserId);
            }
            catch (Exception e)
            {
                string message = "Failed to find Internal Email by id " + internalEmailId.ToString();
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message, e);
            }
        }

        /// <summary>
        /// Get all Internal Email objects associated to a given InfoID.
        /// </summary>
        /// <param name="infoID">ID of Info Object Associated to Internal Emails</param>
        /// <returns>An iterator of Internal Emails that can be iterated over.</returns>
        public InternalEmailIterator GetInternalEmails(Int32 infoID, List<InternalMailFolder> folders)
        {
            try
            {
                // A null or empty folder list returns an empty iterator without querying the
                // store.
                if (folders == null || folders.Count == 0)
                {
                    return new InternalEmailIterator(new ArrayList());
                }
                else
                {
                    // The lookup for the info ID and folders is scoped to the logged-on user.
                    return new InternalEmailIterator(internalEmailDataSession.FindAllForInfoId(infoID, folders, UserLogonContextHelper.LogonContext.UserId));
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("InternalEmailMgmtSession: Failed to GetInternalEmails");
            }
        }

        /// <summary>
        /// Handles only follow-ups that are InternalEmailInfo objects and returns false for any
        /// other kind. After a successful create it fires an UPDATE event, not CREATE. A null
        /// userInfo is reached only on success, and its exception is rethrown as CMSException.
        /// </summary>
        public bool SetFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
        {
            try
            {
                // Only follow-ups that are internal emails are handled here.
                if (followUpInfo is not InternalEmailInfo)
                {
                    return false;
                }

                bool result = FollowUpDataSession.Instance.Create(followUpInfo);

                if (result)
                {
                    notificationConnection.Fire(new ObjectEventArgs(NotificationClass.INTERNALEMAIL,
						NotificationType.UPDATE,
						followUpInfo,
                        userInfo.ID));
                }

                return result;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("InternalEmailMgmtSession: Failed to SetFollowUp");
            }
        }

        /// <summary>
        /// Mirrors SetFollowUp: non-email follow-ups return false, and only a successful delete
        /// fires an UPDATE event.
        /// </summary>
        public bool RemoveFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
        {
            try
            {
                // Only follow-ups that are internal emails are handled here.
                if (followUpInfo is not InternalEmailInfo)
                {
                    return false;
                }
                
                bool result = FollowUpDataSession.Instance.Delete(followUpInfo);

                if (result)
                {
                    notificationConnection.Fire(new ObjectEventArgs(NotificationClass.INTERNALEMAIL,
						NotificationType.UPDATE,
						followUpInfo,
                        userInfo.ID));
                }

                return result;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("InternalEmailMgmtSession: Failed to RemoveFollowUp");
            }
        }

        /// <summary>
        /// Loads the user's internal-email follow-ups for the range, then keeps only those whose
        /// IsActive check passes for the same user and range. Failures are rethrown as
        /// CMSException.
        /// </summary>
        public FollowUpIterator GetFollowUps(IUserInfo userInfo, DateTime start, DateTime end)
        {
            try
            {
                // Find all InternalEmailInfo objects associated with the current user that is related to the category of FollowUp
                ArrayList followUps = internalEmailDataSession.FindInternalEmailFollowUps(userInfo, start, end);

                // Keep only the InternalEmailInfo objects that are active in the time frame
                ArrayList activeFollowUps = new ArrayList();
                foreach (IFollowUpInfo activeFollowUp in followUps)
                {
                    if (activeFollowUp.IsActive(userInfo, start, end))
                    {
                        activeFollowUps.Add(activeFollowUp);
                    }
                }

                // Create a FollowUpIterator
                return new FollowUpIterator(activeFollowUps);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("InternalEmailMgmtSession: Failed to GetFollowUps");
            }
        }

        /// <summary>
        /// IActivityMgmtSession interface.
        /// </summary>
        public Dictionary<int, DateTime> GetActivityItems(IDDInfoDescriptor infoDes)
        {
            // Forwarded to the data session with no guard or error handling, so it relies on phase
            // 2 having run.
            return internalEmailDataSession.GetInternalEmailActivities(infoDes);
        }

        /// <summary>
        /// IActivityMgmtSession interface.
        /// </summary>
        public List<IInfo> GetActivityItems(List<int> ids)
        {
            // Get the info items from the data session
            List<IInfo> infoList = new List<IInfo>();

            // Emails are looked up for the logged-on user's id and copied into a list typed as
            // IInfo.
            foreach (InternalEmailInfo info in internalEmailDataSession.FindByInternalEmailIds(ids, UserLogonContextHelper.LogonContext.UserId))
            {
                infoList.Add(info);
            }


            return infoList;
        }

        #region INotificationSink Members
        /// <summary>
        /// Processes a new event based on the EventID of the passed object. INotificationSink implementation.
        /// </summary>
        /// <param name="newEvent">Contains all the information on the newly reported event.</param>
        public void OnEvent(ObjectEventArgs newEvent)
        {
            // Null events are ignored.
            if (newEvent == null)
            {
                return;
            }

            CMSLogger.Logger.Debug("INTERNALEMAIL EVENT -> " + newEvent.EventID);
            // Only DOCUMENT DELETE events are acted on; all others fall through. Exceptions are
            // logged and never reach the notifier.
            try
            {
                // Handle Document Deleted..
                if (NotificationHelper.IsEqual(NotificationClass.DOCUMENT, newEvent.EventClass) &&
                    newEvent.EventType == NotificationType.DELETE)
                {
                    if ((newEvent.EventObject is IDocumentInfo) == false)
                    {
                        return;
                    }

                    IDocumentInfo docInfo = newEvent.EventObject as IDocumentInfo;

                    if (docInfo == null)
                    {
                        return;
                    }

                    // Removal is done for the event's UserID. A value of -1 makes the overload log
                    // an error and return false.
                    RemoveDocumentFromInternalEmail(docInfo, newEvent.UserID);
                }

            }
            catch (Exception excep)
            {
                CMSLogger.Logger.Error(excep);
            }
        }
        #endregion

        /// <summary>
        /// Returns {FS-ID name, info-ID name}. When InfoID equals FSID, both entries come from the
        /// client with that id. Otherwise the case name is used, but only if the user has
        /// permission on the case, and the FS-ID name comes from the client with id FSID. For
        /// example, InfoID 7 and FSID 7 give {client 7 name, client 7 name}, while InfoID 9 and
        /// FSID 7 give {client 7 name, case 9 name}. A lookup that returns null leaves its entry
        /// empty.
        /// </summary>
        private string[] GetFsIdAndInfoIdNames(InternalEmailInfo internalEmailInfo, int userId)
        {
            try
            {
                // return values
                string[] names = new string[2] { string.Empty, string.Empty };

                string infoIdName = string.Empty;
                string fsIdName = string.Empty;

                if (internalEmailInfo.Document.InfoID == internalEmailInfo.Document.FSID)
                {
                    // the document is a client document
                    IClientInfoDescriptor info = ClientMgmtSession.Session.GetClientDescriptor(internalEmailInfo.Document.InfoID);
                    if (info != null)
                        // both fsidname and infoidname are the clientName
                        infoIdName = fsIdName = info.Name;
                }
                else
                {
                    // the document is a case document
                    ICaseInfoDescriptor info = DDCaseMgmtSession.Session.GetCaseDescriptorById(internalEmailInfo.Document.InfoID);
                    if (info != null)
                    {
                        // need to perm check on this case
                        if (!ACLSecurityManager.Instance.HasPermission(userId, info))
                            return new string[]{string.Empty, string.Empty};

                        infoIdName = info.Name;
                        IClientInfoDescriptor fsInfo = ClientMgmtSession.Session.GetClientDescriptor(internalEmailInfo.Document.FSID);
                        if (fsInfo != null)
                            fsIdName = fsInfo.Name;
                    }
                }

                // now build the return parameters
                names[0] = fsIdName;
                // Callers depend on this order: index 0 is the FS-ID name and index 1 the info-ID
                // name.
                names[1] = infoIdName;

                return names;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                // Failures give empty names instead of throwing, so AddDocumentToInternalEmail
                // still stores the email, with blank names.
                return new string[] {string.Empty, string.Empty};
            }
        }
        #endregion
    }
}
