/*
 * Handles workflow activity requests. Any IActivityRequestInfo is accepted, and the user is not
 * consulted. Invoke hands the request to the invoke manager. When the manager reports success,
 * Invoke asks the workflow session to complete the request. Invoke always returns true with an
 * empty message, so its result does not show whether the request was completed.
 */
using System.Windows.Forms;
using CMS.Business.User;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Requests;
using CMS.Ui.SnapIn;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow.SnapIn
{
    public class InvokeActivityRequestSnapIn : ISnapIn
    {
        public InvokeActivityRequestSnapIn()
		{
		}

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
				return Local.Instance.GetText( 8000016 );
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
				return "";
			}
		}

		public bool IsSupported( object obj, IUserInfo userInfo )
		{
			return ( obj is IActivityRequestInfo );
		}

		public bool Invoke( ref object obj, IUserInfo userInfo, out string msg )
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			WorkflowFeatureSession session = BusinessAdapter.Instance.GetFeature( typeof(WorkflowFeatureSession), "WorkflowFeatureSession" ) as WorkflowFeatureSession;

			IActivityRequestInfo request = obj as IActivityRequestInfo;
			// The request is passed by ref, so the manager may replace it. Whatever the manager
			// leaves in request is what gets completed.
			if ( ActivityRequestInvokeManager.Instance.Invoke( ref request ) == true )
			{
				session.CompleteRequest( request );
			}

			msg = string.Empty;
			return true;
		}
		#endregion
	}
}
