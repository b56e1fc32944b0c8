/*
 * Sends documents by internal mail from the workflow instance's owner to a single recipient, and
 * validates how the activity's recipient options are combined. ContinueAfterUserResolve picks the
 * recipient: the first resolved user, or the user named by To. When a Collection is set or the
 * source object is already a document descriptor, each document is mailed at once and the activity
 * closes. Otherwise it issues a document-selection request and stays open until
 * InternalMailDocumentsProvided dequeues the chosen documents and mails each one. Both paths send
 * through DoDocumentInternalEmail, which records a tracking entry before and after each mail.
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

using CMS.Ui.Workflow.Editors;

using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Business.Workflow.Activities;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.InternalEmail;


namespace CMS.Ui.Workflow.Activities
{
	[ToolboxItem( typeof( ActivityToolboxItem ) )]
	[ActivityValidator( typeof( InternalEmailActivityValidatorV2 ) )]
	[Designer( typeof( InternalEmailActivityDesigner ) )]
	public class InternalEmailActivityV2 : ADocumentActivityV2
	{
		/// <summary>
		/// Backing store for To; the property reads and writes its value only through GetValue and
		/// SetValue on this activity.
		/// </summary>
		public static DependencyProperty ToProperty = DependencyProperty.Register( "To", typeof( String ), typeof( InternalEmailActivityV2 ) );

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[Editor( typeof( UserRoleTypeEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[CategoryAttribute( "Internal Email" )]
		[BrowsableAttribute( true )]
		[DescriptionAttribute( "This is the type of user who will receive the internal mail." )]
		public string To
		{
			get { return (string)GetValue( ToProperty ); }
			set { this.SetValue( ToProperty, value ); }
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[Editor( typeof( MultiLineTextTypeEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[CategoryAttribute( "Internal Email" )]
		[BrowsableAttribute( true )]
		[DescriptionAttribute( "This is the message for the internal mail." )]
		public string Message
		{
			// Message has no storage of its own: it reads and writes Description, so editing
			// either changes both, and the same text is also substituted into the request
			// description.
			get { return Description; }
			set { Description = value; }
		}
		/// <summary>
		/// Hidden from the property grid because its value is edited through Message.
		/// </summary>
		[Browsable( false )]
		public override string Description
		{
			get { return base.Description; }
			set { base.Description = value; }
		}

		[Browsable( false )]
		public override string Category
		{
			get { return "Documents"; }
		}

		[Browsable( false )]
		public override List<Type> Ancestry
		{
			get
			{
				// Adds the earlier InternalEmailActivity type to the list the base class builds.
				List<Type> c = base.Ancestry;
				c.Add( typeof( InternalEmailActivity ) );
				return c;
			}
		}

		public InternalEmailActivityV2()
		{
			InitializeComponent();
		}

		public override bool IsEnabled
		{
			get
			{
				// The second argument, true, is passed as the default for this configuration key.
				return CMS.Config.CMSConfigurationSettings.GetConfigBoolean( "cms.workflow.internalemail.activity", true );
			}
		}


		protected override ActivityExecutionStatus ContinueAfterUserResolve( ActivityExecutionContext context )
		{
			// Any exception is logged and the activity is closed, so a failure here ends this
			// activity instead of propagating to the workflow runtime.
			try { return ContinueAfterUserResolveSafe( context ); }
			catch ( Exception ex )
			{
				CMSLogger.Logger.Error( ex );
				return ActivityExecutionStatus.Closed;
			}
		}

		ActivityExecutionStatus ContinueAfterUserResolveSafe( ActivityExecutionContext context )
		{
			List<IUserInfo > users = Users;
			// With no candidate users nothing is mailed and the activity closes at once.
			if ( users == null || users.Count == 0 )
			{
				return ActivityExecutionStatus.Closed;
			}

			// The first user is the default recipient; a non-empty To replaces it with the user
			// resolved for that role in this workflow instance.
			IUserInfo sendTo = users[ 0 ];
			if ( !string.IsNullOrEmpty( To ) )
			{
				sendTo = WorkflowInstanceDataManager.Instance.GetUser( WorkflowInstanceId, To, string.Empty );
				if ( sendTo == null )
				{
					// Request userResolve
					return RequestUserResolve( context, To, string.Empty );
				}
			}

			WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance( WorkflowInstanceId );
			if ( instanceData == null )
			{
				return ActivityExecutionStatus.Closed;
			}

			// The sender on both paths is always the workflow instance's owner.
			IUserInfo sendFrom = instanceData.InstanceOwner;

			// Optionally use document straight away
			if ( !String.IsNullOrEmpty( Collection ) || instanceData.SourceObject is IDocumentInfoDescriptor  )
			{
				// An empty descriptor list sends nothing but still closes the activity without
				// issuing a request.
				List<IDocumentInfoDescriptor> iDocumentInfos = DocumentDescriptors;
				foreach ( IDocumentInfoDescriptor iDocumentInfo in iDocumentInfos )
				{
					DoDocumentInternalEmail( iDocumentInfo, sendFrom, sendTo );
				}
				return ActivityExecutionStatus.Closed;
			}

			// substitute
			List<string> components = new List<string>();
			// The order matters: the substituted list is read back by position, with index 0 as
			// the title and index 1 as the description.
			components.Add( this.Title );
			components.Add( Description );
			components = DocumentLibraryUtil.Instance.TextSubstitution( instanceData.SourceObject, components );
			string title = components[ 0 ];
			string description = components[ 1 ];

			// create request
            IActivityRequestInfo request = new DocumentSelectActivityRequestInfo(UidGenerater.Instance.Next,
                title, WorkflowInstanceId, instanceData.SourceObject, NO_BROADCAST, NO_BROADCAST_ID, sendFrom);


			// issue request
			if ( !WorkflowInstanceDataManager.Instance.IssueRequest( this, request, description ) )
			{
				// If the request cannot be issued, the activity closes without waiting for
				// documents.
				return ActivityExecutionStatus.Closed;

			}

			// The activity stays open until the handler runs for the request's queue.
			return ConfirmRequest( context, request, new EventHandler<QueueEventArgs>( InternalMailDocumentsProvided ) );
		}

		/// <summary>
		/// Runs after the user has picked documents, so it reads the instance, sender and recipient
		/// again. Every failed lookup closes the activity without mailing anything.
		/// </summary>
		void InternalMailDocumentsProvided( Object sender, QueueEventArgs e )
		{
			try
			{
				// Dequeue
				ActivityExecutionContext context = sender as ActivityExecutionContext;

				// Only a missing queue is logged; the other early exits close the activity
				// silently.
				WorkflowQueue queue = GetQueue( context, e.QueueName );
				if ( queue == null )
				{
					CMSLogger.Logger.Error( "It was not possible to get the Queue " + e.QueueName );
					context.CloseActivity();
					return;
				}

				// Track Data
				WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance( this.WorkflowInstanceId );
				if ( instanceData == null )
				{
					context.CloseActivity();
					return;
				}

				IUserInfo sendFrom = instanceData.InstanceOwner;
				if ( sendFrom == null )
				{
					context.CloseActivity();
					return;
				}

				// Resolve mailTo
				List<IUserInfo > users = this.Users;
				IUserInfo sendTo = null;
				// When To is set, or there are no users, the recipient comes from GetUser with To;
				// otherwise it is the first user, the same choice as the direct path.
				if ( users == null || users.Count == 0 || !string.IsNullOrEmpty( To ) )
				{
					sendTo = WorkflowInstanceDataManager.Instance.GetUser( WorkflowInstanceId, To, string.Empty );
				}
				else if ( users != null && users.Count != 0 )
				{
					sendTo = users[ 0 ];
				}

				if ( sendTo == null )
				{
					context.CloseActivity();
					return;
				}

				// Get docs from request
				IActivityRequestInfo request = queue.Dequeue() as IActivityRequestInfo;
				// The dequeued item must be the request itself; its Result holds the selected
				// documents.
				if ( request == null )
				{
					context.CloseActivity();
					return;
				}

				// A Result that is not a List<IDocumentInfo>, or that is empty, closes the
				// activity with no mail sent.
				List<IDocumentInfo > documents = request.Result as List<IDocumentInfo >;
				if ( documents == null || documents.Count == 0 )
				{
					context.CloseActivity();
					return;
				}

				foreach ( IDocumentInfo document in documents )
				{
					// Each document is wrapped in a descriptor so the direct path and the
					// selection path share the same sending helper.
					DoDocumentInternalEmail( new DocumentInfoDescriptor( document ), sendFrom, sendTo );
				}

				// If an exception is thrown before this line, it is logged and the activity is
				// closed in the handler below.
				context.CloseActivity();
			}
			catch ( Exception ex )
			{
				CMSLogger.Logger.Error( ex );
				// The sender is cast again here because the context from the try block is out of
				// scope; the activity is closed only when the cast succeeds.
				ActivityExecutionContext failedContext = sender as ActivityExecutionContext;
				if ( failedContext != null )
				{
					failedContext.CloseActivity();
				}
			}
		}

		/// <summary>
		/// Builds one InternalEmailInfo for a document, using the broker's IDocumentInfo for the
		/// descriptor, the current local time, the instance name, the substituted Message and both
		/// user IDs. It then passes the mail to the internal email session.
		/// </summary>
		void DoDocumentInternalEmail( IDocumentInfoDescriptor document, IUserInfo fromUserInfo, IUserInfo toUserInfo )
		{
			WorkflowInstanceData instanceData = WorkflowInstanceDataManager.Instance.GetInstance( WorkflowInstanceId );
			if ( instanceData == null )
			{
				TrackData( new UserActionTrackData( instanceData.InstanceOwner, Name, Title, "Workflow Instance Information no longer available." ) );
				return;
			}

			TrackData( new UserActionTrackData( instanceData.InstanceOwner, Name, Title,
				string.Format( "Sending internal mail '{0}' to '{1}' from '{2}'.", instanceData.SourceObject.Name, toUserInfo.FriendlyName, fromUserInfo.FriendlyName ) ) );

			// Message is substituted against the instance's source object on every call, so each
			// document receives the same text.
			string message = DocumentLibraryUtil.Instance.TextSubstitution( instanceData.SourceObject, this.Message );

			InternalEmailInfo internalEmail = new InternalEmailInfo(
				SourceObjectBroker.Broker.Obtain<IDocumentInfo>( document ),
				DateTimeUtil.CurrentLocalTime, instanceData.Name, message, toUserInfo.ID, fromUserInfo.ID );

			// The mail is passed by reference and then replaced with the value the session
			// returns.
			internalEmail = InternalEmailSession.AddDocumentToInternalEmail( ref internalEmail, fromUserInfo );

			TrackData( new UserActionTrackData( instanceData.InstanceOwner, Name, Title,
				string.Format( "Internal mail sent from '{0}' to '{1}", fromUserInfo.FriendlyName, toUserInfo.FriendlyName ) ) );
		}

		InternalEmailMgmtSession InternalEmailSession
		{
			// Resolved on every access by type and name; the as cast gives null if the resolver
			// returns another type.
			get { return SessionResolver.Resolve( typeof( InternalEmailMgmtSession ), "InternalEmailMgmtSession" ) as InternalEmailMgmtSession; }
		}

		/// <summary>
		/// Sets Title and toolboxName to the same text.
		/// </summary>
		private void InitializeComponent()
		{
			Title = toolboxName = "Internal Mail";
		}
	}

	/// <summary>
	/// Rejects null arguments and objects of any other type by throwing, then adds its own rules to
	/// the base errors. The rules apply only to an activity placed inside a parent.
	/// </summary>
	public class InternalEmailActivityValidatorV2 : ActivityValidator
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

			InternalEmailActivityV2 activity = obj as InternalEmailActivityV2;
			if ( activity == null )
			{
				throw new ArgumentException( "This validator can only be used by the InternalEmailActivity", "obj" );
			}

			ValidationErrorCollection errors = base.Validate( manager, obj );

			if ( activity.Parent != null )
			{
				// Each rule adds an error instead of throwing, so every conflicting combination is
				// reported in a single pass.
				if ( !string.IsNullOrWhiteSpace( activity.To ) && !activity.TeamMember )
				{
					errors.Add( new ValidationError( string.Format( "{0} - When using To, Team Member must be set to true.", activity.Title ), 0 ) );
				}

				// Broadcast excludes Automatic, User Attribute and User Name, and User Attribute
				// excludes User Name.
				if ( activity.Broadcast && activity.Automatic )
				{
					errors.Add( new ValidationError( string.Format( "{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title ), 0 ) );
				}

				if ( activity.Broadcast && activity.UserAttribute != null && !String.IsNullOrEmpty( activity.UserAttribute.Attribute ) )
				{
					errors.Add( new ValidationError( string.Format( "{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title ), 0 ) );
				}

				if ( activity.Broadcast && !string.IsNullOrEmpty( activity.UserName ) )
				{
					errors.Add( new ValidationError( string.Format( "{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title ), 0 ) );
				}

				if ( !string.IsNullOrEmpty( activity.UserName ) && activity.UserAttribute != null && !String.IsNullOrEmpty( activity.UserAttribute.Attribute ) )
				{
					errors.Add( new ValidationError( string.Format( "{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title ), 0 ) );
				}
			}

			return errors;
		}
	}

}
