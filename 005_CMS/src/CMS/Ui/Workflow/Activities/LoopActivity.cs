/*
 * Repeats the first enabled child activity for as long as the user's answer to a yes/no question
 * matches LoopIfYesAnswer. ContinueAfterUserResolve either runs the body at once (on the first
 * pass when EvaluateFirst is false) or issues a yes/no request. HasYesNoConfirmed then either
 * starts the body or clears state and closes. RunLoop runs a clone of the body in its own
 * execution context. OnLoopClosed completes that context and calls Execute again, which asks the
 * question again and so forms the loop. A per-activity "already run" marker in the instance's
 * Attributes is shared across these passes.
 */
namespace CMS.Ui.Workflow.Activities
{
  using System;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.Collections;
  using System.Collections.Generic;
  using System.Security.Permissions;
  using System.Workflow.ComponentModel;
  using System.Workflow.ComponentModel.Compiler;
  using System.Workflow.ComponentModel.Serialization;
  using System.Workflow.ComponentModel.Design;
  using System.Workflow.Activities;
  using System.Workflow.Runtime;
  using System.Drawing.Design;
  using System.Xml.Serialization;
  using CMS.Config;
  using CMS.Ui.Workflow.Editors;

  using CMS.Business.Workflow;
  using CMS.Business.Doc;
  using CMS.Business.User;
  using CMS.Business.Util;
  using CMS.Business.Workflow.Activities;
  using CMS.Business.Workflow.Requests;
  using CMS.Business.DataDriven.Archive;


  [ToolboxItem(typeof(LoopToolboxItem))]
  [ActivityValidator(typeof(LoopValidator))]
  [Designer(typeof(LoopDesigner), typeof(IDesigner))]
  public sealed class LoopActivity : ACompositeActivity
  {
    #region Dependency Properties
    /// <summary>
    /// Registered as a metadata property, so the question is fixed at design time and cannot be
    /// bound or changed while the workflow runs.
    /// </summary>
    public static readonly DependencyProperty QuestionProperty = DependencyProperty.Register("Question", typeof(string), typeof(LoopActivity),
                new PropertyMetadata(DependencyPropertyOptions.Metadata));

    [RefreshProperties(RefreshProperties.Repaint)]
    [Category("Information")]
    [Browsable(true)]
    [Editor(typeof(MultiLineTextTypeEditor), typeof(UITypeEditor))]
    [Description("This is the question that will be asked of the user to determine which branch to execute. A positive response to this question will result in the content of the loop being executed.")]
    [DefaultValue("")]
    public string Question
    {
      get { return (string)GetValue(QuestionProperty); }
      set { SetValue(QuestionProperty, value); }
    }

    public static DependencyProperty EvaluateFirstProperty = DependencyProperty.Register("EvaluateFirst", typeof(bool), typeof(LoopActivity));

    [RefreshProperties(RefreshProperties.Repaint)]
    [Category("Information")]
    [Browsable(true)]
    [Description("If set to true then the Question will be asked before running the loop. Otherwise the loop will be run, after which the question will be asked to determine whether or not to run again.")]
    [DefaultValue("")]
    public bool EvaluateFirst
    {
      get { return (bool)GetValue(EvaluateFirstProperty); }
      set { SetValue(EvaluateFirstProperty, value); }
    }

    public static DependencyProperty LoopIfYesAnswerProperty = DependencyProperty.Register("LoopIfYesAnswer", typeof(bool), typeof(LoopActivity));

    [RefreshProperties(RefreshProperties.Repaint)]
    [Category("Information")]
    [Browsable(true)]
    [Description("The value of this property determines the action taken based on the response to the Question. If true then a Yes response will execute the loop, if false then a No response will execute the loop.")]
    [DefaultValue("")]
    public bool LoopIfYesAnswer
    {
      // The answer is compared with this value, so false reverses the meaning: a No answer runs
      // the body and a Yes answer exits.
      get { return (bool)GetValue(LoopIfYesAnswerProperty); }
      set { SetValue(LoopIfYesAnswerProperty, value); }
    }
    #endregion

    #region Hide Base Properties
    [Browsable(false)]
    public override string Category
    {
      get { return "Looping"; }
    }
    #endregion

    public LoopActivity()
    {
      InitializeComponent();
    }

    public override bool IsEnabled
    {
      // Enabled state comes from this configuration key, with true passed as the second argument.
      get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.loopyesno.activity", true); }
    }

    /// <summary>
    /// Appended to the activity Name to form the attribute key; for example, an activity named
    /// loop1 stores its marker under "loop1HasRunAlready".
    /// </summary>
    private static string RUN_ALREADY_ATTRIBUTE_KEY = "HasRunAlready";

    protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
    {
      // If no user is tied to this activity yet, a resolve request is raised first; otherwise
      // processing continues.
      IUserInfo userInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
      if (userInfo == null)
        return RequestUserResolve(context);
      else
        return ContinueAfterUserResolve(context);
    }

    protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
    {
      IUserInfo userInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
      // This is also the resume point after a resolve; if the user is still missing, the activity
      // cancels.
      if (userInfo == null)
      {
        CMSLogger.Logger.Error("The user is still not available");
        return ActivityExecutionStatus.Canceling;
      }

      WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);

      // Workflow instance may have just be deleted by user
      if (instance == null)
        return ActivityExecutionStatus.Closed;

      // With EvaluateFirst false, the first pass skips the question: the marker is written and the
      // body runs. Later passes find the marker and ask the question. The marker is removed when
      // the loop exits, so a later entry into this activity again runs once before asking.
      if (!EvaluateFirst && !instance.Attributes.ContainsKey(this.Name + RUN_ALREADY_ATTRIBUTE_KEY))
      {
        instance.Attributes[this.Name + RUN_ALREADY_ATTRIBUTE_KEY] = "true";
        this.TrackData(new UserActionTrackData(instance.InstanceOwner, Title, string.Format("Executing loop '{0}'.", Title)));
        return RunLoop(context);
      }

      this.TrackData(new UserActionTrackData(instance.InstanceOwner, Title, string.Format("Requesting confirmation to perform the loop '{0}' from '{1}'.", Title, userInfo.FriendlyName)));

      // The question is text-substituted against the source object and sent as a yes/no request
      // with a fresh id.
      string message = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, Question);
      IActivityRequestInfo activityRequest = new YesNoActivityRequestInfo(UidGenerater.Instance.Next, this.Title, this.WorkflowInstanceId, WorkflowInstanceDataManager.Instance.GetSourceObject(this.WorkflowInstanceId), userInfo, message);

      // If the request cannot be issued, the activity closes and the body does not run.
      if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, activityRequest))
      {
        return ActivityExecutionStatus.Closed;
      }
      // The activity waits in the executing state until the answer arrives on the queue.
      return ConfirmRequest(context, activityRequest, new EventHandler<QueueEventArgs>(HasYesNoConfirmed));
    }

    /// <summary>
    /// Handles the yes/no reply. A missing queue, response or instance closes the activity without
    /// running the body.
    /// </summary>
    void HasYesNoConfirmed(object sender, QueueEventArgs e)
    {
      ActivityExecutionContext context = sender as ActivityExecutionContext;

      WorkflowQueue requestQueue = GetQueue(context, e.QueueName);
      if (requestQueue == null)
      {
        CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
        context.CloseActivity();
        return;
      }

      IActivityRequestInfo activityRequestResponse = requestQueue.Dequeue() as IActivityRequestInfo;
      if (activityRequestResponse == null)
      {
        context.CloseActivity();
        return;
      }

      WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);
      if (instance == null)
      {
        context.CloseActivity();
        return;
      }

      // The queue is removed once its response has been taken.
      RemoveQueue(context, e.QueueName);

      // Convert.ToBoolean is applied to the result. For example, with LoopIfYesAnswer false and an
      // answer of false, the values are equal, so the body runs.
      if (Convert.ToBoolean(activityRequestResponse.Result) == LoopIfYesAnswer)
      {
        this.TrackData(new UserActionTrackData(instance.InstanceOwner, Title, string.Format("Confirmation Received, executing loop '{0}'.", Title)));
        // RunLoop returns Executing once the body is scheduled, and the activity stays open until
        // OnLoopClosed. Only the error path returns Closed, and then the activity is closed here.
        if (RunLoop(context) == ActivityExecutionStatus.Closed)
        {
          context.CloseActivity();
        }
      }
      else
      {
        this.TrackData(new UserActionTrackData(instance.InstanceOwner, Title, string.Format("Confirmation Received, not executing loop '{0}'.", Title)));
        // Clearing the marker lets the next entry into this activity start afresh.
        instance.Attributes.TryRemove(this.Name + RUN_ALREADY_ATTRIBUTE_KEY, out _);
        context.CloseActivity();
      }
    }

    /// <summary>
    /// Runs when a pass of the body closes. Any unexpected argument throws. The handler is detached
    /// and the child context is completed before deciding what to do next. While canceling, the
    /// activity closes. While executing, Execute is called again to ask the question for another
    /// pass, and any status other than Executing closes the activity.
    /// </summary>
    private void OnLoopClosed(object sender, ActivityExecutionStatusChangedEventArgs e)
    {
      if (e == null)
      {
        throw new ArgumentNullException("OnLoopClosed parameter 'e' is null.");
      }
      if (sender == null)
      {
        throw new ArgumentNullException("OnLoopClosed parameter 'sender' is null.");
      }
      ActivityExecutionContext executionContext = sender as ActivityExecutionContext;
      if (executionContext == null)
      {
        throw new ArgumentException("OnLoopClosed parameter 'sender' is not ActivityExecutionContext.");
      }
      LoopActivity loopActivity = executionContext.Activity as LoopActivity;
      if (loopActivity == null)
      {
        throw new ArgumentException("OnLoopClosed parameter 'sender' does not contain a 'Sequence' activity.");
      }
      e.Activity.Closed -= OnLoopClosed;
      executionContext.ExecutionContextManager.CompleteExecutionContext(executionContext.ExecutionContextManager.GetExecutionContext(e.Activity));
      if (this.ExecutionStatus == ActivityExecutionStatus.Canceling)
        executionContext.CloseActivity();
      else if (this.ExecutionStatus == ActivityExecutionStatus.Executing)
      {
        if (Execute(executionContext) != ActivityExecutionStatus.Executing)
          executionContext.CloseActivity();
      }
    }

    private ActivityExecutionStatus RunLoop(ActivityExecutionContext context)
    {
      try
      {
        // Only the first enabled child is run; any others are ignored. If there are no children,
        // the resulting exception is caught below. Each pass gets a clone of the body in a new
        // execution context.
        Activity orderProcessingActivity = EnabledActivities[0].Clone();
        ActivityExecutionContext executionContext = context.ExecutionContextManager.CreateExecutionContext(orderProcessingActivity);

        // Subscribe to the Closed event on the loop body so that we know when to schedule this activity for completion.
        executionContext.Activity.Closed += OnLoopClosed;

        // The body runs asynchronously; returning Executing keeps the loop open until OnLoopClosed
        // fires.
        executionContext.ExecuteActivity(executionContext.Activity);
        return ActivityExecutionStatus.Executing;
      }
      catch (Exception ex)
      {
        // Failures are logged and tracked, and Closed is returned so the caller ends the activity.
        CMSLogger.Logger.Error(ex);
        this.TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), Title, string.Format("An unexpected problem occurred while attempting to execute the loop '{0}'.", Title)));
        return ActivityExecutionStatus.Closed;
      }
    }

    #region Component Designer generated code

    ///<summary>
    ///Required method for Designer support - do not modify
    ///the contents of this method with the code editor.
    ///</summary>
    private void InitializeComponent()
    {
      Title = toolboxName = "Loop (Yes/No)";
      EvaluateFirst = true;
      LoopIfYesAnswer = true;
    }

    #endregion

  }

  #region LoopActivity Validation

  internal sealed class LoopValidator : CompositeActivityValidator
  {
    /// <summary>
    /// Throws for a null manager or obj, or for a non-LoopActivity. It adds to the base composite
    /// errors an error numbered 0 when Question is empty, but only for an activity that has a
    /// parent.
    /// </summary>
    public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
    {
      if (manager == null)
        throw new ArgumentNullException("manager");
      if (obj == null)
        throw new ArgumentNullException("obj");

      LoopActivity loopActivity = obj as LoopActivity;
      if (loopActivity == null)
        throw new ArgumentException("This validator can only be used by a LoopActivity, obj");

      ValidationErrorCollection errors = base.Validate(manager, obj);

      if (loopActivity.Parent != null)
      {
        if ((string.IsNullOrEmpty(loopActivity.Question)))
        {
          errors.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("{0} - A Loop must contain a question to allow the user to determine the action to be taken.", loopActivity.Title), 0));
        }
      }
      return errors;
    }
  }
  #endregion
}
