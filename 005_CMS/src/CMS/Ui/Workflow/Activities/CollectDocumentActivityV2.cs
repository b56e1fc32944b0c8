/*
 * Defines a workflow activity that gathers documents into a named collection for the running
 * workflow instance, plus its designer validator. Once users are resolved, the activity takes one
 * of two paths. If Templates is not empty, it saves the template IDs straight into the collection
 * and closes. If Templates is empty, it sends each user a document-selection request and waits;
 * CollectDocumentsProvided then saves the documents returned and closes the activity. Import and
 * Export carry the referenced templates along with the base activity data, and Import replaces
 * Templates with the imported IDs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Config;
using CMS.Data.Workflow.Activities;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
	[ToolboxItem(typeof(ActivityToolboxItem))]
	[ActivityValidator(typeof(CollectDocumentActivityValidatorV2))]
	[Designer(typeof(PrecedentDesigner))]
	public class CollectDocumentActivityV2 : ADocumentActivityV2
	{
		/// <summary>
		/// Backing store for Templates; the Precedents getter reads it to choose between saving
		/// directly and asking users to select documents.
		/// </summary>
		public static DependencyProperty TemplatesProperty =
			DependencyProperty.Register(
			"Templates", typeof(TemplateAttributeCollection), typeof(CollectDocumentActivityV2));

		/// <summary>
		/// Gets or sets the templates to be used to create documents 
		/// to be added to a collection.
		/// </summary>
		/// <value>The templates.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(PrecedentSelectorTypeEditor), typeof(UITypeEditor))]
		[Category("Information")]
		[Browsable(true)]
		[Description("These are the templates to be added to the Collection")]
		public TemplateAttributeCollection Templates
		{
			get
			{
				return (TemplateAttributeCollection)GetValue(TemplatesProperty);
			}
			set
			{
				SetValue(TemplatesProperty, value);
			}
		}

		/// <summary>
		/// Registered with DependencyPropertyOptions.Metadata, so the value is part of the
		/// activity's definition and is not changed per running instance.
		/// </summary>
		public static readonly DependencyProperty MandatoryProperty =
			DependencyProperty.Register(
			"Mandatory", typeof(bool), typeof(CollectDocumentActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

		/// <summary>
		/// Gets or sets whether at least one document must be collected.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Information")]
		[Browsable(true)]
		[Description("This indicates whether or not it is mandatory for the User to collect at least one document.")]
		[DefaultValue("")]
		public bool Mandatory
		{
			get
			{
				// A null stored value counts as false; any other value goes through
				// Convert.ToBoolean.
				var result = GetValue(MandatoryProperty);
				return (result != null) && (Convert.ToBoolean(result));
			}
			set { SetValue(MandatoryProperty, value); }
		}

		[Browsable(false)]
		public override string Category
		{
			get { return "Collections;Documents"; }
		}

		[Browsable(false)]
		public override List<Type> Ancestry
		{
			get
			{
				// Appends CollectDocumentActivity to the type list returned by the base class.
				var result = base.Ancestry;
				result.Add(typeof(CollectDocumentActivity));
				return result;
			}
		}

		public override bool Import(string path, IUserInfo userInfo)
		{
			// The base import must succeed first; if it fails, no templates are read.
			if (!base.Import(path, userInfo))
			{
				return false;
			}

			// Template files are looked up in the folder that ImportPath derives from path.
			var templatePaths = DataManagement.GetTemplates(ImportPath(path));
			var templateAttributes = new List<TemplateAttribute>();

			foreach (var templatePath in templatePaths)
			{
				// ImportTemplate fills id and name through ref; -1 and the empty string are only
				// their values before the call.
				int id = -1;
				string name = string.Empty;
				if (!DataManagement.ImportTemplate(templatePath, ref id, ref name, userInfo))
				{
					CMSLogger.Logger.ErrorFormat("It was not possible to import template '{0}'", templatePath);
					// One failed template aborts the whole import, and Templates keeps its old
					// value because it is only replaced after the loop.
					return false;
				}

				var templateAttribute = new TemplateAttribute();
				templateAttribute.TemplateID = id;
				templateAttribute.TemplateName = name;
				templateAttributes.Add(templateAttribute);
			}

			// Replaces any existing templates. If the import folder holds no templates, the array
			// is empty, Precedents is then empty, and execution switches to user selection.
			Templates = new TemplateAttributeCollection();
			Templates.Templates = templateAttributes.ToArray();

			return true;
		}

		public override bool Export(string path, IUserInfo userInfo)
		{
			if (!base.Export(path, userInfo))
			{
				return false;
			}

			// Templates are written to a subfolder named after the activity; for example, path
			// "out" and Name "collect1" give "out\collect1".
			var exportPath = string.Format(@"{0}\{1}", path, Name);
			foreach (var template in Templates.Templates)
			{
				// Each template ID is resolved to its document. Templates with no obtainable
				// document are skipped without notice, and Export still returns true.
				var document = SourceObjectBroker.Broker.Obtain<IDocumentInfo>(new DocumentInfoDescriptor(KnownDataDrivenEntities.DOCUMENT,
						template.TemplateID, InfoBase.INVALID_ID, InfoBase.INVALID_ID, string.Empty), null, false);

				if (document != null)
				{
					DataManagement.ExportTemplate(exportPath, document);
				}
			}

			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CollectDocumentActivityV2"/> class.
		/// </summary>
		public CollectDocumentActivityV2()
		{
			// Sets the title and an empty Templates collection, so a new activity starts on the
			// user-selection path.
			InitializeComponent();
		}

		/// <summary>
		/// Gets whether or not this activity is enabled.
		/// </summary>
		/// <value>true if enabled</value>
		public override bool IsEnabled
		{
			get
			{
				// Enabled unless the configuration key is set to false.
				return CMSConfigurationSettings.GetConfigBoolean(
					"cms.workflow.collectdocument.activity", true);
			}
		}

		/// <summary>
		/// Handles the user resolution to the activity invokation.
		/// </summary>
		protected override ActivityExecutionStatus ContinueAfterUserResolve(
			ActivityExecutionContext context)
		{
			// Any exception is logged and the activity is closed, so the workflow is not left
			// waiting on it.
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
			// With no resolved users there is no one to ask, so the activity closes at once.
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

			// Title and Description are substituted together against the instance's source object;
			// entries 0 and 1 of the returned list map back to them in that order.
			List<string> texts = new List<string>() {this.Title, this.Description};
			texts = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, texts, null, null);
			string title = texts[0];
			string description = texts[1];
			var precedents = this.Precedents;
			// With no templates, each user receives a selection request that carries Mandatory,
			// and the activity stays Executing until CollectDocumentsProvided closes it.
			if (precedents.Count == 0)
			{
				foreach (var user in users)
				{
					var request = new DocumentSelectActivityRequestInfo(UidGenerater.Instance.Next,
						title, WorkflowInstanceId, instance.SourceObject, Broadcast, broadcastId, user, this.Mandatory);

					// If a request cannot be issued, the activity closes, even when earlier users
					// have already received theirs.
					if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description))
					{
						return ActivityExecutionStatus.Closed;
					}

					// ConfirmRequest ties CollectDocumentsProvided to the request. Any status
					// other than Executing is returned at once and ends the loop.
					var status = ConfirmRequest(context, request,
						new EventHandler<QueueEventArgs>(CollectDocumentsProvided));
					if (status != ActivityExecutionStatus.Executing)
					{
						return status;
					}
				}

				return ActivityExecutionStatus.Executing;
			}
			else
			{
				// With templates configured, their IDs are saved to Collection without user input.
				// The log entry names only the first user. A failed save is only recorded in
				// tracking, and the activity still closes normally.
				TrackData(new UserActionTrackData(
					instance.InstanceOwner, Name, title, string.Format(
						"Adding {0} document(s) to the collection '{1}' by '{2}'.", precedents.Count, Collection, users[0].FriendlyName)));
				if (!NewDocumentCollectionPersistence.Instance.Save(instance.InstanceId, Collection, precedents))
				{
					TrackData(new UserActionTrackData(
						instance.InstanceOwner, Name, title, string.Format(
						"    An unexpected problem occurred while attempting to add the documents.", precedents.Count)));
				}
				return ActivityExecutionStatus.Closed;
			}
		}

		/// <summary>
		/// Handles the dispatch queue event.
		/// </summary>
		private void CollectDocumentsProvided(object sender, QueueEventArgs e)
		{
			try
			{
				var context = sender as ActivityExecutionContext;
				// A missing queue, a missing instance, a dequeued item that is not a request, or
				// an empty result each close the activity without saving anything.
				var queue = GetQueue(context, e.QueueName);
				if (queue == null)
				{
					CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
					context.CloseActivity();
					return;
				}

				var instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
				if (instance == null)
				{
					context.CloseActivity();
					return;
				}

				var request = queue.Dequeue() as IActivityRequestInfo;
				if (request == null)
				{
					context.CloseActivity();
					return;
				}

				// A result that is not a List of IDocumentInfo is treated the same as an empty
				// one.
				var result = request.Result as List<IDocumentInfo>;
				if ((result == null) || (result.Count == 0))
				{
					context.CloseActivity();
					return;
				}

				foreach (var documentInfo in result)
				{
					// Documents are saved one at a time. Save's return value is not checked, so
					// one failure does not stop the rest.
					NewDocumentCollectionPersistence.Instance.Save(instance.InstanceId, Collection, documentInfo.ID);
				}

				context.CloseActivity();
				return;
			}
			catch (Exception ex)
			{
				// Logs the error and closes the activity when sender is a context, so the activity
				// does not stay open after a failure.
				CMSLogger.Logger.Error(ex);
				(sender as ActivityExecutionContext)?.CloseActivity();
				return;
			}
		}

		/// <summary>
		/// Get the collection of preceding document.
		/// </summary>
		private List<int> Precedents
		{
			get
			{
				// Builds a new list on each call. A null Templates or a null array gives an empty
				// list, which selects the user-selection path.
				var precedents = new List<int>();
				if ((Templates == null) || (Templates.Templates == null))
				{
					return precedents;
				}

				foreach (var template in Templates.Templates)
				{
					precedents.Add(template.TemplateID);
				}

				return precedents;
			}
		}


		private void InitializeComponent()
		{
			Title = toolboxName = "Collect Documents";
			this.Templates = new TemplateAttributeCollection();
		}
	}

	/// <summary>
	/// Runs the base validation first. Only for an activity that has a parent does it add one
	/// error, with code 0, for each rule broken, so several errors can be reported together.
	/// </summary>
	internal sealed class CollectDocumentActivityValidatorV2 : ActivityValidator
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

			// Any object of another type is rejected with ArgumentException.
			var activity = obj as CollectDocumentActivityV2;
			if (activity == null)
			{
				throw new ArgumentException(
					"This validator can only be used by a BatchDocumentActivity, obj");
			}

			var result = base.Validate(manager, obj);	
			if (activity.Parent != null)
			{
				// A collection name is required because both execution paths save into Collection.
				if (string.IsNullOrEmpty(activity.Collection))
				{
					result.Add(new ValidationError(
						string.Format("{0} - Please provide a Collection name for these templates", activity.Title), 0));
				}
				// Broadcast excludes Automatic, User Attribute and User Name, and User Name and
				// User Attribute also exclude each other.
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
