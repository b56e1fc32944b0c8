/*
 * Asks one user for feedback and stores the reply against the parent workflow instance. Execute
 * resolves the user and instance, records activity usage, substitutes the title and description,
 * and issues a feedback request. The activity then stays open until UserFeedbackConfirmed dequeues
 * the answer. The handler finds the parent instance, reads the feedback id from the parent's
 * attributes, and saves the reply text with the user and a UTC time.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;

using CMS.Business.Doc.Impl;
using CMS.Business.InternalEmail;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.Contact;
using CMS.Business.DataDriven.Archive;

using CMS.Data.Workflow.Activities;
using CMS.Ui.Workflow.Editors;


namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// Not offered in the toolbox; the class is also internal.
	/// </summary>
	[ToolboxItem( false )]
	[Designer( typeof( GetFeedbackDesigner ) )]
	[ActivityValidator(typeof(_GetFeedbackActivityValidatorV2))]
	internal class _GetFeedbackActivityV2 : AActivityV2
	{
		[Browsable( false )]
		public override List<Type> Ancestry
		{
			get
			{
				List<Type> c = base.Ancestry;
				// Adds the earlier _GetFeedbackActivity type to the base class's list.
				c.Add( typeof( _GetFeedbackActivity ) );
				return c;
			}
		}
		public _GetFeedbackActivityV2()
		{
			InitializeComponent();
		}

		public void InitializeComponent()
		{
			Title = toolboxName = "Get Feedback";
		}

		protected override ActivityExecutionStatus Execute( ActivityExecutionContext context )
		{
			// The user is resolved from this activity's own settings; with no user no request is
			// issued.
			IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser( this );
			if ( user == null )
			{
				return ActivityExecutionStatus.Closed;
			}

			WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance( WorkflowInstanceId );
			if ( instanceData == null )
			{
				return ActivityExecutionStatus.Closed;
			}

			// Usage is recorded only after both the user and the instance are found, and before
			// the request is issued.
			CMS.MetricsServiceProxy.MetricsServiceSession.UpdateActivityUsage( GetClassName() );

			// substitute
			List<string> components = new List<string>();
			// The order matters: index 0 is read back as the title and index 1 as the description.
			components.Add( Title );
			components.Add( Description );
			components = DocumentLibraryUtil.Instance.TextSubstitution( instanceData.SourceObject, components );
			string title = components[ 0 ];
			string description = components[ 1 ];

			IActivityRequestInfo request = new GetFeedbackFromUserActivityRequestInfo( UidGenerater.Instance.Next,
				title, WorkflowInstanceId, instanceData.SourceObject, user );

			if ( !WorkflowInstanceDataManager.Instance.IssueRequest( this, request, description ) )
			{
				return ActivityExecutionStatus.Closed;
			}

			// The activity stays open until UserFeedbackConfirmed runs for the request's queue.
			return ConfirmRequest( context, request, new EventHandler<QueueEventArgs>( UserFeedbackConfirmed ) );
		}


		/// <summary>
		/// Each failed lookup closes the activity without saving; only a missing queue is logged.
		/// </summary>
		void UserFeedbackConfirmed( Object sender, QueueEventArgs e )
		{
			ActivityExecutionContext context = sender as ActivityExecutionContext;

			WorkflowQueue queue = GetQueue( context, e.QueueName );
			if ( queue == null )
			{
				CMSLogger.Logger.Error( "It was not possible to get the Queue " + e.QueueName );
				context.CloseActivity();
				return;
			}

			IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;

			if ( request == null )
			{
				context.CloseActivity();
				return;
			}

			WorkflowInstanceData source = WorkflowInstanceDataManager.Instance.GetInstance( WorkflowInstanceId );
			if ( source == null )
			{
				context.CloseActivity();
				return;
			}

			IUserInfo user = WorkflowInstanceDataManager.Instance.GetUser( this );
			if ( user == null )
			{
				context.CloseActivity();
				return;
			}

			// The feedback is stored against the parent instance, found through this instance's
			// ParentInstanceId.
			WorkflowInstanceData parent = WorkflowInstanceDataManager.Instance.GetInstance( source.ParentInstanceId );
			if ( parent == null )
			{
				context.CloseActivity();
				return;
			}

			// The id is kept as text in the parent's attributes under the key from
			// GetFeedbackActivityV2; an empty Guid means there is nothing to save against.
			Guid feedbackId = new Guid( parent.Attributes[ GetFeedbackActivityV2.FEEDBACKID ].ToString() );
			if ( feedbackId == Guid.Empty )
			{
				context.CloseActivity();
				return;
			}

			// The as cast turns a Result that is not a string into null before saving.
			GetFeedbackPersistence.Instance.Save( parent.InstanceId, feedbackId, request.Result as string, DateTimeUtil.CurrentUtcTime, user );

			context.CloseActivity();
		}

	}

	/// <summary>
	/// Adds no rules of its own: it only checks the arguments and the type, then returns the base
	/// errors.
	/// </summary>
	public class _GetFeedbackActivityValidatorV2 : ActivityValidator
	{
		public override ValidationErrorCollection Validate( ValidationManager manager, object obj )
		{
			if ( manager == null )
			{
				throw new ArgumentNullException( "manager" );
			}

			if ( obj == null )
			{
				throw new ArgumentNullException( "obj" );
			}

			_GetFeedbackActivityV2 activity = obj as _GetFeedbackActivityV2;
			if ( activity == null )
			{
				throw new ArgumentException( "This validator can only be used by the _GetFeedbackActivity", "obj" );
			}

			return base.Validate( manager, obj );
		}
	}

}
