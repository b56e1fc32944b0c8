/*
 * The start-workflow menu item. IsSupported accepts these objects: descriptors of case, client or
 * document; data-driven infos that are case, client, document or document shortcut; anything whose
 * model is the entity model or a model aggregated under it; and anything whose broker-derived
 * model id matches a workflow model plugin. Invoke refuses documents that belong to a library.
 * Other objects are resolved through WorkflowSourceObjectBroker to a descriptor, and
 * WorkflowStartForm opens for it as an MDI child. ShowWorkflowInstancesSnapIn reuses IsSupported.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Case;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Data.Workflow;
using CMS.Ui.Desktop;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Forms;
using CMS.Ui.SnapIn;
using CMS.Business.DataDriven.Case;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow.SnapIn
{
	public class WorkflowMenuSnapIn : ISnapIn
	{
        
		#region ISnapIn Members

		public string Product
		{
			get
			{
				return Local.Instance.GetText( 8000001 );
			}
		}

		public string Title
		{
			get
			{
				return Local.Instance.GetText( 8000003 );
			}
        }

        public int Group
        {
            get { return 1; }
        }

        public int Importance
        {
            get { return 1; }
        }

        public string IconName {
            get {
                return "Case";
            }
        }

        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            IDDInfoDescriptor descriptor = obj as IDDInfoDescriptor;
            if (descriptor != null)
            {
                // The entity model id is compared with ignoreCase set to true, so "ENTITY" and
                // "entity" both match.
                if (descriptor is ICaseInfoDescriptor || descriptor is IClientInfoDescriptor || descriptor is IDocumentInfoDescriptor || string.Compare(descriptor.ModelId, KnownDataDrivenEntities.ENTITY, true) == 0)
                {
                    return true;
                }

                // Each model aggregated under the entity model also qualifies, matched by id
                // without regard to case.
                foreach (IDataDrivenModel model in EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY, true))
                {
                    if (string.Compare(model.ID, descriptor.ModelId, true) == 0)
                    {
                        return true;
                    }
                }
            }
            else
            {
                IDataDrivenInfo dataDriveniInfo = obj as IDataDrivenInfo;
                if (dataDriveniInfo != null)
                {
                    if (dataDriveniInfo is IDataDrivenCaseInfo || dataDriveniInfo is IClientInfo || dataDriveniInfo is IDocumentInfo ||  dataDriveniInfo is IDocumentShortcutInfo || string.Compare(dataDriveniInfo.ModelId, KnownDataDrivenEntities.ENTITY, true) == 0)
                    {
                        return true;
                    }

                    foreach (IDataDrivenModel model in EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY, true))
                    {
                        if (string.Compare(model.ID, dataDriveniInfo.ModelId, true) == 0)
                        {
                            return true;
                        }
                    }
                }
            }

            // Reached when the type and entity tests above do not match, or when obj is neither a
            // descriptor nor a data-driven info.
            string modelId = WorkflowSourceObjectBroker.Instance.GetModelIdFromGenericObject(obj);
            if (string.IsNullOrEmpty(modelId))
            {
                return false;
            }
            foreach (IDDWorkflowModelPlugin plugin in WorkflowModelPluginsCache.Instance.Plugins)
            {
                // A plugin matches when its dynamic ids contain the model id, or when its static
                // id equals the model id ignoring case.
                if (plugin.DynamicModelIds.Contains(modelId) || string.Compare(plugin.StaticModelId, modelId, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        public bool Invoke( ref object obj, IUserInfo userInfo, out string msg )
		{
            if (obj is IDocumentInfo || obj is IDocumentInfoDescriptor) {
                IDocumentInfo doc = obj as IDocumentInfo;
                if (doc == null)
                    doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument((obj as IDocumentInfoDescriptor).ID, null);

                // not going to get a proper client doc(ID) because they do not really work here
                // so forget about the 'workfows for a client document'. 
                // Need to open client, then the document/workflow

                IDocumentLibraryInfo library = DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(doc.InfoID) ?
                    DocumentLibraryUtil.Instance.LibraryCache[doc.InfoID] : DocumentLibraryUtil.Instance.Session.FindByPrimaryKey(doc.InfoID);
                // The library is taken from LibraryCache when its key is present, otherwise from
                // the session. Any library found ends Invoke with a refusal that still returns
                // true, so only documents without a library reach the broker path.
                if (library != null)
                {
                    msg = "Workflow cannot be started for this object.";
                    return true;
                }
            } 
            int sourceId = WorkflowSourceObjectBroker.Instance.GetIdFromGenericObject(obj);
            string modelId = WorkflowSourceObjectBroker.Instance.GetModelIdFromGenericObject(obj);
            // An empty model id, or a descriptor the broker cannot resolve, ends Invoke with false
            // and the same message.
            if (string.IsNullOrEmpty(modelId))
            {
                msg = "It is not possible to invoke a Workflow on this object";
                return false;
            }

            IDDInfoDescriptor sourceDescriptor = WorkflowSourceObjectBroker.Instance.Resolve(sourceId, modelId);
            if (sourceDescriptor == null)
            {
                msg = "It is not possible to invoke a Workflow on this object";
                return false;
            }
            
            // The form receives the resolved descriptor, not the object that was clicked.
            WorkflowStartForm form = new WorkflowStartForm();
            form.SourceObject = sourceDescriptor;

            //Form settings
            form.StartPosition = FormStartPosition.CenterParent;
            form.MdiParent = DesktopMdiParent.Instance.MdiParent;
            form.Show();

            msg = string.Empty;
            return true;
		}

		
		#endregion
	}
}
