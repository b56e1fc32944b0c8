using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel;
using CMS.Business.Util;
using CMS.Business.Diary;
using CMS.Business.User;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Business.DataDriven.Archive;
using CMS.Config;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Activity that allows you to add a diary appointment to a user when the activity
    /// is complete.
    /// </summary>
    [ActivityValidator(typeof(AppointmentActivityValidator))]
    [Designer(typeof(AppointmentActivityDesigner))]
    [ToolboxItem(typeof(ActivityToolboxItem))]
    public class AppointmentActivity : AActivity
    {
        /// <summary>
        /// Identifies the Prompt value of the Workflow template
        /// </summary>
        public static readonly DependencyProperty PromptProperty =
            DependencyProperty.Register("Prompt", typeof(bool), typeof(AppointmentActivity),
                new PropertyMetadata(DependencyPropertyOptions.Metadata));

        #region Properties

        /// <summary>
        /// Subject for the meeting.
        /// </summary>
        /// <value>The meeting Subject</value>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Appointment")]
        [Browsable(true)]
        [Description("This is the subject for the meeting that will be created.")]
        [DefaultValue("")]
        public string Subject
        {
            get
            {
                // Subject is another name for Title, so renaming the subject also changes the
                // title used in tracking messages.
                return Title;
            }
            set
            {
                Title = value;
            }
        }

        /// <summary>
        /// Description for the meeting.
        /// </summary>
        /// <value>The meeting Description</value>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(CMS.Ui.Workflow.Editors.MultiLineTextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Appointment")]
        [Browsable(true)]
        [Description("This is the message for the Appointment that will be created.")]
        [DefaultValue("")]
        public string Message
        {
            get
            {
                // Message is stored in Description. The base Description is hidden here so that
                // only the appointment wording shows.
                return Description;
            }
            set
            {
                Description = value;
            }
        }

        /// <summary>
        /// Determines whether to prompt the end user when the appointment will be 
        /// generated. In cases where we wish to create the appointment automatically without
        /// giving the user a message or the option to modify it we can set prompt to false.
        /// </summary>
        /// <value>true if we wish to prompt, false if we dont</value>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appointment")]
        [Browsable(true)]
        [Description("This indicates whether or not the user should be prompted to fill out the meeting details, or if it should be automated.")]
        [DefaultValue("")]
        public bool Prompt
        {
            get
            {
                // A bool dependency property needs a value before this cast; the constructor sets
                // it to true.
                return (bool)base.GetValue(PromptProperty);
            }
            set
            {
                base.SetValue(PromptProperty, value);
            }
        }

        /// <summary>
        /// Hide this property in the designer.
        /// </summary>
        /// <value> Title of this Activity.</value>
        [Browsable(false)]
        public override string Title
        {
            get
            {
                // Hidden from the grid because Subject shows the same value.
                return base.Title;
            }
            set
            {
                base.Title = value;
            }
        }

        /// <summary>
        /// Hide this property in the designer.
        /// </summary>
        /// <value> Description of this Activity.</value>
        [Browsable(false)]
        public override string Description
        {
            get
            {
                return base.Description;
            }
            set
            {
                base.Description = value;
            }
        }

        /// <summary>
        /// Hide this property in the designer.
        /// </summary>
        /// <value> Description of this Activity.</value>
        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Diary";
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AppointmentActivity" /> class.
        /// </summary>
        public AppointmentActivity()
        {
            // Sets Title to the toolbox name, which replaces the empty title set by the base
            // constructor.
            InitializeComponent();
            // By default the user confirms the appointment rather than having it created silently.
            this.Prompt = true;
        }

        /// <summary>
        /// Initializes the component for this Activity.
        /// </summary>
        public void InitializeComponent()
        {
            // Set the title that will be used for the Activity in the toolbox
            Title = toolboxName = "Schedule an Appointment";
        }

        /// <summary>
        /// Gets a value indicating whether [is enabled].
        /// </summary>
        /// <value><c>true</c> if [is enabled]; otherwise, <c>false</c>.</value>
        public override bool IsEnabled
        {
            get
            {
                // The configuration key decides whether this activity is available. If the key is
                // missing, it is enabled.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.appointment.activity", true);
            }
        }

        /// <summary>
        /// Execute workflow request.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            // If a user was already stored for this activity, the resolve request is skipped.
            IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (user == null)
            {
                // RequestUserResolve calls ContinueAfterUserResolve itself once the user is known.
                return RequestUserResolve(context);
            }

            return ContinueAfterUserResolve(context);
        }

        /// <summary>
        /// Issue the request
        /// </summary>
        /// <param name="context">activity execution context</param>
        /// <returns>the execution status</returns>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            if (!(base.ContinueAfterUserResolve(context) == ActivityExecutionStatus.Executing))
            {
                return ActivityExecutionStatus.Canceling;
            }

            // The stored user is read again, because this method is reached both straight from
            // Execute and after resolution.
            IUserInfo controlUser = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (controlUser == null)
            {
                CMSLogger.Logger.Error("The user is still not available");
                return ActivityExecutionStatus.Canceling;
            }

            WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance( WorkflowInstanceId );
            if (instanceData == null)
            {
                return ActivityExecutionStatus.Canceling;
            }

            // Variables that need to be substitute
            string tmpSubject = DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, Subject);
            string tmpMessage = DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, Message);

            // If prompt is true and we are replacing variables we need to handle this
            if (Prompt)
            {
                TrackData(new UserActionTrackData(instanceData.InstanceOwner,
                        this.Title,
                        String.Format(@"Requesting the meeting '{0}' and waiting on '{1}' for confirmation.", tmpSubject, controlUser.FriendlyName)));
                // The request carries the substituted text, so the user sees the text with values
                // filled in.
                IActivityRequestInfo requestInfo = new CreateAppointmentActivityRequestInfo(
                        UidGenerater.Instance.Next,
                        tmpSubject, tmpMessage,
                        WorkflowInstanceId,
                        instanceData.SourceObject, 
                        controlUser);

                // Issue the request for specific activity that will alert the user of the request
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, requestInfo, tmpMessage))
                {
                    return ActivityExecutionStatus.Closed;
                }

                // The activity stays open until a reply reaches the request's queue.
                return ConfirmRequest(context, requestInfo);
            }
            else
            {
                TrackData(new UserActionTrackData(instanceData.InstanceOwner,
                        this.Title,
                        String.Format(@"Creating the meeting '{0}' for '{1}'.", tmpSubject, controlUser.FriendlyName)));
                try
                {
                    // Create the Appointment for the user directly here
                    DiaryEntryMgmtSession diaryMgmtSession = (DiaryEntryMgmtSession)SessionResolver.Resolve(typeof(DiaryEntryMgmtSession), "DiaryEntryMgmtSession");
                    if (diaryMgmtSession == null)
                    {
                        CMSLogger.Logger.Error("It was not possible to get a reference to the Appointment Session.");
                        // Without the diary session the appointment is not created, but the
                        // activity still closes so the workflow goes on.
                        return ActivityExecutionStatus.Closed;
                    }
                    // The entry covers the current hour, from its start to its end, in local time.
                    // For example, 14:25 gives 14:00 to the end of 14:00's hour. The substituted
                    // message is its text, as in the prompted request (empty when no message is set).
                    DiaryEntryInfo diaryEntry = new DiaryEntryInfo(DiaryEntryInfo.INVALID_DIARYENTRY_ID,
                        tmpSubject,
                        tmpMessage ?? string.Empty,
                        DateTimeUtil.AsLocalDt(DateTimeUtil.StartOfHour(DateTime.Now)),
                        DateTimeUtil.AsLocalDt(DateTimeUtil.EndOfHour(DateTime.Now)),
                        DiaryEntryType.Appointment,
                        controlUser,
                        instanceData.InstanceOwner);
                    System.Collections.ArrayList diaryEntries = new System.Collections.ArrayList();
                    diaryEntries.Add(diaryEntry);
                    // Create takes the list by ref, so it may replace the list.
                    diaryMgmtSession.Create(ref diaryEntries, instanceData.InstanceOwner);
                }
                catch (Exception ex)
                {
                    // Failures are only logged. The activity still closes and the workflow goes on
                    // without the appointment.
                    CMSLogger.Logger.Error(ex);
                }
                return ActivityExecutionStatus.Closed;
            }
        }
    }

    /// <summary>
    /// Validator for the composite activity
    /// </summary>
    internal sealed class AppointmentActivityValidator : ActivityValidator
    {
        /// <summary>
        /// Checks the state of the Appointment Subject.
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            if (null == manager)
            {
                throw new ArgumentNullException("manager");
            }
            if (null == obj)
            {
                throw new ArgumentNullException("obj");
            }
            AppointmentActivity appointmentActivity = obj as AppointmentActivity;
            if (null == appointmentActivity)
            {
                throw new ArgumentException("This validator can only be used by a BatchPrecedentActivity, obj");
            }
            ValidationErrorCollection errors = base.Validate(manager, obj);
            // Only activities placed inside a workflow are checked, so a lone instance such as a
            // toolbox item passes.
            if (appointmentActivity.Parent != null)
            {
                if (string.IsNullOrEmpty(appointmentActivity.Subject))
                {
                    errors.Add(new ValidationError(string.Format("{0} - A Appointment must define a Subject.", appointmentActivity.Title), 0));
                }
                else if (appointmentActivity.Subject.Length > 100)
                {
                    errors.Add(new ValidationError(string.Format("{0} - A Appointment Activity must define a Subject of less than 100 characters.", appointmentActivity.Title), 0));
                }
            }
            return errors;
        }
    }

    /// <summary>
    /// Specifies the custom attributes used for the Appointment Activity Designer
    /// </summary>
    [ActivityDesignerTheme(typeof(AppointmentActivityTheme))]
    public class AppointmentActivityDesigner : AActivityDesigner
    {
    }

    /// <summary>
    /// Appointment Activity theme
    /// </summary>
    public class AppointmentActivityTheme : ActivityDesignerTheme
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theme"></param>
        public AppointmentActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = System.Drawing.Color.WhiteSmoke;
            this.BackColorEnd = System.Drawing.Color.Yellow;
            this.BorderColor = System.Drawing.ColorTranslator.FromHtml("#8C8E8C");
        }
    }
}
