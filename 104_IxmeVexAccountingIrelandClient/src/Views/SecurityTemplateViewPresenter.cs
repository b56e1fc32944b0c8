/*
 * Drives the screens for creating, modifying, viewing and deleting security templates and their
 * permission entries. It opens modal edit views and ACL dialogs, then saves the results through
 * ProfileService. Three cached template lists are refreshed by LoadSecurityTemplates. Two
 * user-attribute lists are filled by LoadUserAttributes and read by LoadSecurityAttributes, so
 * both loaders must run before the create, modify or permission methods, or the dialogs get empty
 * attribute lists and CreateSecurityTemplate has no list to append to. A per-user configuration is
 * read and written under one fixed config key.
 */
namespace IxmeVex.Accounting.Ireland.Client.Views
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using LANBEREX.BusinessCore.Interface.Security;
	using LANBEREX.Infrastructure.Domain;
	using LANBEREX.Infrastructure.Domain.Constants;
	using LANBEREX.Infrastructure.Interface;
	using IxmeVex.Infrastructure.Interface.Security;
	using LANBEREX.Infrastructure.Library;
	using LANBEREX.Infrastructure.Library.Configuration;
	using LANBEREX.Infrastructure.Library.Security;
	using LANBEREX.Infrastructure.Security;
	using LANBEREX.Infrastructure.Security.Constants;
	using LANBEREX.SmartClient.BusinessCore;
	using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;
	using LANBEREX.SmartClient.Infrastructure.Interface.Views;
	using LANBEREX.SmartClient.Infrastructure.Library.UI;
	using LANBEREX.WebService.ServiceContracts;
	using LANBEREX.WebService.ServiceContracts.Infrastructure;
	using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
	using CMS.Business.DataDriven;
	using CMS.Business.DataDriven.Case;
	using CMS.Business.Util;
	using Microsoft.Practices.CompositeUI;
	using Microsoft.Practices.CompositeUI.EventBroker;
	using Microsoft.Practices.ObjectBuilder;


	public class SecurityTemplateViewPresenter : BaseBusinessCorePresenter<ISecurityTemplateView>
	{
		#region Fields

		private readonly SecurityTemplateView _view = new SecurityTemplateView();

		#endregion

		#region Properties

		/// <summary>
		/// Stays null until LoadSecurityTemplates runs. CreateSecurityTemplate appends the newly
		/// saved template here, while modify and permission edits reload all three lists.
		/// </summary>
		private List<SecurityTemplateACLAggregate> _securityTemplates;

		public IList<SecurityTemplateACLAggregate> SecurityTemplates
		{
			get { return _securityTemplates; }
		}

		/// <summary>
		/// Templates of type "Client", fetched separately from the full list, so it can differ from
		/// it until the next reload.
		/// </summary>
		private List<SecurityTemplateACL> _clientSecurityTemplates;
		public IList<SecurityTemplateACL> ClientSecurityTemplates
		{
			get { return _clientSecurityTemplates; }
		}
		private List<SecurityTemplateACL> _matterSecurityTemplates;
		public IList<SecurityTemplateACL> MatterSecurityTemplates
		{
			get { return _matterSecurityTemplates; }
		}

		/// <summary>
		/// Start empty and are replaced by LoadUserAttributes; LoadSecurityAttributes maps these
		/// into the name-only entries the dialogs take.
		/// </summary>
		private List<IDataDrivenAttributeModel> _clientUserAttributes = new List<IDataDrivenAttributeModel>();
		private List<IDataDrivenAttributeModel> _caseUserAttributes = new List<IDataDrivenAttributeModel>();
		#endregion

		#region Constructors

		public SecurityTemplateViewPresenter()
		{
		}

		#endregion
		#region Event Handlers

		protected override void OnViewSet()
		{
			base.OnViewSet();
		}

		#endregion

		#region Overrides

		public override void OnViewReady()
		{
			base.OnViewReady();
		}

		#endregion

		#region Public Methods

		//show new template permissions view
		public SecurityTemplateACLAggregate CreateSecurityPermissions(SecurityTemplateACLAggregate securityTemplate)
		{
			// The new ACL is named after the template before the permissions dialog opens, so the
			// dialog works on a named resource.
			securityTemplate.ACL = new ResourceACL() { ResourceName = securityTemplate.SecurityTemplateACL.SecurityTemplateName };
			return showPermissions(securityTemplate);
		}

		//create a new security template
		public void CreateSecurityTemplate()
		{
			SecurityTemplateEditView edit = WorkItem.SmartParts.AddNew<SecurityTemplateEditView>();
			edit.AllowEdit = true;
			// Unlike ModifySecurityTemplate, creation lets the user choose the template type and
			// always allows removal.
			edit.SetType = true;
			edit.AllowRemovable = true;
			edit.CreateTemplate = true;
			// Both attribute lists are passed because the template type is not yet chosen.
			edit.ClientAttributes = LoadSecurityAttributes("Client");
			edit.CaseAttributes = LoadSecurityAttributes("Matter");
			var SecurityTemplateEditViewInfo = new WindowSmartPartInfo
			{
				Title = "Create Security Template",
				Modal = true,
				Icon = System.Drawing.Icon.FromHandle(IconResources.SecurityTemplates_16.GetHicon())
			};
			// The modal Show blocks until the window closes, so DialogResult below holds the
			// user's choice.
			WorkItem.Workspaces["ModalWindows"].Show(edit, SecurityTemplateEditViewInfo);

			//if ok, save, other wise delete created permission entries
			if (edit.DialogResult == DialogResult.OK)
			{
				ProfileService.SaveSecurityTemplateACL(new[] { edit.SecurityTemplate });
				ProfileService.SaveSecurityTemplateACLEntries(edit.SecurityTemplate.Entries);
				// The server copy is fetched by ACLGuid after both saves; this assumes the edit
				// view assigned an ACLGuid, since .Value throws on a null Guid.
				this._securityTemplates.Add(ProfileService.GetSecurityTemplateACL(edit.SecurityTemplate.ACLGuid.Value));
			}
			else
			{
				// On cancel, permission entries the edit view may already have created are
				// removed. This only happens when the template exists and has an ACLGuid.
				if (edit.SecurityTemplate?.ACLGuid != null)
				{
					ProfileService.DeleteSecurityTemplateACL(edit.SecurityTemplate.ACLGuid.Value);
				}
			}
		}

		//show delete template dialog
		public void DeleteSecurityTemplate(SecurityTemplateACLAggregate securityTemplate)
		{
			// Confirm with the user
			var hasPermission = securityTemplate.ACLGuid.HasValue;
			// The message mentions permissions only when an ACLGuid exists; the delete below runs
			// only when an ACLGuid exists, as there is nothing to delete otherwise.
			var warningMsg = $"Are you sure you want to delete the selected security template '{securityTemplate.SecurityTemplateACL.SecurityTemplateName}'{(hasPermission ? " and its' permissions" : "")}?";
			// hasPermission is tested after the dialog, so the user is always asked. When there is
			// no ACLGuid, answering Yes deletes nothing.
			if (ShowMessageDialog(warningMsg, "Delete Security Template", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1) == DialogResult.Yes && hasPermission)
			{
				ProfileService.DeleteSecurityTemplateACL(securityTemplate.ACLGuid.Value);
			}
		}

		// get security template config
		public SecurityTemplateConfig GetSecurityTemplateConfig()
		{
			// Scoped to the current user, with section "Global" and the same key that
			// SaveSecurityTemplateConfig writes.
			ConfigurationSetting securityConfig = ConfigService.GetConfig(
				ConfigScopeType.IndividualUser,
				"config://SelbeRa/Accounting/SecurityTemplatesConfig",
				"Global",
				BDIdentity.GetCurrent().UserID);
			// Null here means nothing has been saved yet. Callers get null for both a missing and
			// an unreadable config.
			if (securityConfig == null)
			{
				return null;
			}

			var config = new SecurityTemplateConfig();

			try
			{
				// The placeholder instance above is replaced by the deserialized object. On
				// failure the error is logged, the user is warned, and null is returned.
				config = SerializationUtils.GetObject<SecurityTemplateConfig>(securityConfig.ConfigData);
			}
			catch (Exception ex)
			{
				var msg = ("Security Template Config - Error serializing the config data" + ex.Message);
				CMSLogger.Logger.Error(msg);
				MessageBox.Show("Security Template's configuration is corrupted,  please contact your system administrator", "Security Template Config",
									  MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}

			return config;
		}


		// get all the client and case data driven user attributes
		public void LoadUserAttributes()
		{
			// Client User Attributes
			_clientUserAttributes = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT).AttributeModels
				.Where(a => a.SqlClass.ClassName.Contains("UserSqlTypeFactory")).ToList();

			// Case User Attributes
			foreach (var md in DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values)
			{
				// Computes, for each case model, its user attributes. These are intersected by
				// SqlName across models: if model A has X and Y and model B has Y and Z, the
				// result is Y. If the list is still empty when a model is reached, that model's
				// list is taken whole. Because the list is not cleared first, a second call
				// intersects with the previous result.
				var CaseUserAttributes = md.AttributeModels
				.Where(a => a.SqlClass != null && a.SqlClass.ClassName != null && a.SqlClass.ClassName.Contains("UserSqlTypeFactory")).ToList();

				if (_caseUserAttributes.Count == 0)
				{
					// This is first type thats added
					_caseUserAttributes = CaseUserAttributes;
				}
				else
				{
					// Keep only the attributes shared by the case types
					_caseUserAttributes = _caseUserAttributes.Where(
						c1 => CaseUserAttributes.Any(
							c2 => c1.SqlName == c2.SqlName)).ToList();
				}

			}
		}

		// get all security templates
		public void LoadSecurityTemplates()
		{
			// All three lists are replaced together, so they reflect the same server state after
			// this call.
			_securityTemplates = ProfileService.GetAllSecurityTemplatesACL(false).ToList();
			_clientSecurityTemplates = ProfileService.GetSecurityTemplateACLsByTypes("Client").ToList();
			_matterSecurityTemplates = ProfileService.GetSecurityTemplateACLsByTypes("Matter").ToList();
		}

		public SecurityTemplateACLAggregate ModifySecurityPermissions(SecurityTemplateACLAggregate securityTemplate)
		{
			return showPermissions(securityTemplate);
		}

		// modify securityr template
		public SecurityTemplateACLAggregate ModifySecurityTemplate(SecurityTemplateACLAggregate securityTemplate, String defaultTemplate)
		{
			var edit = WorkItem.SmartParts.AddNew<SecurityTemplateEditView>();
			edit.AllowEdit = true;
			edit.SetType = false;
			edit.SecurityTemplate = securityTemplate;
			// The template named defaultTemplate cannot be marked removable. The comparison is
			// exact and case-sensitive.
			edit.AllowRemovable = securityTemplate.SecurityTemplateACL.SecurityTemplateName != defaultTemplate;
			edit.ClientAttributes = LoadSecurityAttributes("Client");
			edit.CaseAttributes = LoadSecurityAttributes("Matter");
			var SecurityTemplateEditViewInfo = new WindowSmartPartInfo
			{
				Title = "Modify Security Template",
				Modal = true,
				Icon = System.Drawing.Icon.FromHandle(IconResources.SecurityTemplates_16.GetHicon())
			};

			WorkItem.Workspaces["ModalWindows"].Show(edit, SecurityTemplateEditViewInfo);

			if (edit.DialogResult == DialogResult.OK)
			{
				ProfileService.SaveSecurityTemplateACL(new[] { edit.SecurityTemplate });
				ProfileService.SaveSecurityTemplateACLEntries(edit.SecurityTemplate.Entries);
				// Lists are reloaded after saving so they match the server. The edited template is
				// returned, or null on cancel.
				LoadSecurityTemplates();
				return edit.SecurityTemplate;
			}
			else
			{
				return null;
			}
		}

		// load security entities
		public string ShowSecurityEntity()
		{
			// Lets the user pick exactly one group. The result is its name, or an empty string
			// when nothing is chosen.
			var target = new SelectSecurityEntityTarget()
			{
				EntityTypeFilter = SecurityEntityType.Group,
				MultipleSelect = false
			};

			ActionCatalog.Execute("O:Infrastructure.SelectSecurityEntity", WorkItem, this, target);

			if (target.SelectedEntity == null)
			{
				return string.Empty;

			}
			return target.SelectedEntity.Name;
		}

		// save security template config
		public void SaveSecurityTemplateConfig(SecurityTemplateConfig securityTemplateConfig)
		{
			// Writes under the same per-user key and section that GetSecurityTemplateConfig reads.
			ConfigService.SaveConfig(
				ConfigScopeType.IndividualUser,
				"config://SelbeRa/Accounting/SecurityTemplatesConfig",
				"Global",
				ConfigurationUtils.Pack(securityTemplateConfig),
				BDIdentity.GetCurrent().UserID);

		}

		//check if protected user group is valid
		public int ValidProtectedUserGroup(string protectedUserGroupName)
		{
			// Searches groups by keyword. Only a single match counts: if two groups match, or
			// none, the result is 0.
			var criteria = new SecurityEntityCriteria
			{
				EntityType = SecurityEntityType.Group,
				Keywords = protectedUserGroupName
			};

			var securityEntitiesFound = ProfileService.FindSecurityEntities(criteria);
			if (securityEntitiesFound.Count != 1)
			{
				return 0;
			}
			// Returns the matched group's member count, so an existing but empty group also yields
			// 0, the same as an invalid one.
			return securityEntitiesFound[0].Members.ToList().Count;
		}

		//show security permission entries
		public SecurityTemplateACLAggregate ViewSecurityPermissions(SecurityTemplateACLAggregate securityTemplate)
		{
			// Opens the ACL dialog read-only with matter operations and returns the same instance
			// unchanged.
			var target = new ACLConfigTarget()
			{
				Resource = securityTemplate,
				Operations = typeof(MatterOperations),
				AllowEdit = false,
				AllowAttributes = true
			};
			//show
			ActionCatalog.Execute("O:Infrastructure.ManageACL", WorkItem, this, target);
			return securityTemplate;
		}

		//show security template view
		public void ViewSecurityTemplate(SecurityTemplateACLAggregate securityTemplate)
		{
			// Read-only view: no attributes are supplied and nothing is saved afterwards.
			SecurityTemplateEditView edit = WorkItem.SmartParts.AddNew<SecurityTemplateEditView>();
			edit.AllowEdit = false;
			edit.SecurityTemplate = securityTemplate;


			var ViewSecurityTemplateEditViewInfo = new WindowSmartPartInfo
			{
				Title = "View Security Template",
				Modal = true,
				Icon = System.Drawing.Icon.FromHandle(IconResources.SecurityTemplates_16.GetHicon())
			};
			WorkItem.Workspaces["ModalWindows"].Show(edit, ViewSecurityTemplateEditViewInfo);
		}

		#endregion

		#region Services

		#region Configuration Service

		/// <summary>
		/// Instance of <see cref="IConfigurationService"/>
		/// </summary>
		[ServiceDependency]
		public IConfigurationService ConfigService
		{
			// Set by CompositeUI through the ServiceDependency attribute when the presenter is
			// built.
			get;
			set;
		}

		#endregion


		#endregion


		#region Private methods

		// preload security template to create permission entries
		private SecurityTemplateACLAggregate showPermissions(SecurityTemplateACLAggregate securityTemplate)
		{
			//bring up permissions wizard to start the process to create permssions
			ActionCatalog.Execute("O:Infrastructure.ManageACL", WorkItem, this,
								  new ACLConfigTarget()
								  {
									  Resource = securityTemplate,
									  Operations = typeof(MatterOperations),
									  AllowAttributes = true,
									  Attributes = LoadSecurityAttributes(securityTemplate.SecurityTemplateACL.Type)
								  });

			//refresh views
			if (securityTemplate.ACLGuid != null)
			{
				securityTemplate.HasPermissions = true;
			}
			ProfileService.SaveSecurityTemplateACLEntries(securityTemplate.Entries);
			LoadSecurityTemplates();
			return securityTemplate;
		}

		// get available attributes by data type
		private List<SecurityAttributeEntry> LoadSecurityAttributes(string type)
		{
			//always use data driven case attributes
			var attributeList = new List<SecurityAttributeEntry>();
			// Only the exact string "Matter" selects case attributes; any other value, including
			// null, gets client attributes.
			if (type == "Matter")
			{
				foreach (var item in _caseUserAttributes)
				{
					attributeList.Add(new SecurityAttributeEntry { Name = item.Name });
				}
			}
			else
			{
				foreach (var item in _clientUserAttributes)
				{
					attributeList.Add(new SecurityAttributeEntry { Name = item.Name });
				}
			}

			return attributeList;
		}


		#endregion
	}
}
