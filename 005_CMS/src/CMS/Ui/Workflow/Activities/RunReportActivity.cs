/*
 * Defines a workflow activity that runs a stored report, plus its validator, designer and colour
 * theme. When the activity executes, it first finds the user who acts on it, asking the base class
 * to resolve one if needed. It then loads the report's information and checks that the user holds
 * one of the report's roles. If so, it issues a run-report request to the instance data manager.
 * Import and Export move the chosen report to and from a folder alongside the activity. The
 * validator checks the same template and role rules at design time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;

using CMS.Business.Doc;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Reports;
using CMS.Business.Security;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Workflow activity that issues a request to run the report named by Report for the acting
    /// user. The validator and designer are attached through the attributes above.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(RunReportActivityValidator))]
    [Designer(typeof(RunReportActivityDesigner))]
    public class RunReportActivity : AActivity
    {
        #region Dependency Properties

        /// <summary>
        /// Backing store for Report; the workflow runtime keeps the value per activity instance.
        /// </summary>
        public static DependencyProperty ReportProperty
            = DependencyProperty.Register("Report", typeof(TemplateAttribute), typeof(RunReportActivity));

        #endregion

        #region Properties
        /// <summary>
        /// Content serialization lets the designer save the template's ID and name together, and
        /// the editor lets a user pick one.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(ReportSelectorTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the document that will be generated.")]
        public TemplateAttribute Report
        {
            get
            {
                return (TemplateAttribute)base.GetValue(ReportProperty);
            }
            set
            {
                base.SetValue(ReportProperty, value);
            }
        }

        public override string Category
        {
            get
            {
                return "Reports";
            }
        }
        #endregion

        #region C'Tors
        public RunReportActivity()
        {
            InitializeComponent();
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Calls the base import first and stops if it fails. The activity's report is replaced
        /// only when the import folder holds exactly one report. With zero or several reports,
        /// Report is left as it was and the method still returns true.
        /// </summary>
        public override bool Import(string path, IUserInfo userInfo)
        {
            if (!base.Import(path, userInfo))
            {
                return false;
            }
            List<string> reports = DataManagement.GetReports(ImportPath(path));
            if (reports.Count == 1)
            {
                // Starts at -1, the same value the validator treats as "no template", until
                // ImportReport fills it in.
                int reportId = -1;
                string reportName = string.Empty;
                if (!DataManagement.ImportReport(reports[0], ref reportId, ref reportName, userInfo))
                {
                    CMSLogger.Logger.ErrorFormat("It was not possible to import report '{0}'", reports[0]);
                    return false;
                }
                TemplateAttribute ta = new TemplateAttribute();
                ta.TemplateID = reportId;
                ta.TemplateName = reportName;
                this.Report = ta;
            }

            return true;
        }

        public override bool Export(string path, IUserInfo userInfo)
        {
            if (!base.Export(path, userInfo))
            {
                return false;
            }
            // Target is the export path joined with the activity name, e.g. path "out" and Name
            // "act1" give "out\act1".
            string report = string.Format(@"{0}\{1}", path, this.Name);
            // A missing Report, or an ID the report session no longer knows, exports nothing but
            // still returns true.
            IReportInfo reportInfo = this.Report == null ? null : ReportsUtil.Instance.Session.Get(this.Report.TemplateID);

            if (reportInfo != null)
            {
                DataManagement.ExportReport(report, reportInfo);
            }

            return true;
        }


        public override bool IsEnabled
        {
            get
            {
                // Reads a configuration switch that defaults to enabled when the key is absent.
                return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.workflow.runreport.activity", true);
            }
        }
        #endregion

        #region Execution

        /// <summary>
        /// With no user yet, resolution is requested and the work continues later in
        /// ContinueAfterUserResolve; otherwise that method runs straight away.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            // Determine which user takes this activity initially
            IUserInfo currentUser = WorkflowInstanceDataManager.Instance.GetUser(this);
            return (currentUser == null ? RequestUserResolve(context) : ContinueAfterUserResolve(context));
        }

        /// <summary>
        /// Runs once a user is known. It checks the workflow instance, the report and the user's
        /// role, in that order, then issues the request. Failures that only need recording close
        /// the activity, while a missing user or a failed request cancels it.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            IUserInfo currentUser = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (currentUser == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            // Get the Workflow Instance
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            if (instance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Report is read without a null check, so this step relies on the validator having
            // required a template.
            IReportInfo reportInformation = ReportsUtil.Instance.Session.Get(this.Report.TemplateID);

            if (reportInformation == null)
            {
                TrackData(new UserActionTrackData(instance.InstanceOwner, Title, string.Format("{0} - The Report Template is not valid.", Title)));
                return ActivityExecutionStatus.Closed;
            }

            // Determine if the users user type has permissions to use the reporting tool.
            bool roleMatch = false;
            // The user passes if they hold any one of the report's roles. A report with no roles
            // listed never matches, so it is reported as inaccessible.
            foreach (string roleName in reportInformation.UserRoles)
            {
                if (currentUser.HasRole(roleName))
                {
                    roleMatch = true;
                    break;
                }
            }

            if (!roleMatch)
            {
                TrackData(new UserActionTrackData(
                    instance.InstanceOwner, Title,
                    string.Format("{0} - The Report Template '{1}' is not security accessible to users of type '{2}'.",
                            Title, reportInformation.Name, this.User)));
                return ActivityExecutionStatus.Closed;
            }

            // Substitutes values from the workflow's source object into Title to form the name
            // shown on the request.
            string documentName = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, Title);
            IActivityRequestInfo request = new RunReportActivityRequestInfo(UidGenerater.Instance.Next, documentName,
                this.WorkflowInstanceId, instance.SourceObject, currentUser, Report.TemplateID);
            if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request))
            {
                return ActivityExecutionStatus.Canceling;
            }

            // The request is handed back to the base class together with the context, and its
            // returned status becomes this activity's status.
            return ConfirmRequest(context, request);
        }


        #endregion Execution

        #region Initialization

        /// <summary>
        /// Title and toolbox name get the same text. Title is also used in tracking messages and as
        /// the template for the request's document name.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = base.toolboxName = "Run Report";
        }
        #endregion Initialization
    }

    /// <summary>
    /// Design-time checks for RunReportActivity. An activity not yet placed in a workflow (Parent
    /// null) only gets the base checks.
    /// </summary>
    public class RunReportActivityValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            RunReportActivity activity = obj as RunReportActivity;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by the RunReportActivity", "obj");
            }
            ValidationErrorCollection baseErrors = base.Validate(manager, obj);
            if (activity.Parent != null)
            {
                // A null Report and a TemplateID of -1 are both treated as no report chosen.
                if (activity.Report == null || activity.Report.TemplateID == -1)
                {
                    baseErrors.Add(new ValidationError(
                        string.Format("{0} - A Report Template must be provided.",
                        activity.Title), 0));
                }
                // The role check runs only when a user type is set. It goes through the report
                // session's SupportsRole rather than the role list used at run time.
                if (!string.IsNullOrEmpty(activity.User) && activity.Report != null)
                {
                    if(!ReportsUtil.Instance.Session.SupportsRole(activity.Report.TemplateID, activity.User))
                    {
                        baseErrors.Add(new ValidationError(
                            string.Format("{0} - The Report Template '{1}' is not security accessible to users of type '{2}'.",
                                activity.Title, activity.Report.TemplateName, activity.User), 0));
                    }
                }
            }

            return baseErrors;
        }
    }

    [ActivityDesignerTheme(typeof(RunReportActivityTheme))]
    public class RunReportActivityDesigner : AActivityDesigner
    {
        #region C'Tors

        public RunReportActivityDesigner() { }

        #endregion
    }

    /// <summary>
    /// Draws the activity with a diagonal gradient from WhiteSmoke to a fixed colour, with a gray
    /// border.
    /// </summary>
    public class RunReportActivityTheme : ActivityDesignerTheme
    {
        public RunReportActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = ColorTranslator.FromHtml("#FFC125");
            this.BorderColor = Color.Gray;
        }
    }
}
