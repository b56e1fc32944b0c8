/*
 * Edits three sets of Perfect Portal integration mappings inside an options form: Perfect Portal
 * case types against IxmeVex category/instance models, Perfect Portal users against active IxmeVex
 * users, and, for one chosen case type, Perfect Portal contact types against roles and category
 * types. A tab is filled when it becomes selected, and the selected tab is also filled on the
 * first visibility change after LoadSettings has created the combo box editors, so LoadSettings
 * must run before any tab is populated. Grid event handlers copy picked values into hidden fields
 * of the bound rows and reject blank or duplicate entries. Edits set per-grid dirty flags along
 * with the base isDirty, and SaveSettings writes only the lists whose own flag is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CMS.PerfectPortal.Jalravel.Interface;
using CMS.Ui.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Elements;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Options.Form;
using CMS.PerfectPortal.Jalravel.Interface.Models;

namespace IxmeVex.PerfectPortal.Jalravel.Client
{
    /// <summary>
    /// PerfectPortalSettings
    /// </summary>
    public partial class PerfectPortalSettings
        : AIntegrationOptionsTab
    {
        /// <summary>
        /// Used both as a column caption and as the prefix of warning and error texts.
        /// </summary>
        private const string IxmeVex = "IxmeVex";
        private const string PerfectPortal = "Perfect Portal";

        /// <summary>
        /// Field names of grid columns. The grids look their columns up by these strings, so each
        /// must equal a property name of the bound row type.
        /// </summary>
        private const string PerfectPortalName = "PerfectPortalName";
        private const string Setting = "Setting";
        private const string CategoryInstance = "CategoryInstance";
        private const string SettingGuid = "SettingGuid";
        private const string SettingId = "SettingId";
        private const string Category = "Category";
        private const string Default = "Default";
        private const string CaseTypeCategoryId = "CaseTypeCategoryId";
        private const string CaseTypeId = "CaseTypeId";
        private const string CategoryInstancePerfectPortalName = "CategoryInstancePerfectPortalName";

        /// <summary>
        /// Visible columns of the contact mappings grid, in the order PopulateContactsTab arranges
        /// them.
        /// </summary>
        private const string PerfectPortalContactName = "PerfectPortalContactName";
        private const string ContactType = "ContactType";
        private const string ActingForOrRole = "ActingForOrRole";
        private const string CategoryType = "CategoryType";

        /// <summary>
        /// Columns of the contact mappings grid that PopulateContactsTab hides;
        /// SavePerfectPortalContactMapping fills them from the chosen case type.
        /// </summary>
        private const string ContactMappingId = "ContactMappingId";
        private const string Instance = "Instance";
        private const string PerfectPortalCaseTypeName = "PerfectPortalCaseTypeName";
        private const string PerfectPortalCaseTypeGuid = "PerfectPortalCaseTypeGuid";
        private const string PerfectPortalCaseTypeCategoryId = "PerfectPortalCaseTypeCategoryId";
        private const string PerfectPortalContactGuid = "PerfectPortalContactGuid";
        private const string PerfectPortalContactId = "PerfectPortalContactId";

        /// <summary>
        /// Set after the first load triggered by VisibleChanged, so later show or hide events do
        /// not repopulate the tab.
        /// </summary>
        private bool _loaded = false;
        /// <summary>
        /// One flag per grid. SetGridDirty sets them, SaveSettings saves a list only when its flag
        /// is set, and EnableDirtyCheck ORs them into the base isDirty.
        /// </summary>
        private bool caseTypesGridIsDirty = false;
        private bool usersGridIsDirty = false;
        private bool contactMappingsGridIsDirty = false;

        /// <summary>
        /// Full case type records fetched from Perfect Portal. The combo holds only their names, so
        /// this list maps a picked name back to its SettingGuid.
        /// </summary>
        private List<PerfectPortalSetting> perfectPortalCaseTypeComboBoxItems;
        private List<PerfectPortalSetting> perfectPortalUserComboBoxItems;
        /// <summary>
        /// The list bound to the case types grid. It is fetched once and kept, so unsaved edits
        /// survive switching between tabs.
        /// </summary>
        private List<PerfectPortalSetting> perfectPortalCaseTypes;
        /// <summary>
        /// Created in LoadSettings. A non-empty Items collection is what the loaders treat as
        /// already filled.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox perfectPortalCaseTypeComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox categoryInstanceComboBox;

        /// <summary>
        /// perfectPortalUsers is bound to the users grid; activeUsers is the sorted list used to
        /// resolve a picked friendly name to a user.
        /// </summary>
        private List<PerfectPortalSetting> perfectPortalUsers;
        private List<UserInfo> activeUsers;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox perfectPortalUserComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox userComboBox;

        /// <summary>
        /// Case type mappings offered by the lookup on the contacts tab. They are refetched on
        /// every visit to that tab and resolve the selected SettingId.
        /// </summary>
        private List<PerfectPortalSetting> caseTypeMappings;
        /// <summary>
        /// Contact mappings of the selected case type. The list is replaced whenever the selection
        /// changes or the contacts tab is repopulated.
        /// </summary>
        private List<PerfectPortalContactMapping> perfectPortalContactMappings;
        /// <summary>
        /// Contact types of the selected case type. They fill the name combo, supply ContactTypeID
        /// on save, and their count is compared with the mappings in SaveSettings.
        /// </summary>
        private List<PerfectPortalContactType> perfectPortalContactTypes;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox perfectPortalContactTypeComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox actingForRoleComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox categoryTypeComboBox;

        /// <summary>
        /// Warning texts keyed by entity name or by "Category/Instance"; an empty text means no
        /// problem. Lookups use the indexer, so a key that is absent throws.
        /// </summary>
        private Dictionary<string, string> validation;

        /// <summary>
        /// Initializes the integration options tab
        /// </summary>
        public PerfectPortalSettings()
        {
            // Must come first, because the grid views used below are created here.
            InitializeComponent();

            // Fetched once and kept for the life of the tab; every validation lookup below reads
            // this dictionary.
            validation = PerfectPortalMgmtSession.ValidatePEModels();

            //Enable the Apply button when data changes.
            caseTypesGridView.CellValueChanged += new CellValueChangedEventHandler(EnableApplyButton);
            // These Apply-button handlers stay attached for the control's lifetime, unlike the
            // dirty handlers that Enable/DisableDirtyCheck toggle.
            caseTypesGridView.RowDeleted += new RowDeletedEventHandler(EnableApplyButton);

            usersGridView.CellValueChanged += new CellValueChangedEventHandler(EnableApplyButton);
            usersGridView.RowDeleted += new RowDeletedEventHandler(EnableApplyButton);

            contactMappingsGridView.CellValueChanged += new CellValueChangedEventHandler(EnableApplyButton);
            contactMappingsGridView.RowDeleted += new RowDeletedEventHandler(EnableApplyButton);

        }

        #region Case Types

        /// <summary>
        /// Fills the combo editors, binds the case types grid and lays out its columns, unless a
        /// model warning blocks the integration.
        /// </summary>
        private void PopulateCaseTypesTab()
        {
            // Loading must not mark the tab dirty. The finally block re-enables the check and
            // recomputes isDirty from the grid flags, and it also runs on the early return below.
            DisableDirtyCheck();

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                var categoryWarning = validation[KnownDataDrivenEntities.ENTITY];
                var clientWarning = validation[KnownDataDrivenEntities.CLIENT];

                // When either warning is non-empty, nothing is loaded; the grid is left without
                // data, adding rows is turned off, and the top new-item row shows the warning in
                // red.
                if (categoryWarning.Length > 0 || clientWarning.Length > 0)
                {
                    caseTypesGridView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
                    // Example: with category warning "X" and no client warning, the text is
                    // "IxmeVex X, ". Trim drops the trailing space and TrimEnd drops the comma,
                    // giving "IxmeVex X".
                    caseTypesGridView.NewItemRowText = $"{IxmeVex} {categoryWarning}, {clientWarning}".Trim().TrimEnd(',');
                    caseTypesGridView.Appearance.TopNewRow.BackColor = Color.LightCoral;
                    caseTypesGridView.Appearance.TopNewRow.ForeColor = Color.Black;
                    caseTypesGridView.Appearance.TopNewRow.Font = new Font("Arial", 8.5f, FontStyle.Bold);
                    return;
                }

                // The combos are filled before binding so that their editors have items when a
                // cell is first edited.
                LoadPerfectPortalCaseTypes();
                LoadCategoryAndInstances();

                // Fetched only on the first visit; later visits rebind the kept list together with
                // any unsaved edits.
                if (perfectPortalCaseTypes == null)
                {
                    perfectPortalCaseTypes = PerfectPortalMgmtSession.GetCaseTypeMappings(false);
                }

                // BindingList wraps the list itself, so rows added or deleted in the grid change
                // perfectPortalCaseTypes, which is the list SaveSettings writes.
                caseTypesGridControl.DataSource = new BindingList<PerfectPortalSetting>(perfectPortalCaseTypes); ;

                // The IxmeVex category/instance column is shown first and the Perfect Portal name
                // second.
                caseTypesGridView.Columns[PerfectPortalName].Caption = PerfectPortal;
                caseTypesGridView.Columns[PerfectPortalName].VisibleIndex = 1;

                caseTypesGridView.Columns[CategoryInstance].Caption = IxmeVex;
                caseTypesGridView.Columns[CategoryInstance].VisibleIndex = 0;

                // Hide extra columns
                caseTypesGridView.Columns[SettingGuid].Visible = false;
                // These fields are kept in sync by the event handlers rather than edited directly.
                caseTypesGridView.Columns[SettingId].Visible = false;
                caseTypesGridView.Columns[Category].Visible = false;
                caseTypesGridView.Columns[Setting].Visible = false;
                caseTypesGridView.Columns[Default].Visible = false;
                caseTypesGridView.Columns[CaseTypeCategoryId].Visible = false;
                caseTypesGridView.Columns[CaseTypeId].Visible = false;
                caseTypesGridView.Columns[CategoryInstancePerfectPortalName].Visible = false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                EnableDirtyCheck();
            }
        }

        /// <summary>
        /// Fills the Perfect Portal case type combo once per tab instance. The connection is tested
        /// before the cache check, so a failed connection shows an error box on every visit and
        /// leaves the combo empty.
        /// </summary>
        private void LoadPerfectPortalCaseTypes()
        {
            if (!CheckConnection())
            {
                return;
            }

            // Already filled on an earlier visit.
            if (perfectPortalCaseTypeComboBox.Items.Count > 0)
            {
                return;
            }

            // Load Perfect Portal Case Types
            perfectPortalCaseTypeComboBoxItems = PerfectPortalMgmtSession.GetCaseTypes();

            // Only names go into the combo; CaseTypesGridView_CellValueChanged finds the
            // SettingGuid again in perfectPortalCaseTypeComboBoxItems.
            foreach (var item in perfectPortalCaseTypeComboBoxItems)
            {
                perfectPortalCaseTypeComboBox.Items.Add(item.PerfectPortalName);
            }
        }

        /// <summary>
        /// Fills the category/instance combo once from every cached data-driven case model.
        /// </summary>
        private void LoadCategoryAndInstances()
        {
            if (categoryInstanceComboBox.Items.Count > 0)
            {
                return;
            }

            var categoryInstances = DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values.ToList();

            // Sorts by Category, then by Instance. For example, "A/2" comes before "B/1", and
            // "A/1" comes before "A/2".
            categoryInstances.Sort((x, y) =>
            {
                var categoryCompare = x.Category.CompareTo(y.Category);

                return categoryCompare == 0 ? x.Instance.CompareTo(y.Instance) : categoryCompare;
            });

            foreach (var categoryInstance in categoryInstances)
            {
                // The "Category/Instance" text is split on '/' again by
                // CaseTypesGridView_CellValueChanged and CaseTypesGridView_ValidatingEditor.
                categoryInstanceComboBox.Items.Add(FormatCategoryInstance(categoryInstance.Category, categoryInstance.Instance));
            }
        }

        /// <summary>
        /// For example, category "Sale" and instance "Res" give "Sale/Res".
        /// </summary>
        private String FormatCategoryInstance(string category, string instance)
        {
            return $"{category}/{instance}";
        }

        /// <summary>
        /// Returns false after showing the session's error message, using the domain name as the
        /// caption.
        /// </summary>
        private bool CheckConnection()
        {
            var connection = PerfectPortalMgmtSession.CheckConnection();

            if (!connection.Success)
            {
                MessageBox.Show(connection.ErrorMessage, CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        #endregion


        #region Users
        /// <summary>
        /// Same pattern as PopulateCaseTypesTab, without the warning banner. The Category column
        /// carries the IxmeVex user's friendly name.
        /// </summary>
        private void PopulateUsersTab()
        {
            DisableDirtyCheck();

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The combos are filled before the list is bound.
                LoadPerfectPortalUsers();
                LoadPEUsers();

                if (perfectPortalUsers == null)
                {
                    // Fetched only on the first visit, so unsaved rows survive tab switches and
                    // MatchNewUsersButton_Click can append to this list.
                    perfectPortalUsers = PerfectPortalMgmtSession.GetUserMappings();
                }

                usersGridControl.DataSource = new BindingList<PerfectPortalSetting>(perfectPortalUsers);

                usersGridView.Columns[PerfectPortalName].Caption = PerfectPortal;
                usersGridView.Columns[PerfectPortalName].VisibleIndex = 1;

                // Category holds the friendly name; UsersGridView_CellValueChanged stores the
                // e-mail in CategoryInstance and the user ID in Setting, so those stay hidden.
                usersGridView.Columns[Category].Caption = IxmeVex;
                usersGridView.Columns[Category].VisibleIndex = 0;

                // Hide extra columns
                usersGridView.Columns[CategoryInstance].Visible = false;
                usersGridView.Columns[SettingGuid].Visible = false;
                usersGridView.Columns[SettingId].Visible = false;
                usersGridView.Columns[Setting].Visible = false;
                usersGridView.Columns[CaseTypeCategoryId].Visible = false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                EnableDirtyCheck();
            }
        }

        /// <summary>
        /// Same guard order as LoadPerfectPortalCaseTypes: the connection is tested first, then the
        /// combo's item count.
        /// </summary>
        private void LoadPerfectPortalUsers()
        {
            if (!CheckConnection())
            {
                return;
            }

            if (perfectPortalUserComboBox.Items.Count > 0)
            {
                return;
            }

            // Load Perfect Portal Users
            perfectPortalUserComboBoxItems = PerfectPortalMgmtSession.GetUsers();

            foreach (var item in perfectPortalUserComboBoxItems)
            {
                perfectPortalUserComboBox.Items.Add(item.PerfectPortalName);
            }
        }

        /// <summary>
        /// Fills the IxmeVex user combo once with the friendly names of active users.
        /// </summary>
        private void LoadPEUsers()
        {
            if (userComboBox.Items.Count > 0)
            {
                return;
            }

            // Load IxmeVex Users
            activeUsers = IteratorUtil.GetAllAndRelease(UserMgmtSession.GetAllActiveUsers()).Cast<UserInfo>().ToList();

            // Sorted by friendly name. When two users share a name, UsersGridView_CellValueChanged
            // picks the first of them.
            activeUsers.Sort((x, y) =>
            {
                return x.FriendlyName.CompareTo(y.FriendlyName);
            });

            foreach (var user in activeUsers)
            {
                userComboBox.Items.Add(user.FriendlyName);
            }
        }

        #endregion

        #region Contacts

        /// <summary>
        /// Rebuilds the contacts tab for the currently selected case type, on every visit.
        /// </summary>
        private void PopulateContactsTab()
        {
            DisableDirtyCheck();

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Must run first: the other loaders call GetPerfectPortalCaseTypeSetting, which
                // searches caseTypeMappings. The grid is bound before contact types load, because
                // that loader checks the grid rows for names already used.
                LoadSetUpPerfectPortalCaseTypes();
                LoadPerfectPortalContactMappings();
                LoadPerfectPortalContactTypes();
                LoadActingForOrRoles();
                LoadCategoryTypes();

                contactMappingsGridView.Columns[PerfectPortalContactName].Caption = PerfectPortal;
                contactMappingsGridView.Columns[PerfectPortalContactName].VisibleIndex = 0;

                contactMappingsGridView.Columns[ActingForOrRole].Caption = "Acting For/Role";
                contactMappingsGridView.Columns[ActingForOrRole].VisibleIndex = 1;

                contactMappingsGridView.Columns[CategoryType].Caption = "Category Type";
                contactMappingsGridView.Columns[CategoryType].VisibleIndex = 2;

                contactMappingsGridView.Columns[ContactType].Caption = "Contact Type";
                contactMappingsGridView.Columns[ContactType].VisibleIndex = 3;
                // ContactType is derived from CategoryType by SetCategoryType, so users cannot
                // edit it and it is skipped by Tab.
                contactMappingsGridView.Columns[ContactType].OptionsColumn.ReadOnly = true;
                contactMappingsGridView.Columns[ContactType].OptionsColumn.TabStop = false;

                // Hide extra columns
                contactMappingsGridView.Columns[ContactMappingId].Visible = false;
                contactMappingsGridView.Columns[Category].Visible = false;
                contactMappingsGridView.Columns[Instance].Visible = false;
                contactMappingsGridView.Columns[CategoryInstance].Visible = false;
                contactMappingsGridView.Columns[PerfectPortalCaseTypeName].Visible = false;
                contactMappingsGridView.Columns[PerfectPortalCaseTypeGuid].Visible = false;
                contactMappingsGridView.Columns[PerfectPortalCaseTypeCategoryId].Visible = false;
                contactMappingsGridView.Columns[PerfectPortalContactGuid].Visible = false;
                contactMappingsGridView.Columns[PerfectPortalContactId].Visible = false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                EnableDirtyCheck();
            }
        }

        /// <summary>
        /// Refetched on each visit. The lookup shows CategoryInstancePerfectPortalName and returns
        /// SettingId as its value, as set in InitializeComponent.
        /// </summary>
        private void LoadSetUpPerfectPortalCaseTypes()
        {
            caseTypeMappings = PerfectPortalMgmtSession.GetCaseTypeMappings(true);
            contactMappingsCaseTypeLookUpEdit.Properties.DataSource = caseTypeMappings.OrderBy(e => e.CategoryInstance);
        }

        /// <summary>
        /// Starts from an empty list, so with no case type selected, or with an unknown SettingId,
        /// the grid is bound to an empty list.
        /// </summary>
        private void LoadPerfectPortalContactMappings()
        {
            perfectPortalContactMappings = new List<PerfectPortalContactMapping>();

            // Done here and when case type changes
            if (contactMappingsCaseTypeLookUpEdit.EditValue != null)
            {
                // Gets contact settings for selected case type, if any
                var perfectPortalCaseType = GetPerfectPortalCaseTypeSetting();
                if (perfectPortalCaseType != null)
                {
                    perfectPortalContactMappings = PerfectPortalMgmtSession.GetContactMappings(perfectPortalCaseType.SettingGuid);
                }
            }

            // Binding fresh data discards unsaved contact edits, so the flag is cleared to match.
            contactMappingsGridControl.DataSource = new BindingList<PerfectPortalContactMapping>(perfectPortalContactMappings);
            contactMappingsGridIsDirty = false;
        }

        /// <summary>
        /// Rebuilds the contact name combo from the selected case type's contact types, leaving out
        /// names already used by other rows.
        /// </summary>
        private void LoadPerfectPortalContactTypes()
        {
            perfectPortalContactTypeComboBox.Items.Clear();

            // Done here and when case type changes
            if (contactMappingsCaseTypeLookUpEdit.EditValue != null)
            {
                // Gets contact categories for selected case type, if any
                var perfectPortalCaseType = GetPerfectPortalCaseTypeSetting();
                if (perfectPortalCaseType != null)
                {
                    perfectPortalContactTypes = PerfectPortalMgmtSession.GetCaseTypeContacts(perfectPortalCaseType.SettingGuid);
                }
                else
                {
                    perfectPortalContactTypes = new List<PerfectPortalContactType>();
                }

                foreach (var contactCategoryType in perfectPortalContactTypes)
                {
                    // CheckForDuplicates skips the focused row, so the name in the row being
                    // edited stays available to it.
                    if (!CheckForDuplicates(contactCategoryType.Name, contactMappingsGridView, PerfectPortalContactName))
                    {
                        perfectPortalContactTypeComboBox.Items.Add(contactCategoryType.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the role combo from the EntityContext model's role attribute, narrowed by Matches
        /// to the case type's category and instance. When no setting is found, the combo is left
        /// empty.
        /// </summary>
        private void LoadActingForOrRoles()
        {
            // Done here and when case type changes
            if (contactMappingsCaseTypeLookUpEdit.EditValue != null)
            {
                // Gets roles or actionfors for selected case type, if any
                var perfectPortalCaseType = GetPerfectPortalCaseTypeSetting();
                var roles = new List<string>();

                if (perfectPortalCaseType != null)
                {
                    roles = GetAttributeModelValues("EntityContext", "EntityContext.Role", KnownEntityAttributeRoles.ROLE, true, perfectPortalCaseType.Category, perfectPortalCaseType.Setting);
                }

                actingForRoleComboBox.Items.Clear();
                foreach (var role in roles)
                {
                    actingForRoleComboBox.Items.Add(role);
                }
            }
        }

        /// <summary>
        /// Fills the category type combo from the business type attribute, without matching.
        /// Category and instance default to empty, so the data source key becomes
        /// "BusinessTypeContext.Business Type.oe.contact.oe.contact..".
        /// </summary>
        private void LoadCategoryTypes()
        {
            // Done here and when case type changes
            if (contactMappingsCaseTypeLookUpEdit.EditValue != null)
            {
                // Gets business type list for selected case type, if any
                var perfectPortalCaseType = GetPerfectPortalCaseTypeSetting();
                var contactTypes = GetAttributeModelValues("BusinessTypeContext", "BusinessTypeContext.Business Type.oe.contact.oe.contact", "Business Type", false);

                categoryTypeComboBox.Items.Clear();
                foreach (var contactType in contactTypes)
                {
                    categoryTypeComboBox.Items.Add(contactType);
                }
            }
        }

        /// <summary>
        /// Stamps every mapping with the selected case type's identifiers before saving all of
        /// them. This needs a selected case type, which SaveSettings checks for.
        /// </summary>
        private void SavePerfectPortalContactMapping()
        {
            var perfectPortalCaseType = GetPerfectPortalCaseTypeSetting();

            foreach (var contactMapping in perfectPortalContactMappings)
            {
                // Set up data to save
                contactMapping.PerfectPortalCaseTypeCategoryId = perfectPortalCaseType.CaseTypeCategoryId;
                contactMapping.PerfectPortalCaseTypeName = perfectPortalCaseType.PerfectPortalName;
                contactMapping.PerfectPortalCaseTypeGuid = perfectPortalCaseType.SettingGuid;
                contactMapping.Category = perfectPortalCaseType.Category;
                contactMapping.Instance = perfectPortalCaseType.Setting;
                contactMapping.CategoryInstance = perfectPortalCaseType.CategoryInstance;
                contactMapping.PerfectPortalContactGuid = Guid.Empty;
                // Resolved by name against the loaded contact types; when no name matches,
                // FirstOrDefault yields the type's default value.
                contactMapping.PerfectPortalContactId = perfectPortalContactTypes.Where(e => e.Name == contactMapping.PerfectPortalContactName).Select(e => e.ContactTypeID).FirstOrDefault();
            }

            // Save Contact Mapping data
            PerfectPortalMgmtSession.SaveContactMappings(perfectPortalContactMappings);
        }


        /// <summary>
        /// Pages are matched by caption text, not by instance. The event args are not read, which
        /// is why VisibleChanged can pass null.
        /// </summary>
        private void PerfectPortalTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            if (perfectPortalTabControl.SelectedTabPage.Text == caseTypesTabPage.Text)
            {
                PopulateCaseTypesTab();
                return;
            }
            if (perfectPortalTabControl.SelectedTabPage.Text == usersTabPage.Text)
            {
                PopulateUsersTab();
                return;
            }
            if (perfectPortalTabControl.SelectedTabPage.Text == contactMappingsTabPage.Text)
            {
                PopulateContactsTab();
            }
        }

        #endregion

        /// <summary>
        /// A non-null combo means LoadSettings has run. The first visibility change after that
        /// populates the selected tab once.
        /// </summary>
        private void PerfectPortalSettings_VisibleChanged(object sender, EventArgs e)
        {
            if (perfectPortalCaseTypeComboBox != null && !_loaded)
            {
                PerfectPortalTabControl_SelectedPageChanged(this, null);
                _loaded = true;
            }
        }

        #region CaseTypesEvents

        /// <summary>
        /// Supplies the combo editors for the two editable columns; other columns keep their
        /// default editors.
        /// </summary>
        private void CaseTypesGridView_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column.FieldName == PerfectPortalName)
            {
                e.RepositoryItem = perfectPortalCaseTypeComboBox;
                return;
            }

            if (e.Column.FieldName == CategoryInstance)
            {
                e.RepositoryItem = categoryInstanceComboBox;
                return;
            }
        }

        /// <summary>
        /// Keeps the hidden identifiers in step with the visible text picked in a cell.
        /// </summary>
        private void CaseTypesGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column.FieldName == PerfectPortalName)
            {
                // Finds the SettingGuid of the picked Perfect Portal case type and copies it to
                // every row with that name. Duplicate names are blocked while editing, so this is
                // normally the one edited row.
                var settingGuidString = perfectPortalCaseTypeComboBoxItems.Where(s => s.PerfectPortalName == e.Value.ToString()).Select(s => s.SettingGuid).FirstOrDefault();
                var settingGuidObject = new Guid(settingGuidString.ToString());

                foreach (var perfectPortalSetting in perfectPortalCaseTypes.Where(s => s.PerfectPortalName == e.Value.ToString()))
                {
                    perfectPortalSetting.SettingGuid = settingGuidObject;
                }
                return;
            }

            // Splits the picked text at its first '/'. For example, "Sale/Res" gives Category
            // "Sale" and Setting "Res", while "A/B/C" gives "A" and "B/C".
            if (e.Column.FieldName == CategoryInstance)
            {
                foreach (var perfectPortalSetting in perfectPortalCaseTypes.Where(s => s.CategoryInstance == e.Value.ToString()))
                {
                    var categoryInstance = e.Value.ToString();

                    perfectPortalSetting.Category = categoryInstance.Substring(0, categoryInstance.IndexOf('/'));
                    perfectPortalSetting.Setting = categoryInstance.Substring(categoryInstance.IndexOf('/') + 1);
                }
            }
        }

        /// <summary>
        /// On Delete, deletes the focused case type. If contact mappings exist for it, the user is
        /// first warned that they go too, and Cancel aborts.
        /// </summary>
        private void CaseTypesGridControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                PerfectPortalSetting row = caseTypesGridView.GetRow(caseTypesGridView.FocusedRowHandle) as PerfectPortalSetting;
                if (row == null)
                {
                    return;
                }

                if (PerfectPortalMgmtSession.GetContactMappings(row.SettingGuid).Count > 0)
                {
                    var message = Environment.NewLine;
                    if (MessageBox.Show($"There are Contact Mappings for this Case Type, they will also be removed when you delete this Case Type.{message}{message}Are you sure you want to continue?",
                        CMS.Business.Domain.DomainManager.Instance.Domain,
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                caseTypesGridView.DeleteRow(caseTypesGridView.FocusedRowHandle);

                // The sender here is the GridControl, which SetGridDirty maps to the case types
                // flag.
                SetGridDirty(sender, e);
            }
        }

        /// <summary>
        /// Checks run in order and the first failure stops the row from being committed. A
        /// Guid.Empty SettingGuid means the name was never resolved by CellValueChanged.
        /// </summary>
        private void CaseTypesGridView_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            var setting = e.Row as PerfectPortalSetting;
            var message = Environment.NewLine + Environment.NewLine;

            if (string.IsNullOrEmpty(setting.CategoryInstance))
            {
                e.ErrorText = $"IxmeVex case type cannot be blank.{message}";
                e.Valid = false;
                return;
            }

            if (string.IsNullOrEmpty(setting.PerfectPortalName))
            {
                e.ErrorText = $"Perfect Portal case type cannot be blank.{message}";
                e.Valid = false;
                return;
            }

            if (setting.SettingGuid == Guid.Empty)
            {
                e.ErrorText = $"Perfect Portal unique identifier is incorrect, please re-add this line.{message}";
                e.Valid = false;
            }
        }

        /// <summary>
        /// Checks a value before it reaches the row: a category/instance must name a cached model
        /// with no validation warning, and a Perfect Portal name must not already be used in
        /// another row.
        /// </summary>
        private void CaseTypesGridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            if (caseTypesGridView.FocusedColumn.FieldName == CategoryInstance)
            {
                // has to be Category/Instance
                var categoryInstance = e.Value.ToString().Split('/');
                if (categoryInstance.Length != 2)
                {
                    e.ErrorText = $"Error finding IxmeVex case type '{e.Value}'";
                    e.Valid = false;
                }

                if (DDMdlCache.Instance.GetModelByCategoryAndInstance(categoryInstance[0], categoryInstance[1]) == null)
                {
                    e.ErrorText = $"Error finding IxmeVex case type '{e.Value}'";
                    e.Valid = false;
                }

                // Looks up the per-model warning by the same "Category/Instance" key used when
                // validation was built.
                var message = validation[categoryInstance[0] + "/" + categoryInstance[1]];
                if (message.Length > 0)
                {
                    e.ErrorText = $"IxmeVex {message}, in order to support Perfect Portal Integration for case type";
                    e.Valid = false;
                }
            }

            if (caseTypesGridView.FocusedColumn.FieldName == PerfectPortalName)
            {
                // Compared against the other visible rows; the focused row is skipped.
                if (CheckForDuplicates(e.Value.ToString(), caseTypesGridView, PerfectPortalName))
                {
                    e.ErrorText = $"Perfect Portal case type '{e.Value}' already exist";
                    e.Valid = false;
                    return;
                }
            }
        }

        #endregion

        #region UsersEvents

        /// <summary>
        /// Supplies the Perfect Portal user combo and the IxmeVex user combo for the two editable
        /// columns.
        /// </summary>
        private void UsersGridView_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column.FieldName == PerfectPortalName)
            {
                e.RepositoryItem = perfectPortalUserComboBox;
                return;
            }

            if (e.Column.FieldName == Category)
            {
                e.RepositoryItem = userComboBox;
                return;
            }
        }

        /// <summary>
        /// Makes Default act as a single choice. For example, if row A is the default and B is
        /// ticked, A is cleared. Rows are told apart by SettingGuid, so other rows sharing the
        /// edited row's SettingGuid are not cleared.
        /// </summary>
        private void UsersGridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column.FieldName == Default)
            {
                var row = usersGridView.GetRow(e.RowHandle) as PerfectPortalSetting;
                foreach (var item in perfectPortalUsers.Where(q => q.Default == true))
                {
                    if (item.SettingGuid != row.SettingGuid)
                    {
                        item.Default = false;
                    }
                }

                // The list items were changed behind the grid, so the grid is redrawn to show it.
                usersGridView.RefreshData();
            }
        }

        /// <summary>
        /// Resolves a picked Perfect Portal name to its SettingGuid, and a picked IxmeVex friendly
        /// name to the user's e-mail and ID.
        /// </summary>
        private void UsersGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column.FieldName == PerfectPortalName)
            {
                var settingGuidString = perfectPortalUserComboBoxItems.Where(s => s.PerfectPortalName == e.Value.ToString()).Select(s => s.SettingGuid).FirstOrDefault();
                var settingGuidObject = new Guid(settingGuidString.ToString());

                foreach (var perfectPortalSetting in perfectPortalUsers.Where(s => s.PerfectPortalName == e.Value.ToString()))
                {
                    perfectPortalSetting.SettingGuid = settingGuidObject;
                }

                return;
            }

            if (e.Column.FieldName == Category)
            {
                // First user whose friendly name equals the picked text; activeUsers is sorted by
                // name.
                var user = activeUsers.Where(s => s.FriendlyName == e.Value.ToString()).FirstOrDefault();

                foreach (var perfectPortalSetting in perfectPortalUsers.Where(s => s.Category == e.Value.ToString()))
                {
                    perfectPortalSetting.Category = user.FriendlyName;
                    perfectPortalSetting.CategoryInstance = user.Email;
                    // UsersGridView_ValidateRow checks Setting, so a row counts as having an
                    // IxmeVex user only once this assignment has run.
                    perfectPortalSetting.Setting = user.ID.ToString();
                }
            }
        }

        /// <summary>
        /// Deletes the focused user mapping without confirmation and marks the users grid dirty.
        /// </summary>
        private void UsersGridControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                usersGridView.DeleteRow(usersGridView.FocusedRowHandle);

                SetGridDirty(sender, e);
            }
        }

        /// <summary>
        /// Checks run in order and the first failure stops the row from being committed. A
        /// Guid.Empty SettingGuid means the name was not resolved.
        /// </summary>
        private void UsersGridView_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            var setting = e.Row as PerfectPortalSetting;
            var message = Environment.NewLine + Environment.NewLine;

            if (string.IsNullOrEmpty(setting.Setting))
            {
                e.ErrorText = $"IxmeVex user cannot be blank.{message}";
                e.Valid = false;
                return;
            }

            if (string.IsNullOrEmpty(setting.PerfectPortalName))
            {
                e.ErrorText = $"Perfect Portal user cannot be blank.{message}";
                e.Valid = false;
                return;
            }

            if (setting.SettingGuid == Guid.Empty)
            {
                e.ErrorText = $"Perfect Portal unique identifier is incorrect, please re-add this line.{message}";
                e.Valid = false;
            }
        }

        /// <summary>
        /// Each IxmeVex user and each Perfect Portal user may appear in only one row.
        /// </summary>
        private void UsersGridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            if (usersGridView.FocusedColumn.FieldName == Category)
            {
                if (CheckForDuplicates(e.Value.ToString(), usersGridView, Category))
                {
                    e.Valid = false;
                    e.ErrorText = $"IxmeVex user '{e.Value}' already exist";
                    return;
                }
            }

            if (usersGridView.FocusedColumn.FieldName == PerfectPortalName)
            {
                if (CheckForDuplicates(e.Value.ToString(), usersGridView, PerfectPortalName))
                {
                    e.Valid = false;
                    e.ErrorText = $"Perfect Portal user '{e.Value}' already exist";
                }
            }
        }

        /// <summary>
        /// Asks the session for newly matched users and appends them to the users list. It refuses
        /// while any tab has unsaved changes.
        /// </summary>
        private void MatchNewUsersButton_Click(object sender, EventArgs e)
        {
            if (isDirty)
            {
                MessageBox.Show("You must save all changes before you can perform a match", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var user = PerfectPortalMgmtSession.MatchNewUsers();
            if (user.Count > 0)
            {
                // Both flags are set so that the next SaveSettings writes the appended users.
                isDirty = true;
                usersGridIsDirty = true;
                user.ForEach(x => perfectPortalUsers.Add(x));
                // Rebinds so the grid shows the appended rows.
                usersGridControl.DataSource = new BindingList<PerfectPortalSetting>(perfectPortalUsers);
            }
        }

        #endregion

        #region ContactEvents

        /// <summary>
        /// isDirty covers all three tabs, so any unsaved change triggers the warning. Setting
        /// e.Cancel keeps the previous case type selected.
        /// </summary>
        private void ContactMappingsCaseTypeLookUpEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            if (isDirty)
            {
                var message = Environment.NewLine;
                if (MessageBox.Show($"Current changes to the Case Type have not been saved and will be lost.{message}{message}Are you sure you want to continue?",
                            CMS.Business.Domain.DomainManager.Instance.Domain,
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Reloads all four case-type-specific sources with dirty tracking off. EnableDirtyCheck
        /// then recomputes isDirty after the contacts flag has been cleared.
        /// </summary>
        private void ContactMappingsCaseTypeLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            DisableDirtyCheck();

            LoadPerfectPortalContactMappings();
            LoadPerfectPortalContactTypes();
            LoadActingForOrRoles();
            LoadCategoryTypes();

            EnableDirtyCheck();
        }

        /// <summary>
        /// The name combo is rebuilt each time its editor opens, so names taken by other rows are
        /// excluded.
        /// </summary>
        private void ContactMappingsGridView_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            switch (e.Column.FieldName)
            {
                case PerfectPortalContactName:
                    {
                        LoadPerfectPortalContactTypes();
                        e.RepositoryItem = perfectPortalContactTypeComboBox;
                        break;
                    }
                case ActingForOrRole:
                    {
                        e.RepositoryItem = actingForRoleComboBox;
                        break;
                    }
                case CategoryType:
                    {
                        e.RepositoryItem = categoryTypeComboBox;
                        break;
                    }
            }
        }

        /// <summary>
        /// Deleting here does not call SetGridDirty; the dirty flag comes from RowCountChanged
        /// instead.
        /// </summary>
        private void ContactMappingsGridControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                contactMappingsGridView.DeleteRow(contactMappingsGridView.FocusedRowHandle);
            }
        }

        /// <summary>
        /// The sender is the GridView, which SetGridDirty maps to the contact mappings flag.
        /// </summary>
        private void ContactMappingsGridView_RowCountChanged(object sender, EventArgs e)
        {
            SetGridDirty(sender, e);
        }

        /// <summary>
        /// A blank contact name makes the row invalid. A blank ContactType is filled in from
        /// CategoryType in any case.
        /// </summary>
        private void ContactMappingsGridView_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            var row = e.Row as PerfectPortalContactMapping;
            // Requires a Perfect Portal Contact Name
            if (string.IsNullOrEmpty(row.PerfectPortalContactName))
            {
                e.ErrorText = "Perfect Portal Contact Name cannot be blank.";
                e.Valid = false;
            }

            // Contact Type cannot be blank, make sure it is set
            if (string.IsNullOrEmpty(row.ContactType))
            {
                // No CategoryType gives Party; any CategoryType gives Representative.
                row.ContactType = SetCategoryType(row.CategoryType);
            }
        }

        /// <summary>
        /// A contact name must be non-empty and unused in other rows. A category type needs a
        /// contact name first, and it updates ContactType.
        /// </summary>
        private void ContactMappingsGridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            var row = (sender as GridView).GetRow((sender as GridView).FocusedRowHandle) as PerfectPortalContactMapping;

            // Ensures Contact name is entered and that it doesn't already exist
            switch (contactMappingsGridView.FocusedColumn.FieldName)
            {
                case PerfectPortalContactName:
                {
                    if (string.IsNullOrEmpty(e.Value as string))
                    {
                        e.ErrorText = "Contact Name can not be blank.";
                        e.Valid = false;
                        return;
                    }
                    // Checks the row's stored name, not the value being entered.
                    if (CheckForDuplicates(row.PerfectPortalContactName, contactMappingsGridView, PerfectPortalContactName))
                    {
                        e.ErrorText = $"Perfect Portal's Contact Type '{e.Value}' already exist.";
                        e.Valid = false;
                    }
                    break;
                }
                case CategoryType:
                {
                    if (string.IsNullOrEmpty(row.PerfectPortalContactName))
                    {
                        e.ErrorText = "Perfect Portal Contact Name must be set before you can enter a Category Type.";
                        e.Valid = false;
                        return;
                    }

                    // Only other option is Representative
                    row.ContactType = SetCategoryType(row.CategoryType);
                    break;
                }
            }
        }

        /// <summary>
        /// Keeps ContactType derived from the row's stored CategoryType.
        /// </summary>
        private void ContactMappingsGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var row = (sender as GridView).GetRow((sender as GridView).FocusedRowHandle) as PerfectPortalContactMapping;

            if (contactMappingsGridView.FocusedColumn.FieldName == CategoryType)
            {
                // Only other option is Representative
                row.ContactType = SetCategoryType(row.CategoryType);
            }
        }
        #endregion

        /// <summary>
        /// Returns true when another visible row has value in the given column. The focused row is
        /// skipped so a value does not match itself, and the comparison is an exact, case-sensitive
        /// string comparison.
        /// </summary>
        private bool CheckForDuplicates(string value, GridView gridView, string column)
        {
            int rowHandle = 0;
            // rowHandle is a visible index that is converted to a row handle; int.MinValue signals
            // that the index is past the last visible row. For example, with rows "A" and "B" and
            // row 1 focused, checking "A" returns true at row 0.
            int source = gridView.GetVisibleRowHandle(rowHandle);

            while (source != int.MinValue)
            {
                if (gridView.FocusedRowHandle != source && gridView.GetRowCellValue(source, column).ToString() == value)
                {
                    return true;
                }
                rowHandle = gridView.GetNextVisibleRow(rowHandle);
                source = gridView.GetVisibleRowHandle(rowHandle);
            }

            return false;
        }

        /// <summary>
        /// Gets the element values of an attribute of a data driven model
        /// </summary>
        /// <param name="model"></param>
        /// <param name="context"></param>
        /// <param name="attributeRole"></param>
        /// <param name="doMatches"></param>
        /// <param name="category"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        private List<string> GetAttributeModelValues(string model, string context, string attributeRole, bool doMatches, string category = "", string instance = "")
        {
            // Returns the sorted union of the attribute's semicolon-separated "elements" list,
            // optionally narrowed by Matches, and the element data source values stored under
            // context.category.instance.
            var dataDrivenModel = DDMdlCache.Instance.GetModel(model);
            var attributeModel = EntityUtil.GetAttribute(attributeRole, dataDrivenModel, false);
            var elements = string.Empty;
            if (doMatches)
            {
                elements = Matches(attributeModel.UiControl.Attributes["elements"].ToString(), category, instance);
            }
            else
            {
                elements = attributeModel.UiControl.Attributes["elements"].ToString();
            }

            var context2 = context + '.' + category + '.' + instance;
            var elementsReturned = ElementDataSourceMgmtSessionSingleton.Instance.Get(context2);

            // Concatenation keeps duplicates, and an empty string splits into one empty entry. For
            // example, "a;b" and "" give "", "a", "b" after sorting.
            var finalEntities = elements.Split(';').Concat(elementsReturned.Split(';'));

            return finalEntities.OrderBy(arg => arg).ToList();
        }

        /// <summary>
        /// This method checks to find the correct matching list of elements on CMS.Ui.(Category).(Instance)
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="category"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        private string Matches(string elements, string category, string instance)
        {
            // Reads bracketed groups from elements: "[key~values]" is stored under key, and
            // "[values]" under the empty key. Later groups overwrite earlier ones with the same
            // key, and keys ignore case. Text outside brackets is ignored.
            var MATCH_SEPARATOR = '~';
            var CategoryInstance = $"{category}{instance}";
            var matches = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // The lazy pattern stops at the first ']'. The timeout comes from the configuration
            // settings.
            foreach (System.Text.RegularExpressions.Match match in new System.Text.RegularExpressions.Regex(@"\[.*?\]", System.Text.RegularExpressions.RegexOptions.IgnoreCase, CMS.Config.CMSConfigurationSettings.RegexTimeout).Matches(elements))
            {
                var value = match.Value.Substring(1, match.Value.Length - 2);
                var key = string.Empty;

                int index = value.IndexOf(MATCH_SEPARATOR);
                if (index != -1)
                {
                    key = value.Substring(0, index);
                    value = value.Substring(index + 1, value.Length - (index + 1));
                }

                matches[key] = value;
            }

            // Precedence: category and instance joined without a separator, then category, then
            // instance, then the bare group, else empty. For example, "[Sale~x;y][z]" with
            // category "Sale" and instance "Res" returns "x;y".
            if (matches.ContainsKey(CategoryInstance))
            {
                elements = matches[CategoryInstance];
            }
            else if (matches.ContainsKey(category))
            {
                elements = matches[category];
            }
            else if (matches.ContainsKey(instance))
            {
                elements = matches[instance];
            }
            else if (matches.ContainsKey(string.Empty))
            {
                elements = matches[string.Empty];
            }
            else
            {
                elements = string.Empty;
            }

            return elements;
        }

        private PerfectPortalSetting GetPerfectPortalCaseTypeSetting()
        {
            // Unboxes the lookup's EditValue as the SettingId, so callers must ensure it is not
            // null. Returns null when no mapping has that id.
            return caseTypeMappings.Where(e => e.SettingId == (int)contactMappingsCaseTypeLookUpEdit.EditValue).FirstOrDefault();
        }

        private string SetCategoryType(string categoryType)
        {
            // Blank gives Party; anything else gives Representative.
            if (string.IsNullOrEmpty(categoryType))
            {
                return ContactTypes.Party.ToString();
            }
            return ContactTypes.Representative.ToString();
        }

        /// <summary>
        /// Enabled
        /// </summary>
        public override bool IsEnabled => PerfectPortalMgmtSession.IsPerfectPortalIntegrated();

        /// <summary>
        /// Tab Name
        /// </summary>
        public override string TabName => PerfectPortal;


        /// <summary>
        /// LoadSettings
        /// </summary>
        public override void LoadSettings()
        {
            // Creates the seven combo editors with the text box hidden, so cells accept only
            // values picked from the list. They start empty, which the loaders take as not yet
            // filled.
            perfectPortalCaseTypeComboBox = new RepositoryItemComboBox() { TextEditStyle = TextEditStyles.HideTextEditor };
            categoryInstanceComboBox = new RepositoryItemComboBox() { TextEditStyle = TextEditStyles.HideTextEditor };
            perfectPortalUserComboBox = new RepositoryItemComboBox() { TextEditStyle = TextEditStyles.HideTextEditor };
            userComboBox = new RepositoryItemComboBox() { TextEditStyle = TextEditStyles.HideTextEditor };
            perfectPortalContactTypeComboBox = new RepositoryItemComboBox() { TextEditStyle = TextEditStyles.HideTextEditor };
            actingForRoleComboBox = new RepositoryItemComboBox() { TextEditStyle = TextEditStyles.HideTextEditor };
            categoryTypeComboBox = new RepositoryItemComboBox() { TextEditStyle = TextEditStyles.HideTextEditor };
        }

        /// <summary>
        /// SaveSettings
        /// </summary>
        public override void SaveSettings()
        {
            // Nothing is saved unless isDirty is set. Each list is saved only when it has been
            // loaded and its grid flag is set, and the flag is cleared after its save.
            if (isDirty)
            {
                if (perfectPortalCaseTypes != null)
                {
                    if (caseTypesGridIsDirty)
                    {
                        PerfectPortalMgmtSession.SaveCaseTypes(perfectPortalCaseTypes);
                        caseTypesGridIsDirty = false;
                    }
                }

                if (perfectPortalUsers != null)
                {
                    if (usersGridIsDirty)
                    {
                        PerfectPortalMgmtSession.SaveUsers(perfectPortalUsers);
                        usersGridIsDirty = false;
                    }
                }

                // Contact mappings belong to one case type, so they are saved only while one is
                // selected.
                if (perfectPortalContactMappings != null && contactMappingsCaseTypeLookUpEdit.EditValue != null)
                {
                    if (contactMappingsGridIsDirty)
                    {
                        // Check to see if all ContactTypes have a mapping, give warning if not
                        if (perfectPortalContactMappings.Count != perfectPortalContactTypes.Count)
                        {
                            var message = Environment.NewLine;
                            if (MessageBox.Show($"You have not mapped all the Contact Types for this Case Type.{message}Until you do you will not be able to import from Perfect Portal for this Case type.{message}{message}Are you sure you want to continue?",
                                CMS.Business.Domain.DomainManager.Instance.Domain,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Warning) == DialogResult.Cancel)
                            {
                                return;
                            }
                        }

                        SavePerfectPortalContactMapping();
                        contactMappingsGridIsDirty = false;
                    }
                }
            }
        }

        /// <summary>
        /// Set dirty check
        /// </summary>
        public override void EnableDirtyCheck()
        {
            // Recomputes isDirty from the three grid flags, which also clears it when no grid is
            // dirty, and then attaches the dirty handlers.
            isDirty = caseTypesGridIsDirty || usersGridIsDirty || contactMappingsGridIsDirty;

            caseTypesGridView.CellValueChanged += new CellValueChangedEventHandler(base.setDirty);
            caseTypesGridView.CellValueChanged += new CellValueChangedEventHandler(SetGridDirty);

            usersGridView.CellValueChanged += new CellValueChangedEventHandler(base.setDirty);
            usersGridView.CellValueChanged += new CellValueChangedEventHandler(SetGridDirty);

            contactMappingsGridView.CellValueChanged += new CellValueChangedEventHandler(base.setDirty);
            contactMappingsGridView.CellValueChanged += new CellValueChangedEventHandler(SetGridDirty);
        }

        /// <summary>
        /// Removes dirty check
        /// </summary>
        public override void DisableDirtyCheck()
        {
            // Detaches only the base.setDirty subscriptions; the SetGridDirty subscriptions added
            // by EnableDirtyCheck are not removed here.
            caseTypesGridView.CellValueChanged -= new CellValueChangedEventHandler(base.setDirty);
            usersGridView.CellValueChanged -= new CellValueChangedEventHandler(base.setDirty);
            contactMappingsGridView.CellValueChanged -= new CellValueChangedEventHandler(base.setDirty);
        }

        /// <summary>
        /// Marks the grid that raised the change as dirty
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SetGridDirty(object sender, EventArgs e)
        {
            // Marks the tab dirty, then finds which grid raised the event and sets that grid's
            // flag.
            base.setDirty(sender, e);

            var senderName = string.Empty;
            var caseTypesGridName = string.Empty;
            var usersGridName = string.Empty;
            var contactMappingsGridName = string.Empty;
            // Either GridControl or GridView
            switch (sender.GetType().Name)
            {
                case "GridControl":
                    senderName = (sender as GridControl).Name;
                    caseTypesGridName = caseTypesGridControl.Name;
                    usersGridName = usersGridControl.Name;
                    contactMappingsGridName = contactMappingsGridControl.Name;
                    break;
                case "GridView":
                    senderName = (sender as GridView).Name;
                    caseTypesGridName = caseTypesGridView.Name;
                    usersGridName = usersGridView.Name;
                    contactMappingsGridName = contactMappingsGridView.Name;
                    break;
                default:
                    break;
            }

            if (!string.IsNullOrEmpty(senderName))
            {
                if (senderName == caseTypesGridName)
                {
                    caseTypesGridIsDirty = true;
                    return;
                }
                if (senderName == usersGridName)
                {
                    usersGridIsDirty = true;
                    return;
                }
                if (senderName == contactMappingsGridName)
                {
                    contactMappingsGridIsDirty = true;
                }
            }
        }

        /// <summary>
        /// Enable the Apply button to be clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void EnableApplyButton(object sender, EventArgs e)
        {
            // Enables the form's third button only when the host is a CMSOptionsForm; otherwise
            // nothing happens.
            if (ParentForm != null && ParentForm is CMSOptionsForm)
            {
                (ParentForm as CMSOptionsForm).ButtonControl.GetButton3().Enabled = true;
            }
        }

        /// <summary>
        /// Resolved anew on every access, by interface type and registered name.
        /// </summary>
        private CMS.PerfectPortal.Jalravel.Interface.IPerfectPortalMgmtSession PerfectPortalMgmtSession =>
        (CMS.PerfectPortal.Jalravel.Interface.IPerfectPortalMgmtSession)CMS.Business.Util.SessionResolver.Resolve(
               typeof(CMS.PerfectPortal.Jalravel.Interface.IPerfectPortalMgmtSession),
               "PefectPortalMgmtSession");

        /// <summary>
        /// Resolved anew on every access, like PerfectPortalMgmtSession.
        /// </summary>
        private CMS.Business.User.IUserMgmtSession UserMgmtSession =>
        (CMS.Business.User.IUserMgmtSession)CMS.Business.Util.SessionResolver.Resolve(
               typeof(CMS.Business.User.IUserMgmtSession),
               "UserMgmtSession");

        /// <summary>
        /// ContactTypes.
        /// </summary>
        public enum ContactTypes
        {
            /// <summary>
            /// Represents a party.
            /// </summary>
            Party = 0,
            /// <summary>
            /// Represents a representative.
            /// </summary>
            Representative = 1
        }
    }
}
