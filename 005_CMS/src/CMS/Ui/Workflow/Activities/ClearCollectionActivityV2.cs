/*
 * Deletes a named document collection belonging to the current workflow instance and then finishes
 * at once, without issuing any request to a user. Once users are resolved, it needs at least one
 * user and an existing instance. It then calls NewDocumentCollectionPersistence to delete the
 * collection by instance id and the Collection name, and returns Closed. The Collection name is
 * kept in a dependency property. The validator requires that name to be set and rejects Broadcast
 * and User Name combined with User Attribute.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Config;
using CMS.Data.Workflow.Activities;
using CMS.Ui.Workflow.Editors;

#endregion

namespace CMS.Ui.Workflow.Activities {
	/// <summary>
	/// This Activity wraps the Clearing the Collection of Objects.
	/// </summary>
	[ToolboxItem(typeof (ActivityToolboxItem))]
	[ActivityValidator(typeof (ClearCollectionActivityValidatorV2))]
	[Designer(typeof (ClearCollectionActivityDesigner))]
	public class ClearCollectionActivityV2 : AActivityV2 {
		#region Collection Property

		/// <summary>
		/// Stored through CollectionProperty; the getter converts the stored value to a string and
		/// turns a null value into an empty string.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Information")]
		[Browsable(true)]
		[Editor((typeof (TextTypeEditor)), typeof (System.Drawing.Design.UITypeEditor))]
		[Description("This is the name of the Collection.")]
		[DefaultValue("")]
		public string Collection {
			get {
				var value = GetValue(CollectionProperty);
				return value != null ? Convert.ToString(value) : string.Empty;
			}
			set { SetValue(CollectionProperty, value); }
		}

		/// <summary>
		/// Registered under the name "Collection", which must match the wrapper property so that
		/// GetValue and SetValue address the same slot.
		/// </summary>
		public static DependencyProperty CollectionProperty = DependencyProperty.Register("Collection", typeof (string), typeof (ClearCollectionActivityV2));

		#endregion

		/// <summary>
		/// Hidden from the property grid; InitializeComponent sets it false and the validator
		/// reports an error if it is true.
		/// </summary>
		[Browsable(false)]
		public override bool Broadcast {
			get { return base.Broadcast; }
			set { base.Broadcast = value; }
		}

		[Browsable(false)]
		public override string Category {
			// A fixed value listing two categories separated by a semicolon.
			get { return "Collections;Documents"; }
		}

		[Browsable(false)]
		public override List<Type> Ancestry {
			get {
				var t = base.Ancestry;
				// Appends ClearCollectionActivity to the base lineage, so this type also reports
				// the earlier clear-collection type.
				t.Add(typeof (ClearCollectionActivity));
				return t;
			}
		}

		public ClearCollectionActivityV2() {
			// This call is required by the Designer.
			InitializeComponent();
		}

		public override bool IsEnabled {
			// Read from configuration on every access and defaults to true when the key is absent.
			get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.clearcollection.activity", true); }
		}

		/// <summary>
		/// Any exception, including one from the delete, is logged and turned into Closed.
		/// </summary>
		protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context) {
			try {
				return ContinueAfterUserResolveSafe(context);
			}
			catch (Exception e) {
				CMSLogger.Logger.Error(e);
				return ActivityExecutionStatus.Closed;
			}
		}

		private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context) {
			var users = Users;
			// At least one resolved user is required; with none, nothing is deleted and the
			// activity closes.
			if ((users == null) || (users.Count == 0)) {
				return ActivityExecutionStatus.Closed;
			}
			var instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
			if (instance == null) {
				return ActivityExecutionStatus.Closed;
			}
			// The delete is scoped to this instance's id together with the Collection name, so
			// collections of other workflow instances are not addressed. The activity returns
			// Closed on success as well, so it completes within this single call.
			NewDocumentCollectionPersistence.Instance.Delete(instance.InstanceId, Collection);
			return ActivityExecutionStatus.Closed;
		}

		/// <summary>
		/// Designer defaults: both titles get the same display text, and Broadcast and TeamMember
		/// start off.
		/// </summary>
		private void InitializeComponent() {
			Title = toolboxName = "Clear Collection";
			Broadcast = TeamMember = false;
		}
	}

	/// <summary>
	/// The validator associated with the ClearCollectionActivity. 
	/// </summary>
	internal sealed class ClearCollectionActivityValidatorV2 : ActivityValidator {
		/// <summary>
		/// Validates the properties on an ClearCollectionActivity Activity.
		/// </summary>
		/// <param name="manager">The validation manager.</param>
		/// <param name="obj">An ClearCollectionActivity object.</param>
		/// <returns>The validation errors found.</returns>
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj) {
			if (manager == null) {
				throw new ArgumentNullException("manager");
			}
			if (obj == null) {
				throw new ArgumentNullException("obj");
			}
			var activity = obj as ClearCollectionActivityV2;
			if (activity == null) {
				throw new ArgumentException("This validator can only be used by a ClearCollectionActivity, obj");
			}
			var errors = base.Validate(manager, obj);
			// The checks below run only when the activity has a Parent.
			if (activity.Parent != null) {
				// An empty name is reported because the delete is keyed by the Collection name.
				if (string.IsNullOrEmpty(activity.Collection)) {
					errors.Add(new ValidationError(String.Format("{0} - Please provide the name(s) of the Collection to be cleared", activity.Title), 0));
				}
				if (activity.Broadcast) {
					errors.Add(new ValidationError(String.Format("{0} - Broadcast is not supported by this Activity.", activity.Title), 0));
				}
				// User Name and a non-empty User Attribute are mutually exclusive ways of choosing
				// the user.
				if (!string.IsNullOrEmpty(activity.UserName) && (activity.UserAttribute != null) && !string.IsNullOrEmpty(activity.UserAttribute.Attribute)) {
					errors.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", activity.Title), 0));
				}
			}
			return errors;
		}
	}
}
