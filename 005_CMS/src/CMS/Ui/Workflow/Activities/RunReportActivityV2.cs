/*
 * Runs a report template for the users a workflow step resolves, and validates the step's settings
 * in the designer. The selected template is kept in the Report dependency property as an ID and
 * name. Import and Export carry the template alongside the workflow package, in the import folder
 * and in a folder named after the activity. At run time the title and description are substituted
 * against the instance's source object. Users who hold none of the template's roles are dropped,
 * and each remaining user gets a request that must be confirmed. The validator checks the template
 * and the mutually exclusive recipient settings only once the activity has a parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using CMS.Business.Reports;
using CMS.Business.User;
using CMS.Data.User;
using CMS.Ui.Workflow.Editors;
using CMS.Business.Workflow;
using CMS.Config;
using log4net;
using CMS.Business.Util;
using CMS.Business.Workflow.Requests;
using System.Workflow.ComponentModel.Compiler;
using CMS.Business.DataDriven.Archive;
using CMS.Business.DataDriven;

namespace CMS.Ui.Workflow.Activities
{
    // This is the RunReportActivityV2 ... which is used within an .acaml (workflow document) and is drawn as an "object" within the WorkflowDesigner.
    //
    // =====================================================================================

    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(RunReportActivityValidatorV2))]
    [Designer(typeof(RunReportActivityDesigner))]
    public class RunReportActivityV2 : AActivityV2
    {
        /// <summary>
        /// A dependency property
        /// </summary>
        public static System.Workflow.ComponentModel.DependencyProperty ReportProperty =
            System.Workflow.ComponentModel.DependencyProperty.Register("Report",
            typeof(TemplateAttribute), typeof(RunReportActivityV2));

        /// <summary>
        /// Gets or sets the report.
        /// </summary>
        /// <value>
        /// The report.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Editor(typeof(ReportSelectorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the document that will be generated.")]
        public TemplateAttribute Report
        {
            get
            {
                // Returns null until a template has been chosen or imported; the validator and the
                // run-time code both read this same stored value.
                return ((TemplateAttribute)(this.GetValue(RunReportActivityV2.ReportProperty)));
            }
            set
            {
                this.SetValue(RunReportActivityV2.ReportProperty, value);
            }
        }

        /// <summary>
        /// Gets the Ui Category for this activity.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        public override string Category
        {
            get
            {
                // Puts this activity under the "Reports" group in the designer UI.
                return "Reports";
            }
        }

        /// <summary>
        /// Gets the ancestry (parent classes) of this activity.
        /// </summary>
        /// <value>
        /// The ancestry.
        /// </value>
        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                List<Type> results = base.Ancestry;
                // Appends the earlier RunReportActivity type to the base ancestry, so this V2
                // activity also lists that type among its ancestors.
                results.Add(typeof(RunReportActivity));
                return results;
            }
        }

        // =====================================================================================

        public RunReportActivityV2()
        {
            // Sets both the displayed Title and the toolbox name to "Run Report".
            this.InitializeComponent();
        }

        // =====================================================================================

        public override bool Import(string path, IUserInfo userInfo)
        {
            // If the base import fails, no report lookup is attempted and false is returned.
            if (!base.Import(path, userInfo))
            {
                return false;
            }

            // Only a result of exactly one report is imported; zero or several leave Report
            // unchanged and the import still succeeds.
            List<string> reports = DataManagement.GetReports(ImportPath(path));
            if (reports.Count == 1)
            {
                int reportId = -1;
                string reportName = string.Empty;
                // ImportReport fills reportId and reportName through ref; on failure the error is
                // logged and the whole import returns false without touching Report.
                if (!DataManagement.ImportReport(reports[0], ref reportId, ref reportName, userInfo))
                {
                    CMSLogger.Logger.ErrorFormat("It was not possible to import report '{0}'", reports[0]);
                    return false;
                }
                // Replaces the stored template with the ID and name returned by the import.
                Report = new TemplateAttribute() { TemplateID = reportId, TemplateName = reportName };
            }
            return true;
        }

        // =====================================================================================

        public override bool Export(string path, IUserInfo userInfo)
        {
            // A failed base export stops here, so no report file is written.
            if (!base.Export(path, userInfo))
            {
                return false;
            }

            // export the report xml
            string reportPath = string.Format("{0}\\{1}", path, Name);
            // With no template selected, or an ID that no longer resolves in the session, nothing
            // is written but the export still reports success.
            IReportInfo report = Report == null ? null : ReportsUtil.Instance.Session.Get(Report.TemplateID);
            if (report != null)
            {
                // The report is written under the export folder joined with the activity name; for
                // example path "C:\out" and Name "runReport1" give "C:\out\runReport1".
                DataManagement.ExportReport(reportPath, report);
            }
            return true;
        }

        // =====================================================================================

        /// <summary>
        /// Indicate whether this activity is available for use.
        /// </summary>
        /// <value>
        /// true if this instance is enabled; otherwise, false.
        /// </value>
        public override bool IsEnabled
        {
            get
            {
                // The activity is available unless the "cms.workflow.runreport.activity" setting
                // turns it off, with true passed as the default.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.runreport.activity", true);
            }
        }

        // =====================================================================================

        /// <summary>
        /// Called by the Activity post User resolution.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        protected override System.Workflow.ComponentModel.ActivityExecutionStatus ContinueAfterUserResolve(
            System.Workflow.ComponentModel.ActivityExecutionContext context)
        {
            try
            {
                // Any exception from the real work is logged and swallowed rather than propagated
                // out of the activity.
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            // Reached only after an exception, so a failed run always closes the activity.
            return ActivityExecutionStatus.Closed;
        }

        // =====================================================================================

        /// <summary>
        /// Called by the Activity post User resolution.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(System.Workflow.ComponentModel.ActivityExecutionContext context)
        {
            // With no resolved users there is nothing to request, so the activity closes at once.
            List<IUserInfo> users = Users;
            if (null == users || users.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            // The instance supplies the source object for substitution and for each request, and
            // the owner who receives tracking messages about rejected users.
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (null == instance)
            {
                return ActivityExecutionStatus.Closed;
            }

            // substitute the text in the instance
            List<string> values = new List<string>() { Title, Description };
            // Title and description are substituted in one call and read back by position, so the
            // list order matters: index 0 is the title and index 1 the description.
            values = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, values, null, null);
            string title = values[0];
            string description = values[1];

            // A broadcastId of -1 is tracked as a request by the first resolved user; any other
            // value is tracked as a broadcast to the User group, recorded under the empty user.
            if (broadcastId == -1)
            {
                TrackData(new UserActionTrackData(users[0], Name, title, string.Format("Requesting Report execution of '{0}' by {1}.", title, users[0].FriendlyName)));
            }
            else
            {
                TrackData(new UserActionTrackData(UserInfo.EmptyUser, Name, title, string.Format("Broadcasting request for Report execution of '{0}' to '{1}' users.", title, User)));
            }

            List<IUserInfo> combined = new List<IUserInfo>();
            foreach (IUserInfo user in users)
            {
                // does the user have sufficient rights to execute the Report?
                IReportInfo reportInfo = ReportsUtil.Instance.Session.Get(Report.TemplateID);
                // Report is dereferenced here without a null check, so a missing template throws
                // and the wrapper closes the activity; a template ID the session cannot find only
                // skips that user and sends a message to the instance owner.
                if (null == reportInfo)
                {
                    TrackData(new UserActionTrackData(instance.InstanceOwner, Name, title, string.Format("{0} - The Report Template {1} is not valid for user {2}.", Title, Report.TemplateName, user.FriendlyName)));
                    continue;
                }

                bool roleValid = false;
                // A user passes on holding any one of the template's roles; a template with no
                // roles rejects every user.
                foreach (string role in reportInfo.UserRoles)
                {
                    if (user.HasRole(role))
                    {
                        roleValid = true;
                        break;
                    }
                }

                if (!roleValid)
                {
                    TrackData(new UserActionTrackData(instance.InstanceOwner, Name, title, string.Format("{0} - The Report Template '{1}' is not security accessible by '{2}'.", Title, reportInfo.Name, user.FriendlyName)));
                    continue;
                }

                // Filtering finishes for all users before any request is issued, so all rejection
                // messages are tracked first.
                combined.Add(user);
            }

            foreach (IUserInfo user in combined)
            {
                // Each request gets a fresh ID from UidGenerater and carries the substituted
                // title, the broadcast settings and the template ID.
                IActivityRequestInfo request = new RunReportActivityRequestInfo(
                    UidGenerater.Instance.Next,
                    title,
                    WorkflowInstanceId,
                    instance.SourceObject,
                    Broadcast,
                    broadcastId,
                    user,
                    Report.TemplateID);
                // If a request cannot be issued, the activity closes and later users get no
                // request; requests already issued stay issued.
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description))
                {
                    return ActivityExecutionStatus.Closed;
                }

                // Any status from ConfirmRequest other than Executing is returned at once and ends
                // the loop.
                ActivityExecutionStatus status = ConfirmRequest(context, request);
                if (status != ActivityExecutionStatus.Executing)
                {
                    return status;
                }
            }

            // Executing keeps the activity open after every eligible user's request has been
            // issued and confirmed.
            return ActivityExecutionStatus.Executing;
        }

        // =====================================================================================

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Run Report";
        }
    };

    /// <summary>
    /// Validator class for the RunReport Activity.
    /// </summary>
    public class RunReportActivityValidatorV2 : System.Workflow.ComponentModel.Compiler.ActivityValidator
    {
        // =====================================================================================

        public override System.Workflow.ComponentModel.Compiler.ValidationErrorCollection Validate(
            System.Workflow.ComponentModel.Compiler.ValidationManager manager, object obj)
        {
            // Null arguments throw ArgumentNullException, and an object that is not a
            // RunReportActivityV2 throws ArgumentException instead of producing a validation
            // error.
            if (null == manager)
            {
                throw new ArgumentNullException("manager");
            }

            if (null == obj)
            {
                throw new ArgumentNullException("obj");
            }

            RunReportActivityV2 task = obj as RunReportActivityV2;
            if (task == null)
            {
                throw new ArgumentException("This validator can only be used by the RunReportActivity", "obj");
            }

            // Errors from the base validator come first, and the checks below append to the same
            // collection.
            ValidationErrorCollection results = base.Validate(manager, obj);

            // Keep this check!  If we do not have this check then the Xoml attribute/element which contains this object must contain specific child elements
            if (task.Parent != null)
            {
                // A template ID of -1 counts as no template, which is the same value Import starts
                // with before ImportReport fills it.
                if ((null == task.Report) || (task.Report.TemplateID == -1))
                {
                    results.Add(new ValidationError(string.Format("{0} - A Report Template must be provided.", task.Title), 0));
                }

                // The role check runs only when a User type is set and a template exists; a
                // template with ID -1 still reaches SupportsRole.
                if (!string.IsNullOrEmpty(task.User) && (null != task.Report))
                {
                    if (!ReportsUtil.Instance.Session.SupportsRole(task.Report.TemplateID, task.User))
                    {
                        results.Add(new ValidationError(string.Format("{0} - The Report Template '{1}' is not security accessible to users of type '{2}'.", task.Title, task.Report.TemplateName, task.User), 0));
                    }
                }

                // Broadcast excludes Automatic, User Attribute and User Name, and User Name also
                // excludes User Attribute; every check runs, so one activity can report several
                // errors at once, all with error number 0.
                if ((task.Broadcast) && (task.Automatic))
                {
                    results.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", task.Title), 0));
                }

                if ((task.Broadcast) && (task.UserAttribute != null) && (!string.IsNullOrEmpty(task.UserAttribute.Attribute)))
                {
                    results.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", task.Title), 0));
                }

                if ((task.Broadcast) && (!string.IsNullOrEmpty(task.UserName)))
                {
                    results.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", task.Title), 0));
                }

                if ((!string.IsNullOrEmpty(task.UserName)) && (task.UserAttribute != null) && (!string.IsNullOrEmpty(task.UserAttribute.Attribute)))
                {
                    results.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", task.Title), 0));
                }

            }

            // An empty collection means the activity passed validation.
            return results;
        }
    }
}
