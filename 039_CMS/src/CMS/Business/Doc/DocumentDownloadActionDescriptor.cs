using System;

namespace CMS.Business.Doc
{
    /// <summary>
    /// What the client is told of one of the server's download actions (FileTransferMgmtSession's
    /// GetDocumentDownloadActions): its name, whether it is on, and its kind.
    /// </summary>
    [Serializable]
    public class DocumentDownloadActionDescriptor : IDocumentDownloadActionDescriptor
    {
        public DocumentDownloadActionDescriptor(String name, Boolean enabled, DocumentDownloadActionType actionType)
        {
            Name = name;
            Enabled = enabled;
            ActionType = actionType;
        }

        public String Name { get; private set; }
        public Boolean Enabled { get; private set; }
        public DocumentDownloadActionType ActionType { get; private set; }
    }
}
