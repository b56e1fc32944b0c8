/*
 * Assembles a HotDocs precedent as a workflow activity and stores the new document on the request.
 * Invoke checks that the workflow session answers a ping, that the workflow instance exists and
 * that the request data has the expected type. It then resolves the client or case that owns the
 * source object through ArchiveSourceObject, chooses a folder in that store and passes the
 * template to HotDocsUtil.AssembleDocument. ArchiveSourceObject reads the requestInfo field, so
 * Invoke must set that field before anything reads the property.
 */
using System;

using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Impl;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Business.Workflow.Activities;

namespace CMS.Business.Workflow.Requests.HotDocs
{
    [Serializable()]
    public class CreateHotDocsPrecedentActivityRequestInvoker : IActivityRequestInvoker
    {
        /// <summary>
        /// Set by Invoke so that ArchiveSourceObject can read the same request later in the call.
        /// </summary>
        private IActivityRequestInfo requestInfo = null;
        public CreateHotDocsPrecedentActivityRequestInvoker()
        {
        }
        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            this.requestInfo = requestInfo;
            // If the cast gives null, the Ping call below throws inside the try, and Invoke logs
            // the error and returns false.
            var workflowFeature = CMS.Ui.Util.BusinessAdapter.Instance.GetFeature(typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;
            try
            {
                workflowFeature.Ping();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
            var workflowInstance = workflowFeature.GetInstance(this.requestInfo.WorkflowInstanceId);
            if (workflowInstance == null)
            {
                return false;
            }
            // Any other data type ends the activity with false and leaves Result unset.
            var requestData = requestInfo.Data as HotDocsPrecedentActivityRequestData;
            if (requestData == null)
            {
                return false;
            }

            var archiveSource = ArchiveSourceObject;
            if (archiveSource == null)
            {
                CMSLogger.Logger.Error(string.Format("It was not possible to determine a Document Store for '{0}'.", workflowInstance.SourceObject.Name));
                return false;
            }

            IFolderInfo folderInfo = null;
            // A blank folder name, or a name that GetFolder cannot resolve, falls back to the
            // store's common folder.
            if (!string.IsNullOrWhiteSpace(requestData.Folder))
            {
                folderInfo = DocumentHelper.GetFolder(archiveSource.ID, requestData.Folder);
            }
            if (folderInfo == null)
            {
                folderInfo = DocumentHelper.GetCommonFolder(archiveSource.ID);
            }
            // The template path is used both as the location and, through GetFileName, as the name
            // of the imported document.
            this.requestInfo.Result = Ui.HotDocs.HotDocsUtil.AssembleDocument(folderInfo,
                         FileSystemLayer.GetFileName(requestData.Template), requestData.Template);
            //either null for failed, or IDocumentInfo
            return (this.requestInfo.Result != null);
        }


        /// <summary>
        /// Returns the client or case whose document store receives the output, or null when the
        /// source object is of another kind or cannot be found.
        /// </summary>
        private IInfo ArchiveSourceObject
        {
            get
            {
                // For Document Info do not use the document's folder, as people could move the document around.
                if (requestInfo.SourceObject is DocumentInfoDescriptor)
                {
                    var documentInfo = DocumentMgmtSessionSingleton.MasterSession.GetDocument(requestInfo.SourceObject.ID, null);
                    if (documentInfo == null)
                    {
                        return null;
                    }
                    // May or may not be part of a case or client
                    var clientInfo = ClientMgmtSessionSingleton.Session.GetClientByID(documentInfo.InfoID);
                    if (clientInfo != null)
                    {
                        return clientInfo;
                    }
                    var caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(documentInfo.InfoID);
                    return caseInfo;
                }

                // Case with Folder is the typical case
                if (requestInfo.SourceObject is CaseInfoDescriptor)
                {
                    var caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(requestInfo.SourceObject.ID);
                    return caseInfo;
                }
                // Client connected to the Workflow is less typical
                if (requestInfo.SourceObject is ClientInfoDescriptor)
                {
                    var clientInfo = ClientMgmtSessionSingleton.Session.GetClientByID(requestInfo.SourceObject.ID);
                    return clientInfo;
                }

                return null;
            }
        }
    }

}
