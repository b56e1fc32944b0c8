/*
 * Defines the Word bridge for document check-in, check-out, download and filing recommendations,
 * as a typed interface extending the shared base and a WCF service contract that mostly exchanges
 * strings. The enum lists every outcome a check-in or check-out can report.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ValvaTor;

namespace CMS.Ui.Office.AddIns
{
    public enum CheckinCheckoutResult
    {
        Success,
        AlreadyCheckedOut,
        AlreadyCheckedIn,
        Failure,
        Cancel,
        NotAuthorised,
        OutdatedVersion,
        CompileFail,
        DocumentDeleted,
    }

    public interface IOfficeWordBridge:IOfficeBridgeBase
    {
        Tuple<string, int> GetDocumentVersionTagAndStatus(int documentId);
        /// <summary>
        /// The filename is passed by ref, so the bridge may hand back a different path that the
        /// caller must use afterwards; status is nullable, so a check-in can omit it.
        /// </summary>
        CheckinCheckoutResult Checkin(int documentId, ref string filename, string version, string comment, int? status);
        CheckinCheckoutResult Checkout(int documentId, string activeFilename,ref string filename);
        string DownloadDocument(int documentId);

        List<Recommendation> GetRecommendations(string data);

        RecommendationFilingResult AcceptRecommendation(ref string filename, Recommendation recommendation);

        string TimeEntryFormatString();

        List<Recommendation> GetBestRecommendation(int matterid, int folderid);

    }

    /// <summary>
    /// Document ids are passed as strings here, while GetBestRecommendation takes ints;
    /// GetDocumentStatuses and GetRecommendation have no counterpart in the typed interface.
    /// </summary>
    [ServiceContract(Namespace = "http://www.jalravel.com/WordBridgeNamedPipe")]
    public interface IOfficeWordBridgeActual
    {

        [OperationContractAttribute()]
        string GetDocumentStatuses();

        [OperationContractAttribute()]
        string GetDocumentVersionTagAndStatus(string documentId);

        [OperationContractAttribute()]
        string GetUsers();

        [OperationContractAttribute()]
        string SavePreferences(string preferences);

        [OperationContractAttribute()]
        string ReadPreferences();

        [OperationContractAttribute()]
        string GetConfigValue(string key);

        /// <summary>
        /// A ref parameter on a WCF operation is sent back in the reply, so the updated filename
        /// reaches the caller only after the call completes.
        /// </summary>
        [OperationContractAttribute()]
        string Checkin(string documentId, ref string filename, string version, string comment, int? status);

        [OperationContractAttribute()]
        string Checkout(string documentId, string activeFilename,ref string filename);

        [OperationContractAttribute()]
        string DownloadDocument(string documentId);

        [OperationContractAttribute()]
        string GetRecommendations(string data);

        [OperationContractAttribute()]
        string AcceptRecommendation(ref string filename, string recommendationdata);

        [OperationContractAttribute()]
        void NewTimeEntry(AddinCostObject properties);

        [OperationContractAttribute()]
        string GetRecommendation(string data);

        [OperationContractAttribute()]
        string GetBestRecommendation(int infoId, int folderId);
    }
}
