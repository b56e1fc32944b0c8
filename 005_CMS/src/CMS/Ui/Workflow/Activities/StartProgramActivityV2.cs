/*
 * Defines a workflow activity that starts an external program, plus the validator that checks its
 * configuration. When RunSite is Server, Execute starts the process on the machine running the
 * workflow, can wait for it, records a tracking entry and closes. Otherwise the base activity
 * takes over, and ContinueAfterUserResolve builds one request per resolved user carrying the
 * program, the arguments and the wait flag. The activity then stays Executing until
 * AfterProgramStarted takes the reply off its queue and closes it. Both paths read the workflow
 * instance's source object; when TextSubstituteArguments is set, SubstituteArguments fills that
 * object's attributes into the arguments and requotes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Config;
using CMS.Data.User;
using CMS.Ui.Workflow.Editors;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Windows.Forms.Design;

namespace CMS.Ui.Workflow.Activities
{
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(StartProgramActivityValidatorV2))]
    [Designer(typeof(StartProgramActivityDesigner))]
    public class StartProgramActivityV2 : AActivityV2
    {
        /// <summary>
        /// Each registered dependency property stores the value behind the matching CLR property
        /// below, so the workflow runtime and designer can read and serialize it.
        /// </summary>
        public static readonly DependencyProperty ProgramProperty =
            DependencyProperty.Register("Program", typeof(string), typeof(StartProgramActivityV2));
        public static readonly DependencyProperty ArgumentsProperty =
            DependencyProperty.Register("Arguments", typeof(string), typeof(StartProgramActivityV2));
        public static readonly DependencyProperty TextSubstituteArgumentsProperty =
            DependencyProperty.Register("TextSubstituteArguments", typeof(bool), typeof(StartProgramActivityV2));
        public static readonly DependencyProperty RunSiteProperty =
            DependencyProperty.Register("RunSite", typeof(RunSite), typeof(StartProgramActivityV2));
        public static readonly DependencyProperty WaitProperty =
            DependencyProperty.Register("Wait", typeof(bool), typeof(StartProgramActivityV2));

        // =====================================================================================

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Category("Program")]
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.Editor(typeof(TextTypeEditor), typeof(global::System.Drawing.Design.UITypeEditor))]
        [global::System.ComponentModel.Description("This is the name of the program to be started. It name must refer to a program contained within the systems path environment variable, or explicitly define the full pathname to where the program is installed.")]
        public string Program
        {
            get
            {
                return (string)GetValue(StartProgramActivityV2.ProgramProperty);
            }
            set
            {
                SetValue(StartProgramActivityV2.ProgramProperty, value);
            }
        }

        // =====================================================================================

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Category("Program")]
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.Editor(typeof(TextTypeEditor), typeof(global::System.Drawing.Design.UITypeEditor))]
        [global::System.ComponentModel.Description("These are the arguments that will be passed to the program. When configured the Attributes of the source object may be passed using the Text Substitution mechanism.")]
        public string Arguments
        {
            get
            {
                return (string)GetValue(StartProgramActivityV2.ArgumentsProperty);
            }
            set
            {
                SetValue(StartProgramActivityV2.ArgumentsProperty, value);
            }
        }

        // =====================================================================================

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Category("Program")]
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.Description("These are the arguements that will be passed to the program. Attributes of the source object may be passed using the Text Substitution mechanism.")]
        public bool TextSubstituteArguments
        {
            get
            {
                return (bool)GetValue(StartProgramActivityV2.TextSubstituteArgumentsProperty);
            }
            set
            {
                SetValue(StartProgramActivityV2.TextSubstituteArgumentsProperty, value);
            }
        }

        // =====================================================================================

        /// <summary>
        /// Gets or sets a value determining where the program will be executed: client or server.
        /// </summary>
        /// <value>
        /// A value determining where the program will be executed: client or server.
        /// </value>
        [global::System.ComponentModel.RefreshProperties(RefreshProperties.Repaint)]
        [global::System.ComponentModel.Category("Program")]
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.Description("This indicates whether the watch tash should be before or after the date attribute.")]
        [global::System.ComponentModel.DefaultValue("")]
        public RunSite RunSite
        {
            get
            {
                return (RunSite)GetValue(StartProgramActivityV2.RunSiteProperty);
            }
            set
            {
                SetValue(StartProgramActivityV2.RunSiteProperty, value);
            }
        }

        // =====================================================================================

        /// <summary>
        /// Gets or sets a value determining whether or not the workflow should wait until the program executes.
        /// </summary>
        /// <value>
        /// A value determining whether or not the workflow should wait until the program executes.
        /// </value>
        [global::System.ComponentModel.RefreshProperties(RefreshProperties.Repaint)]
        [global::System.ComponentModel.Category("Program")]
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.Description("This determines whether or not the workflow should wait for the program to complete")]
        [global::System.ComponentModel.DefaultValue("")]
        public bool Wait
        {
            get
            {
                return (bool)GetValue(StartProgramActivityV2.WaitProperty);
            }
            set
            {
                SetValue(StartProgramActivityV2.WaitProperty, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StartProgramActivityV2"/> class.
        /// </summary>
        public StartProgramActivityV2()
        {
            // Sets the defaults: title "Start Program", run on the server, no waiting, no
            // substitution, and empty program and arguments.
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the Ui Category for this activity.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Workflow";
            }
        }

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
                // Unless the configuration sets this key, the activity counts as enabled.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.startprogram.activity", true);
            }
        }

        /// <summary>
        /// To be overridden by library writer. This is the logic that the Activity executes when the 
        /// Workflow.Runtime executes flow through this Activity 
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override System.Workflow.ComponentModel.ActivityExecutionStatus Execute(
            System.Workflow.ComponentModel.ActivityExecutionContext context)
        {
            // Only the Server run site is handled here; every other value goes to the base
            // activity's Execute.
            if (RunSite == CMS.Ui.Workflow.Activities.RunSite.Server)
            {
                // Run on the sever and close the activity
                try
                {
                    // substitute the text in the instance
                    WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                    // With no instance data there is no source object to substitute from, so the
                    // activity closes without starting anything.
                    if (null == instance)
                    {
                        return ActivityExecutionStatus.Closed;
                    }

                    Process process = new Process();
                    process.StartInfo.FileName = Program;
                    // With substitution off, Arguments is passed as the command line exactly as
                    // typed. With it on, it is tokenised and requoted first.
                    process.StartInfo.Arguments = !TextSubstituteArguments ? Arguments : SubstituteArguments(instance.SourceObject);
                    process.Start();

                    // Without Wait the activity moves on as soon as the process has started.
                    if (Wait)
                    {
                        // OK, wait until the process exits
                        if (!process.WaitForExit(CMSConfigurationSettings.GetConfigInt("cms.workflow.waitforexit.timeout", 360000)))
                        {
                            CMSLogger.Logger.WarnFormat("{0} did not completed within the wait period", WorkflowInstanceId.ToString());
                        }
                    }

                    // The tracking entry is attributed to the logged-on user, or to the empty user
                    // if that id is not found.
                    IUserInfo user = UserDataSession.Instance.FindByPrimaryKey(UserLogonContextHelper.LogonContext.UserId);
                    StringBuilder result = new StringBuilder();
                    result.AppendFormat("Successfully launched '{0}'", Program);
                    // The message shows the configured Arguments text, not the substituted command
                    // line.
                    if (!String.IsNullOrWhiteSpace(Arguments))
                    {
                        result.AppendFormat(" with arguments '{0}'", Arguments);
                    }
                    TrackData(new UserActionTrackData(user == null ? UserInfo.EmptyUser : user, Name, Title, result.ToString()));
                }
                catch (Exception ex)
                {
                    // Any failure is logged only as a warning, and the activity still closes, so
                    // the workflow carries on even if the program never started.
                    CMSLogger.Logger.Warn(ex);
                }
                return ActivityExecutionStatus.Closed;
            }
            else
            {
                return base.Execute(context);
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
            // Errors from issuing requests are logged and the activity closes, so an exception
            // does not escape into the workflow runtime.
            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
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
            // If no users were resolved there is nobody to send a request to, so the activity
            // closes at once.
            var users = Users;
            if (null == users || users.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            var instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (null == instance)
            {
                return ActivityExecutionStatus.Closed;
            }

            // substitute the text in the instance
            var values = new List<string> { Title, Description };

            // Title and Description are substituted together and read back by position, so the
            // list order must stay Title first, Description second.
            values = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, values, null, null);
            var title = values[0];
            var description = values[1];

            foreach (var user in users)
            {
                // The arguments are substituted inside the loop, once for each user, all from the
                // same source object.
                var args = !TextSubstituteArguments ? Arguments : SubstituteArguments(instance.SourceObject);

                // The request takes a fresh unique id each time, so every user's request can be
                // told apart even though they share the title, program and arguments.
                IActivityRequestInfo request = new StartProgramActivityRequestInfo(
                    UidGenerater.Instance.Next,
                    title,
                    WorkflowInstanceId,
                    instance.SourceObject,
                    Broadcast,
                    broadcastId,
                    user,
                    Program,
                    args,
                    Wait);
                // If a request cannot be issued, the activity closes at once. Requests already
                // issued to earlier users in the loop are left as they are.
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description))
                {
                    return ActivityExecutionStatus.Closed;
                }

                // ConfirmRequest registers AfterProgramStarted as the callback for the reply. Any
                // status other than Executing stops the loop and is returned as is.
                ActivityExecutionStatus status = ConfirmRequest(context, request, AfterProgramStarted);
                if (status != ActivityExecutionStatus.Executing)
                {
                    return status;
                }
            }

            // Executing keeps the activity open; it closes later in AfterProgramStarted.
            return ActivityExecutionStatus.Executing;
        }

        // =====================================================================================

        /// <summary>
        /// Configures the queue.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Workflow.ComponentModel.QueueEventArgs"/> instance containing the event data.</param>
        private void AfterProgramStarted(object sender, QueueEventArgs e)
        {
            try
            {
                // The sender is expected to be the execution context; the queue lookup, removal
                // and closing all go through it.
                var context = sender as ActivityExecutionContext;
                WorkflowQueue queue = GetQueue(context, e.QueueName);
                // Even when the queue is missing, the activity is closed so the workflow does not
                // stay waiting.
                if (null == queue)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName?.ToString());
                    context.CloseActivity();
                    return;
                }
                // The queued item is taken off and discarded; only its arrival matters. Then the
                // queue is removed and the activity closes.
                queue.Dequeue();
                RemoveQueue(context, e.QueueName);
                context.CloseActivity();
            }
            catch (Exception ex)
            {
                // On failure the activity is still closed if the sender is a context. The
                // null-conditional call avoids a second exception when it is not.
                CMSLogger.Logger.Error(ex);
                (sender as ActivityExecutionContext)?.CloseActivity();
            }
        }

        // =====================================================================================

        /// <summary>
        /// Substitutes each argument of Arguments on its own and quotes what needs it, so that a
        /// value of the source object stays one argument, whatever spaces or quotes it holds.
        /// </summary>
        /// <param name="sourceObject">The source object whose attributes fill the tags.</param>
        /// <returns>The command line of the substituted arguments.</returns>
        private string SubstituteArguments(CMS.Business.DataDriven.IDDInfoDescriptor sourceObject)
        {
            // An argument ends at white space outside quotes and outside a tag's brackets.
            var args = new List<string>();
            // A token is a run of quoted text, bracketed tags (<>, [], {}, «») or other non-space,
            // non-quote characters. For example, -f "a b" /t:[Doc Title] gives three tokens: -f,
            // "a b" and /t:[Doc Title].
            foreach (Match match in Regex.Matches(Arguments, @"(?:""[^""]*""|<[^>]*>|\[[^\]]*\]|\{[^}]*\}|«[^»]*»|[^\s""])+"))
            {
                // Quote marks only group text, so they are stripped: "a b" becomes a b. As a
                // result, Arguments itself cannot pass a literal quote through.
                args.Add(match.Value.Replace("\"", string.Empty));
            }
            // The whole token list is substituted in one call, and each entry becomes one argument
            // of the final command line.
            args = DocumentLibraryUtil.Instance.TextSubstitution(sourceObject, args, null, null);
            for (int i = 0; i < args.Count; i++)
            {
                // An argument needs quoting if it is empty or contains a space, tab or quote.
                // Anything else is passed as it is.
                if (args[i].Length == 0 || args[i].IndexOfAny(new[] { ' ', '\t', '"' }) >= 0)
                {
                    // Backslashes before a quote, and at the end, are doubled and each quote is escaped.
                    args[i] = "\"" + Regex.Replace(Regex.Replace(args[i], @"(\\*)""", @"$1$1\"""), @"(\\+)$", "$1$1") + "\"";
                }
            }
            // Arguments are joined with single spaces, so extra white space in the original
            // Arguments is not kept.
            return string.Join(" ", args);
        }

        // =====================================================================================

        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Start Program";
            this.Wait = this.TextSubstituteArguments = false;
            this.RunSite = RunSite.Server;
            this.Arguments = this.Program = string.Empty;
        }
    }

    /// <summary>
    /// Checks a StartProgramActivityV2 when a workflow is designed or compiled. The errors it adds
    /// hold the activity title, so each can be traced to its activity.
    /// </summary>
    public class StartProgramActivityValidatorV2 : System.Workflow.ComponentModel.Compiler.ActivityValidator
    {
        public override System.Workflow.ComponentModel.Compiler.ValidationErrorCollection Validate(
            System.Workflow.ComponentModel.Compiler.ValidationManager manager, object obj)
        {
            // A null manager or object, or an object of another type, is a caller error and throws
            // rather than producing a validation error.
            if (null == manager)
            {
                throw new ArgumentNullException("manager");
            }

            if (null == obj)
            {
                throw new ArgumentNullException("obj");
            }

            // casting obj to StartProgramActivity type
            var task = obj as StartProgramActivityV2;
            if (task == null)
            {
                throw new ArgumentException("This validator can only be used by the StartProgramActivity", "obj");
            }

            // The base validator's results come first; this activity's checks are appended to the
            // same collection.
            var results = base.Validate(manager, obj);

            // The activity-specific checks run only when the activity sits inside a parent, so an
            // activity not yet placed in a workflow is not flagged.
            if (task.Parent != null)
            {
                // Without a program name there is nothing to start, whether it is found on the
                // path or given as a full path.
                if (String.IsNullOrEmpty(task.Program))
                {
                    results.Add(new ValidationError(String.Format("{0} - A Start Program Activity must reference a program, either by name or explicitly by path.", task.Title), 0));
                }

                // Broadcast excludes every other way of choosing users: Automatic, a user
                // attribute, or a user name.
                if ((task.Broadcast) && (task.Automatic))
                {
                    results.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", task.Title), 0));
                }

                // A user attribute counts only when the attribute object exists and names an
                // attribute. An empty name is treated as not set.
                if ((task.Broadcast) && (task.UserAttribute != null) && (!String.IsNullOrEmpty(task.UserAttribute.Attribute)))
                {
                    results.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", task.Title), 0));
                }

                if ((task.Broadcast) && (!String.IsNullOrEmpty(task.UserName)))
                {
                    results.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", task.Title), 0));
                }

                // A user name and a user attribute are two different ways of choosing the user, so
                // only one may be set.
                if ((!String.IsNullOrEmpty(task.UserName)) && (task.UserAttribute != null) && (!String.IsNullOrEmpty(task.UserAttribute.Attribute)))
                {
                    results.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", task.Title), 0));
                }
            }

            // An empty collection means the activity passed validation.
            return results;
        }
    }
}
