/*
 * The workflow tool entry on the desktop. IsSupported shows the tool only if four checks pass in
 * order. First the display setting, read with DISPLAY_WORKFLOW_FEATURE_VALUE as its fallback. Then
 * a ping of the workflow session. Then READ clearance for the logged-on user. Last, the business
 * layer's support flag. Invoke opens the workflow form under the given MDI parent, with a wait
 * cursor while it loads.
 */
using System.Windows.Forms;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Forms;
using CMS.Ui.SnapIn;
using CMS.Business.Workflow;
using CMS.Business.Domain;
using CMS.Config;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow.SnapIn
{
    public class WorkflowToolSnapIn : AToolSnapIn
    {

        public const string DISPLAY_WORKFLOW_FEATURE = "cms.workflow.feature.display";
        public const bool DISPLAY_WORKFLOW_FEATURE_VALUE = true;

        public override string Title
        {
            get
            {
                return Local.Instance.GetText(8000001);
            }
        }

        public override int Group
        {
            get { return 1; }
        }

        public override int Importance
        {
            get { return 8; }
        }

        public override string IconName
        {
            get
            {
                return "Workflow";
            }
        }

        public override bool IsSupported( IUserInfo userInfo )
        {
            // The local configuration value is checked before the remote ping, so a disabled
            // feature never contacts the session.
            if (CMSConfigurationSettings.GetConfigBoolean(DISPLAY_WORKFLOW_FEATURE, DISPLAY_WORKFLOW_FEATURE_VALUE) == false)
                return false;

            if (SessionResolver.PingSession("WorkflowFeatureSession") == false)
                return false;

            // Clearance is checked for the user from Authentication, not for the userInfo
            // parameter.
            if (CMS.Ui.Workflow.Util.WorkflowUtil.Instance.HasClearence(Authentication.Instance.LoggedOnUser, "READ")==false)
                return false;

            return CMS.Business.Workflow.WorkflowUtil.Instance.IsSupported;
        }

        public override bool Invoke( IUserInfo userInfo, Form mdiParent )
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            WorkflowForm.ShowInstance( mdiParent );

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            return true;
        }
    }
}
