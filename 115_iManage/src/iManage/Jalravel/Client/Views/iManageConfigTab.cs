/*
 * An administrator options tab that maps iManage custom fields to data-driven attributes per
 * object type, and picks the attribute used for each object type's workspace name and description
 * and the system client alias. LoadSettings takes the plugin's management session, builds one
 * attribute list per object type from the data-driven model cache, and loads every field map once
 * into _mappingList. It also reads the stored workspace settings. After that, the object type
 * combo re-filters the grid and repopulates the lookups through SetValues, and lookup edits update
 * per-type string fields held in memory. SaveSettings converts the grid aggregates back to field
 * maps and writes them, the alias and the ten workspace strings through the service, but only
 * after LoadSettings has assigned that service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Ui;
using CMS.Ui.Util;
using DevExpress.XtraEditors;
using CMS.Ui.Options;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Practices.CompositeUI.SmartParts;
using iManage.Jalravel.Interface.DataTypes;
using iManage.Jalravel.Interface;
using iManage.Jalravel.Interface.Plugin;
using CMS.Ui.Options.Form;
using DevExpress.XtraEditors.ButtonPanel;
using iManage.Jalravel.Interface.Consts;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using GARVARO.Integrations.iManageCloud.Domain;
using CMS.Util;

namespace iManage.Jalravel.Client.Views
{

    /// <summary>
    /// Hosted in an options form; the grid edits iManageFieldMapUIAggregate rows, whose selected
    /// list items are converted back to plain field maps on save.
    /// </summary>
    public class iManageConfigTab : AiManageOptionsTab
    {
        /// <summary>
        /// Set by IManageMapGridView_RowUpdated, reset by EnableDirtyCheck and reported through
        /// IsDirty.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// Assigned only in LoadSettings when the storage plugin is enabled; while it is null,
        /// SaveSettings returns without writing anything.
        /// </summary>
        private IiManageInterface iManageService;
        /// <summary>
        /// Holds the maps of every object type; the grid only gets filtered lists built from it,
        /// and SaveSettings converts this full list, so maps of all types are saved together.
        /// </summary>
        private List<iManageFieldMapUIAggregate> _mappingList;
        /// <summary>
        /// Per-type attribute lists built once in LoadSettings and picked by GetProperties; they
        /// feed the shared grid combo, the workspace lookups and ToAggregateFieldMap.
        /// </summary>
        private List<DDAttributeListItem> _documentProperties;
        private List<DDAttributeListItem> _clientProperties;
        private List<DDAttributeListItem> _matterProperties;
        private List<DDAttributeListItem> _prospectProperties;
        private List<DDAttributeListItem> _entityProperties;
        private List<DDAttributeListItem> _conflictCheckProperties;
        /// <summary>
        /// The chosen attribute per object type for workspace names and descriptions;
        /// InitializeValues fills them from configuration, the lookup handlers change them, and
        /// SaveWorkspaceNames and SaveWorkspaceDescriptions write them back. Document has no pair.
        /// </summary>
        private string entityWorkspaceName;
        private string entityWorkspaceDescription;
        private string clientWorkspaceName;
        private string clientWorkspaceDescription;
        private string prospectWorkspaceName;
        private string prospectWorkspaceDescription;
        private string matterWorkspaceName;
        private string matterWorkspaceDescription;
        private string conflictCheckWorkspaceName;
        private string conflictCheckWorkspaceDescription;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraGrid.GridControl iManageMapGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView iManageMapGridView;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private System.Windows.Forms.BindingSource iManageFieldMapBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn coliManageField;
        private DevExpress.XtraGrid.Columns.GridColumn colAlias;
        private DevExpress.XtraGrid.Columns.GridColumn colDataType;
        /// <summary>
        /// One repository combo shared by the Alias and Description columns; SetValues replaces its
        /// items per object type and iManageMapGridView_ShownEditor adds or removes the two pseudo
        /// items below.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ixmeVexObjectValueFieldCombo;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox dataTypeCombo;
        private DevExpress.Utils.ToolTipController iManageToolTipController;
        private DevExpress.XtraEditors.ComboBoxEdit objectTypeComboBoxEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraEditors.TextEdit systemClientTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem systemClientLayoutControlItem;
        private DevExpress.XtraEditors.SeparatorControl separatorControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.LookUpEdit workspaceNameLookUpEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.LookUpEdit workspaceDescriptionLookUpEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;

        /// <summary>
        /// Pseudo attributes not taken from any data-driven model; they are offered in the combo by
        /// iManageMapGridView_ShownEditor and matched by Value in ToAggregateFieldMap to these same
        /// instances.
        /// </summary>
        DDAttributeListItem systemClientDDAttr = new DDAttributeListItem(new DataDrivenAttributeModel() { Name = "System Client" });
        DDAttributeListItem templateNameDDAttr = new DDAttributeListItem(new DataDrivenAttributeModel() { Name = "Template Name" });
        /// <summary>
        /// Added to the matter list in LoadSettings in place of the model's own "Category" and
        /// "Instance" attributes.
        /// </summary>
        DDAttributeListItem matterCategoryDDAttr = new DDAttributeListItem(new DataDrivenAttributeModel() { Name = "Matter Category" });
        DDAttributeListItem matterInstanceDDAttr = new DDAttributeListItem(new DataDrivenAttributeModel() { Name = "Matter Instance" });

        /// <summary>
        /// Added only to the matter attribute list.
        /// </summary>
        DDAttributeListItem matterType = new DDAttributeListItem(new DataDrivenAttributeModel() { Name = "Matter Type" });

        /// <summary>
        /// Builds the controls only; no data is loaded until LoadSettings runs.
        /// </summary>
        public iManageConfigTab()
        {
            InitializeComponent();
        }

        #region IiManageOptionsTab Members

        /// <summary>
        /// Raised by IManageMapGridView_RowUpdated after isDirty is set; it is null-checked there
        /// because it may have no subscriber.
        /// </summary>
        public event DirtyEventHandler DirtyEventHandler;

        public OptionsTabType GetOptionsTabType()
        {
            return OptionsTabType.PLUGIN;
        }

        public string GetTabDescription()
        {
            return "iManage Custom Field Mapping";
        }

        public string GetTabName()
        {
            return "Custom Field Mapping";
        }

        /// <summary>
        /// The tab is usable only when the logged-on user has the Administrator role.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                return Authentication.Instance.LoggedOnUser.HasRole("Administrator");
            }
        }
        public override string TabName { get { return "Custom Field Mapping"; } }
        public string GetTabTooltip()
        {
            return "Settings for iManage Custom Field Mapping";
        }

        /// <summary>
        /// Does no setup and always reports success.
        /// </summary>
        public bool Initialise()
        {
            return true;
        }

        /// <summary>
        /// Looks the model up by id in the shared cache and keeps, in model order, each attribute
        /// that has both a SqlClass and a UiControl and whose SQL class name, compared in lower
        /// case, does not contain "onetomanysqltypefactory". A missing model or missing attribute
        /// list yields an empty list.
        /// </summary>
        private List<DDAttributeListItem> GetObjectTypeProperties(string modelid)
        {
            var ddmodel = DDMdlCache.Instance.GetModel(modelid);
            var properties = new List<DDAttributeListItem>();
            if ((ddmodel != null) && (ddmodel.AttributeModels != null))
            {
                foreach (var am in ddmodel.AttributeModels)
                {
                    if (am.SqlClass != null && am.UiControl != null && !am.SqlClass.ClassName.ToLower().Contains("onetomanysqltypefactory"))
                    {
                        properties.Add(new DDAttributeListItem(am));
                    }
                }
            }
            return properties;
        }

        /// <summary>
        /// A null objectType is passed straight to the service; LoadSettings calls this without
        /// one. Each map is resolved through ToAggregateFieldMap, which reads the per-type
        /// attribute lists, so those lists must already be built.
        /// </summary>
        private List<iManageFieldMapUIAggregate> GetiManageFieldMaps(int? objectType = null)
        {
            List<iManageFieldMapUIAggregate> aggregateMap = new List<iManageFieldMapUIAggregate>();
            iManageService.GetiManageFieldMaps(objectType).ForEach(m => aggregateMap.Add(ToAggregateFieldMap(m)));
            return aggregateMap;
        }

        public bool IsDirty()
        {
            return isDirty;
        }

        /// <summary>
        /// Without a service, nothing is saved. Maps are written only when _mappingList exists; the
        /// alias and workspace settings are written on every call.
        /// </summary>
        public override void SaveSettings()
        {
            if (iManageService == null)
            {
                return;
            }
            List<iManageFieldMap> maps = new List<iManageFieldMap>();

            if (_mappingList != null)
            {
                foreach (var m in _mappingList)
                {
                    maps.Add(ToMap(m));
                }
                iManageService.SaveiManageFieldMaps(maps);
            }

            // The alias text has the form "Description (Id)": the last space-separated token is
            // taken and its first and last characters are dropped, so "Head Office (HO1)" gives
            // "(HO1)" and then "HO1". Text without " (" and ")" stores an empty alias.
            string tempValue = systemClientTextEdit.EditValue?.ToString();
            string value = string.Empty;
            if (tempValue != null && tempValue.Contains(" (") && tempValue.Contains(")"))
            {
                value = tempValue.Split(' ').Last();
                value = value.Substring(1, value.Length - 2);
            }

            iManageService.SetImanageConfigString(iManageConfigurationKeys.IMANAGE_SYSTEM_CLIENT_ALIAS, value ?? string.Empty);
            SaveWorkspaceNames();
            SaveWorkspaceDescriptions();
        }

        /// <summary>
        /// Writes all five description settings, including those of types the user never selected,
        /// which still hold their loaded values; a blank lookup choice writes "".
        /// </summary>
        private void SaveWorkspaceDescriptions()
        {
            iManageService.SetImanageConfigString("cms.imanage.entity.workspace.description", entityWorkspaceDescription);
            iManageService.SetImanageConfigString("cms.imanage.client.workspace.description", clientWorkspaceDescription);
            iManageService.SetImanageConfigString("cms.imanage.matter.workspace.description", matterWorkspaceDescription);
            iManageService.SetImanageConfigString("cms.imanage.prospect.workspace.description", prospectWorkspaceDescription);
            iManageService.SetImanageConfigString("cms.imanage.conflictcheck.workspace.description", conflictCheckWorkspaceDescription);
        }

        /// <summary>
        /// Same as SaveWorkspaceDescriptions, for the five workspace name settings.
        /// </summary>
        private void SaveWorkspaceNames()
        {
            iManageService.SetImanageConfigString("cms.imanage.entity.workspace.name", entityWorkspaceName);
            iManageService.SetImanageConfigString("cms.imanage.client.workspace.name", clientWorkspaceName);
            iManageService.SetImanageConfigString("cms.imanage.matter.workspace.name", matterWorkspaceName);
            iManageService.SetImanageConfigString("cms.imanage.prospect.workspace.name", prospectWorkspaceName);
            iManageService.SetImanageConfigString("cms.imanage.conflictcheck.workspace.name", conflictCheckWorkspaceName);
        }

        /// <summary>
        /// Resets isDirty and subscribes the change handlers. Grid cell edits and both workspace
        /// lookups call setDirty and EnableApplyButton, while system client alias edits only call
        /// EnableApplyButton.
        /// </summary>
        public override void EnableDirtyCheck()
        {
            isDirty = false;
            iManageMapGridView.CellValueChanged += setDirty;
            iManageMapGridView.CellValueChanged += EnableApplyButton;
            systemClientTextEdit.EditValueChanged += EnableApplyButton; ;
            workspaceNameLookUpEdit.EditValueChanged += setDirty;
            workspaceDescriptionLookUpEdit.EditValueChanged += setDirty;
            workspaceNameLookUpEdit.EditValueChanged += EnableApplyButton;
            workspaceDescriptionLookUpEdit.EditValueChanged += EnableApplyButton;
        }

        public override void DisableDirtyCheck()
        {
            iManageMapGridView.CellValueChanged -= setDirty;
        }

        /// <summary>
        /// Has an effect only when the tab sits inside a CMSOptionsForm, where it enables that
        /// form's third button; in any other host it does nothing.
        /// </summary>
        public override void EnableApplyButton(object sender, EventArgs e)
        {
            if (this.ParentForm != null && this.ParentForm is CMSOptionsForm)
            {
                (this.ParentForm as CMSOptionsForm).ButtonControl.GetButton3().Enabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Reads the selected object type first, since the workspace lookups are disabled for
        /// Document. If the storage plugin is disabled, the type combo and alias edit are disabled
        /// and the method returns with no service, lists or maps loaded.
        /// </summary>
        public override void LoadSettings()
        {
            int objectType = (int)objectTypeComboBoxEdit.EditValue;
            this.workspaceDescriptionLookUpEdit.Enabled = this.workspaceNameLookUpEdit.Enabled = !(objectType == (int)ObjectType.DOCUMENT);
            if (!iManageDocumentStoragePlugin.Instance.IsEnabled)
            {
                objectTypeComboBoxEdit.Enabled = false;
                systemClientTextEdit.Enabled = false;
                return;
            }
            else
            {
                iManageService = iManageDocumentStoragePlugin.Instance.iManageMgmtSession;
            }

            // Document attributes whose Value starts with "custom" are excluded.
            _documentProperties = GetObjectTypeProperties(KnownDataDrivenEntities.DOCUMENT).Where(p => !p.Value.StartsWith("custom")).OrderBy(d => d.Value).ToList();
            _clientProperties = GetObjectTypeProperties(KnownDataDrivenEntities.CLIENT).OrderBy(d => d.Value).ToList();
            // Matter attributes combine the MatterBase model with the Case model minus its "Name".
            // The model's "Category" and "Instance" are swapped for the pseudo items, "Matter
            // Type" is added, and the whole list is sorted by Value last so the added items sort
            // in with the rest.
            _matterProperties = GetObjectTypeProperties("MatterBase");
            _matterProperties.AddRange(GetObjectTypeProperties(KnownDataDrivenEntities.CASE).Where(p => p.Value != "Name"));
            _matterProperties.RemoveAll(_matterProperties => _matterProperties.Value == "Category" || _matterProperties.Value == "Instance");
            _matterProperties.Add(matterCategoryDDAttr);
            _matterProperties.Add(matterInstanceDDAttr);
            _matterProperties.Add(matterType);
            _matterProperties = _matterProperties.OrderBy(d => d.Value).ToList();

            _prospectProperties = GetObjectTypeProperties(KnownDataDrivenEntities.PROSPECT).OrderBy(d => d.Value).ToList();
            _entityProperties = GetObjectTypeProperties(KnownDataDrivenEntities.ENTITY).OrderBy(d => d.Value).ToList();
            _conflictCheckProperties = GetObjectTypeProperties(KnownDataDrivenEntities.CONFLICTCHECK).OrderBy(d => d.Value).ToList();

            ixmeVexObjectValueFieldCombo.Items.AddRange(_documentProperties);
            // Must follow the list building above, because ToAggregateFieldMap resolves names
            // against those lists; anything not found stays unresolved.
            _mappingList = GetiManageFieldMaps();
            // Only maps of the current object type are shown.
            iManageFieldMapBindingSource.DataSource = _mappingList.Where(m => m.ObjectType == objectType).ToList();

            // A stored alias is shown as "Description (Id)" of the matching Custom1 field, the
            // form that SaveSettings and systemClientTextEdit_Leave parse; an alias with no
            // matching field leaves the edit unset.
            string systemClientAlias = iManageService.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_SYSTEM_CLIENT_ALIAS, "");
            if (!string.IsNullOrEmpty(systemClientAlias))
            {
                CustomItem customField = iManageService.GetCustomField(iManageCustomFieldManager.Custom1.Name, systemClientAlias);
                if (customField != null)
                {
                    this.systemClientTextEdit.EditValue = $"{customField.Description} ({customField.Id})";
                }
            }
            // InitializeValues must run before SetValues, which reads these fields through
            // GetWorkspaceNameField and GetWorkspaceDescriptionField.
            InitializeValues();
            SetValues(objectType);
        }

        /// <summary>
        /// Reads the ten workspace settings, each defaulting to "" when not stored.
        /// </summary>
        private void InitializeValues()
        {
            entityWorkspaceName = iManageService.GetImanageConfigString("cms.imanage.entity.workspace.name", "");
            clientWorkspaceName = iManageService.GetImanageConfigString("cms.imanage.client.workspace.name", "");
            matterWorkspaceName = iManageService.GetImanageConfigString("cms.imanage.matter.workspace.name", "");
            prospectWorkspaceName = iManageService.GetImanageConfigString("cms.imanage.prospect.workspace.name", "");
            conflictCheckWorkspaceName = iManageService.GetImanageConfigString("cms.imanage.conflictcheck.workspace.name", "");
            entityWorkspaceDescription = iManageService.GetImanageConfigString("cms.imanage.entity.workspace.description", "");
            clientWorkspaceDescription = iManageService.GetImanageConfigString("cms.imanage.client.workspace.description", "");
            matterWorkspaceDescription = iManageService.GetImanageConfigString("cms.imanage.matter.workspace.description", "");
            prospectWorkspaceDescription = iManageService.GetImanageConfigString("cms.imanage.prospect.workspace.description", "");
            conflictCheckWorkspaceDescription = iManageService.GetImanageConfigString("cms.imanage.conflictcheck.workspace.description", "");
        }
        /// <summary>
        /// Both lookups are cleared first; their change handlers ignore null, so clearing keeps the
        /// stored per-type values. The combo items are then replaced with the type's attributes,
        /// and each lookup gets the attribute Values with "" at index 0 so a blank choice is
        /// possible.
        /// </summary>
        private void SetValues(int objectType)
        {
            List<DDAttributeListItem> properties = GetProperties(objectType);
            workspaceNameLookUpEdit.EditValue = null;
            workspaceDescriptionLookUpEdit.EditValue = null;
            ixmeVexObjectValueFieldCombo.Items.Clear();
            ixmeVexObjectValueFieldCombo.Items.AddRange(properties);
            string workspaceNameField = GetWorkspaceNameField(objectType);
            this.workspaceNameLookUpEdit.Properties.DataSource = properties.Select(v => v.Value).ToList();
            (this.workspaceNameLookUpEdit.Properties.DataSource as List<string>).Insert(0, "");
            // Preselects only when the stored field exists in the current list; for example, a
            // stored matter name "Description" is selected only if a matter attribute has that
            // Value. Otherwise the lookup stays empty and the stored value is kept unchanged.
            if (!string.IsNullOrEmpty(workspaceNameField) && properties.Any(m => m.Value == workspaceNameField))
            {
                this.workspaceNameLookUpEdit.EditValue = properties.FirstOrDefault(m => m.Value == workspaceNameField).Value.ToString();
            }

            string workspaceDescriptionField = GetWorkspaceDescriptionField(objectType);
            this.workspaceDescriptionLookUpEdit.Properties.DataSource = properties.Select(v => v.Value).ToList();
            (this.workspaceDescriptionLookUpEdit.Properties.DataSource as List<string>).Insert(0, "");
            if (!string.IsNullOrEmpty(workspaceDescriptionField) && properties.Any(m => m.Value == workspaceDescriptionField))
            {
                this.workspaceDescriptionLookUpEdit.EditValue = properties.FirstOrDefault(m => m.Value == workspaceDescriptionField).Value.ToString();
            }
        }
        /// <summary>
        /// Returns the shared list fields themselves, not copies, so they are null for the known
        /// types until LoadSettings builds them; any other type gets a new empty list.
        /// </summary>
        private List<DDAttributeListItem> GetProperties(int objectType)
        {

            switch (objectType)
            {
                case ((int)ObjectType.DOCUMENT):
                    {
                        return _documentProperties;
                    }
                case ((int)ObjectType.CLIENT):
                    return _clientProperties;

                case ((int)ObjectType.MATTER):
                    return _matterProperties;

                case ((int)ObjectType.PROSPECT):
                    return _prospectProperties;

                case ((int)ObjectType.CONFLICTCHECK):
                    return _conflictCheckProperties;

                case ((int)ObjectType.ENTITY):
                    return _entityProperties;

                default: return new List<DDAttributeListItem>();

            }
        }

        /// <summary>
        /// Resolves a stored Alias and Description to list items. The System Client and Template
        /// Name names map to the shared pseudo instances; any other name is looked up by Value in
        /// the map's object type list, and no match gives null. The raw strings are kept alongside.
        /// </summary>
        private iManageFieldMapUIAggregate ToAggregateFieldMap(iManageFieldMap map)
        {
            DDAttributeListItem aliasEvolveFieldAggregate = null;
            if (map.Alias != systemClientDDAttr.Value && map.Alias != templateNameDDAttr.Value)
            {
                aliasEvolveFieldAggregate = GetProperties(map.ObjectType).FirstOrDefault(m => m.Value == map.Alias);
            }
            else if (map.Alias == systemClientDDAttr.Value)
            {
                aliasEvolveFieldAggregate = systemClientDDAttr;
            }
            else if (map.Alias == templateNameDDAttr.Value)
            {
                aliasEvolveFieldAggregate = templateNameDDAttr;
            }

            DDAttributeListItem descriptionEvolveFieldAggregate = null;
            if (map.Description != systemClientDDAttr.Value && map.Description != templateNameDDAttr.Value)
            {
                descriptionEvolveFieldAggregate = GetProperties(map.ObjectType).FirstOrDefault(m => m.Value == map.Description);
            }
            else if (map.Description == systemClientDDAttr.Value)
            {
                descriptionEvolveFieldAggregate = systemClientDDAttr;
            }
            else if (map.Description == templateNameDDAttr.Value)
            {
                descriptionEvolveFieldAggregate = templateNameDDAttr;
            }
            return new iManageFieldMapUIAggregate()
            {
                Alias = map.Alias,
                Description = map.Description,
                iManageField = map.iManageField,
                AliasEvolveFieldAggregate = aliasEvolveFieldAggregate,
                DescriptionEvolveFieldAggregate = descriptionEvolveFieldAggregate,
                ObjectType = map.ObjectType
            };
        }

        /// <summary>
        /// Checks a typed alias when focus leaves the edit. Empty text is ignored. Text already in
        /// "Description (Id)" form is left as it is. Any other text is treated as a Custom1 alias
        /// and looked up in iManage.
        /// </summary>
        private void systemClientTextEdit_Leave(object sender, EventArgs e)
        {
            string evolveCustomFieldValue = this.systemClientTextEdit.EditValue?.ToString();
            string alias = string.Empty;
            if (string.IsNullOrEmpty(evolveCustomFieldValue))
            {
                return;
            }
            if (evolveCustomFieldValue.Contains(" (") && evolveCustomFieldValue.Contains(")"))
            {
                alias = evolveCustomFieldValue.Split(' ').Last();
                alias = alias.Substring(1, alias.Length-2);
            }
            else
            {
                alias = evolveCustomFieldValue;
            }

            if (alias == string.Empty || evolveCustomFieldValue.Contains(" (") && evolveCustomFieldValue.Contains(")"))
            {
                return;
            }

            var customField = iManageService.GetCustomField(iManageCustomFieldManager.Custom1.Name, alias);
            if (customField == null)
            {
                // An unknown alias shows a warning and clears the edit, so SaveSettings will store
                // an empty alias unless another one is entered.
                MessageBox.Show($"Custom 1 alias '{alias}' does not exist within iManage, ensure this is created using iManage Control Center before continuing.", "iManage Custom Field", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.systemClientTextEdit.EditValue = null;
                return;
            }

            // Written to configuration at once, not deferred to SaveSettings; the edit then
            // switches to the display form that SaveSettings parses.
            iManageService.SetImanageConfigString(iManageConfigurationKeys.IMANAGE_SYSTEM_CLIENT_ALIAS, alias);
            this.systemClientTextEdit.EditValue = $"{customField.Description} ({customField.Id})";
        }

        /// <summary>
        /// Takes Alias and Description from the selected list items' Value, so a cell with no
        /// selection saves null; the aggregate's raw Alias and Description strings are not used.
        /// </summary>
        private iManageFieldMap ToMap(iManageFieldMapUIAggregate map)
        {
            return new iManageFieldMap()
            {
                Alias = map.AliasEvolveFieldAggregate?.Value,
                Description = map.DescriptionEvolveFieldAggregate?.Value,
                iManageField = map.iManageField,
                ObjectType = map.ObjectType
            };
        }

        /// <summary>
        /// Stores the chosen name field for the currently selected object type. A null value from
        /// SetValues' clearing is skipped, while the blank "" entry is stored. Document matches no
        /// case, so nothing is stored for it.
        /// </summary>
        private void workspaceNameComboBoxEdit_SelectedValueChanged(object sender, EventArgs e)
        {
            int objectType = (int)this.objectTypeComboBoxEdit.EditValue;
            if (this.workspaceNameLookUpEdit.EditValue != null)
            {
                string selectedValue = this.workspaceNameLookUpEdit.EditValue.ToString();
                switch (objectType)
                {
                    case ((int)ObjectType.ENTITY):
                        entityWorkspaceName = selectedValue;
                        break;
                    case ((int)ObjectType.CLIENT):
                        clientWorkspaceName = selectedValue;
                        break; ;
                    case ((int)ObjectType.MATTER):
                        matterWorkspaceName = selectedValue;
                        break; ;
                    case ((int)ObjectType.PROSPECT):
                        prospectWorkspaceName = selectedValue;
                        break; ;
                    case ((int)ObjectType.CONFLICTCHECK):
                        conflictCheckWorkspaceName = selectedValue;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns "" for Document or any other type without a workspace setting, which makes
        /// SetValues skip preselection.
        /// </summary>
        private string GetWorkspaceNameField(int objectType)
        {
            string workspaceNameField = "";

            switch (objectType)
            {
                case ((int)ObjectType.ENTITY):
                    workspaceNameField = entityWorkspaceName;
                    break;
                case ((int)ObjectType.CLIENT):
                    workspaceNameField = clientWorkspaceName;
                    break;
                case ((int)ObjectType.MATTER):
                    workspaceNameField = matterWorkspaceName;
                    break;
                case ((int)ObjectType.PROSPECT):
                    workspaceNameField = prospectWorkspaceName;
                    break;
                case ((int)ObjectType.CONFLICTCHECK):
                    workspaceNameField = conflictCheckWorkspaceName;
                    break;
            }

            return workspaceNameField;
        }

        /// <summary>
        /// Same mapping as GetWorkspaceNameField, for the description fields.
        /// </summary>
        private string GetWorkspaceDescriptionField(int objectType)
        {
            string workspaceDescriptionField = "";

            switch (objectType)
            {
                case ((int)ObjectType.ENTITY):
                    workspaceDescriptionField = entityWorkspaceDescription;
                    break;
                case ((int)ObjectType.CLIENT):
                    workspaceDescriptionField = clientWorkspaceDescription;
                    break;
                case ((int)ObjectType.MATTER):
                    workspaceDescriptionField = matterWorkspaceDescription;
                    break;
                case ((int)ObjectType.PROSPECT):
                    workspaceDescriptionField = prospectWorkspaceDescription;
                    break;
                case ((int)ObjectType.CONFLICTCHECK):
                    workspaceDescriptionField = conflictCheckWorkspaceDescription;
                    break;
            }

            return workspaceDescriptionField;
        }

        /// <summary>
        /// Same handling as workspaceNameComboBoxEdit_SelectedValueChanged, for the description
        /// fields.
        /// </summary>
        private void workspaceDescriptionComboBoxEdit_SelectedValueChanged(object sender, EventArgs e)
        {
            int objectType = (int)this.objectTypeComboBoxEdit.EditValue;
            if (this.workspaceDescriptionLookUpEdit.EditValue != null)
            {
                string selectedValue = this.workspaceDescriptionLookUpEdit.EditValue.ToString();
                switch (objectType)
                {
                    case ((int)ObjectType.ENTITY):
                        entityWorkspaceDescription = selectedValue;
                        break;
                    case ((int)ObjectType.CLIENT):
                        clientWorkspaceDescription = selectedValue;
                        break; ;
                    case ((int)ObjectType.MATTER):
                        matterWorkspaceDescription = selectedValue;
                        break; ;
                    case ((int)ObjectType.PROSPECT):
                        prospectWorkspaceDescription = selectedValue;
                        break; ;
                    case ((int)ObjectType.CONFLICTCHECK):
                        conflictCheckWorkspaceDescription = selectedValue;
                        break;
                }
            }
        }

        /// <summary>
        /// The Data Type column is bound to iManageField, which holds an iManageCustomField; its
        /// Type is shown instead of the field itself.
        /// </summary>
        private void IManageMapGridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column == colDataType && e.Value != null)
            {
                e.DisplayText = (e.Value as iManageCustomField).Type.ToString();
            }
        }
        /// <summary>
        /// Runs only when no other tooltip info was supplied and the pointer is over the grid. For
        /// a cell whose value is an iManageCustomField, it shows the description text of that
        /// field's Type. The row handle plus column key makes every cell a separate tooltip object,
        /// so the tip refreshes when moving between cells.
        /// </summary>
        private void IManageToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.Info == null && e.SelectedControl == this.iManageMapGridControl)
            {
                var targetView = iManageMapGridControl.FocusedView as GridView;
                GridHitInfo gridHitInfo = targetView.CalcHitInfo(e.ControlMousePosition);

                if (gridHitInfo.InRowCell && targetView.GetRowCellValue(gridHitInfo.RowHandle, gridHitInfo.Column) is iManageCustomField)
                {
                    string customFieldType = ((targetView.GetRowCellValue(gridHitInfo.RowHandle, gridHitInfo.Column) as iManageCustomField).Type).GetDescription();
                    string key = gridHitInfo.RowHandle.ToString() + " - " + gridHitInfo.Column.ToString();
                    e.Info = new ToolTipControlInfo(key, customFieldType);
                }
            }
        }

        /// <summary>
        /// Runs after a grid row edit is committed; it marks the tab dirty and notifies any
        /// subscriber.
        /// </summary>
        private void IManageMapGridView_RowUpdated(object sender, RowObjectEventArgs e)
        {
            isDirty = true;
            if (DirtyEventHandler != null)
            {
                DirtyEventHandler();
            }
        }

        /// <summary>
        /// Wired to SelectedValueChanged. The designer sets the default ENTITY before attaching
        /// this handler, so it does not run during construction. The type check guards against
        /// non-enum values before the grid is re-filtered from _mappingList and SetValues rebuilds
        /// the lookups and combo.
        /// </summary>
        private void ObjectTypeComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (objectTypeComboBoxEdit.EditValue != null && objectTypeComboBoxEdit.EditValue is ObjectType)
            {
                int objectType = (int)objectTypeComboBoxEdit.EditValue;
                this.workspaceDescriptionLookUpEdit.Enabled = this.workspaceNameLookUpEdit.Enabled = !(objectType == (int)ObjectType.DOCUMENT);
                iManageFieldMapBindingSource.DataSource = _mappingList.Where(m => m.ObjectType == objectType).ToList();
                SetValues(objectType);
            }
        }

        /// <summary>
        /// Adjusts the shared combo each time a cell editor opens. In a row whose iManage field
        /// text equals Custom1's Name, and only while a system client alias is configured, System
        /// Client is offered; in other rows it is removed. Template Name is always ensured. Both
        /// are inserted at index 0, so Template Name ends up ahead of System Client.
        /// </summary>
        private void iManageMapGridView_ShownEditor(object sender, EventArgs e)
        {
            if (((sender as GridView).GetRowCellValue((sender as GridView).FocusedRowHandle, "iManageField")).ToString() == iManageCustomFieldManager.Custom1.Name)
            {
               if (!string.IsNullOrEmpty(iManageService.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_SYSTEM_CLIENT_ALIAS, "")) && !ixmeVexObjectValueFieldCombo.Items.Contains(systemClientDDAttr))
               {
                    ixmeVexObjectValueFieldCombo.Items.Insert(0, systemClientDDAttr); 
               }
            }
            else
            {
                if (ixmeVexObjectValueFieldCombo.Items.Contains(systemClientDDAttr))
                {
                    ixmeVexObjectValueFieldCombo.Items.Remove(systemClientDDAttr);
                }
            }
            if (!ixmeVexObjectValueFieldCombo.Items.Contains(templateNameDDAttr))
            {
                ixmeVexObjectValueFieldCombo.Items.Insert(0, templateNameDDAttr);
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the binding source and tooltip controller,
        /// before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The Data Type and iManage Field columns are both bound to iManageField
        /// and are read-only. Alias and Description share one combo and are bound to the
        /// aggregate's list-item properties. The binding source is typed to
        /// iManageFieldMapUIAggregate, so the columns exist before LoadSettings supplies data.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.workspaceNameLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.separatorControl1 = new DevExpress.XtraEditors.SeparatorControl();
            this.systemClientTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.objectTypeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.iManageMapGridControl = new DevExpress.XtraGrid.GridControl();
            this.iManageFieldMapBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.iManageMapGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDataType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.coliManageField = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAlias = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ixmeVexObjectValueFieldCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dataTypeCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.iManageToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.workspaceDescriptionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.systemClientLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.workspaceNameLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.systemClientTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectTypeComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iManageMapGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iManageFieldMapBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iManageMapGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ixmeVexObjectValueFieldCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTypeCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.workspaceDescriptionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.systemClientLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.workspaceNameLookUpEdit);
            this.layoutControl1.Controls.Add(this.separatorControl1);
            this.layoutControl1.Controls.Add(this.systemClientTextEdit);
            this.layoutControl1.Controls.Add(this.objectTypeComboBoxEdit);
            this.layoutControl1.Controls.Add(this.iManageMapGridControl);
            this.layoutControl1.Controls.Add(this.workspaceDescriptionLookUpEdit);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(947, 692);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // workspaceNameLookUpEdit
            // 
            this.workspaceNameLookUpEdit.Location = new System.Drawing.Point(154, 88);
            this.workspaceNameLookUpEdit.Name = "workspaceNameLookUpEdit";
            this.workspaceNameLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.workspaceNameLookUpEdit.Properties.NullText = "";
            this.workspaceNameLookUpEdit.Size = new System.Drawing.Size(781, 22);
            this.workspaceNameLookUpEdit.StyleController = this.layoutControl1;
            this.workspaceNameLookUpEdit.TabIndex = 11;
            this.workspaceNameLookUpEdit.EditValueChanged += new System.EventHandler(this.workspaceNameComboBoxEdit_SelectedValueChanged);
            // 
            // separatorControl1
            // 
            this.separatorControl1.Location = new System.Drawing.Point(12, 64);
            this.separatorControl1.Name = "separatorControl1";
            this.separatorControl1.Size = new System.Drawing.Size(923, 20);
            this.separatorControl1.TabIndex = 10;
            // 
            // systemClientTextEdit
            // 
            this.systemClientTextEdit.Location = new System.Drawing.Point(154, 12);
            this.systemClientTextEdit.Name = "systemClientTextEdit";
            this.systemClientTextEdit.Size = new System.Drawing.Size(781, 22);
            this.systemClientTextEdit.StyleController = this.layoutControl1;
            this.systemClientTextEdit.TabIndex = 7;
            this.systemClientTextEdit.Leave += new System.EventHandler(this.systemClientTextEdit_Leave);
            // 
            // objectTypeComboBoxEdit
            // 
            this.objectTypeComboBoxEdit.EditValue = ObjectType.ENTITY;
            this.objectTypeComboBoxEdit.Location = new System.Drawing.Point(154, 38);
            this.objectTypeComboBoxEdit.Name = "objectTypeComboBoxEdit";
            this.objectTypeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.objectTypeComboBoxEdit.Properties.Items.AddRange(new object[] {
            ObjectType.ENTITY,
            ObjectType.CLIENT,
            ObjectType.MATTER,
            ObjectType.PROSPECT,
            ObjectType.CONFLICTCHECK,
            ObjectType.DOCUMENT});
            this.objectTypeComboBoxEdit.Size = new System.Drawing.Size(781, 22);
            this.objectTypeComboBoxEdit.StyleController = this.layoutControl1;
            this.objectTypeComboBoxEdit.TabIndex = 5;
            this.objectTypeComboBoxEdit.SelectedValueChanged += new System.EventHandler(this.ObjectTypeComboBoxEdit_EditValueChanged);
            // 
            // iManageMapGridControl
            // 
            this.iManageMapGridControl.DataSource = this.iManageFieldMapBindingSource;
            this.iManageMapGridControl.Location = new System.Drawing.Point(12, 140);
            this.iManageMapGridControl.MainView = this.iManageMapGridView;
            this.iManageMapGridControl.Name = "iManageMapGridControl";
            this.iManageMapGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ixmeVexObjectValueFieldCombo,
            this.dataTypeCombo});
            this.iManageMapGridControl.Size = new System.Drawing.Size(923, 540);
            this.iManageMapGridControl.TabIndex = 4;
            this.iManageMapGridControl.ToolTipController = this.iManageToolTipController;
            this.iManageMapGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.iManageMapGridView});
            // 
            // iManageFieldMapBindingSource
            // 
            this.iManageFieldMapBindingSource.DataSource = typeof(iManageFieldMapUIAggregate);
            // 
            // iManageMapGridView
            // 
            this.iManageMapGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDataType,
            this.coliManageField,
            this.colAlias,
            this.colDescription});
            this.iManageMapGridView.GridControl = this.iManageMapGridControl;
            this.iManageMapGridView.Name = "iManageMapGridView";
            this.iManageMapGridView.OptionsCustomization.AllowFilter = false;
            this.iManageMapGridView.OptionsCustomization.AllowGroup = false;
            this.iManageMapGridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.iManageMapGridView.OptionsFilter.AllowFilterEditor = false;
            this.iManageMapGridView.OptionsFind.AllowFindPanel = false;
            this.iManageMapGridView.OptionsView.ShowGroupPanel = false;
            this.iManageMapGridView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.IManageMapGridView_RowUpdated);
            this.iManageMapGridView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.IManageMapGridView_CustomColumnDisplayText);
            this.iManageMapGridView.ShownEditor += new System.EventHandler(this.iManageMapGridView_ShownEditor);
            // 
            // colDataType
            // 
            this.colDataType.Caption = "Data Type";
            this.colDataType.FieldName = "iManageField";
            this.colDataType.Name = "colDataType";
            this.colDataType.OptionsColumn.AllowEdit = false;
            this.colDataType.OptionsColumn.AllowFocus = false;
            this.colDataType.OptionsColumn.ReadOnly = true;
            this.colDataType.Visible = true;
            this.colDataType.VisibleIndex = 0;
            // 
            // coliManageField
            // 
            this.coliManageField.Caption = "iManage Field";
            this.coliManageField.FieldName = "iManageField";
            this.coliManageField.Name = "coliManageField";
            this.coliManageField.OptionsColumn.AllowEdit = false;
            this.coliManageField.OptionsColumn.AllowFocus = false;
            this.coliManageField.OptionsColumn.ReadOnly = true;
            this.coliManageField.Visible = true;
            this.coliManageField.VisibleIndex = 1;
            // 
            // colAlias
            // 
            this.colAlias.Caption = "Alias";
            this.colAlias.ColumnEdit = this.ixmeVexObjectValueFieldCombo;
            this.colAlias.FieldName = "AliasEvolveFieldAggregate";
            this.colAlias.Name = "colAlias";
            this.colAlias.Visible = true;
            this.colAlias.VisibleIndex = 2;
            // 
            // ixmeVexObjectValueFieldCombo
            // 
            this.ixmeVexObjectValueFieldCombo.AutoHeight = false;
            this.ixmeVexObjectValueFieldCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ixmeVexObjectValueFieldCombo.Name = "ixmeVexObjectValueFieldCombo";
            // 
            // colDescription
            // 
            this.colDescription.Caption = "Description";
            this.colDescription.ColumnEdit = this.ixmeVexObjectValueFieldCombo;
            this.colDescription.FieldName = "DescriptionEvolveFieldAggregate";
            this.colDescription.MinWidth = 25;
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 3;
            this.colDescription.Width = 94;
            // 
            // dataTypeCombo
            // 
            this.dataTypeCombo.AutoHeight = false;
            this.dataTypeCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dataTypeCombo.Name = "dataTypeCombo";
            // 
            // iManageToolTipController
            // 
            this.iManageToolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.IManageToolTipController_GetActiveObjectInfo);
            // 
            // workspaceDescriptionLookUpEdit
            // 
            this.workspaceDescriptionLookUpEdit.Location = new System.Drawing.Point(154, 114);
            this.workspaceDescriptionLookUpEdit.Name = "workspaceDescriptionLookUpEdit1";
            this.workspaceDescriptionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.workspaceDescriptionLookUpEdit.Properties.NullText = "";
            this.workspaceDescriptionLookUpEdit.Size = new System.Drawing.Size(781, 22);
            this.workspaceDescriptionLookUpEdit.StyleController = this.layoutControl1;
            this.workspaceDescriptionLookUpEdit.TabIndex = 11;
            this.workspaceDescriptionLookUpEdit.EditValueChanged += new System.EventHandler(this.workspaceDescriptionComboBoxEdit_SelectedValueChanged);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.systemClientLayoutControlItem,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(947, 692);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.iManageMapGridControl;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 128);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(927, 544);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.objectTypeComboBoxEdit;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(927, 26);
            this.layoutControlItem2.Text = "Object Type";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(130, 16);
            // 
            // systemClientLayoutControlItem
            // 
            this.systemClientLayoutControlItem.Control = this.systemClientTextEdit;
            this.systemClientLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.systemClientLayoutControlItem.Name = "systemClientLayoutControlItem";
            this.systemClientLayoutControlItem.Size = new System.Drawing.Size(927, 26);
            this.systemClientLayoutControlItem.Text = "System Client Alias";
            this.systemClientLayoutControlItem.TextSize = new System.Drawing.Size(130, 16);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.separatorControl1;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 52);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(927, 24);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.workspaceNameLookUpEdit;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 76);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(927, 26);
            this.layoutControlItem5.Text = "Workspace Name";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(130, 16);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.workspaceDescriptionLookUpEdit;
            this.layoutControlItem6.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItem6.CustomizationFormText = "Workspace Name";
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 102);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(927, 26);
            this.layoutControlItem6.Text = "Workspace Description";
            this.layoutControlItem6.TextSize = new System.Drawing.Size(130, 16);
            // 
            // iManageConfigTab
            // 
            this.Controls.Add(this.layoutControl1);
            this.Name = "iManageConfigTab";
            this.Size = new System.Drawing.Size(947, 692);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.workspaceNameLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.systemClientTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectTypeComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iManageMapGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iManageFieldMapBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iManageMapGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ixmeVexObjectValueFieldCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTypeCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.workspaceDescriptionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.systemClientLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            this.ResumeLayout(false);
        }
    }

}
