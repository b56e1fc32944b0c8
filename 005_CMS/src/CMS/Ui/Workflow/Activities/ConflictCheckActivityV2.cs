/*
 * Defines a workflow activity that asks its resolved users to run a conflict check on the source
 * of the current workflow instance, with the report saved to a configured folder, plus its
 * designer validator. After user resolution, ContinueAfterUserResolveSafe writes a tracking entry,
 * builds a request title from the source's name, and issues one request per user. It then returns
 * Executing to wait. ConfirmRequest is called here without a completion handler, so this file
 * contains no code that closes the activity on a response.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Config;

namespace CMS.Ui.Workflow.Activities
{
	[Designer(typeof(ConflictCheckActivityDesigner))]
	[ToolboxItem(typeof(ActivityToolboxItem))]
	[ActivityValidator(typeof(ConflictCheckActivityValidatorV2))]
	public class ConflictCheckActivityV2 : AActivityV2
	{
		#region Dependency Properties
		/// <summary>
		/// Backing store for Folder. It is registered as metadata, so it belongs to the activity
		/// definition rather than to each running instance.
		/// </summary>
		public static readonly DependencyProperty ConflictCheckFolderProperty =
			DependencyProperty.Register(
			"ConflictCheckFolder", typeof(string), typeof(ConflictCheckActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
		#endregion Dependency Property Fields

		#region Dependency Properties

		/// <summary>
		/// Gets or sets the folder.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Conflict Check")]
		[Browsable(true)]
		[Description("This is the folder that the Conflict Check report will be saved into.")]
		[DefaultValue("")]
		public string Folder
		{
			get { return (string)GetValue(ConflictCheckFolderProperty); }
			set { SetValue(ConflictCheckFolderProperty, value); }
		}

		#endregion Properties

		#region Overrides
		/// <summary>
		/// Title and Description are overridden only to hide them from the property grid; their
		/// values still go through the base class.
		/// </summary>
		[Browsable(false)]
		public override string Title
		{
			get { return base.Title; }
			set { base.Title = value; }
		}

		[Browsable(false)]
		public override string Description
		{
			get { return base.Description; }
			set { base.Description = value; }
		}

		[Browsable(false)]
		public override string Category
		{
			get { return "Forms"; }
		}

		[Browsable(false)]
		public override List<Type> Ancestry
		{
			get
			{
				// Appends ConflictCheckActivity to the type list returned by the base class.
				var result = base.Ancestry;
				result.Add(typeof(ConflictCheckActivity));
				return result;
			}
		}
		#endregion Category

		#region Constructor(s)
		/// <summary>
		/// Initializes a new instance of the <see cref="ConflictCheckActivityV2"/> class.
		/// </summary>
		public ConflictCheckActivityV2()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Sets both Title and toolboxName to "Conflict Check".
		/// </summary>
		public void InitializeComponent()
		{
			Title = toolboxName = "Conflict Check";
		}
		#endregion Constructor(s)

		#region Public Methods
		/// <summary>
		/// Indicates if the activity is enabled for execution.
		/// </summary>
		public override bool IsEnabled { get { return true; } }
		#endregion Public Methods	

		#region Utility Methods
		#region Control Flow
		/// <summary>
		/// Handles the user resolution to the activity invokation.
		/// </summary>
		protected override ActivityExecutionStatus ContinueAfterUserResolve(
			ActivityExecutionContext context)
		{
			// Any exception is logged and the activity closes instead of waiting.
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
		/// Handles the user resolution to the activity invokation.
		/// </summary>
		private ActivityExecutionStatus ContinueAfterUserResolveSafe(
			ActivityExecutionContext context)
		{
			// With no users or no instance record, no request can be sent, so the activity closes
			// at once.
			var users = Users;
			if ((users == null) || (users.Count == 0))
			{
				return ActivityExecutionStatus.Closed;
			}

			var instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
			if (instance == null)
			{
				return ActivityExecutionStatus.Closed;
			}

			// A broadcastId of -1 logs that the first user is being waited on. Any other value
			// logs a broadcast entry owned by the instance owner.
			if (broadcastId == -1)
			{
				TrackData(new UserActionTrackData(
					users[0], Name, Name, string.Format(
						"Requesting the Conflict Check and waiting on '{0}' for confirmation.", users[0].FriendlyName)));
			}
			else
			{
				TrackData(new UserActionTrackData(
						instance.InstanceOwner, Name, Name, string.Format(
						"Broadcasting request for Conflict Check to '{0}' users.", User)));
			}

			string sourceName = instance.SourceObject.Name;
			// For a case, the title uses the name of the case's client from the client session
			// instead of the case's own name. For example, a case whose client is named "Acme"
			// gives the title "Conflict Check: Acme".
			if (instance.SourceObject is ICaseInfoDescriptor)
			{
				sourceName = ((IDDInfoDescriptor)ClientMgmtSession.Session.GetClientDescriptor(
					((ICaseInfoDescriptor)instance.SourceObject).ClientId)).Name;
			}

			foreach (var user in users)
			{
				// Each request carries Folder, so the report location travels with it to the user.
				var request = new ConflictCheckActivityRequestInfo(UidGenerater.Instance.Next,
					"Conflict Check: " + sourceName, Folder, WorkflowInstanceId, instance.SourceObject, Broadcast, broadcastId, user);

				// If a request cannot be issued, the activity closes, and the remaining users are
				// not asked.
				if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, string.Empty))
				{
					return ActivityExecutionStatus.Closed;
				}

				// Any status other than Executing is returned at once and stops the loop.
				var status = ConfirmRequest(context, request);
				if (status != ActivityExecutionStatus.Executing)
				{
					return status;
				}
			}

			// Every request was issued and confirmed, so the activity stays open waiting for the
			// outcome.
			return ActivityExecutionStatus.Executing;
		}

		#endregion Control Flow
		#endregion Utility Methods
	}

	/// <summary>
	/// Checks run only when the activity has a parent. Each conflict among Broadcast, Automatic,
	/// User Attribute and User Name adds its own error with code 0. Unlike the collect validator,
	/// no collection name is required.
	/// </summary>
	internal sealed class ConflictCheckActivityValidatorV2 : ActivityValidator
	{
		public override ValidationErrorCollection Validate(
			ValidationManager manager, object obj)
		{
			if (manager == null)
			{
				throw new ArgumentNullException("manager");
			}
			else if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			// Objects of any other type are rejected with ArgumentException.
			var activity = obj as ConflictCheckActivityV2;
			if (activity == null)
			{
				throw new ArgumentException(
					"This validator can only be used by a ConflictCheckActivityV2, obj");
			}

			var result = base.Validate(manager, obj);
			if (activity.Parent != null)
			{
				if (activity.Broadcast && activity.Automatic)
				{
					result.Add(new ValidationError(
						string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", activity.Title), 0));
				}
				if (activity.Broadcast && activity.UserAttribute != null &&
					!string.IsNullOrEmpty(activity.UserAttribute.Attribute))
				{
					result.Add(new ValidationError(
						string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", activity.Title), 0));
				}
				if (activity.Broadcast && !string.IsNullOrEmpty(activity.UserName))
				{
					result.Add(new ValidationError(
						string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", activity.Title), 0));
				}
				if (!string.IsNullOrEmpty(activity.UserName) && activity.UserAttribute != null &&
					!string.IsNullOrEmpty(activity.UserAttribute.Attribute))
				{
					result.Add(new ValidationError(
						string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
				}
			}

			return result;
		}
	}
}
