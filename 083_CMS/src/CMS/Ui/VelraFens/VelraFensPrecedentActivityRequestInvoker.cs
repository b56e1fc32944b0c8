/*
 * Runs a workflow activity that imports VelraFens templates into a matter. Invoke checks that the
 * workflow session responds, loads the workflow instance and reads the request data. It then
 * resolves the workflow's source object to an archive source, looks that up as a matter, and picks
 * the named folder or the common folder. It stores the folder on the request data before passing
 * the data to VelraFensHelper. GetArchiveSourceObject maps documents, matters, clients and
 * entities to an owning object; for other sources it climbs to the root workflow instance and
 * retries with that instance's source.
 */
using System;
using System.Resources;
using System.Xml.Serialization;
using CMS.Business.Workflow;
using CMS.Business.Util;
using CMS.Ui.Util;
using CMS.Business.User;
using CMS.Business.Workflow.Requests;
using CMS.Business.DataDriven;
using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;

namespace CMS.Ui.VelraFens
{
    /// <summary>
    /// Workflow invoker that imports the VelraFens templates listed in the request into a folder
    /// of the matter the workflow belongs to.
    /// </summary>
    [Serializable()]
    public class VelraFensPrecedentActivityRequestInvoker: IActivityRequestInvoker
    {
        /// <summary>
        /// Set by Invoke so that ArchiveSourceObject can read the source object and workflow
        /// instance ID; it must be set before that property is read.
        /// </summary>
        private IActivityRequestInfo requestInfo = null;

        public VelraFensPrecedentActivityRequestInvoker()
        { }

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            this.requestInfo = requestInfo;

            var workflowFeatureSession = BusinessAdapter.Instance.GetFeature(typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;
            try
            {
                // If the ping throws, the error is logged and the activity returns false before
                // any lookup.
                workflowFeatureSession.Ping();
            }
            catch (Exception ex)
            {
                Business.Util.CMSLogger.Logger.Error(ex);
                return false;
            }

            var workflowInstanceInfo = workflowFeatureSession.GetInstance(this.requestInfo.WorkflowInstanceId);
            if (workflowInstanceInfo == null)
                return false;
            
            // confirm that we robustly have data
            var requestData = requestInfo.Data as VelraFensPrecedentActivityRequestData;
            if (requestData == null)
            {
                return false;
            }

            // The archive source's ID is next looked up as a case ID; a null at either step fails
            // the activity with a logged error.
            var srcInfo = this.ArchiveSourceObject;
            if (srcInfo == null)
            {
                Business.Util.CMSLogger.Logger.Error(String.Format("It was not possible to determine a Document Store for '{0}'.", workflowInstanceInfo.SourceObject.Name));
                return false;
            }

            var caseInfo = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseByCaseID(srcInfo.ID) as IDataDrivenInfo;
            if (caseInfo == null)
            {
                Business.Util.CMSLogger.Logger.Error(String.Format("It was not possible to determine a Matter for '{0}'.", workflowInstanceInfo.SourceObject.Name));
                return false;
            }

            IFolderInfo folderInfo = null;
            // A named folder that cannot be found falls back to the matter's common folder, as an
            // empty name does.
            if (!String.IsNullOrEmpty(requestData.FolderName))
            {
                folderInfo = DocumentHelper.GetFolder(caseInfo.ID, requestData.FolderName);
                if (folderInfo == null)
                {
                    folderInfo = DocumentHelper.GetCommonFolder(caseInfo.ID);
                }
            }
            else
            {
                folderInfo = DocumentHelper.GetCommonFolder(caseInfo.ID);
            }

            // The helper reads FolderInfo.ID from the request data, so the folder must be set
            // before the call.
            requestData.FolderInfo = folderInfo;

            var type = typeof(VelraFensHelper);
            var helper = Activator.CreateInstance(type) as IVelraFensHelper;
            object data  = requestData;
            // The activity returns true once the helper returns, whatever the helper's result.
            helper.Invoke(ref data, requestInfo.User, out string msg);
            return true;
        }

        private IInfo ArchiveSourceObject
        {
            get
            {
                return this.GetArchiveSourceObject(this.requestInfo.SourceObject, this.requestInfo.WorkflowInstanceId);
            }
        }

        private IInfo GetArchiveSourceObject(IDDInfoDescriptor infoDes, Guid instanceId)
        {
            // A document resolves to the client whose ID equals its InfoID when one exists, and
            // otherwise to the case with that ID.
            if (infoDes is CMS.Business.Doc.Impl.DocumentInfoDescriptor)
            {
                var DI = DocumentMgmtSessionSingleton.MasterSession.GetDocument(infoDes.ID, null);
                if (DI == null)
                    return null;

                IInfo client = ClientMgmtSessionSingleton.Session.GetClientByID(DI.InfoID);
                if (client != null)
                    return client;

                return DDCaseMgmtSession.Session.GetCaseByCaseID(DI.InfoID);
            }
            else if (infoDes is CaseInfoDescriptor)
            {
                return DDCaseMgmtSession.Session.GetCaseByCaseID(infoDes.ID);
            }
            else if (infoDes is ClientInfoDescriptor)
            {
                return ClientMgmtSessionSingleton.Session.GetClientByID(infoDes.ID);
            }
            else
            {
                // IF entity type, find it
                if (string.Compare(infoDes.ModelId, KnownDataDrivenEntities.ENTITY, true) == 0)
                {
                    var entityModelMgmrt = Business.DataDriven.EntityUtil.Instance;
                    return entityModelMgmrt.Session.FindByPrimaryKey(infoDes.ModelId, infoDes.ID);
                }
                // if aggregate, then find the subModel and work that. The entity knows how to get to its aggregatedEntity, 
                // but you cannot go backwards
                else
                {
                    var aggModels = EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY, true);
                    foreach (var aggModel in aggModels)
                    {
                        // Only aggregate models of the known entity type are checked; a match
                        // loads the record and returns its aggregated entity.
                        if (string.Compare(aggModel.ID, infoDes.ModelId, true) == 0)
                        {
                            return CMS.Business.DataDriven.EntityUtil.GetAggregatedEntity(CMS.Business.DataDriven.EntityUtil.Instance.Session.FindByPrimaryKey(infoDes.ModelId, infoDes.ID));
                        }
                    }
                }

                // Other sources climb the parent chain; for example, instance C with parent B and
                // grandparent A stops at A, whose ParentInstanceId is Guid.Empty, and a failed
                // lookup leaves null.
                var workflowInstanceInfo = BusinessAdapter.Instance.Workflow.GetInstance(instanceId);
                while (workflowInstanceInfo != null)
                {
                    if (workflowInstanceInfo.ParentInstanceId == Guid.Empty)
                        break;

                    workflowInstanceInfo = BusinessAdapter.Instance.Workflow.GetInstance(workflowInstanceInfo.ParentInstanceId);
                }

                // Stops when no root is found or when the root is the instance being searched, so
                // the recursion does not repeat itself.
                if (workflowInstanceInfo == null || workflowInstanceInfo.InstanceId == instanceId)
                    return null;
                
                // The root's source object is resolved through the same rules, so a root that
                // points to a document, matter, client or entity ends the search.
                return this.GetArchiveSourceObject(workflowInstanceInfo.SourceObject, workflowInstanceInfo.InstanceId);
            }
        }
    }
}
