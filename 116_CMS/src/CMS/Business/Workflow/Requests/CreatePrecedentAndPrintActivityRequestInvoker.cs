/*
 * Imports precedent documents into the archive of the client, case or entity behind a workflow
 * instance, then prints whatever the import assembled. Invoke checks the workflow feature and
 * loads the instance and the precedent data. It resolves the store owner through
 * GetArchiveSourceObject and shows a modal import form loaded with the documents, folder and
 * flags. When that form is not cancelled and produced documents, they are printed on a separate
 * STA thread while a modal progress window is shown. The request info is held in a field because
 * the ArchiveSourceObject property reads it during Invoke.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.Archive;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Impl;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Forms;
using CMS.Ui.DataDriven;
using CMS.Ui.Desktop;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Activities;
using CMS.Ui.Workflow.Editors.Forms;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// This Implementation of the <see cref="IActivityRequestInvoker"/> supports the ability to import a Precedent into 
    /// the Archive.
    /// </summary>
    [Serializable]
    public class CreatePrecedentAndPrintActivityRequestInvoker : IActivityRequestInvoker
    {
        #region Fields

        /// <summary>
        /// The Passed in <see cref="IActivityRequestInfo"/> from the Invoke call.
        /// </summary>
        private IActivityRequestInfo requestInfo = null;

        #endregion

        #region Constructors

        /// <summary>
        /// The Default Constructor.
        /// </summary>
        public CreatePrecedentAndPrintActivityRequestInvoker()
        {
        }

        #endregion

        #region IActivityRequestInvoker Members

        /// <summary>
        /// This Method is used to Invoke the Invoke.
        /// </summary>
        /// <param name="requestInfo">ref Parameter as a <see cref="IActivityRequestInfo"/> for the Request to invoke.</param>
        /// <returns>
        /// Will return True if the Request Invoke was executed Successfully.
        /// </returns>
        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            // Assigned first so that ArchiveSourceObject, which reads this field, sees the current
            // request.
            this.requestInfo = requestInfo;
            var feature = BusinessAdapter.Instance.GetFeature(typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;

            try
            {
                // An exception from Ping means the workflow feature is unreachable. The error is
                // logged and Invoke returns false before any form appears.
                feature.Ping();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }

            // The instance provides the source object used in the error message and in the
            // SubInfoDes check.
            var instance = feature.GetInstance(this.requestInfo.WorkflowInstanceId);

            if (instance == null)
            {
                return false;
            }

            // The precedent ids and the Mandatory, CheckedOut, Open and Hint settings all come
            // from this payload. Any other type fails the request.
            var data = requestInfo.Data as PrecedentActivityRequestData;

            if (data == null)
            {
                return false;
            }

            // Null here means no rule in GetArchiveSourceObject produced an owner, so there is
            // nowhere to import to.
            var srcObj = ArchiveSourceObject;

            if (srcObj == null)
            {
                CMSLogger.Logger.Error(string.Format("It was not possible to determine a Document Store for '{0}'.",
                                                     instance.SourceObject.Name));
                return false;
            }

            var documents = new List<IDocumentInfo>();

            // Precedents that no longer exist are dropped without notice, so the list may be
            // shorter than PrecedentIds.
            foreach (var id in data.PrecedentIds)
            {
                var doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(id);

                if (doc != null)
                {
                    documents.Add(doc);
                }
            }

            // With no precedent left, the user is informed and Invoke returns true with an empty
            // list as its result. The print step is never reached.
            if (documents.Count == 0)
            {
                MessageBox.Show("The documents for this Task are no longer available.",
                                DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.requestInfo.Result = new List<IDocumentInfo>();
                return true;
            }

            var form = new DocumentLibraryImportForm();
            form.StartPosition = FormStartPosition.CenterParent;
            IFolderInfo folder = null;

            // A hint names a folder under the store owner. It falls back to the common folder when
            // the hint is missing or does not resolve.
            if (!string.IsNullOrEmpty(data.Hint))
            {
                folder = DocumentHelper.GetFolder(srcObj.ID, data.Hint);
                if (folder == null)
                {
                    folder = DocumentHelper.GetCommonFolder(srcObj.ID);
                }
            }
            else
            {
                folder = DocumentHelper.GetCommonFolder(srcObj.ID);
            }

            // When neither lookup returns a folder, form.Folder stays unset.
            if (folder != null)
            {
                form.Folder = new InfoFolder(ConvertUtil.ToDescriptor(srcObj), folder);
            }

            form.Documents = documents;

            // Differing ids mean the store owner was reached indirectly, such as from a document's
            // owner or a root instance's source. The original source is then also handed to the
            // form.
            if (srcObj.ID != instance.SourceObject.ID)
            {
                form.SubInfoDes = instance.SourceObject;
            }

            // The user cannot change which documents are offered. The remaining flags mirror the
            // request data, and WaitForFinish is always set.
            form.AllowSelectionChange = false;
            form.Mandatory = data.Mandatory;
            form.WaitForFinish = true;
            form.CheckedOut = data.CheckedOut;
            form.Open = data.Open;
            var result = form.ShowDialog(DesktopMdiParent.Instance.MdiParent);
            // The result first holds the assembled documents. If printing starts, it is
            // overwritten with true or false below.
            this.requestInfo.Result = form.AssembledDocuments;

            // Printing is skipped when the dialog was cancelled or nothing was assembled. In that
            // case the result stays the assembled list.
            if (result != DialogResult.Cancel && form.AssembledDocuments.Count > 0)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    var progressBar = new ProgressWindow { Text = @"Printing" };

                    object[] args = { progressBar, form.AssembledDocuments };
                    // The worker receives the progress window and the documents packed as one
                    // object array. The apartment state has to be set before Start, because it
                    // cannot be changed once the thread runs.
                    var thread = new Thread(ExplorerDocumentAction.Instance.PrintDocuments);
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start(args);

                    // The modal progress window blocks this thread until it is closed. Only then
                    // is the result set to true.
                    progressBar.ShowDialog();
                    this.requestInfo.Result = true;
                }
                catch (Exception ex)
                {
                    // The catch covers exceptions raised on this thread, such as starting the
                    // worker or showing the progress window. The cursor is reset before the
                    // message box so it does not keep the wait cursor.
                    this.requestInfo.Result = false;
                    CMSLogger.Logger.Error(ex);
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("Failed to Print the document(s).", DomainManager.Instance.Domain + @" - Print Document",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            // The return value depends only on the import dialog. A print failure changes the
            // result but still returns true unless the dialog was cancelled.
            return result != DialogResult.Cancel;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the ArchiveSourceObject.
        /// </summary>
        private IInfo ArchiveSourceObject
        {
            get
            {
                return GetArchiveSourceObject(requestInfo.SourceObject, requestInfo.WorkflowInstanceId);
            }
        }

        /// <summary>
        /// GetArchiveSourceObject
        /// </summary>
        /// <param name="infoDes">infoDes</param>
        /// <param name="instanceId">instanceId</param>
        /// <returns>IInfo</returns>
        private IInfo GetArchiveSourceObject(IDDInfoDescriptor infoDes, Guid instanceId)
        {
            if (infoDes is DocumentInfoDescriptor)
            {
                var document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(infoDes.ID);

                if (document == null)
                {
                    return null;
                }

                var clientObj = ClientMgmtSessionSingleton.Session.GetClientByID(document.InfoID);

                if (clientObj != null)
                {
                    return clientObj;
                }

                return DDCaseMgmtSession.Session.GetCaseByCaseID(document.InfoID);
            }
            else if (infoDes is CaseInfoDescriptor)
            {
                return DDCaseMgmtSession.Session.GetCaseByCaseID(infoDes.ID);
            }
            else if (infoDes is ClientInfoDescriptor)
            {
                return ClientMgmtSessionSingleton.Session.GetClientByID(infoDes.ID);
            }
            else if (string.Compare(infoDes.ModelId, KnownDataDrivenEntities.ENTITY, true) == 0)
            {
                return EntityUtil.Instance.Session.FindByPrimaryKey(infoDes.ModelId, infoDes.ID);
            }
            else
            {
                foreach (var model in EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY, true))
                {
                    if (string.Compare(model.ID, infoDes.ModelId, true) == 0)
                    {
                        return EntityUtil.GetAggregatedEntity(EntityUtil.Instance.Session.FindByPrimaryKey(infoDes.ModelId, infoDes.ID));
                    }
                }

                var instanceInfo = BusinessAdapter.Instance.Workflow.GetInstance(instanceId);

                while (instanceInfo != null && instanceInfo.ParentInstanceId != Guid.Empty)
                {
                    instanceInfo = BusinessAdapter.Instance.Workflow.GetInstance(instanceInfo.ParentInstanceId);
                }

                // Stops when the root is the instance being searched, which would otherwise
                // recurse on the same source without end.
                if (instanceInfo == null || instanceInfo.InstanceId == instanceId)
                {
                    return null;
                }

                return GetArchiveSourceObject(instanceInfo.SourceObject, instanceInfo.InstanceId);
            }
        }

        #endregion
    }
}
