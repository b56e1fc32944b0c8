/*
 * Builds the filter for an approvals list and keeps it in per-user configuration. On load it fills
 * binding sources with employees, security groups and the status and item-type enum lists, binds
 * the three multi-select editors to them, and applies saved or default criteria to the editors.
 * GetCriteria reads the editors back into an ApprovalSearchCriteria, turning comma-separated
 * display names into employee IDs and group GUIDs. Save stores those criteria under the view's
 * type name in the user config, and Reset stores the defaults instead. The approver and
 * approval-group editors clear each other whenever one gets a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.Configurations;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting.Views.ApprovalsListView
{
    public partial class ApprovalFilterView : SearchBarView
    {
        #region fields
        /// <summary>
        /// Loaded once, on the first SetDefaults call, and then reused by Save and Reset. Its
        /// SearchCriteria dictionary is keyed by view type name, so packing and saving the whole
        /// object keeps entries for other views.
        /// </summary>
        private AccountingUserConfig _userConfig;
        /// <summary>
        /// The criteria last applied by SetDefaults. Reset saves this object rather than reading
        /// the editors back.
        /// </summary>
        private ApprovalSearchCriteria searchCriteria;
        /// <summary>
        /// Every security entity, since the criteria object is empty. It is filled in OnLoad before
        /// LoadLookUpData, which assigns it to securityEntityBindingSource.
        /// </summary>
        private List<UISecurityEntity> securityEntities;

        #endregion
        public ApprovalFilterView()
        {
            InitializeComponent();
        }

        #region Services
        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreClientService { get; set; }

        [ServiceDependency]
        public IProfileService ProfileService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService TranslatorService { get; set; }
        #endregion

        /// <summary>
        /// Order matters here. The lookup lists must be loaded before the editors are bound to
        /// their binding sources. SetDefaults runs last because it resolves saved IDs to names
        /// through those same lists. The Save and Reset handlers are attached only after the
        /// lookups exist.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            securityEntities = ProfileService.FindSecurityEntities(new SecurityEntityCriteria()).Select(se => new UISecurityEntity(TranslatorService.Translate<ISecurityEntity>(se))).ToList();
            LoadLookUpData();
            pendingApprovalDropDownEdit.Initialize(employeeBindingSource, new List<string>() { "FullName" }, "FullName");
            requestedByDropDownEdit.Initialize(employeeBindingSource, new List<string>() { "FullName" }, "FullName");
            approvalGroupDropDownEdit.Initialize(approvalGroupBindingSource, new List<string>() { "Name" }, "Name");
            SetSaveAndResetEnabled(true);
            SaveClick += ApprovalFilterView_SaveClick;
            ResetClick += ApprovalFilterView_ResetClick;
            SetDefaults();
        }

        /// <summary>
        /// Drops the saved entry and rebuilds default criteria (Pending status only). SaveConfig
        /// then writes those defaults back under the same key, so the stored entry ends as the
        /// defaults, not null.
        /// </summary>
        private void ApprovalFilterView_ResetClick(object sender, EventArgs e)
        {
            if (_userConfig.SearchCriteria != null)
            {
                _userConfig.SearchCriteria[GetType().Name] = null;
            }
            SetDefaults(true);
            SaveConfig(searchCriteria);
        }

        /// <summary>
        /// GetCriteria always returns an ApprovalSearchCriteria, so this cast does not produce
        /// null.
        /// </summary>
        private void ApprovalFilterView_SaveClick(object sender, EventArgs e)
        {
            SaveConfig(SearchCriteria as ApprovalSearchCriteria);
        }

        /// <summary>
        /// Creates the dictionary if no criteria were ever saved. The key is the runtime type name.
        /// The whole user config is written at user scope for the current user ID.
        /// </summary>
        private void SaveConfig(ApprovalSearchCriteria approvalSearchCriteria)
        {
            if (_userConfig.SearchCriteria == null)
            {
                _userConfig.SearchCriteria = new Dictionary<string, SearchCriteria>();
            }
            _userConfig.SearchCriteria[GetType().Name] = approvalSearchCriteria;
            ConfigurationService.SaveConfig(ConfigScopeType.User, "config://SelbeRa/Accounting/UserConfig", "Global", ConfigurationUtils.Pack(_userConfig), BDIdentity.GetCurrent().UserID);
        }

        /// <summary>
        /// With cleanReset set, any saved criteria are ignored. Saved criteria are also ignored if
        /// they are missing or are not ApprovalSearchCriteria; in every such case the defaults have
        /// only the Pending status.
        /// </summary>
        private void SetDefaults(bool cleanReset = false)
        {
            if (_userConfig == null)
            {
                var configItem = ConfigurationService.GetConfig(ConfigScopeType.User, "config://SelbeRa/Accounting/UserConfig", "Global", BDIdentity.GetCurrent().UserID);
                if (configItem != null && configItem.ConfigData != null)
                {
                    _userConfig = ConfigurationUtils.Unpack<AccountingUserConfig>(configItem.ConfigData);
                }
                else
                {
                    _userConfig = new AccountingUserConfig();
                }
            }

            if (!cleanReset && (_userConfig.SearchCriteria != null && _userConfig.SearchCriteria.ContainsKey(GetType().Name) && (_userConfig.SearchCriteria[GetType().Name] as ApprovalSearchCriteria) != null))
            {
                searchCriteria = _userConfig.SearchCriteria[GetType().Name] as ApprovalSearchCriteria;
            }
            else
            {
                searchCriteria = new ApprovalSearchCriteria()
                {
                    ApprovalStatuses = new List<ApprovalStatus> { ApprovalStatus.Pending }
                };
            }
            minDateEdit.EditValue = searchCriteria.RequestedPeriod?.Min;
            maxDateEdit.EditValue = searchCriteria.RequestedPeriod?.Max;
            var employees = (employeeBindingSource.DataSource as List<FormattedEmployee>);
            // Each saved ID is mapped to its employee's FullName. An ID with no match yields null,
            // which string.Join writes as empty. For example, IDs 5 and 9 with only 5 found as
            // "Ann Lee" give "Ann Lee, ".
            requestedByDropDownEdit.SetValue(searchCriteria.RequestedEmployeeIDs == null ? string.Empty : string.Join(", ", searchCriteria.RequestedEmployeeIDs.Select(em => employees.Where(e => e.EmployeeID == em).FirstOrDefault()?.FullName)));
            pendingApprovalDropDownEdit.SetValue(searchCriteria.AssigneeEmployeeIDs == null ? string.Empty : string.Join(", ", searchCriteria.AssigneeEmployeeIDs.Select(em => employees.Where(e => e.EmployeeID == em).FirstOrDefault()?.FullName)));
            var groups = (approvalGroupBindingSource.DataSource as List<UISecurityEntity>);
            // Group GUIDs are resolved to names the same way, against the Group-type entities
            // loaded in LoadLookUpData.
            approvalGroupDropDownEdit.SetValue(searchCriteria.ApprovalGroupSIDs == null ? string.Empty : string.Join(", ", searchCriteria.ApprovalGroupSIDs.Select(g => groups.Where(gr => gr.SecurityGuid == g).FirstOrDefault()?.Name)));
            canApproveCheckEdit.Checked = searchCriteria.CanApprove;
            // Statuses are joined with "," using their enum names, which sets the checked items of
            // the editor.
            statusCheckedComboBoxEdit.SetEditValue(searchCriteria.ApprovalStatuses == null ? string.Empty : string.Join(",", searchCriteria.ApprovalStatuses));
            typeCheckedComboBoxEdit.SetEditValue(searchCriteria.ItemTypes == null ? string.Empty : string.Join(",", searchCriteria.ItemTypes));
        }

        /// <summary>
        /// Employees are fetched without deleted ones and sorted by SortName. Approval groups are
        /// limited to security entities of type Group.
        /// </summary>
        private void LoadLookUpData()
        {
            var companyEmployeeDetails = BusinessCoreClientService.FindEmployeesByCriteria(new EmployeeSearchCriteria { ShowDeleted = false }, false);
            var employees = companyEmployeeDetails.OrderBy(em => em.Entity.SortName).ToList();
            securityEntityBindingSource.DataSource = securityEntities;
            employeeBindingSource.DataSource = employees;
            
            IList<LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes.SecurityEntityAggregate> securityGroups =
                ProfileService.FindSecurityEntities(new LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes.SecurityEntityCriteria
                {
                    EntityType = LANBEREX.Infrastructure.Security.Constants.SecurityEntityType.Group
                });
            approvalGroupBindingSource.DataSource = securityGroups.Select(se => new UISecurityEntity(TranslatorService.Translate<ISecurityEntity>(se))).ToList();
            statusBindingSource.DataSource = EnumUtils.ToBindingList<ApprovalStatus, ApprovalStatusInfo>();
            statusCheckedComboBoxEdit.RefreshEditValue();
            // Checks Pending right after the list is bound, so the editor shows it even before
            // SetDefaults applies saved statuses.
            statusCheckedComboBoxEdit.Properties.Items.Where(item => (ApprovalStatus)((ApprovalStatusInfo)((ListBoxItem)item).Value).InternalValue == ApprovalStatus.Pending).ForEach(item => item.CheckState = CheckState.Checked);
            itemTypeBindingSource.DataSource = EnumUtils.ToBindingList<ApprovalStreamType, ApprovalStreamTypeInfo>();
        }

        #region Search Implementation
        public override SearchCriteria SearchCriteria { get { return GetCriteria(); } }

        private SearchCriteria GetCriteria()
        {
            ApprovalSearchCriteria criteria = new ApprovalSearchCriteria();
            // Assumes the thread principal's identity is a BDIdentity. A null UserID becomes 0.
            criteria.CurrentUserID = ((BDIdentity)Thread.CurrentPrincipal.Identity).UserID.GetValueOrDefault();
            criteria.CanApprove = canApproveCheckEdit.Checked;
            var min = minDateEdit.EditValue as DateTime?;
            var max = maxDateEdit.EditValue as DateTime?;
            // A range is set when either date is given, so an open end stays null. With both dates
            // empty, RequestedPeriod is not set.
            if (min.HasValue || max.HasValue)
            {
                criteria.RequestedPeriod = new Range<DateTime?>(min, max);
            }
            // Statuses are set only when the editor has a value. Otherwise the property keeps
            // whatever ApprovalSearchCriteria gives it by default.
            if (statusCheckedComboBoxEdit.EditValue != null)
            {
                criteria.ApprovalStatuses = statusCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Where(ci => ci.CheckState == CheckState.Checked).Select(ci => (ApprovalStatus)((ApprovalStatusInfo)((ListBoxItem)ci).Value).InternalValue).ToArray();
            }
            // The editor text is split on commas and each part is trimmed. For example, "Ann Lee,
            // Bob Roe" gives "Ann Lee" and "Bob Roe". These are matched exactly against FullName,
            // so every employee sharing a matching name is included.
            var pendingApprovalNames = pendingApprovalDropDownEdit.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim());
            criteria.AssigneeEmployeeIDs = (employeeBindingSource.DataSource as List<FormattedEmployee>).Where(em => pendingApprovalNames.Contains(em.FullName)).Select(em => em.EmployeeID).ToArray();
            var requestedByNames = requestedByDropDownEdit.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim());
            criteria.RequestedEmployeeIDs = (employeeBindingSource.DataSource as List<FormattedEmployee>).Where(em => requestedByNames.Contains(em.FullName)).Select(em => em.EmployeeID).ToArray();
            var approvalGroupNames = approvalGroupDropDownEdit.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim());
            // Group names are trimmed on both sides before they are compared.
            var groups = (approvalGroupBindingSource.DataSource as List<UISecurityEntity>).Where(se => approvalGroupNames.Contains(se.Name.Trim()));
            criteria.ApprovalGroupSIDs = groups.Select(se => se.SecurityGuid).ToList();
            return criteria;
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// An empty value returns early. Clearing the other editor, which may itself raise
        /// ValueChanged with an empty value, therefore stops there and does not clear this one in
        /// turn.
        /// </summary>
        private void ApprovalGroupDropDownEdit_ValueChanged(object sender, MultiSelectDropDownEdit.ValueChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Value))
            {
                return;
            }
            pendingApprovalDropDownEdit.ClearSelection();
        }

        /// <summary>
        /// Mirrors the group handler: a non-empty approver selection clears the approval group, so
        /// the two never both hold values set through the UI.
        /// </summary>
        private void PendingApprovalDropDownEdit_ValueChanged(object sender, MultiSelectDropDownEdit.ValueChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Value))
            {
                return;
            }
            approvalGroupDropDownEdit.ClearSelection();
        }
        #endregion
    }
}
