using System;
using CMS.Data;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Util;

namespace CMS.Data.Workflow
{
    /// <summary>
    /// Maps workflow source objects (cases, clients, documents and other data-driven entities) to a
    /// model id and a database id, and back again, using the cached workflow model plugins.
    /// </summary>
    public class WorkflowSourceObjectBroker
    {
        private static WorkflowSourceObjectBroker _instance;

        /// <summary>
        /// Singleton instance of broker.
        /// </summary>
        public static WorkflowSourceObjectBroker Instance
        {
            get
            {
                // The instance is created lazily with no lock, so two threads arriving together
                // can each build one; the broker keeps no state, so either copy behaves the same.
                if (_instance == null)
                {
                    _instance = new WorkflowSourceObjectBroker();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Singleton don't use
        /// </summary>
        private WorkflowSourceObjectBroker()
        {
        }

        /// <summary>
        /// Returns the static Model Id for the specified OID.  
        /// Some workflow classes may have a dynamic model id that only 1 plugin knows 
        /// about (eg casereview where the t_case model has a dynamic model
        /// id).  
        /// </summary>
        public string GetModelId(IDDInfoDescriptor oid)
        {
            // A null descriptor yields an empty string rather than null, so callers can test it
            // with string.IsNullOrEmpty.
            if (oid == null)
            {
                return string.Empty;
            }
            else
            {
                // The first plugin that lists this dynamic model id wins, so plugin order matters
                // when two plugins claim the same id.
                foreach (IDDWorkflowModelPlugin plugin in WorkflowModelPluginsCache.Instance.Plugins)
                {
                    if (plugin.DynamicModelIds.Contains(oid.ModelId))
                    {
                        return plugin.StaticModelId;
                    }
                }
            }
            // Ids that no plugin claims as dynamic are already static and are returned unchanged.
            return oid.ModelId;
        }

        /// <summary>
        /// Given any kind of source object to the workflow this
        /// method returns the model id.  For
        /// example client, case.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string GetModelIdFromGenericObject(object obj)
        {
            string val = string.Empty;

            // Each check runs only while no value has been found yet, so a descriptor's model id
            // takes precedence over a data-driven model id, which takes precedence over the
            // document ids.
            IDDInfoDescriptor dd = obj as IDDInfoDescriptor;
            if (dd != null)
            {
                val = dd.ModelId;
            }
            if (string.IsNullOrEmpty(val))
            {
                IDataDrivenInfo ddInfo = obj as IDataDrivenInfo;
                if (ddInfo != null)
                {
                    val = ddInfo.Model.ID;
                }
            }
            if (string.IsNullOrEmpty(val))
            {
                IDocumentInfo docInfo = obj as IDocumentInfo;
                if (docInfo != null)
                {
                    // The shortcut check has to come first, since a shortcut info is also a
                    // document info and would otherwise be reported as "oe.doc".
                    if (docInfo is IDocumentShortcutInfo)
                    {
                        val = "oe.docshortcut";
                    }
                    else
                    {
                        val = "oe.doc";
                    }
                }
            }

            // Returns an empty string when the object is null or matches none of the three kinds.
            return val;
        }

        /// <summary>
        /// Given an object this method will look up the database Id for the
        /// workflow source object.  
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int GetIdFromGenericObject(object obj)
        {
            // Uses the same precedence as GetModelIdFromGenericObject, and returns
            // InfoBase.INVALID_ID when nothing matches.
            int val = InfoBase.INVALID_ID;

            IDDInfoDescriptor dd = obj as IDDInfoDescriptor;
            if (dd != null)
            {
                val = dd.ID;
            }
            if (val == InfoBase.INVALID_ID)
            {
                IDataDrivenInfo ddInfo = obj as IDataDrivenInfo;
                if (ddInfo != null)
                {
                    val = ddInfo.ID;
                }
            }
            if (val == InfoBase.INVALID_ID)
            {
                IDocumentInfo docInfo = obj as IDocumentInfo;
                if (docInfo != null)
                {
                    val = docInfo.ID;
                }
            }

            return val;
        }

        /// <summary>
        /// Returns the actual source object for the specified id.  The id
        /// can be an actual Id or it could be a magic lookup string value
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CMS.Business.DataDriven.IDDInfoDescriptor Resolve(int id, string modelId)
        {
            try
            {
                // A missing model id falls back to probing case, client and document in that
                // order, so the first kind that owns this id wins.
                if (string.IsNullOrEmpty(modelId))
                {
                    return ResolveUnknownModelId(id);
                }

                IDDInfoDescriptor dd = null;

                foreach (IDDWorkflowModelPlugin plugin in WorkflowModelPluginsCache.Instance.Plugins)
                {
                    // Static ids are matched without regard to case, but dynamic ids use the
                    // list's own Contains, which is normally case-sensitive.
                    if (plugin.DynamicModelIds.Contains(modelId) ||
                        String.Compare(modelId, plugin.StaticModelId, true) == 0)
                    {
                        dd = plugin.ResolveOid(id);
                        // The first matching plugin is final: if its ResolveOid returns null, no
                        // other plugin is tried and the lookup falls through to the generic entity
                        // search.
                        break;
                    }
                }

                if (dd == null)
                {
                    // The generic primary-key lookup applies only when no plugin produced a
                    // descriptor.
                    IDataDrivenInfo ddInfo = EntityUtil.Instance.FindByPrimaryKey(modelId, id, null);
                    if (ddInfo != null)
                    {
                        dd = new DataDrivenInfoDescriptor(ddInfo, false);
                    }
                }

                return dd;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as null, so callers cannot tell a lookup
                // error from an object that does not exist.
                CMSLogger.Logger.Error(String.Format("WorkflowSourceObjectBroker: Error resolving oid, id:{0} model {1}", id, modelId), ex);
                return null;
            }
        }

        /// <summary>
        /// Resolves an id whose model is unknown by trying a case, a client
        /// and a document in turn.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private IDDInfoDescriptor ResolveUnknownModelId(int id)
        {
            IDDInfoDescriptor dd = null;

            // Ids are not unique across kinds, so a case with this id shadows a client or document
            // that has the same id.
            dd = DDCaseMgmtSession.Session.GetCaseDescriptorById(id);

            if (dd == null)
            {
                dd = ClientMgmtSession.Session.GetClientDescriptor(id);

                if (dd == null)
                {
                    dd = DocumentMgmtSessionSingleton.MasterSession.GetDocumentDescriptor(id);
                }
            }

            return dd;
        }

    }
}
