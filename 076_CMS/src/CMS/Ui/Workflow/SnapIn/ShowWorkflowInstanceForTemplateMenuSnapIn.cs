/*
 * Shows the workflow instances of a workflow template document. A full document or a document
 * descriptor is supported when its name ends in .xoml, compared without regard to case. Invoke
 * opens the instance view for that document's id. Any exception is logged and turned into a
 * message that returns false, and the wait cursor is restored on every path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Data.Workflow;
using CMS.Ui.Desktop;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Forms;

using CMS.Business.Notification;
using CMS.Business.Domain;
using CMS.Ui.SnapIn;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow.SnapIn
{
	public class ShowWorkflowInstanceForTemplateMenuSnapIn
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
                return Local.Instance.GetText(8000012);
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
            if((!(obj is IDocumentInfoDescriptor) && !(obj is IDocumentInfo))) return false;
            string name = obj is IDocumentInfo ? (obj as IDocumentInfo).Name : (obj as IDocumentInfoDescriptor).Name;
            // Example: "Flow.XOML" yields ".XOML", which compares equal to ".xoml". A name with no
            // extension yields an empty extension and is rejected.
            if(System.Collections.CaseInsensitiveComparer.Default.Compare(Path.GetExtension(name), ".xoml") != 0)
                return false;
            return true;

        }

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg) {
            try {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                if((!(obj is IDocumentInfoDescriptor) && !(obj is IDocumentInfo))) {
                    msg = "Invoke data is incorrect.";
                    return false;
                }
                // IDocumentInfo is tested first, so an object implementing both interfaces uses
                // its IDocumentInfo ID.
                int docId = obj is IDocumentInfo ? (obj as IDocumentInfo).ID : (obj as IDocumentInfoDescriptor).ID;
                WorkflowInstanceForm.ShowInstance(docId);
                msg = string.Empty;
                return true;
            } catch(Exception ex) {
                CMSLogger.Logger.Error(ex);
                msg = "An unexpected problem occurred while attempting to show workflow instances.";
                return false;
                }
            finally {
                // Runs after both the success return and the error return, so the default cursor
                // always comes back.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Maps an object to an IInfo. An object that already is one is returned as it is. A client
        /// or case descriptor is loaded by id through the business adapter. Any other object yields
        /// null.
        /// </summary>
        IInfo GetIInfo(object obj) {
            if(obj is IInfo)
                return obj as IInfo;
            else if(obj is IClientInfoDescriptor)
                return BusinessAdapter.Instance.Client.GetClientByID((obj as IClientInfoDescriptor).ID);
            else if(obj is ICaseInfoDescriptor)
                return BusinessAdapter.Instance.Case.GetCaseByCaseID((obj as ICaseInfoDescriptor).ID);
            return null;
        }
		#endregion
	}
}
