/*
 * Contract for a named storage plugin: it reports whether it is enabled and whether an object
 * event concerns it, returns document info for a blank conflict check, updates documents for
 * history and logs in.
 */
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Notification;

namespace CalnoTec
{
    public interface IDocumentStoragePlugin
    {
        string Name { get; }
        bool IsEnabled { get; }
        bool IsEventRequired(ObjectEventArgs e);
        IDocumentInfo SupportsBlankConflictCheck(bool blankConflictCheck, string documentName, string folderName, string filename, ref IDataDrivenInfo conflictCheckInfo);
        void UpdateDocumentsForHistory(List<IDocumentInfo> documentInfos);
        bool DocuSignFileLocationExists(string fileLocation, IDocumentInfo docInfo);
        bool Login();
    }
}
