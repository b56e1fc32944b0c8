/*
 * Provides a workflow activity that writes one entity reference into an attribute of the
 * workflow's source object, along with its validator, designer and theme. After users are
 * resolved, a non-broadcast instance calls UpdateSourceObject with the first user and closes. A
 * broadcast instance issues one request per user and stays Executing until
 * UpdateSourceObjectConfirmed handles a queued reply, refreshes SourceObjectBroker and closes.
 * UpdateSourceObject edits the broker's copy according to Action and saves it through the case,
 * client or generic entity session, firing an update event. The validator rejects conflicting
 * property combinations at design time.
 */
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.DataDriven.Case;
using CMS.Business.Notification;
using CMS.Business.Reminder;
using CMS.Business.Security;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Ui.Workflow.Editors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using CMS.Business.Workflow.Requests;
using System.Workflow.Activities;
using CMS.Business.Search;
using Aspose.Words.Fields;
using System.Linq;
using System.Xml.Linq;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Registers the activity for the toolbox, ties it to the validator below for design-time
    /// checks, and ties it to the designer below, whose theme sets its appearance.
    /// </summary>
    [System.ComponentModel.ToolboxItem(typeof(ActivityToolboxItem))]
    [System.Workflow.ComponentModel.Compiler.ActivityValidatorAttribute(typeof(AssignEntityActivityValidatorV2))]
    [System.ComponentModel.Designer(typeof(AssignEntityActivityDesigner))]
    public class AssignEntityActivityV2 : AActivityV2
    {
        /// <summary>
        /// Backing store for Attributes. UpdateSourceObject uses only the first item of its
        /// collection, while the broadcast path passes the whole collection in each request.
        /// </summary>
        public static readonly DependencyProperty AttributesProperty = DependencyProperty.Register("Attributes", typeof(BranchAttributeCollection), typeof(AssignEntityActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// Get/Set the attribute that is to be updated when the activity is completed.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(EntitySelectionTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("Please specify the Entity attribute that you would like to update.")]
        [DefaultValue("")]
        [DisplayName("Attribute")]
        public BranchAttributeCollection Attributes
        {
            get
            {
                return (BranchAttributeCollection)GetValue(AttributesProperty);
            }
            set
            {
                SetValue(AttributesProperty, value);
            }
        }

        /// <summary>
        /// Backing store for Value, which holds display text ending in an entity id in parentheses.
        /// UpdateSourceObject parses the id from the text after the last '(' and drops the final
        /// character.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(AssignEntityActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// Get/Set the entity that is to be assigned to the attribute when the activity is completed.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(EntityTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("Please specify the Entity that will be used for updating.")]
        [DefaultValue("")]
        [DisplayName("Entity")]
        public string Value
        {
            get
            {
                return (string)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        /// <summary>
        /// Backing store for Mandatory. It is read only when building broadcast requests and is
        /// hidden from the property grid.
        /// </summary>
        public static readonly DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory", typeof(bool), typeof(AssignEntityActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(false)]
        [Description("This determines if it is mandatory for the user to make a change to the object.")]
        [DefaultValue(false)]
        public bool Mandatory
        {
            get
            {
                // An unset value reads as false instead of being passed to the conversion.
                object ob = GetValue(MandatoryProperty);
                return ob != null && Convert.ToBoolean(ob);
            }
            set
            {
                SetValue(MandatoryProperty, value);
            }
        }

        /// <summary>
        /// Registered without metadata options, unlike the other three properties.
        /// UpdateSourceObject and the validator test its value only against Set and Clear.
        /// </summary>
        public static readonly DependencyProperty ActionProperty = DependencyProperty.Register("Action", typeof(ActionType), typeof(AssignEntityActivityV2));

        /// <summary>
        /// The DefaultValue here is given as a string rather than as an ActionType value.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This determines if an Entity should be set or cleared.")]
        [DefaultValue("Set")]
        public ActionType Action
        {
            get
            {
                object ob = GetValue(ActionProperty);
                return (ActionType)ob;
            }
            set
            {
                SetValue(ActionProperty, value);
            }
        }

        /// <summary>
        /// Runs InitializeComponent, so a new instance starts with the title and toolbox name
        /// "Assign Entity", an empty Value and Mandatory false.
        /// </summary>
        public AssignEntityActivityV2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the Category the acitivity is assigned to in the toolbox window.
        /// </summary>
        public override string Category
        {
            get
            {
                return "Forms";
            }
        }

        /// <summary>
        /// Whether an instance of this activity is cuttent able to be executed
        /// </summary>
        public override bool IsEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Determine whether the activity is supported for the object.
        /// </summary>
        public override bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> message)
        {
            // Accepts every source object and adds nothing to message.
            return true;
        }

        /// <summary>
        /// Entry point after users have been resolved. Any exception from the real work is logged
        /// and the activity is closed, so a failure ends this step instead of propagating out of
        /// the activity.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (System.Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }

        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            //Store global reference to users
            var users = Users;
            // With no resolved users there is nobody to act for or send to, so the step closes
            // without changing anything.
            if (users == null || users.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            //Get the instance data
            WorkflowInstanceData wid = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
            // The instance data supplies the source object and the instance owner, so without it
            // nothing can be updated.
            if (wid == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            //If this activity was not broadcast, update and close immediately.
            if (!this.Broadcast)
            {
                // The direct update runs on behalf of the first user only. A failure is recorded
                // in the tracking data with the exception message and logged, and the step still
                // closes.
                try
                {
                    UpdateSourceObject(wid.SourceObject, wid, users[0]);
                }
                catch (Exception ex)
                {
                    this.TrackData(new UserActionTrackData(users[0], this.Name, this.Title, ex.Message));
                    CMSLogger.Logger.Error(ex);
                }
                return ActivityExecutionStatus.Closed;
            }

            //Get the message name, substituting in any fields required
            List<string> inputFields = new List<string>() { this.Title, this.Description };
            // Title and Description are substituted against the source object in one call and read
            // back by position. Index 0 becomes the tracked broadcast message and index 1 the
            // message name passed to IssueRequest.
            inputFields = DocumentLibraryUtil.Instance.TextSubstitution(wid.SourceObject, inputFields, null, null);
            string broadcastMessage = inputFields[0];
            string messageName = inputFields[1];

            //Move to user resolution to set an attribute value
            if (broadcastId == -1)
            {
                //If there is only one user, track the request for that user.
                this.TrackData(new UserActionTrackData(users[0], this.Name, broadcastMessage, String.Format("Requesting attribute update for '{0}' by {1}.", broadcastMessage, users[0].FriendlyName)));
            }
            else
            {
                //Send copies to multiple users, and track
                this.TrackData(new UserActionTrackData(wid.InstanceOwner, this.Name, broadcastMessage, String.Format("Broadcasting request for attribute update for '{0}' to '{1}' users.", broadcastMessage, this.User)));
            }

            // Each user gets a separate request with a fresh id, the same broadcast id, the
            // attribute collection and the Mandatory flag. If issuing any request fails, the step
            // closes. If confirming one returns anything other than Executing, that status is
            // returned at once, so users later in the list receive no request.
            foreach (IUserInfo user in users)
            {
                //Generate a state machine request
                IActivityRequestInfo request = new DataDrivenUpdateActivityRequestInfo(
                    UidGenerater.Instance.Next,
                    broadcastMessage,
                    this.WorkflowInstanceId,
                    wid.SourceObject,
                    this.Broadcast,
                    this.broadcastId,
                    user,
                    this.Attributes,
                    this.Mandatory
                    );

                //Issue the request
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, messageName))
                {
                    return ActivityExecutionStatus.Closed;
                }

                //Confirm that the request was made before closing. Discard subsequent requests because it was non blocking
                ActivityExecutionStatus status = ConfirmRequest(
                    context,
                    request,
                    UpdateSourceObjectConfirmed
                    );

                if (status != ActivityExecutionStatus.Executing)
                {
                    return status;
                }
            }

            // Reaching here means every request was issued and confirmed as Executing; the
            // activity stays open until UpdateSourceObjectConfirmed closes it.
            return ActivityExecutionStatus.Executing;
        }

        /// <summary>
        /// WorkflowQueue mechanism to receive notification that a user interaction has occurred.
        /// This method should be called once only.
        /// </summary>
        private void UpdateSourceObjectConfirmed(object sender, QueueEventArgs e)
        {
            // Handles the queued reply. It unsubscribes itself and removes the queue before
            // looking at the payload, so a later item on the same queue does not call it again. It
            // then reloads the source object and closes the activity whether or not the reply was
            // usable.
            try
            {
                //Conver the sender to the appropriate type
                ActivityExecutionContext context = sender as ActivityExecutionContext;

                //Get the workflow queue where the user object interacts.
                WorkflowQueue workflowQueue = GetQueue(context, e.QueueName);

                //Validate the return workflow queue. This must exist.
                if (workflowQueue == null)
                {
                    // A missing queue is logged and the activity closes, so the workflow continues
                    // without refreshing the source object.
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }

                //Unsubscribe from the queued event.
                workflowQueue.QueueItemAvailable -= UpdateSourceObjectConfirmed;

                //Dequeue the request
                IActivityRequestInfo request = workflowQueue.Dequeue() as IActivityRequestInfo;

                //Clean-up
                RemoveQueue(context, e.QueueName);

                //Validate the request.
                if (request == null)
                {
                    // A dequeued item that is not an IActivityRequestInfo is dropped and the
                    // activity simply closes.
                    context.CloseActivity();
                    return;
                }

                //Get the instance data
                WorkflowInstanceData wid = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
                if (wid == null)
                {
                    context.CloseActivity();
                    return;
                }

                //Request has been fulfilled. Refresh the source object.
                IDataDrivenInfo sourceObject = null;
                // The fresh copy is loaded from the store that matches the object's kind. Cases
                // and clients go through their own sessions; anything else is looked up by model
                // id and primary key. Activities that later read SourceObjectBroker therefore see
                // the values the user saved.
                if (wid.SourceObject is ICaseInfoDescriptor)
                {
                    sourceObject = DDCaseMgmtSession.Session.GetCaseByCaseID(wid.SourceObject.ID, null);
                }
                else if (wid.SourceObject is IClientInfoDescriptor)
                {
                    sourceObject = ClientMgmtSessionSingleton.Session.GetClientByID(wid.SourceObject.ID, null);
                }
                else
                {
                    sourceObject = EntityUtil.Instance.Session.FindByPrimaryKey(wid.SourceObject.ModelId, wid.SourceObject.ID, null);
                }

                // If the reload finds nothing, the broker keeps whatever object it already held.
                if (sourceObject != null)
                {
                    SourceObjectBroker.Broker.Set(sourceObject);
                }

                //Continue workflow execution.
                context.CloseActivity();
            }
            catch (Exception ex)
            {
                // An error here is logged and the activity is closed.
                CMSLogger.Logger.Error(ex);
                // The context variable is scoped to the try block, so the sender is cast again
                // here. A sender that is not an execution context leaves nothing to close.
                ActivityExecutionContext failedContext = sender as ActivityExecutionContext;
                if (failedContext != null)
                {
                    failedContext.CloseActivity();
                }
            }
        }

        /// <summary>
        /// Helper method to update a source object with an entity value
        /// </summary>
        /// <returns></returns>
        private bool UpdateSourceObject(IDDInfoDescriptor sourceObject, WorkflowInstanceData wid, IUserInfo userInfo)
        {
            // Returns false without touching the object when no attribute is configured. A true
            // result can also mean that nothing needed to change.
            if (this.Attributes == null || this.Attributes.Collection.Length == 0)
            {
                return false;
            }
            else
            {
                // Saves are made as the user named Admin when that user exists, otherwise as the
                // resolved user. The resolved user is still the one named in the tracking
                // messages.
                IUserInfo workflowUser = WorkflowInstanceDataManager.Instance.UserSession.GetUserByName("Admin");
                if (workflowUser == null)
                {
                    workflowUser = userInfo;
                }

                // The object is taken from SourceObjectBroker rather than from the descriptor, so
                // edits apply to the broker's copy. False is returned when the broker has none.
                IDataDrivenInfo dataDrivenSourceObject = SourceObjectBroker.Broker.Obtain(sourceObject);
                if (dataDrivenSourceObject == null)
                {
                    return false;
                }

                BranchAttribute attribute = null;
                try
                {
                    //Get Source Object Attribute.
                    attribute = this.Attributes.Collection[0];
                    // Only the first configured attribute is used. Its path is resolved against
                    // the object before the attribute instance is fetched.
                    IDataDrivenAttribute sourceObjectAttribute = EntityUtil.GetAttribute(BranchAttribute.ResolveAttribute(attribute.Attribute, dataDrivenSourceObject), dataDrivenSourceObject);

                    // The id is the text between the last '(' and the final character. For Value
                    // "Acme Ltd (42)", of length 13, the '(' is at index 9, so Substring(10, 13 -
                    // 9 - 2) gives "42". An empty Value becomes INVALID_ID before the lookup.
                    int entityId = string.IsNullOrEmpty(this.Value) ? InfoBase.INVALID_ID : int.Parse(this.Value.Substring(Value.LastIndexOf("(") + 1, this.Value.Length - this.Value.LastIndexOf("(") - 2));
                    object entityIdObject = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.ENTITY, entityId);

                    
                    // The attribute's value is handled as a one-to-many collection; a value of any
                    // other type is seen as null here.
                    OneToManyCollection oneToManyCollection = sourceObjectAttribute.Value as OneToManyCollection;

                    // Set with a found entity leaves exactly that one entity in the collection,
                    // creating a new collection when none exists. If the entity is not found, Set
                    // changes nothing here.
                    if (Action == ActionType.Set && entityIdObject != null)
                    {
                        if (oneToManyCollection == null)
                        {
                            oneToManyCollection = new OneToManyCollection(InfoBase.INVALID_ID);
                            oneToManyCollection.Add(entityIdObject as IDataDrivenInfo);
                            sourceObjectAttribute.Value = oneToManyCollection;
                            sourceObjectAttribute.IsDirty = true;
                        }
                        else
                        {
                            oneToManyCollection.Clear();
                            oneToManyCollection.Add(entityIdObject as IDataDrivenInfo);
                            sourceObjectAttribute.IsDirty = true;
                        }

                    }

                    // Clear with no entity found, which includes an empty Value, empties the whole
                    // collection.
                    if (Action == ActionType.Clear && entityIdObject == null)
                    {
                        if (oneToManyCollection != null)
                        {
                            oneToManyCollection.Clear();
                            sourceObjectAttribute.IsDirty = true;

                        }

                    }

                    // Clear with a found entity empties the collection only when its first item
                    // has the same ID. Otherwise the mismatch is tracked and the attribute is
                    // marked clean, so the early return skips the save. Example: a collection
                    // holding ID 7 and a Value naming ID 9 leaves 7 in place.
                    if (Action == ActionType.Clear && entityIdObject != null)
                    {
                        if (oneToManyCollection != null)
                        {


                            var entity = oneToManyCollection[0];
                            if (entity.ID == (entityIdObject as IDataDrivenInfo).ID)
                            {
                                oneToManyCollection.Clear();
                                sourceObjectAttribute.IsDirty = true;
                            }
                            else
                            {
                                TrackData(new UserActionTrackData(userInfo, this.Title, String.Format("Action 'Clear' Attribute '{0}' Entities did not match no updates were made.", attribute)));
                                sourceObjectAttribute.IsDirty = false;

                            }

                        }

                    }

                    // Check any attributes have been updated.
                    if (sourceObjectAttribute.IsDirty == false)
                    {
                        // If attribute has not been changed from its current value, exit here.
                        return true;
                    }

                }
                catch (Exception ex)
                {
                    // A failure while reading or changing the attribute is logged, and execution
                    // continues to the save below.
                    CMSLogger.Logger.Error(ex);
                }

                //Attempt new Update Method.
                bool isSaved = false;
                // The save goes through the session that matches the object's kind. The case and
                // client sessions receive the workflow user; the generic entity session does not.
                // Only a successful save fires an UPDATE notification carrying the workflow user's
                // ID.
                ICaseInfo caseInfo = dataDrivenSourceObject as ICaseInfo;
                if (caseInfo != null)
                {
                    isSaved = DDCaseMgmtSession.Session.Update(ref caseInfo, workflowUser);
                    if (isSaved)
                    {
                        WorkflowInstanceDataManager.Instance.EventSession.Fire(new ObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, new CaseInfoDescriptor(caseInfo as IDataDrivenCaseInfo), workflowUser.ID));
                    }
                }
                else
                {
                    IClientInfo clientInfo = dataDrivenSourceObject as IClientInfo;
                    if (clientInfo != null)
                    {

                        isSaved = ClientMgmtSessionSingleton.Session.UpdateClient(ref clientInfo, workflowUser);
                            if (isSaved)
                            {
                                // The client notification needs a Guid parsed from the client as
                                // well as the client itself.
                                System.Guid KernelId = EntityUtil.ParseClientUniqueId(clientInfo);

                                WorkflowInstanceDataManager.Instance.EventSession.Fire(new ObjectEventArgs(NotificationClass.CLIENT, NotificationType.UPDATE, new ClientInfoDescriptor(clientInfo, KernelId), workflowUser.ID));
                            }
                        
                    }
                    else
                    {
                        isSaved = EntityUtil.Instance.Session.Update(ref dataDrivenSourceObject);
                        if (isSaved)
                        {
                            // Generic entities are notified under their own model id instead of a
                            // fixed notification class.
                            WorkflowInstanceDataManager.Instance.EventSession.Fire(new ObjectEventArgs(dataDrivenSourceObject.ModelId, NotificationType.UPDATE, new DataDrivenEntityInfoDescriptor(dataDrivenSourceObject), workflowUser.ID));
                        }
                    }
                }

                // One tracking entry is written per save attempt: a Set or Clear success message
                // naming the resolved user, or otherwise a failure message. The failure message
                // also covers Action values other than Set and Clear.
                if (isSaved && Action == ActionType.Set)
                {
                    TrackData(new UserActionTrackData(userInfo, this.Name, this.Title, String.Format("Attribute '{0}' Set to '{1}' by '{2}'.", attribute, this.Value, userInfo.FriendlyName)));
                }
                else if (isSaved && Action == ActionType.Clear)
                {
                    TrackData(new UserActionTrackData(userInfo, this.Name, this.Title, String.Format("Attribute '{0}' Cleared by '{1}'.", attribute, userInfo.FriendlyName)));
                }
                else
                {
                    TrackData(new UserActionTrackData(userInfo, this.Title, String.Format("It was not possible to update the Attribute '{0}'.", attribute)));
                }

                return isSaved;
            }
        }

        /// <summary>
        /// Initcomponent for the UI.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Assign Entity";
            this.Value = string.Empty;
            this.Mandatory = false;
        }
    }

    /// <summary>
    /// Design-time checks for the activity. Each failing rule adds one error, so a single activity
    /// can report several at once.
    /// </summary>
    public class AssignEntityActivityValidatorV2 : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Null arguments and objects of another type throw instead of being reported as
            // validation errors.
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            AssignEntityActivityV2 activity = obj as AssignEntityActivityV2;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by the AssignEntityActivityV2", "obj");
            }

            // Errors from the base validator are kept, and the rules below are appended to them.
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            // Set needs both an entity Value and at least one attribute. Example: Set with Value
            // "Acme Ltd (42)" and no attributes yields this error and also the
            // Value-without-Attribute error below.
            if (activity.Action == ActionType.Set && ((string.IsNullOrEmpty(activity.Value)) ||
                (activity.Attributes == null || activity.Attributes.Collection.Length == 0)))
            {

                validationErrors.Add(new ValidationError(String.Format("{0} - An Entity and an Attribute must be provided for Action-Set",activity.Title), 0));

            }

            // Clear needs an attribute but not a Value; at run time an empty Value clears the
            // whole collection.
            if (activity.Action == ActionType.Clear && (activity.Attributes == null || activity.Attributes.Collection.Length == 0))
            {

                validationErrors.Add(new ValidationError(String.Format("{0} - An Attribute must be provided for Action-Clear", activity.Title), 0));

            }

            if (!String.IsNullOrEmpty(activity.Value))
            {


                if (activity.Attributes == null || activity.Attributes.Collection.Length == 0)
                {
                    validationErrors.Add(new ValidationError(String.Format("{0} - Once a Value has been provided an Attribute must also be defined.", activity.Title), 0));
                }
            }

            // This rule and the next two keep Broadcast apart from Automatic, from a user
            // attribute and from a user name. A user attribute counts only when its Attribute
            // string is non-empty.
            if (activity.Broadcast && activity.Automatic == true)
            {
                validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
            }

            if (activity.Broadcast && activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute))
            {
                validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
            }

            if (activity.Broadcast && !String.IsNullOrEmpty(activity.UserName))
            {
                validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
            }

            // A user name and a non-empty user attribute may not both be set, whether or not
            // Broadcast is on.
            if (!String.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null && !String.IsNullOrEmpty(activity.UserAttribute.Attribute))
            {
                validationErrors.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
            }

            // Broadcast together with a Value and attributes is rejected. This matches the
            // runtime: only the non-broadcast path writes Value through UpdateSourceObject, while
            // broadcast requests carry the attributes but not Value.
            if (activity.Broadcast && (!String.IsNullOrEmpty(activity.Value)) && activity.Attributes != null && activity.Attributes.Collection.Length > 0)
            {
                validationErrors.Add(new ValidationError(String.Format("{0} - Broadcast is not valid when automatic value update is also enabled.", activity.Title), 0));
            }

            return validationErrors;
        }
    }

    /// <summary>
    /// The designer adds nothing to AActivityDesigner beyond attaching the theme below.
    /// </summary>
    [ActivityDesignerTheme(typeof(AssignEntityActivityTheme))]
    public class AssignEntityActivityDesigner : AActivityDesigner
    {
        public AssignEntityActivityDesigner()
        {
        }
    }

    public class AssignEntityActivityTheme : ActivityDesignerTheme
    {
        /// <summary>
        /// Paints the activity with a forward-diagonal gradient between two named colours and a
        /// border colour parsed from an HTML hex string.
        /// </summary>
        public AssignEntityActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            base.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            base.BackColorStart = Color.WhiteSmoke;
            base.BackColorEnd = Color.AntiqueWhite;
            base.BorderColor = System.Drawing.ColorTranslator.FromHtml("#8C8E8C");
        }
    }
}
