/*
 * Shows the workflow instances attached to an object. Support is decided by
 * WorkflowMenuSnapIn.IsSupported, so this item and the start-workflow item accept the same
 * objects. Documents are loaded in full and their library is looked up. In a feature library named
 * WorkflowTemplates, the document's own instances are shown. In any other library the user gets a
 * not-applicable message. Documents without a library, and all other objects, are resolved by
 * WorkflowSourceObjectBroker to a descriptor whose instances are then shown.
 */
using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Case;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Data.Workflow;
using CMS.Ui.Desktop;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Forms;
using CMS.Ui.SnapIn;
using CMS.Business.DataDriven.Case;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow.SnapIn
{
	public class ShowWorkflowInstancesSnapIn : ISnapIn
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
				return Local.Instance.GetText( 8000012 );
			}
        }

        public int Group
        {
            get { return 2; }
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

        public bool IsSupported(object obj, IUserInfo userInfo) {
            // A new WorkflowMenuSnapIn is created on each call, and only obj and userInfo are
            // passed to it.
            WorkflowMenuSnapIn workflowMenu = new WorkflowMenuSnapIn();
            return workflowMenu.IsSupported(obj, userInfo);
		}
    
		public bool Invoke( ref object obj, IUserInfo userInfo, out string msg )
		{
			// handle DMS documents here
			if ( obj is IDocumentInfo || obj is IDocumentInfoDescriptor )
			{
				IDocumentInfo doc = obj as IDocumentInfo;
				if ( doc == null )
					doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument( (obj as IDocumentInfoDescriptor).ID, null );

				// not going to get a proper client doc(ID) because they do not really work here
				// so forget about the 'workfows for a client document'. 
				// Need to open client, then the document/workflow

                IDocumentLibraryInfo library = DocumentLibraryUtil.Instance.Session.FindByPrimaryKey(doc.InfoID);
				// When no library is found, control falls through to the broker path below.
				if ( library != null )
				{
					// The library name must match exactly, including case, unlike the .xoml
					// extension tests elsewhere.
					if ( library.IsFeature && library.Name == "WorkflowTemplates" )
					{
						WorkflowInstanceForm.ShowInstance( doc.ID );
                        msg = string.Empty;
                        return true;
                    }
                    else
                    {
                        msg = "Workflow is not applicable to this object.";
                        return true;
                    }
				}
            }

            // The broker derives an id and a model id from the object. An empty model id, or a
            // descriptor that cannot be resolved, returns false.
            int sourceId= WorkflowSourceObjectBroker.Instance.GetIdFromGenericObject(obj);
            string modelId = WorkflowSourceObjectBroker.Instance.GetModelIdFromGenericObject(obj);
            if (string.IsNullOrEmpty(modelId)) {
                msg = "It is not possible to invoke a Workflow on this object";
                return false;
            }

            IDDInfoDescriptor sourceDescriptor = WorkflowSourceObjectBroker.Instance.Resolve(sourceId, modelId);
            if(sourceDescriptor == null){
                 msg = "It is not possible to invoke a Workflow on this object";
                return false;
            }

            WorkflowInstanceForm.ShowInstance(sourceDescriptor);
            msg = string.Empty;
            return true;
		}

        #endregion
    }
}
