/*
 * Runs the server side of Outlook email filing: an auto-filing email queue shared out to users,
 * and per-conversation records in OutlookConversationPersistence that track whether a conversation
 * is registered, active and already filed. Most methods pass straight through to the data tier or
 * persistence singletons. ActivateConversation combines calls: it activates first, then saves the
 * document's content hash and message ID, both read from its archived file. A lock held by this
 * instance serialises property registration and filed-state checks made through this same object.
 */
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Config;
using CMS.Data.OfficeAddIn;
using CMS.Business.Security.Shared;
using CMS.Data;
using CMS.Data.Doc;
using CMS.Data.User;
using System;
using System.Collections.Generic;
using System.IO;
using CMS.Business.Util;

namespace CMS.Business.OfficeAddIn
{
    public class OutlookAddInMgmtSession : AMgmtSession, IOutlookAddInMgmtSession
    {
        /// <summary>
        /// The lock belongs to this instance, so it only serialises calls made on this session
        /// object; separate instances do not block each other.
        /// </summary>
        private Object lockObject = new Object();

        #region Constructors

        public OutlookAddInMgmtSession() : base() { }

        #endregion

        #region Properties
        
        public override string Name
        {
            get { return "OutlookAddInMgmtSession"; }
        }
        
        #endregion

        #region IComponentStartup methods

        public override bool ComponentStartupPhase2()
        {
            if (!base.ComponentStartupPhase2()) // must always return to super class to call any extensions to this method
                return false;

            return true;
        }

        #endregion

        #region IOutlookAddInMgmtSession

        public void DeleteFromEmailQueue(int queueId, int userId)
        {
            OutlookEmailQueueDataTier.Instance.DeleteFromEmailQueue(queueId, userId);

        }

        public List<Tuple<string, string, DateTime, int>> GetUserQueue(int userId)
        {
            return OutlookEmailQueueDataTier.Instance.GetUserQueue(userId);
        }

        public void AddToEmailQueue(string subject, DateTime sentOn, string reference)
        {
            // The caller's id comes from the logon context, so the email is queued for others but
            // not for the user who added it.
            int userId = UserLogonContextHelper.LoggedOnUserId;
            // One queue entry is created here; its id is then linked to each eligible user below.
            long queueId = OutlookEmailQueueDataTier.Instance.AddToEmailQueue(subject, sentOn, reference);

            // Each active user except the named service and admin accounts, the configured
            // integration username and the caller gets a link to the same queue id. With 10 active
            // users, the caller among them and no other exclusions, 9 links are added.
            foreach (IUserInfo userInfo in IteratorUtil.GetAllAndRelease(UserMgmtSingleton.Session.GetAllActiveUsers()))
            {
                // exception (integrations service account should never auto file anything)
                if (String.Compare(userInfo.Name, "integration-service", /*ignoreCase*/true) == 0 ||
                    String.Compare(userInfo.Name, CMSConfigurationSettings.GetConfigString("ixmevex.evlalin.integration.username", "integration -service-account"), /*ignoreCase*/true) == 0 ||
                    String.Compare(userInfo.Name, "Admin", /*ignoreCase*/true) == 0 ||
                    (userInfo.ID == userId))
                    continue;

                // With each email queue add the document to all subscribe /relevant user's queues
                OutlookEmailQueueDataTier.Instance.AddToEmailQueueUser(queueId, userInfo.ID);
            }

            CMSLogger.Logger.InfoFormat("Added email '{0}' with date '{1}' to auto filing email queue", subject, sentOn.ToShortDateString());
        }

        /// <summary>
        /// Register conversation
        /// </summary>
        /// <param name="conversationId"></param>
        /// <returns></returns>
        public bool RegisterConversation(Guid conversationId, Int32 documentId)
        {
            // Records which document the conversation was filed into and returns the persistence
            // layer's success flag.
            return OutlookConversationPersistence.Instance.Save(conversationId, documentId);
        }

        public bool IsRegisteredConversation(Guid conversationId)
        {
            return (OutlookConversationPersistence.Instance.IsConversation(conversationId));
        }

        public Boolean IsActiveConversation(Guid conversationId)
        {
            // The && short-circuits, so IsActive is only queried for conversations that are
            // already known.
            return OutlookConversationPersistence.Instance.IsConversation(conversationId) && OutlookConversationPersistence.Instance.IsActive(conversationId);
        }

        public Boolean ActivateConversation(Guid conversationId, Int64 sequenceId, Int32 documentId)
        {
            // Activation must succeed first; if it fails, nothing is saved and false is returned.
            // The save then stores the sequence id along with a hash and message ID, either of
            // which is an empty string when the document or its archive file is missing.
            if (!OutlookConversationPersistence.Instance.Activate(conversationId))
                return false;

            return OutlookConversationPersistence.Instance.Save(conversationId, sequenceId, documentId, CalculateContentHash(documentId), GetMessageId(documentId));
        }

        public Int32 GetConversationDocumentId(Guid conversationId)
        {
            // For an unknown conversation this returns InfoBase.INVALID_ID without querying the
            // document id.
            if (!OutlookConversationPersistence.Instance.IsConversation(conversationId))
                return InfoBase.INVALID_ID;

            return OutlookConversationPersistence.Instance.GetConversationDocumentId(conversationId);
        }

        public Boolean RegisterConversationProperties(Guid conversationId, Dictionary<String, String> properties)
        {
            // The check and the save happen together under the lock, so two concurrent calls on
            // this instance cannot both save. The first set of properties wins, later sets are
            // ignored, and true is returned either way.
            lock (lockObject)
            {
                // Doesnt havethese properties yet
                if (!OutlookConversationPersistence.Instance.HasProperties(conversationId))
                {
                    OutlookConversationPersistence.Instance.SaveProperties(conversationId, properties);
                }

                return true;
            }
        }

        public Dictionary<String, String> GetConversationProperties(Guid conversationId)
        {
            return OutlookConversationPersistence.Instance.GetProperties(conversationId);
        }

        public Boolean IsConversationFiled(Guid conversationId)
        {
            lock (lockObject)
            {
                return OutlookConversationPersistence.Instance.IsConversationFiled(conversationId);
            }
        }

        public Boolean IsAlreadyFiled(Guid conversationId, Int64 sequenceId, Boolean autoRegister, String contentHash, String messageId)
        {
            lock (lockObject)
            {
                // A match is judged on conversation, sequence id, content hash and message id
                // together.
                return OutlookConversationPersistence.Instance.IsAlreadyFiled(conversationId, sequenceId, contentHash, messageId);
            }
        }

        public Guid IsAlreadyFiled(Int64 sequenceId)
        {
            lock (lockObject)
            {
                // Looks up which conversation a sequence id was filed under.
                return OutlookConversationPersistence.Instance.GetConversationForSequenceID(sequenceId);
            }
        }

        public List<IDocumentInfo> IsAlreadyFiled(List<String> monikors, ICaseInfoDescriptor caseDesc)
        {
            // An empty moniker list returns an empty list, not null, without reading caseDesc.
            if (monikors.Count == 0)
                return new List<IDocumentInfo>();

            List<Int32> documentids = new List<Int32>();
            // Collects distinct document ids across all monikers in first-seen order. For example,
            // monikers yielding [5,7] and [7,9] give [5,7,9].
            foreach (String m in monikors)
            {
                List<Int32> docids = OutlookAddInPersistence.Instance.Find(caseDesc.ID, m);
                foreach (Int32 id in docids)
                {
                    if (!documentids.Contains(id))
                    {
                        documentids.Add(id);
                    }
                }
            }

            List<IDocumentInfo> docs = new List<IDocumentInfo>();
            foreach (Int32 id in documentids)
            {
                // Documents are loaded through the master session, and any id whose document comes
                // back null is dropped.
                IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(id);
                if (doc != null)
                {
                    docs.Add(doc);
                }
            }

            return docs;
        }

        public void SaveFiling(Int32 infoId, Int32 documentId, String monikor)
        {
            OutlookAddInPersistence.Instance.Save(infoId, documentId, monikor);
        }

        public String CalculateContentHash(Int32 documentId)
        {
            IDocumentInfo documentInfo = DocumentMgmtSessionSingleton.SiteSession.GetDocument(documentId);
            // A missing document or missing archive file yields an empty string instead of an
            // exception.
            if (documentInfo == null)
                return String.Empty;

            // The archive path is built from the document's FSID, InfoID, ID and Version, so each
            // version is hashed from its own file.
            String physicalArchivePath = ServerDocumentHelper.GetArchiveLocation(documentInfo.FSID, documentInfo.InfoID, documentInfo.ID, documentInfo.Version);
            if (!File.Exists(physicalArchivePath))
                return String.Empty;

            return ContentHash.CalculateContentHash(physicalArchivePath);
        }

        private String GetMessageId(Int32 documentId)
        {
            // Uses the same lookup and empty-string fallbacks as CalculateContentHash, but reads
            // the message ID from the archived file.
            IDocumentInfo documentInfo = DocumentMgmtSessionSingleton.SiteSession.GetDocument(documentId);
            if (documentInfo == null)
                return String.Empty;

            String physicalArchivePath = ServerDocumentHelper.GetArchiveLocation(documentInfo.FSID, documentInfo.InfoID, documentInfo.ID, documentInfo.Version);
            if (!File.Exists(physicalArchivePath))
                return String.Empty;

            return ContentHash.GetMessageID(physicalArchivePath);
        }

        #endregion
    }
}
