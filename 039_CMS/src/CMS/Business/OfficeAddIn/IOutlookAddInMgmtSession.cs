/*
 * Declares the session behind an Outlook add-in: a per-user email queue, conversations keyed by
 * Guid that are registered, activated and tied to a document id, properties stored per
 * conversation, and checks on whether messages or conversations were already filed.
 */
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using System;
using System.Collections.Generic;

namespace CMS.Business.OfficeAddIn
{
    public interface IOutlookAddInMgmtSession
    {
        /// <summary>
        /// Each queue entry comes back as a tuple of two strings, a DateTime and an Int32.
        /// </summary>
        List<Tuple<String, String, DateTime, Int32>> GetUserQueue(Int32 userId);

        void AddToEmailQueue(String subject, DateTime sentDate, String reference);

        void DeleteFromEmailQueue(Int32 queueId, Int32 userId);

        Boolean RegisterConversation(Guid conversationId, Int32 documentId);

        Boolean IsRegisteredConversation(Guid conversationId);

        Boolean IsActiveConversation(Guid conversationId);

        Boolean ActivateConversation(Guid conversationId, Int64 sequenceId, Int32 documentId);

        Int32 GetConversationDocumentId(Guid conversationId);

        Boolean RegisterConversationProperties(Guid conversationId, Dictionary<String, String> properties);

        Dictionary<String, String> GetConversationProperties(Guid conversationId);

        Boolean IsAlreadyFiled(Guid conversationId, Int64 sequenceId, Boolean autoRegister, String contentHash, String messageId);

        /// <summary>
        /// This overload is keyed by sequence id alone and returns a Guid rather than a bool.
        /// </summary>
        Guid IsAlreadyFiled(Int64 sequenceId);

        List<IDocumentInfo> IsAlreadyFiled(List<String> monikors, ICaseInfoDescriptor caseDesc);

        void SaveFiling(Int32 infoId, Int32 documentId, String monikor);

        Boolean IsConversationFiled(Guid conversationId);
    }
}
