/*
 * Defines the Outlook bridge in two forms: a typed interface extending the shared base with mail
 * filing, recommendations and already-filed checks, and a WCF service contract where nearly every
 * operation takes and returns strings. The enums give a recommendation's strength and the outcome
 * of a filing attempt.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ValvaTor;

namespace CMS.Ui.Office.AddIns
{
    public enum RecommendationStrength
    {
        Certain,
        Uncertain
    }

    public enum RecommendationFilingResult
    {
        Filed,
        AlreadyFiled,
        FileFailed,
        FileCancelled,
        DocumentDeleted
    }

    public interface IOfficeOutlookBridge:IOfficeBridgeBase
    {
        List<Recommendation> GetRecommendations(List<MailData> mail);
        // highly likely destinations are pre-selected
        List<Recommendation> GetDefaultRecommendations(List<MailData> mail);

        /// <summary>
        /// The mail and attachment overloads both return the filing outcome; the service contract
        /// exposes the attachment form as AcceptRecommendation2 because operations in one WCF
        /// contract need distinct names.
        /// </summary>
        RecommendationFilingResult AcceptRecommendation(List<MailData> mail, Recommendation recommendation);

        RecommendationFilingResult AcceptRecommendation(List<string> attachments, Recommendation recommendation);

        RecommendationFilingResult AutoFile(MailData mail, string infoID, string infoType );

        RecommendationFilingResult AutoFileConversation(Guid conversationId, string filename, long timestamp);

        Guid IsAlreadyFiled(List<Guid> conversationIds, long sequenceId);

        /// <summary>
        /// Determine if a thread of email has already been filed - using sequence (timestamp) values
        /// </summary>
        /// <returns>0 if not filed, else the info id of the matter/object the email has already been filed to</returns>
        Guid IsSequenceFiled(long sequenceId);

        string TimeEntryFormatString(string formatString);

        string TaskTypeName(string formatstring);
    }


    /// <summary>
    /// Wire form of the Outlook bridge: lists, Guids and timestamps are passed as strings, so
    /// callers must encode them before a call and parse the string result afterwards.
    /// </summary>
    [ServiceContract(Namespace = "http://www.jalravel.com/OutlookBridgeNamedPipe")]
    public interface IOfficeOutlookBridgeActual
    {
        [OperationContractAttribute()]
        string GetUsers();

        [OperationContractAttribute()]
        string SavePreferences(string preferences);

        [OperationContractAttribute()]
        string ReadPreferences();

        [OperationContractAttribute()]
        string GetConfigValue(string key);

        [OperationContractAttribute()]
        string GetRecommendations(string maildata);

        [OperationContractAttribute()]
        string GetDefaultRecommendations(string maildata);
        
        [OperationContractAttribute()]
        string AcceptRecommendation(string maildata, string recommendationdata);

        [OperationContractAttribute()]
        string AcceptRecommendation2(string attachments, string recommendationdata);

        [OperationContractAttribute()]
        string AutoFile(string mail, string infoId, string infoType);

        [OperationContractAttribute()]
        string AutoFileConversation(string conversationId, string filename, string timestamp);

        [OperationContractAttribute()]
        string IsAlreadyFiled(string conversationIdsStr, string timestampStr);

        [OperationContractAttribute()]
        string IsSequenceFiled(string timestampStr);

        /// <summary>
        /// Exists only on the service contract; the typed interface has no conversation-only check.
        /// </summary>
        [OperationContractAttribute()]
        string IsConversationFiled(string conversationIdStr);

        [OperationContractAttribute()]
        string GetRecentlyUsedCases();

        /// <summary>
        /// Unlike the other operations, it passes the cost object itself and returns nothing, so
        /// the caller gets no result to check.
        /// </summary>
        [OperationContractAttribute()]
        void NewTimeEntry(AddinCostObject properties);
    }
}
