/*
 * Three IDDWorkflowModelPlugin implementations tie workflows to cases, clients and documents. Each
 * gives a static model id, a list of dynamic model ids, and a lookup from an integer id to a
 * descriptor through that kind's management session. The case and client plugins rebuild their
 * dynamic list on every read by filtering DDMdlCache's models by interface. The document plugin's
 * list holds only its static id.
 */
using System.Collections.Generic;

using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Case;
using CMS.Business.Client;

namespace CMS.Business.Workflow {
    public class CaseWorkflowModelPlugin : IDDWorkflowModelPlugin {
        public CaseWorkflowModelPlugin() {
        }

        /// <summary>
        /// Every get returns a new list from the cache's current models; an empty cache gives an
        /// empty list.
        /// </summary>
        public List<string> DynamicModelIds {
            get {
                // list all the valid case models loaded 
                List<string> ids = new List<string>();
                foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(true).Values) {
                    // Selection is by interface, so a model that implements both the case and the
                    // client interface appears in both plugins' lists.
                    if (model is IDataDrivenCaseModel) {
                        ids.Add(model.ID);
                    }
                }
                return ids;
            }
        }

        public string StaticModelId {
            get { return "oe.case"; }
        }

        public IDDInfoDescriptor ResolveOid(int id) {
            // Lookup and the handling of unknown ids are left to the case-management session.
            return DDCaseMgmtSession.Session.GetCaseDescriptorById(id);
        }
    }
    
    public class ClientWorkflowModelPlugin : IDDWorkflowModelPlugin {
        public ClientWorkflowModelPlugin() {
        }

        public List<string> DynamicModelIds {
            get {
                // list all the valid client models loaded 
                List<string> ids = new List<string>();
                // Same filtering as the case plugin, keeping models that implement
                // IDataDrivenClientModel.
                foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(true).Values) {
                    if (model is IDataDrivenClientModel) {
                        ids.Add(model.ID);
                    }
                }
                return ids;
            }
        }

        public string StaticModelId {
            get { return "oe.client"; }
        }

        public IDDInfoDescriptor ResolveOid(int id) {
            // Resolves through the client-management session.
            return ClientMgmtSession.Session.GetClientDescriptor(id);
        }
    }
    
    public class DocumentWorkflowModelPlugin : IDDWorkflowModelPlugin {
        public DocumentWorkflowModelPlugin() {
        }

        //document model is static so this is not required but is overridden to make it clear that the document will always be on static model
        public List<string> DynamicModelIds {
            // Returns a new one-item list holding the static id, so callers always see the
            // document on that model.
            get { return new List<string> { "oe.doc" }; }
        }

        public string StaticModelId {
            get { return "oe.doc"; }
        }

        public IDDInfoDescriptor ResolveOid(int id) {
            // Resolves through the master document session.
            return DocumentMgmtSessionSingleton.MasterSession.GetDocumentDescriptor(id);
        }
    }
}
