using System.Collections.Generic;
using System.ServiceModel;

namespace CMS.Ui.Automation
{
    /// <summary>
    /// The outcome of a document automation request, sent over the pipe as text.
    /// </summary>
    public enum DocumentResult
    {
        Success,
        Failed,
        NotAuthorized,
        InUse,
        ReadOnly,
        TagMismatch
    }

    /// <summary>
    /// Document automation as other programs on this machine call it: export, import, checkout,
    /// checkin, open, locate and list the client's documents.
    /// </summary>
    public interface IDocumentAutomation
    {
        DocumentResult ExportDocument(int documentId, string filename);

        DocumentResult ImportDocument(string filename, string matterNumber, string folder, string comment, Dictionary<string, string> properties, ref int documentId);

        DocumentResult CheckoutDocument(int documentId, ref string filename);

        DocumentResult CheckinDocument(int documentId, string comment, Dictionary<string, string> properties);

        DocumentResult OpenDocument(int documentId);

        DocumentResult DocumentLocation(int documentId, ref string filename);

        DocumentResult GetDocumentProperties(int documentId, ref Dictionary<string, string> properties);

        DocumentResult GetDocuments(string matterNumber, int maxResults, ref List<int> documentIds);

        DocumentResult SearchDocuments(string searchText, int maxResults, ref List<int> documentIds);

        DocumentResult GetFolders(string matterNumber, ref List<string> folders);
    }

    /// <summary>
    /// The named-pipe contract the running client hosts for document automation; every value
    /// crosses the pipe as a string.
    /// </summary>
    [ServiceContract]
    public interface IDocumentAutomationActual
    {
        [OperationContract]
        string ExportDocument(string documentdata, string filename);

        [OperationContract]
        string ImportDocument(string filename, string matterNumber, string folder, string comment, string properties, ref string documentId);

        [OperationContract]
        string CheckoutDocument(string documentdata, ref string filename);

        [OperationContract]
        string CheckinDocument(string documentdata, string comment, string properties);

        [OperationContract]
        string OpenDocument(string documentdata);

        [OperationContract]
        string DocumentLocation(string documentdata, ref string filename);

        [OperationContract]
        string GetDocumentProperties(string documentdata, ref string properties);

        [OperationContract]
        string GetDocuments(string matterNumber, string maxResults, ref string documentIds);

        [OperationContract]
        string SearchDocuments(string searchText, string maxResults, ref string documentIds);

        [OperationContract]
        string GetFolders(string matterNumber, ref string folders);
    }
}
