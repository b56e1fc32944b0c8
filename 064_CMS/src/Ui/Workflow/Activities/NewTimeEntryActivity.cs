/*
 * Runs a workflow step that either asks a user to create a timesheet entry or builds the entry
 * itself and hands it to accounts plugins. Settings are stored as dependency properties, and their
 * getters supply fallback values when nothing is stored. ContinueAfterUserResolve wraps
 * ContinueAfterUserResolveSafe, so any exception is logged and the activity still reports Closed.
 * With Prompt on, a request is issued to the first resolved user and a waiting entry is written to
 * the task trail. With Prompt off, a TimesheetEntryAggregate is filled from the properties, passed
 * to each IAccountsTimeEntryControl plugin's Commit, and recorded as created. The validator
 * enforces the settings the automatic path relies on and rejects conflicting ways of choosing
 * users.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.DataDriven.Case;
using CMS.Business.Plugin;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Threading.Tasks;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// This activity creates a new timesheet entry, either automatically or after user confirmation.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(NewTimeEntryActivityValidator))]
    [Designer(typeof(NewTimeEntryActivityDesigner))]
    public class NewTimeEntryActivity : AActivityV2
    {
        #region Public Properties

        /// <summary>
        /// Determines whether to automatically create the time entry, or wait for user confirmation
        /// </summary>
        public static DependencyProperty PromptProperty = DependencyProperty.Register("Prompt", typeof(bool), typeof(NewTimeEntryActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("Determines whether to automatically create the Time Entry, or wait for user confirmation")]
        [DefaultValue("")]
        public bool Prompt
        {
            // A null stored value reads as true.
            get { return (Boolean)(base.GetValue(PromptProperty) ?? true); }
            set { base.SetValue(PromptProperty, value); }
        }

        /// <summary>
        /// If Prompt is enabled, this property will indicate if the users can choose to complete the 
        /// task without entering their time. 
        /// </summary>
        public static DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory", typeof(bool), typeof(NewTimeEntryActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("If Prompt is enabled, this property will indicate if the users can choose to complete the task without entering their time. ")]
        [DefaultValue("")]
        public bool Mandatory
        {
            // Mandatory is only passed into the prompt request; the automatic path does not use
            // it.
            get { return (Boolean)(base.GetValue(MandatoryProperty) ?? true); }
            set { base.SetValue(MandatoryProperty, value); }
        }

        /// <summary>
        /// Determines whether to the time entry will be created as draft or finalised by default
        /// </summary>		
        public static DependencyProperty FinalisedProperty = DependencyProperty.Register("Finalised", typeof(bool), typeof(NewTimeEntryActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Time Entry")]
        [Browsable(true)]
        [Description("Determines whether the time entry will be created as draft or finalised by default")]
        [DefaultValue("")]
        public bool Finalised
        {
            // Used in both paths: copied into the prompt request and onto the automatically
            // created entry.
            get { return (Boolean)(base.GetValue(FinalisedProperty) ?? true); }
            set { base.SetValue(FinalisedProperty, value); }
        }

        /// <summary>
        /// The type of the timesheet entry
        /// </summary>
        public static DependencyProperty EntryTypeProperty = DependencyProperty.Register("EntryType", typeof(String), typeof(NewTimeEntryActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Time Entry")]
        [Browsable(true)]
        [Editor(typeof(TimeEntryTypeEditor), typeof(UITypeEditor))]
        public String EntryType
        {
            // Unset reads as an empty string, which the validator rejects when Prompt is off; the
            // constructor sets "Timed Fee" to start with.
            get { return (String)(base.GetValue(EntryTypeProperty) ?? String.Empty); }
            set { base.SetValue(EntryTypeProperty, value); }
        }

        /// <summary>
        /// The type of work associated with the time entry. (e.g. lodging documents, file admin etc.)
        /// </summary>
        public static DependencyProperty TaskTypeProperty = DependencyProperty.Register("TaskType", typeof(TaskTypeAggregate), typeof(NewTimeEntryActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Time Entry")]
        [Browsable(true)]
        [Editor(typeof(TimeEntryTaskTypeEditor), typeof(UITypeEditor))]
        [Description("The type of work associated with the time entry.")]
        public TaskTypeAggregate TaskType
        {
            // Unset reads as a new, empty TaskTypeAggregate rather than null, so a missing task
            // type is caught by the validator's TaskTypeName check.
            get { return (TaskTypeAggregate)(base.GetValue(TaskTypeProperty) ?? new TaskTypeAggregate()); }
            set { base.SetValue(TaskTypeProperty, value); }
        }

        /// <summary>
        /// The description of the time entry
        /// </summary>
        public static DependencyProperty NarrationProperty = DependencyProperty.Register("Narration", typeof(String), typeof(NewTimeEntryActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Time Entry")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        public String Narration
        {
            get { return (String)(base.GetValue(NarrationProperty) ?? String.Empty); }
            set { base.SetValue(NarrationProperty, value); }
        }

        /// <summary>
        /// The file note associated with the time entry.
        /// </summary>
        public static DependencyProperty FileNoteProperty = DependencyProperty.Register("FileNote", typeof(String), typeof(NewTimeEntryActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Time Entry")]
        [Browsable(true)]
        [Editor(typeof(MultiLineTextTypeEditor), typeof(UITypeEditor))]
        public String FileNote
        {
            get { return (String)(base.GetValue(FileNoteProperty) ?? String.Empty); }
            set { base.SetValue(FileNoteProperty, value); }
        }

        /// <summary>
        /// The units associated with the fee type.
        /// </summary>
        public static DependencyProperty UnitsProperty = DependencyProperty.Register("Units", typeof(int), typeof(NewTimeEntryActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Time Entry")]
        [Browsable(true)]
        [Editor(typeof(TimeEntryUnitEditor), typeof(UITypeEditor))]
        public int Units
        {
            // Unset reads as 1 unit.
            get { return (int)(base.GetValue(UnitsProperty) ?? 1); }
            set { base.SetValue(UnitsProperty, value); }
        }


        /// <summary>
        /// The duration of the time entry.
        /// </summary>
        public static DependencyProperty DurationProperty = DependencyProperty.Register("Duration", typeof(TimeSpan), typeof(NewTimeEntryActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Time Entry")]
        [Browsable(false)]
        [Editor(typeof(TimeEntryDurationEditor), typeof(UITypeEditor))]
        public TimeSpan Duration
        {
            // Hidden from the property grid. Unset reads as TimeSpan.Zero. It is sent with the
            // prompt request but not set on the automatically created entry.
            get { return (TimeSpan)(base.GetValue(DurationProperty) ?? TimeSpan.Zero); }
            set { base.SetValue(DurationProperty, value); }
        }

        /// <summary>
        /// The rate applied to the time entry.
        /// </summary>
        public static DependencyProperty RateProperty = DependencyProperty.Register("Rate", typeof(decimal?), typeof(NewTimeEntryActivity));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Time Entry")]
        [Browsable(true)]
        [Editor(typeof(TimeEntryCurrencyEditor), typeof(UITypeEditor))]
        public decimal? Rate
        {
            // There is no fallback, so an unset rate stays null and is passed as null to both the
            // request and the entry.
            get { return (decimal?)(base.GetValue(RateProperty)); }
            set { base.SetValue(RateProperty, value); }
        }

        /// <summary>
        /// The category of this activity
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            // Groups the activity under "Accounts".
            get { return "Accounts"; }
        }

        /// <summary>
        /// Whether this activity can be enbled to be run. 
        /// </summary>
        public override bool IsEnabled
        {
            get { return true; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public NewTimeEntryActivity()
        {
            // Sets the title, the toolbox name and the default entry type before any configured
            // values are applied.
            InitializeComponent();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Initialises the component.
        /// </summary>
        private void InitializeComponent()
        {
            Title = toolboxName = "New Time Entry";
            EntryType = "Timed Fee";
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Overrides the state of the activity
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // This outer catch sees only what escapes the inner method's own catch. It logs the
            // whole exception and still closes the activity.
            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// This is called when the workflow to process is being rendered by a user.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            // Every exit from this method reports Closed except the prompt path, which returns
            // whatever ConfirmRequest gives back.
            try
            {
                // Only the first resolved user is used in either path. With no users, nothing is
                // created or tracked.
                List<IUserInfo> users = this.Users;
                //If no users then close the activity
                if (users == null || users.Count == 0) return ActivityExecutionStatus.Closed;
                else
                {
                    // The instance data supplies the SourceObject (used for substitution, the case
                    // link and the request) and the InstanceOwner (used in task trail entries). If
                    // it is missing, the activity closes without acting.
                    WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
                    if (instanceData == null)
                    {
                        return ActivityExecutionStatus.Closed;
                    }

                    //Process the text substitutions on the title/description/filename
                    List<String> items = new List<String>() { this.Title, this.Description };
                    // Title and Description are substituted in one call, and the results are read
                    // back by position. Index 0 must stay the title and index 1 the description.
                    items = DocumentLibraryUtil.Instance.TextSubstitution(instanceData.SourceObject, items, null, null);
                    String itemsTitle = items[0];
                    String itemDescription = items[1];

                    // Prompt on defers creation to the user through a request. Prompt off creates
                    // the entry directly below.
                    if (this.Prompt)
                    {
                        //Create the new time entry request
                        IActivityRequestInfo req = new NewTimeEntryActivityRequestInfo(
                            UidGenerater.Instance.Next, itemsTitle, this.WorkflowInstanceId,
                            instanceData.SourceObject, this.Broadcast, this.broadcastId, 
                            users[0], this.Narration, this.FileNote, this.EntryType, this.Finalised, this.TaskType, this.Units, this.Duration, this.Rate, this.Mandatory);

                        // If the request is refused, the activity closes without waiting and
                        // without a task trail entry.
                        if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, req, itemDescription))
                        {
                            return ActivityExecutionStatus.Closed;
                        }

                        // The status is held until the task trail is written, so the trail records
                        // the wait before the status is returned.
                        ActivityExecutionStatus closed = ConfirmRequest(context, req);
                        // The empty-list case was already excluded above, so this yields the first
                        // user's friendly name plus a space. The message then reads "Waiting for
                        // user X to create…".
                        String recipient = (users == null || users.Count == 0) ? String.Empty : users[0].FriendlyName + " ";

                        //Add to the Task Trail
                        if (instanceData.SourceObject is ICaseInfoDescriptor)
                            this.TrackData(new UserActionTrackData(instanceData.InstanceOwner, this.Name, itemsTitle, "Waiting for user " + recipient + "to create a timesheet entry for matter " + (instanceData.SourceObject as ICaseInfoDescriptor).Reference));
                        else
                            this.TrackData(new UserActionTrackData(instanceData.InstanceOwner, this.Name, itemsTitle, "Waiting for user " + recipient + "to create a timesheet entry"));

                        // The status comes from ConfirmRequest rather than a fixed Closed, which
                        // lets the activity stay open while the request is pending.
                        return closed;
                    }

                    // The entry is linked to a case only when the source object is one. Otherwise
                    // CaseID stays null.
                    int? caseID = null;
                    if (instanceData.SourceObject is ICaseInfoDescriptor)
                        caseID = (instanceData.SourceObject as ICaseInfoDescriptor).ID;

                    //Create the time entry
                    TimesheetEntryAggregate timeEntry = new TimesheetEntryAggregate()
                    {
                        Narration = this.Narration,
                        FileNote = this.FileNote,
                        Finalised = this.Finalised,
                        TaskTypeID = this.TaskType?.TaskTypeID,
                        CaseID = caseID,
                        UserID = users[0].ID,
                        EntryType = this.EntryType,
                        Rate = this.Rate,
                        Units = this.Units
                    };

                    //Get the applicable plugin controls from the assembly and allow them to process the import
                    PluginManager manager = new PluginManager();
                    // The plugin manager is set up to find implementations of
                    // IAccountsTimeEntryControl.
                    manager.InterfacePlugin = true;
                    // Each plugin found gets the same entry object in turn. With no plugins,
                    // nothing is committed, yet the trail below still records the entry as
                    // created. A throwing plugin stops the plugins after it and skips tracking;
                    // the catch below handles it.
                    manager.PluginType = typeof(IAccountsTimeEntryControl);

                    //Create all plugin objects
                    foreach (IAccountsTimeEntryControl accountsTimeEntryControl in manager.GetPlugins())
                    {
                        //Commit the time entry data via the plugin
                        accountsTimeEntryControl.Commit(timeEntry);
                    }

                    //Add to the Task Trail
                    if (instanceData.SourceObject is ICaseInfoDescriptor)
                        this.TrackData(new UserActionTrackData(instanceData.InstanceOwner, this.Name, itemsTitle,
                            "Created " + this.EntryType + " timesheet entry for user " + users[0].FriendlyName + " on matter " + (instanceData.SourceObject as ICaseInfoDescriptor).Reference));
                    else
                        this.TrackData(new UserActionTrackData(instanceData.InstanceOwner, this.Name, itemsTitle, "Created " + this.EntryType + " timesheet entry for user " + users[0].FriendlyName));
                }

                //Close the activity
                return ActivityExecutionStatus.Closed;

            }
            catch (Exception ex)
            {
                // Only the message is logged here, not the stack trace.
                CMSLogger.Logger.Error(ex.Message);
                return ActivityExecutionStatus.Closed;
            }
        }

        #endregion

    }

    /// <summary>
    /// Checks an activity's settings at design time. Errors are added to the base validator's
    /// collection rather than thrown.
    /// </summary>
    public class NewTimeEntryActivityValidator : ActivityValidator
    {
        /// <summary>
        /// A null manager or object, or an object of any other activity type, throws instead of
        /// producing validation errors.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            #region Argument Checks

            if (manager == null) throw new ArgumentNullException("manager");

            if (obj == null) throw new ArgumentNullException("obj");

            NewTimeEntryActivity activity = obj as NewTimeEntryActivity;
            if (activity == null) throw new ArgumentException("This validator can only be used by the NewTimeEntryActivity", "obj");

            #endregion

            //Run the validation as normal
            var coll = base.Validate(manager, obj);

            // These rules apply only when the entry is created automatically, because no user
            // fills in the missing values.
            if (!activity.Prompt)
            {
                //Check that the entry type is set
                if (string.IsNullOrWhiteSpace(activity.EntryType))
                {
                    coll.Add(new ValidationError(activity.Title + " - Entry Type must be provided when Prompt is not enabled.", 0));
                }

                //Check that the narration is set
                if (string.IsNullOrWhiteSpace(activity.Narration))
                {
                    coll.Add(new ValidationError(activity.Title + " - Narration must be provided when Prompt is not enabled.", 0));
                }

                // Zero passes; only negative units are flagged.
                if (activity.Units < 0)
                {
                    coll.Add(new ValidationError(activity.Title + " - Units must be a positive number.", 0));
                }

                // A null rate compares as false with the lifted operator, so an unset rate passes.
                // For example, null < 0 is false, while -1.5m < 0 adds the error.
                if (activity.Rate < 0)
                {
                    coll.Add(new ValidationError(activity.Title + " - Rate must be a positive number.", 0));
                }

                // Broadcast is disallowed with automatic creation, because the automatic path acts
                // only on the first user.
                if (activity.Broadcast)
                {
                    coll.Add(new ValidationError(activity.Title + " - Broadcast cannot be used when Prompt is not enabled.", 0));
                }

                // The null test guards assigned nulls; the getter itself never returns null for an
                // unset value.
                if(activity.TaskType == null || string.IsNullOrEmpty(activity.TaskType.TaskTypeName))
                {
                    coll.Add(new ValidationError(activity.Title + " - Task Type must be provided when Prompt is not enabled.", 0));
                }
            }

            // The checks from here on apply whether or not Prompt is enabled. They reject
            // combining Broadcast, Automatic, User Attribute and User Name in conflicting ways.
            if (activity.Broadcast && activity.Automatic)
            {
                coll.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
            }
            if (activity.Broadcast && activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute))
            {
                coll.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
            }

            if (activity.Broadcast && !String.IsNullOrEmpty(activity.UserName))
            {
                coll.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
            }

            // A user attribute counts as set only when the object exists and its Attribute text is
            // non-empty.
            if (!String.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute))
            {
                coll.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
            }

            // The collection holds the base validator's errors followed by this activity's, and is
            // empty when every check passes.
            return coll;
        }
    }
}
