/*
 * Sends workflow documents as an internal mail from the activity's user to a recipient chosen by
 * the To property. Execute first makes sure a user is resolved for the activity.
 * ContinueAfterUserResolve then resolves the recipient and gathers documents, either from the
 * named Collection or from the instance's source object, and mails each one through
 * DoDocumentInternalEmail. When neither is available, it issues a document-selection request and
 * waits. InternalMailDocumentsProvided handles the reply from the workflow queue and mails the
 * chosen documents. The validator, designer and theme cover design-time checking and appearance.
 */
namespace CMS.Ui.Workflow.Activities
{
  using System;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.Collections;
  using System.Collections.Generic;
  using System.Data;
  using System.Security.Permissions;
  using System.Workflow.ComponentModel;
  using System.Workflow.ComponentModel.Compiler;
  using System.Workflow.ComponentModel.Serialization;
  using System.Workflow.ComponentModel.Design;
  using System.Workflow.Activities;
  using System.Workflow.Runtime;
  using System.Drawing;
  using System.Drawing.Design;
  using System.Xml.Serialization;
  using CMS.Config;
  using CMS.Ui.Workflow.Editors;

  using CMS.Business.User;
  using CMS.Business.Doc;
  using CMS.Business.Util;
  using CMS.Business.Workflow;
  using CMS.Business.Workflow.Requests;
  using CMS.Business.Workflow.Activities;
  using CMS.Data.Workflow.Activities;
  using CMS.Business.DataDriven;
  using CMS.Business.DataDriven.Archive;
  using CMS.Business.Doc.Impl;
  using CMS.Business.InternalEmail;

  [ToolboxItem(typeof(ActivityToolboxItem))]
  [ActivityValidator(typeof(InternalEmailActivityValidator))]
  [Designer(typeof(InternalEmailActivityDesigner))]
  public class InternalEmailActivity : ADocumentActivity
  {
    /// <summary>
    /// Backing store for To, registered with the workflow dependency-property system so the
    /// designer can serialize and edit the value.
    /// </summary>
    public static DependencyProperty ToProperty = DependencyProperty.Register("To", typeof(string), typeof(InternalEmailActivity));

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Editor(typeof(UserRoleTypeEditor), typeof(UITypeEditor))]
    [Category("Internal Email")]
    [Browsable(true)]
    [Description("This is the type of user who will receive the internal mail.")]
    public string To
    {
      get { return (string) base.GetValue(ToProperty); }
      set { base.SetValue(ToProperty, value); }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Editor(typeof(MultiLineTextTypeEditor), typeof(UITypeEditor))]
    [Category("Internal Email")]
    [Browsable(true)]
    [Description("This is the message for the internal mail.")]
    public string Message
    {
      // Message has no storage of its own and reads and writes the base Description, so changing
      // one changes both. Description is hidden from the property grid below, so the text appears
      // only once, under Message.
      get { return Description; }
      set { Description = value; }
    }
    #region Hide Base Properties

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

    #endregion

    [Browsable(false)]
    public override string Category
    {
      // Fixed toolbox grouping; there is no setter, so the value cannot be changed.
      get { return "Documents"; }
    }


    public InternalEmailActivity()
    {
      InitializeComponent();
    }


    public override bool IsEnabled
    {
      // Enabled state comes from this configuration key, with true passed as the second argument.
      get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.internalemail.activity", true); }
    }


    protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
    {
      // If no user is tied to this activity yet, a resolve request is raised first; otherwise
      // processing continues at once.
      IUserInfo userInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
      if (userInfo == null)
        return RequestUserResolve(context);
      else
        return ContinueAfterUserResolve(context);
    }


    protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
    {
      // This is also the resume point after a resolve request. If the user still cannot be found,
      // the activity cancels rather than asking again.
      IUserInfo userInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
      if (userInfo == null)
      {
        CMSLogger.Logger.Error("The user is still not available");
        return ActivityExecutionStatus.Canceling;
      }

      // The recipient is looked up by the To value. If it is not found, the same resolve mechanism
      // is used for the recipient, and the status it returns is passed back.
      IUserInfo toUserInfo = WorkflowInstanceDataManager.Instance.GetUser(this.WorkflowInstanceId, this.To, string.Empty);
      if (toUserInfo == null)
      {
        return RequestUserResolve(context, this.To, string.Empty);
      }

      // Get the document
      WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
      // A missing instance, for example one deleted while waiting, closes the activity without
      // sending anything.
      if (instance == null)
        return ActivityExecutionStatus.Closed;

      // No need to seek confirmation from the user as we have the document(s)
      if (!string.IsNullOrEmpty(Collection) || instance.SourceObject is IDocumentInfoDescriptor)
      {
        // Collects only the documents that pass the existence and owner checks below.
        List<CMS.Business.DataDriven.IDocumentInfoDescriptor> documentDescriptorList = new List<CMS.Business.DataDriven.IDocumentInfoDescriptor>();

        // Process all documents in Collection
        List<int> documentIds;
        // Without a Collection, the source object's ID is the only candidate. With one, the IDs
        // stored for this instance under that collection name are used.
        if (String.IsNullOrEmpty(Collection))
        {
          documentIds = new List<int>();
          documentIds.Add(instance.SourceObject.ID);
        }
        else
          documentIds = NewDocumentCollectionPersistence.Instance.Find(instance.InstanceId, Collection);

        // Check that each documents still exists
        foreach (int docId in documentIds)
        {
          // Each ID is fetched again from the master session. Missing documents, and documents
          // whose Owner equals the acting user's ID, are tracked and skipped. Only the remaining
          // documents are wrapped in a descriptor for mailing.
          IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId);
          if (document == null)
          {
            this.TrackData(new UserActionTrackData(instance.InstanceOwner, Title, string.Format("    The document '{0}' no longer exists.", instance.SourceObject.Name)));
          }
          else if (document.Owner == userInfo.ID)
          {
            this.TrackData(new UserActionTrackData(instance.InstanceOwner, Title, string.Format("    The document '{0}' is checked out by '{1}' can therefore cannot be internally emailed.", instance.SourceObject.Name, userInfo.FriendlyName)));
          }
          else
            documentDescriptorList.Add(new DocumentInfoDescriptor(document));
        }   
        
        // The "nothing to send" message is written only for the collection case; in the single
        // source-object case, a skipped document was already tracked inside the loop.
        if(!String.IsNullOrEmpty(Collection) && documentDescriptorList.Count == 0)
        {
          this.TrackData(new UserActionTrackData(instance.InstanceOwner, Title, string.Format("There were no documents to Internally Email within the Collection '{0}' at this time.", Collection)));
        }

        foreach (IDocumentInfoDescriptor documentToEmail in documentDescriptorList)
        {
          DoDocumentInternalEmail(documentToEmail, userInfo, toUserInfo);
        }

        // Sending completes inside this call, so the activity closes synchronously.
        return ActivityExecutionStatus.Closed;
      }
      else
      {
        // Otherwise issue a document request to have the user provide the documents
        string message = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, this.Title);
        // The request message is the Title after text substitution against the source object, and
        // the request is given a fresh id.
        IActivityRequestInfo activityRequest = new DocumentSelectActivityRequestInfo(UidGenerater.Instance.Next, message, this.WorkflowInstanceId, instance.SourceObject, userInfo);

        // If the request cannot be issued, the activity closes without sending.
        if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, activityRequest))
        {
          return ActivityExecutionStatus.Closed;
        }
        // The handler is registered for the reply, and the activity keeps executing until that
        // reply arrives.
        return ConfirmRequest(context, activityRequest, new EventHandler<QueueEventArgs>(InternalMailDocumentsProvided));
      }
    }

    /// <summary>
    /// Runs when the document-selection reply arrives. The instance, user and recipient are looked
    /// up again because they may have changed while waiting. Every failure path closes the
    /// activity, so it never stays waiting, and no mail is sent on those paths.
    /// </summary>
    void InternalMailDocumentsProvided(object sender, QueueEventArgs e)
    {
      ActivityExecutionContext context = sender as ActivityExecutionContext;

      WorkflowQueue requestQueue = GetQueue(context, e.QueueName);
      if (requestQueue == null)
      {
        CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
        context.CloseActivity();
        return;
      }

      WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
      if (instance == null)
      {
        context.CloseActivity();
        return;
      }

      IUserInfo userInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
      if (userInfo == null)
      {
        context.CloseActivity();
        return;
      }

      IUserInfo toUserInfo = WorkflowInstanceDataManager.Instance.GetUser(this.WorkflowInstanceId, this.To, string.Empty);

      if (toUserInfo == null)
      {
        context.CloseActivity();
        return;
      }

      // Anything on the queue that is not an IActivityRequestInfo is treated as no response.
      IActivityRequestInfo activityRequestResponse = requestQueue.Dequeue() as IActivityRequestInfo;
      if (activityRequestResponse == null)
      {
        context.CloseActivity();
        return;
      }

      // The result must be a List<IDocumentInfo>; any other type, or an empty list, ends the
      // activity without sending.
      List<IDocumentInfo> documentsToMail = activityRequestResponse.Result as List<IDocumentInfo>;
      if (documentsToMail == null || documentsToMail.Count == 0)
      {
        context.CloseActivity();
        return;
      }

      List<IDocumentInfoDescriptor> documentDescriptorList = new List<IDocumentInfoDescriptor>();
      foreach (IDocumentInfo document in documentsToMail)
      {
        // Selected documents go straight to mailing, without the existence and owner checks
        // applied on the collection path.
        IDocumentInfoDescriptor descriptor = (IDocumentInfoDescriptor)document;
        DoDocumentInternalEmail(descriptor, userInfo, toUserInfo);
      }

      context.CloseActivity();
    }

    /// <summary>
    /// Mails a single document. The instance is read again on each call; if it is gone, only a
    /// tracking message is written, using the owner looked up by instance ID.
    /// </summary>
    void DoDocumentInternalEmail(IDocumentInfoDescriptor document, IUserInfo userInfo, IUserInfo toUserInfo)
    {
      // Get the document
      WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
      if (instance == null)
      {
        this.TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), Title, string.Format("Workflow Instance Information no longer available.")));
      }
      else
      {
        this.TrackData(new UserActionTrackData(instance.InstanceOwner, Title, string.Format("Sending internal mail '{0}' to '{1}' from '{2}'.", instance.SourceObject.Name, toUserInfo.FriendlyName, userInfo.FriendlyName)));
        string emailMessage = Message;

        // A null Message is turned into an empty string, so text substitution always receives a
        // string.
        if (string.IsNullOrEmpty(emailMessage))
          emailMessage = string.Empty;

        emailMessage = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, emailMessage);

        // The document is fetched again by the descriptor's ID. The mail records the current local
        // time, the instance name, the substituted message, and the sender and recipient IDs.
        InternalEmailInfo internalEmail = new InternalEmailInfo(DocumentMgmtSessionSingleton.MasterSession.GetDocument(document.ID), DateTimeUtil.CurrentLocalTime, instance.Name, emailMessage, userInfo.ID, toUserInfo.ID);

        // The mail is stored through the internal email session. The returned info replaces the
        // local reference, and tracking entries are written before and after the send.
        internalEmail = this.InternalEmailSession.AddDocumentToInternalEmail(ref internalEmail, userInfo);

        this.TrackData(new UserActionTrackData(instance.InstanceOwner, Title, string.Format("Internal mail sent from '{0}' to '{1}", userInfo.FriendlyName, toUserInfo.FriendlyName)));

      }
    }

    private InternalEmailMgmtSession InternalEmailSession
    {
      get
      {
        // Resolved by type and name on every access. The as-cast yields null if the resolver
        // returns some other type.
        return SessionResolver.Resolve(typeof(InternalEmailMgmtSession), "InternalEmailMgmtSession") as InternalEmailMgmtSession;
      }
    }
    #region Component Designer generated code

    ///<summary>
    ///Required method for Designer support - do not modify
    ///the contents of this method with the code editor.
    ///</summary>
    private void InitializeComponent()
    {
      Title = toolboxName = "Internal Mail";
    }

    #endregion

  }


  /// <summary>
  /// Throws for a null manager or obj, or for an object of the wrong type. It adds to the base
  /// errors an error numbered 0 when To is empty, but only for an activity that has a parent, so an
  /// unplaced activity passes.
  /// </summary>
  public class InternalEmailActivityValidator : ActivityValidator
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
      InternalEmailActivity activity = obj as InternalEmailActivity;
      if (activity == null)
      {
        throw new ArgumentException("This validator can only be used by the InternalEmailActivity", "obj");
      }

      ValidationErrorCollection errors = base.Validate(manager, obj);

      if (activity.Parent != null)
      {
        if ((string.IsNullOrEmpty(activity.To)))
        {
          errors.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("{0} - An Internal mail Activity must be associated with a user to send the internal mail.", activity.Title), 0));
        }
      }
      return errors;
    }
  }


  /// <summary>
  /// Adds no behaviour of its own; it only attaches the theme below.
  /// </summary>
  [ActivityDesignerTheme(typeof(InternalEmailActivityTheme))]
  public class InternalEmailActivityDesigner : AActivityDesigner
  {

  }


  public class InternalEmailActivityTheme : ActivityDesignerTheme
  {
    /// <summary>
    /// Draws a forward-diagonal gradient from WhiteSmoke to a fixed HTML colour, with a gray
    /// border.
    /// </summary>
    public InternalEmailActivityTheme(WorkflowTheme theme)
      : base(theme)
    {
      this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
      this.BackColorStart = Color.WhiteSmoke;
      this.BackColorEnd = ColorTranslator.FromHtml("#4A708B");
      this.BorderColor = Color.Gray;
    }
  }
}
