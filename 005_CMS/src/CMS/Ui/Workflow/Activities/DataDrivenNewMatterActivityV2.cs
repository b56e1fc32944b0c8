/*
 * Creates a new matter (case) from the workflow instance's source object and can then ask users to
 * update it. ContinueAfterUserResolveSafe first finds a client id from a client, case or
 * aggregated entity source. It then picks a case model from the source attribute named by Matter,
 * or from Default, and saves a case for that client. When Prompt is set, it issues one update
 * request per user and stays Executing until UpdateSourceObjectConfirmed handles a reply,
 * refreshes the source object in SourceObjectBroker and closes the activity. The settings live in
 * workflow dependency properties, given values in InitializeComponent.
 */
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Prospects;
using CMS.Business.Search;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow.Editors;
using PellaTra;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// v2 version of the new matter activity
    /// </summary>
  [ToolboxItem(typeof(ActivityToolboxItem))]
  [ActivityValidator(typeof(DataDrivenNewMatterActivityValidatorV2))]
  [Designer(typeof(DataDrivenUpdateActivityDesigner))]
  public class DataDrivenNewMatterActivityV2 : AActivityV2
  {
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the DataDrivenNewMatterActivityV2 class
    /// </summary>
    public DataDrivenNewMatterActivityV2()
    {
      // Gives every setting a value before the designer or validator reads it: Title "New Matter",
      // Prompt off, Matter empty and Default null.
      this.InitializeComponent();
    }

    /// <summary>
    /// Initialize all user settable data
    /// </summary>
    private void InitializeComponent()
    {
      this.Title = this.toolboxName = "New Matter";

      this.Prompt = false;
      this.Matter = string.Empty;
      this.Default = null;
    }
    #endregion

    #region Array

    /// <summary>
    /// The Matter Dependency Property
    /// Assignment:  This property must be assigned before using the method activity.
    /// </summary>
    public static readonly DependencyProperty MatterProperty = DependencyProperty.Register("Matter", typeof(string), typeof(DataDrivenNewMatterActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

    /// <summary>
    /// The Default Matter Dependency Property
    /// Assignment:  This property must be assigned before using the method activity.
    /// </summary>
    public static readonly DependencyProperty DefaultProperty = DependencyProperty.Register("Default", typeof(MatterTypeProperty), typeof(DataDrivenNewMatterActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

    /// <summary>
    /// The Prompt Dependency Property
    /// Assignment:  This property must be assigned before using the method activity.
    /// </summary>
    public static readonly DependencyProperty PromptProperty = DependencyProperty.Register("Prompt", typeof(bool), typeof(DataDrivenNewMatterActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

    #endregion

    #region Data

    /// <summary>
    /// Gets or sets the attribute used to determine the model to be created
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Category("Information")]
    [Browsable(true)]
    [Editor(typeof(TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [Description("This is the attribute used to determine the model to be created.")]
    public string Matter
    {
      get
      {
        return (string)this.GetValue(DataDrivenNewMatterActivityV2.MatterProperty);
      }

      set
      {
        this.SetValue(DataDrivenNewMatterActivityV2.MatterProperty, value);
      }
    }

    /// <summary>
    /// Gets or sets the matter type to be created if the Matter attribute cannot be found
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Editor(typeof(DefaultMatterTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [Category("Information")]
    [Browsable(true)]
    [Description("This is the model type to be created if the Matter attribute is empty/not found.")]
    public MatterTypeProperty Default
    {
      get
      {
        return (MatterTypeProperty)this.GetValue(DataDrivenNewMatterActivityV2.DefaultProperty);
      }

      set
      {
        this.SetValue(DataDrivenNewMatterActivityV2.DefaultProperty, value);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether or not the user will be prompted after the save as completes
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Category("Automation")]
    [Browsable(true)]
    [Description("This indicates whether or not a user will be prompted after the save as completes.")]
    [DefaultValue("")]
    public bool Prompt
    {
      get
      {
        // GetValue yields null when the property holds no value, and Prompt then reads as true.
        // The constructor stores false, so a newly built activity reads false.
        var value = this.GetValue(DataDrivenNewMatterActivityV2.PromptProperty);

        return value != null ? (bool)value : true;
      }

      set
      {
        this.SetValue(DataDrivenNewMatterActivityV2.PromptProperty, value);
      }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the category of the activity
    /// </summary>
    [Browsable(false)]
    public override string Category
    {
      get { return "Forms"; }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Gets a value indicating whether the activity is Enabled
    /// </summary>
    public override bool IsEnabled
    {
      get { return true; }
    }
    
    /// <summary>
    /// Determines whether the source object is supported by the activity
    /// </summary>
    /// <param name="sourceObject">The IDDInfoDescriptor source object</param>
    /// <param name="message">The accompanying message</param>
    /// <returns>True if is a supported object; otherwise, false</returns>
    public override bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> message)
    {
      // Every source object is accepted here; whether it can yield a client and a case model is
      // only found out at run time, where failures close the activity.
      return true;
    }

    /// <summary>
    /// This method continues execution of the current activity after a user response has been obtained
    /// </summary>
    /// <param name="context">Activity context</param>
    /// <returns>Activity execution status.</returns>
    protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
    {
      // Exceptions from the real work are logged and not rethrown, and the activity reports
      // Closed.
      try
      {
        return this.ContinueAfterUserResolveSafe(context);
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error(e);

        return ActivityExecutionStatus.Closed;
      }
    }

    /// <summary>
    /// This method continues execution of the current activity after a user response has been obtained
    /// </summary>
    /// <param name="context">Activity context</param>
    /// <returns>Activity execution status.</returns>
    private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
    {
      // users[0] is the creator passed to Create and the user named in tracked messages, so
      // without any user the activity closes.
      var users = this.Users;
      if (users == null || users.Count == 0)
      {
        return ActivityExecutionStatus.Closed;
      }

      var instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
      if (instance == null)
      {
        return ActivityExecutionStatus.Closed;
      }

      // clientId starts invalid and is set by whichever branch matches the source object's type;
      // the checks after the branches decide what happens if it is still invalid.
      int clientId = InfoBase.INVALID_ID;

      // Get the Entity from the Source Object
      var sourceObject = SourceObjectBroker.Broker.Obtain(instance.SourceObject, null);
      // entity stays null for client and case sources; only the generic branch sets it, and that
      // later decides whether a client can be obtained when none was found.
      IDataDrivenInfo entity = null;
      if (instance.SourceObject is IClientInfoDescriptor)
      {
        // A client source is itself the client, so its own ID is used.
        clientId = instance.SourceObject.ID;
      }
      else if (instance.SourceObject is ICaseInfoDescriptor)
      {
        // A case source supplies the client it belongs to.
        clientId = (instance.SourceObject as ICaseInfoDescriptor).ClientId;
      }
      else
      {
        // Builds a list of lower-cased IDs for the entity model and the models aggregated with it.
        // Lower-casing both this list and the source's ModelId makes the membership check
        // case-insensitive. A source whose model is not in the list closes the activity.
        var notModelIds = new List<string> { DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY).ID.ToLower() };
        foreach (var model in EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY, true))
        {
          notModelIds.Add(model.ID.ToLower());
        }

        if (!notModelIds.Contains(instance.SourceObject.ModelId.ToLower()))
        {
          TrackData(new UserActionTrackData(users[0], this.Name, this.Title, string.Format("Source Object is not compatible for creating a matter", this.Matter)));

          return ActivityExecutionStatus.Closed;
        }

        // Resolves the aggregated entity behind the source so involvements can be searched and, if
        // needed, a client obtained for it.
        entity = EntityUtil.GetAggregatedEntity(sourceObject);

        if (entity == null)
        {
          TrackData(new UserActionTrackData(users[0], this.Name, this.Title, string.Format("Failed to get the Entity", this.Matter)));

          return ActivityExecutionStatus.Closed;
        }

        //  get involvements and see if the source object is an involvement
        //  if so, get the client info
        var entityInvolvements = EntityUtil.Instance.FindEntityInvolvement(new DataDrivenEntityInfoDescriptor(entity));
        // Takes the first involvement whose model is the client model (names compared
        // case-insensitively) and whose display name occurs in the source object's name. For
        // example, a source named "Smith - Estate" with a client involvement displayed as "Smith"
        // takes that involvement's Id as the client id.
        var clientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
        foreach (EntityInvolvement entityInvolvement in entityInvolvements)
        {
          var involvmentModel = DDMdlCache.Instance.GetModel(entityInvolvement.ModelName);
          // Involvements whose model is not in the cache are skipped.
          if (involvmentModel == null)
          {
            continue;
          }

          if (string.Compare(involvmentModel.ModelName, clientModel.ModelName, true) == 0 && sourceObject.Name.Contains(entityInvolvement.DisplayName))
          {
            clientId = entityInvolvement.Id;
            break;
          }
        }
      }

      // No client was found. An entity source gets a client through ProspectUtil. A client or case
      // source carrying an invalid id closes the activity with a tracked message.
      if (clientId == InfoBase.INVALID_ID)
      {
        if (entity != null)
        {
          var client = ProspectUtil.GetOrCreateClientForEntity(entity);
          clientId = client.ID;
        }
        else
        {
          TrackData(new UserActionTrackData(users[0], this.Name, this.Title, string.Format("Source Object is not compatible for creating a matter", this.Matter)));
          return ActivityExecutionStatus.Closed;
        }
      }

      // Checked again because the client obtained for the entity may itself carry an invalid ID.
      if (clientId == InfoBase.INVALID_ID)
      {
        TrackData(new UserActionTrackData(users[0], this.Name, this.Title, string.Format("Source Object is not compatible for creating a matter", this.Matter)));

        return ActivityExecutionStatus.Closed;
      }

      // Title and Description go through text substitution against the source object together, and
      // the results are read back by position: index 0 is the title, index 1 the description.
      var changeInfoToTreat = new List<string> { this.Title, this.Description };
      changeInfoToTreat = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, changeInfoToTreat, null, null);
      var title = changeInfoToTreat[0];
      var description = changeInfoToTreat[1];

      string matterType;
      // Matter names an attribute on the source object whose value names the case model. If Matter
      // is empty or the attribute is absent, Default's MatterTypeName is used.
      if (string.IsNullOrEmpty(this.Matter) || sourceObject[this.Matter] == null)
      {
        matterType = this.Default.MatterTypeName;
      }
      else
      {
        var attributeMatterType = sourceObject[this.Matter];
        matterType = attributeMatterType.Value.ToString();
      }

      // The type name is first looked up as a model name. If that fails and it holds '|', it must
      // split into exactly two parts, which are trimmed and looked up as category and instance.
      // For example, "Litigation | Standard" becomes "Litigation" and "Standard", while "a|b|c"
      // gives three parts and no second lookup.
      var caseModel = DDMdlCache.Instance.GetModel(matterType) as IDataDrivenCaseModel;
      if (caseModel == null && matterType.Contains("|"))
      {
        string[] caseSplit = matterType.Split('|');
        if (caseSplit.Length == 2)
        {
          caseModel = DDMdlCache.Instance.GetModelByCategoryAndInstance(caseSplit[0].Trim(), caseSplit[1].Trim()) as IDataDrivenCaseModel;
        }
      }

      // Closes when no model was found or the model found is not a case model.
      if (caseModel == null)
      {
        TrackData(new UserActionTrackData(users[0], this.Name, this.Title, string.Format("Source Object is not compatible for creating a matter", this.Matter)));
        return ActivityExecutionStatus.Closed;
      }

      var caseInfo = caseModel.MakeInstance(true) as IDataDrivenCaseInfo;

      // The case's "name" attribute gets a value derived from the source's Description attribute,
      // with the source's Name also passed in. AssignCloneValue then copies values from the source
      // object onto the new case.
      EntityUtil.SetAttributeValue("name", caseInfo, EntityUtil.GetAttributeValue(EntityUtil.GetAttribute("Description", sourceObject), sourceObject.Name));
      EntityUtil.AssignCloneValue(ref caseInfo, sourceObject);

      // The `as` cast gives the same object typed as ICaseInfo. Its name is set to the substituted
      // title, its client to the resolved id and its case date to the current UTC time.
      ICaseInfo caseInfoCopy = caseInfo as ICaseInfo;
      caseInfoCopy.Name = title;
      caseInfoCopy.ClientId = clientId;
      caseInfoCopy.CaseDate = System.DateTime.UtcNow;

      // Create receives the case by ref, so the code after it works with whatever reference Create
      // leaves in caseInfoCopy.
      if (!DDCaseMgmtSession.Session.Create(ref caseInfoCopy, users[0]))
      {
        TrackData(new UserActionTrackData(users[0], this.Name, this.Title, string.Format("Failed to create the Matter", this.Matter)));

        return ActivityExecutionStatus.Closed;
      }

      // When the source is a prospect, its documents are linked to the new matter as shortcuts.
      if (string.Compare(sourceObject.ModelId, KnownDataDrivenEntities.PROSPECT, true) == 0)
      {
        ProspectUtil.CopyProspectDocumentsToMatterAsShortcuts(caseInfoCopy as IDataDrivenCaseInfo, sourceObject, true);
      }

      // Without Prompt the activity finishes as soon as the matter is saved.
      if (this.Prompt)
      {
        // With broadcastId -1 the tracked message names the first user. Otherwise it is attributed
        // to the instance owner and describes a broadcast.
        if (this.broadcastId == -1)
        {
          this.TrackData(new UserActionTrackData(users[0], this.Name, title, string.Format("Requesting attribute update for '{0}' by {1}.", title, users[0].FriendlyName)));
        }
        else
        {
          this.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, title, string.Format("Broadcasting request for attribute update for '{0}' to '{1}' users.", title, User)));
        }

        // Issues one update request per user for the new matter, each with a fresh id and with
        // UpdateSourceObjectConfirmed registered for the reply. A failed issue closes the
        // activity. Any status other than Executing from ConfirmRequest is returned at once, so
        // users later in the list get no request.
        foreach (IUserInfo user in users)
        {
          IActivityRequestInfo activityRequestInfo = new DataDrivenUpdateActivityRequestInfo(UidGenerater.Instance.Next, title, this.WorkflowInstanceId, ConvertUtil.ToDescriptor(caseInfoCopy), this.Broadcast, this.broadcastId, user, new BranchAttributeCollection(), false);

          if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, activityRequestInfo, description))
          {
            return ActivityExecutionStatus.Closed;
          }

          ActivityExecutionStatus status = this.ConfirmRequest(context, activityRequestInfo, new EventHandler<QueueEventArgs>(this.UpdateSourceObjectConfirmed));
          if (status != ActivityExecutionStatus.Executing)
          {
            return status;
          }
        }

        // All requests are pending; the activity stays Executing until the reply handler closes
        // it.
        return ActivityExecutionStatus.Executing;
      }
      else
      {
        return ActivityExecutionStatus.Closed;
      }
    }

    /// <summary>
    /// Handles a reply on a request queue. It unsubscribes, dequeues the request and removes the
    /// queue, then reloads the workflow's source object into SourceObjectBroker. Every path,
    /// including an exception, ends in CloseActivity, so the first reply handled closes the
    /// activity.
    /// </summary>
    private void UpdateSourceObjectConfirmed(object sender, QueueEventArgs e)
    {
      try
      {
        var current = sender as ActivityExecutionContext;
        var queue = GetQueue(current, e.QueueName);
        if (queue == null)
        {
          CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
          current.CloseActivity();
          return;
        }

        // Unsubscribing before dequeuing keeps this handler from being invoked again for the same
        // queue.
        queue.QueueItemAvailable -= this.UpdateSourceObjectConfirmed;
        var request = queue.Dequeue() as IActivityRequestInfo;
        RemoveQueue(current, e.QueueName);
        if (request == null)
        {
          current.CloseActivity();
          return;
        }

        var instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
        // Only a case source object goes on to be reloaded; any other source closes the activity
        // without a refresh.
        if (instance == null || !(instance.SourceObject is ICaseInfoDescriptor))
        {
          current.CloseActivity();
          return;
        }

        IDataDrivenInfo obj = null;
        if (instance.SourceObject is ICaseInfoDescriptor)
        {
          // Reloads the case by its ID so the broker receives its stored state.
          obj = DDCaseMgmtSession.Session.GetCaseByCaseID(instance.SourceObject.ID, null);
        }
        else if (instance.SourceObject is IClientInfoDescriptor)
        {
          obj = ClientMgmtSessionSingleton.Session.GetClientByID(instance.SourceObject.ID, null);
        }
        else
        {
          obj = EntityUtil.Instance.Session.FindByPrimaryKey(instance.SourceObject.ModelId, instance.SourceObject.ID, null);
        }

        // The broker is updated only when a reload returned an object.
        if (obj != null)
        {
          SourceObjectBroker.Broker.Set(obj);
        }

        current.CloseActivity();
      }
      catch (Exception generatedExceptionName)
      {
        // Logs the failure and still closes the activity when the sender is an execution context.
        CMSLogger.Logger.Error(generatedExceptionName);
        var failedContext = sender as ActivityExecutionContext;
        if (failedContext != null)
        {
          failedContext.CloseActivity();
        }
      }
    }
    #endregion
  }
}
