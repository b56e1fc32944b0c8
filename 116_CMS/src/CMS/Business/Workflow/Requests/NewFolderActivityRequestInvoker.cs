using System;
using CMS.Business.Doc.Folder;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// Makes the folder a new-folder request names at the top of its record's documents; the
    /// request's result is the new folder's id.
    /// </summary>
    [Serializable]
    public class NewFolderActivityRequestInvoker : IActivityRequestInvoker
    {
        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            NewFolderActivityRequestData data = requestInfo.Data as NewFolderActivityRequestData;
            if (data == null || string.IsNullOrEmpty(data.FolderName) || requestInfo.SourceObject == null)
                return false;

            IFolderInfo folder = DocumentFolderMgmtSessionSingleton.Instance.CreateRootFolder(requestInfo.SourceObject.ID, data.FolderName);
            requestInfo.Result = folder.ID;
            return true;
        }
    }
}
