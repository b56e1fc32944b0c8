/*
 * Provides an options tab that maps each matter type to an iManage profile template and picks a
 * template for new matter types. LoadSettings pulls the saved maps and cached templates from the
 * session's iManage service. It swaps stored template Ids for template Names so the grid and
 * combos show readable values, then binds the rows. Once EnableDirtyCheck has run, grid edits, the
 * Apply to All button and the lookup mark the tab dirty. SaveSettings reverses the swap and writes
 * both the maps and the new-matter template key. Both lists are filled only by LoadSettings, so
 * SaveSettings writes nothing if loading returned early or failed.
 */
namespace iManage.Jalravel.Client.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using CMS.Business.Util;
    using CMS.Ui.Options;
    using CMS.Ui.Options.Form;
    using DevExpress.Utils;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using iManage.Jalravel.Interface;
    using iManage.Jalravel.Interface.Consts;
    using iManage.Jalravel.Interface.DataTypes;
    using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;
    using GARVARO.Integrations.iManageCloud.Domain;

    public class iManageTemplatesConfigTab : AiManageOptionsTab
    {
        /// <summary>
        /// Cleared by EnableDirtyCheck and set by the row-updated handler; read through IsDirty.
        /// </summary>
        private bool isDirty;

        private IiManageInterface iManageService;

        /// <summary>
        /// Grid rows. While loaded, each row's iManageld holds a template Name or IMANAGE_DEFAULT
        /// rather than an Id. It stays null when LoadSettings fails, and then SaveSettings skips
        /// the maps.
        /// </summary>
        private List<iManageProfileMapUIAggregate> _mappingList;
        /// <summary>
        /// Cached templates used to translate between Ids and Names in both directions. Lookups
        /// take the first match, so duplicate names all resolve to the first template's Id.
        /// </summary>
        private Template[] _iManageTemplates;

        private IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraGrid.GridControl iManageMapGridControl;
        private GridView iManageMapGridView;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private GridColumn coliManageProfileTemplate;
        private GridColumn colMatterType;
        private System.Windows.Forms.BindingSource iManageFieldMapBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ixmeVexDocumentFieldCombo;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox templateCombo;
        private ToolTipController iManageToolTipController;
        private DevExpress.XtraEditors.SimpleButton applyToAllButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ixmeVexObjectValueFieldCombo;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.LookUpEdit newMatterTamplateLookUpEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;

        public iManageTemplatesConfigTab()
        {
            this.InitializeComponent();
        }

        public override string TabName
        {
            get
            {
                return "Matter Profile Templates";
            }
        }

        public event DirtyEventHandler DirtyEventHandler;

        public OptionsTabType GetOptionsTabType()
        {
            return OptionsTabType.System;
        }

        public string GetTabDescription()
        {
            return "iManage Profile Templates";
        }

        public string GetTabName()
        {
            return "Profile Templates";
        }

        public string GetTabTooltip()
        {
            return "Settings for the Profile Templates";
        }

        public bool Initialise()
        {
            return true;
        }

        /// <summary>
        /// Resets the flag and hooks grid edits, the Apply to All button and the lookup to both
        /// setDirty and the options form's apply button, so a change through any of the three
        /// enables saving.
        /// </summary>
        public override void EnableDirtyCheck()
        {
            this.isDirty = false;
            this.iManageMapGridView.CellValueChanged += this.setDirty;
            this.iManageMapGridView.CellValueChanged += this.EnableApplyButton;
            this.applyToAllButton.Click += this.setDirty;
            this.applyToAllButton.Click += this.EnableApplyButton;
            this.newMatterTamplateLookUpEdit.EditValueChanged += this.setDirty;
            this.newMatterTamplateLookUpEdit.EditValueChanged += this.EnableApplyButton;
        }

        public override void DisableDirtyCheck()
        {
            this.iManageMapGridView.CellValueChanged -= this.setDirty;
        }

        public override void EnableApplyButton(object sender, EventArgs e)
        {
            // Only a CMSOptionsForm host exposes the button bar; under any other parent nothing is
            // enabled.
            if (this.ParentForm != null && this.ParentForm is CMSOptionsForm)
            {
                (this.ParentForm as CMSOptionsForm).ButtonControl.GetButton3().Enabled = true;
            }
        }

        public override void LoadSettings()
        {
            try
            {
                this.iManageService = SessionResolver.Resolve<IiManageInterface>("iManageMgmtSession");
                this.iManageService.GetiManageConfig();
                // With neither an admin token nor a user token, the method returns before loading
                // or binding anything.
                if (string.IsNullOrEmpty(this.iManageService.GetAdminUseriManageToken())
                    && string.IsNullOrEmpty(this.iManageService.GetUseriManageToken()))
                {
                    return;
                }

                this._mappingList = this.GetiManageProfileMaps();
                this._iManageTemplates = this.iManageService.GetCachediManageTemplates();

                this._mappingList.ForEach((m) =>
                {
                    // Stored maps hold template Ids, and each is replaced by the matching
                    // template's Name for display. For example, an Id "T1" for a template named
                    // "Litigation" becomes "Litigation", while an Id with no cached template
                    // becomes IMANAGE_DEFAULT.
                    m.iManageld = this._iManageTemplates.Where(i => i.Id == m.iManageld)?.FirstOrDefault()?.Name ?? iManageConfigurationKeys.IMANAGE_DEFAULT;
                });

                // The combo offers IMANAGE_DEFAULT first, then every template name, matching the
                // values the row conversion above can produce.
                this.templateCombo.Items.Add(iManageConfigurationKeys.IMANAGE_DEFAULT);
                this.templateCombo.Items.AddRange(this._iManageTemplates.Select(t => t.Name).ToList());

                this.iManageFieldMapBindingSource.DataSource = this._mappingList;

                // A leading empty entry lets the user choose no new-matter template. The stored Id
                // is shown as its Name, or as empty when it matches no cached template.
                this.newMatterTamplateLookUpEdit.Properties.DataSource = new List<string>() { string.Empty };
                (this.newMatterTamplateLookUpEdit.Properties.DataSource as List<string>).AddRange((this._iManageTemplates.Select(t => t.Name).ToList()));
                string matterDefaultTemplate = this.iManageService.GetImanageConfigString(iManageConfigurationKeys.IMANAGE_NEW_MATTER_TYPE_TEMPLATE, "");
                this.newMatterTamplateLookUpEdit.EditValue = this._iManageTemplates.Where(i => i.Id == matterDefaultTemplate)?.FirstOrDefault()?.Name ?? string.Empty;
            }
            catch (Exception ex)
            {
                // On any failure both lists are nulled, so SaveSettings writes neither the maps
                // nor the new-matter template.
                CMSLogger.Logger.Error(ex);
                this._mappingList = null;
                this._iManageTemplates = null;
            }
        }

        /// <summary>
        /// Wraps each stored map in a grid row aggregate, copying only the case type and the
        /// template Id.
        /// </summary>
        private List<iManageProfileMapUIAggregate> GetiManageProfileMaps()
        {
            List<iManageProfileMapUIAggregate> aggregateMap = new List<iManageProfileMapUIAggregate>();
            this.iManageService.GetiManageProfileMaps("").ForEach(m => { aggregateMap.Add(this.ToAggregateProfileMap(m)); });

            return aggregateMap;
        }

        public bool IsDirty()
        {
            return this.isDirty;
        }

        public override void SaveSettings()
        {
            if (this._iManageTemplates != null)
            {
                // Turns the chosen Name back into an Id; the empty entry or an unknown name saves
                // an empty string.
                string template = this._iManageTemplates.Where(t => t.Name == this.newMatterTamplateLookUpEdit.EditValue.ToString())?.FirstOrDefault()?.Id ?? string.Empty;
                this.iManageService.SetImanageConfigString(iManageConfigurationKeys.IMANAGE_NEW_MATTER_TYPE_TEMPLATE, template);
            }

            List<iManageProfileMap> map = new List<iManageProfileMap>();
            if (this._mappingList != null)
            {
                // Each row's Name is converted back to an Id by ToMap before the whole list is
                // saved.
                this._mappingList.ForEach(m => { map.Add(this.ToMap(m)); });
                this.iManageService.SaveiManageProfileMaps(map);
            }
        }

        private iManageProfileMapUIAggregate ToAggregateProfileMap(iManageProfileMap map)
        {
            return new iManageProfileMapUIAggregate()
            {
                EvolveCaseType = map.EvolveCaseType,
                iManageld = map.iManageld
            };
        }

        /// <summary>
        /// Reverses the display swap: the row's Name is looked up among the cached templates and
        /// its Id is stored. IMANAGE_DEFAULT or any unmatched name is saved as IMANAGE_DEFAULT.
        /// </summary>
        private iManageProfileMap ToMap(iManageProfileMapUIAggregate map)
        {
            iManageProfileMap m = new iManageProfileMap()
            {
                EvolveCaseType = map.EvolveCaseType,
                iManageld = this._iManageTemplates.Where(t=> t.Name == map.iManageld)?.FirstOrDefault()?.Id ?? iManageConfigurationKeys.IMANAGE_DEFAULT
            };

            
            return m;
        }

        /// <summary>
        /// Supplies grid cell tooltips only when no other info is set. It hit-tests the mouse
        /// position, and for a cell whose value is an iManageCustomField it shows the description
        /// of that field's Type enum. The row-and-column text is the tooltip's identity object, so
        /// moving to another cell refreshes the tip.
        /// </summary>
        private void IManageToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.Info == null && e.SelectedControl == this.iManageMapGridControl)
            {
                GridView view = this.iManageMapGridControl.FocusedView as GridView;
                GridHitInfo info = view?.CalcHitInfo(e.ControlMousePosition);
                if (info.InRowCell)
                {
                    object o = view?.GetRowCellValue(info.RowHandle, info.Column);
                    if (o is iManageCustomField)
                    {
                        string txt = CMS.Util.EnumUtil.GetDescription((o as iManageCustomField).Type);
                        string text = info.RowHandle.ToString() + " - " + info.Column.ToString();
                        e.Info = new ToolTipControlInfo(text, txt);
                    }
                }
            }
        }

        /// <summary>
        /// Marks the tab dirty and notifies any subscriber to DirtyEventHandler.
        /// </summary>
        private void IManageMapGridView_RowUpdated(object sender, RowObjectEventArgs e)
        {
            this.isDirty = true;
            if (this.DirtyEventHandler != null)
            {
                this.DirtyEventHandler();
            }
        }

        private void ApplyToAllButton_Click(object sender, System.EventArgs e)
        {
            if(this.newMatterTamplateLookUpEdit.EditValue != null)
            {
                string template = this.newMatterTamplateLookUpEdit.EditValue.ToString();
                // The lookup Name becomes an Id, with the empty entry or an unknown name falling
                // back to IMANAGE_DEFAULT.
                string templateId = this._iManageTemplates.Where(t => t.Name == template)?.FirstOrDefault()?.Id ?? iManageConfigurationKeys.IMANAGE_DEFAULT;
                this._mappingList.ForEach((m) =>
                {
                    m.iManageld = templateId;
                });
                
                // Converts the Ids back to Names so the rows stay in the display form LoadSettings
                // left them in. For example, "Litigation" goes to "T1" and back to "Litigation",
                // while the empty choice ends as IMANAGE_DEFAULT.
                this._mappingList.ForEach((m) =>
                {
                    m.iManageld = this._iManageTemplates.Where(i => i.Id == m.iManageld)?.FirstOrDefault()?.Name ?? iManageConfigurationKeys.IMANAGE_DEFAULT;
                });
                
                this.iManageFieldMapBindingSource.DataSource = this._mappingList;
                // The rows were changed in place in a plain List, which raises no change
                // notifications, so the bindings are reset to repaint the grid.
                this.iManageFieldMapBindingSource.ResetBindings(false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the new-matter lookup on top, the Apply to All button below it and the grid
        /// filling the rest. The Matter Type column is read-only and takes no focus. Only the
        /// template column is editable, through templateCombo, whose items LoadSettings fills.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.newMatterTamplateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.applyToAllButton = new DevExpress.XtraEditors.SimpleButton();
            this.iManageMapGridControl = new DevExpress.XtraGrid.GridControl();
            this.iManageFieldMapBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.iManageMapGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colMatterType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ixmeVexObjectValueFieldCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.coliManageProfileTemplate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.templateCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.iManageToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.newMatterTamplateLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iManageMapGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iManageFieldMapBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iManageMapGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ixmeVexObjectValueFieldCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.newMatterTamplateLookUpEdit);
            this.layoutControl1.Controls.Add(this.applyToAllButton);
            this.layoutControl1.Controls.Add(this.iManageMapGridControl);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1108, 327, 812, 500);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(947, 692);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // newMatterTamplateLookUpEdit
            // 
            this.newMatterTamplateLookUpEdit.Location = new System.Drawing.Point(180, 12);
            this.newMatterTamplateLookUpEdit.Name = "newMatterTamplateLookUpEdit";
            this.newMatterTamplateLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.newMatterTamplateLookUpEdit.Properties.NullText = "";
            this.newMatterTamplateLookUpEdit.Size = new System.Drawing.Size(755, 22);
            this.newMatterTamplateLookUpEdit.StyleController = this.layoutControl1;
            this.newMatterTamplateLookUpEdit.TabIndex = 7;
            // 
            // applyToAllButton
            // 
            this.applyToAllButton.Location = new System.Drawing.Point(12, 38);
            this.applyToAllButton.Name = "applyToAllButton";
            this.applyToAllButton.Size = new System.Drawing.Size(923, 27);
            this.applyToAllButton.StyleController = this.layoutControl1;
            this.applyToAllButton.TabIndex = 6;
            this.applyToAllButton.Text = "Apply to All matters";
            this.applyToAllButton.Click += new System.EventHandler(this.ApplyToAllButton_Click);
            // 
            // iManageMapGridControl
            // 
            this.iManageMapGridControl.DataSource = this.iManageFieldMapBindingSource;
            this.iManageMapGridControl.Location = new System.Drawing.Point(12, 69);
            this.iManageMapGridControl.MainView = this.iManageMapGridView;
            this.iManageMapGridControl.Name = "iManageMapGridControl";
            this.iManageMapGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ixmeVexObjectValueFieldCombo,
            this.templateCombo});
            this.iManageMapGridControl.Size = new System.Drawing.Size(923, 611);
            this.iManageMapGridControl.TabIndex = 4;
            this.iManageMapGridControl.ToolTipController = this.iManageToolTipController;
            this.iManageMapGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.iManageMapGridView});
            // 
            // iManageFieldMapBindingSource
            // 
            this.iManageFieldMapBindingSource.DataSource = typeof(iManageProfileMapUIAggregate);
            // 
            // iManageMapGridView
            // 
            this.iManageMapGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colMatterType,
            this.coliManageProfileTemplate});
            this.iManageMapGridView.GridControl = this.iManageMapGridControl;
            this.iManageMapGridView.Name = "iManageMapGridView";
            this.iManageMapGridView.OptionsCustomization.AllowFilter = false;
            this.iManageMapGridView.OptionsCustomization.AllowGroup = false;
            this.iManageMapGridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.iManageMapGridView.OptionsFilter.AllowFilterEditor = false;
            this.iManageMapGridView.OptionsFind.AllowFindPanel = false;
            this.iManageMapGridView.OptionsView.ShowGroupPanel = false;
            // 
            // colMatterType
            // 
            this.colMatterType.Caption = "Matter Type";
            this.colMatterType.ColumnEdit = this.ixmeVexObjectValueFieldCombo;
            this.colMatterType.FieldName = "EvolveCaseType";
            this.colMatterType.Name = "colMatterType";
            this.colMatterType.OptionsColumn.AllowEdit = false;
            this.colMatterType.OptionsColumn.AllowFocus = false;
            this.colMatterType.OptionsColumn.ReadOnly = true;
            this.colMatterType.Visible = true;
            this.colMatterType.VisibleIndex = 0;
            // 
            // ixmeVexObjectValueFieldCombo
            // 
            this.ixmeVexObjectValueFieldCombo.AutoHeight = false;
            this.ixmeVexObjectValueFieldCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ixmeVexObjectValueFieldCombo.Name = "ixmeVexObjectValueFieldCombo";
            // 
            // coliManageProfileTemplate
            // 
            this.coliManageProfileTemplate.Caption = "iManage Profile Template";
            this.coliManageProfileTemplate.ColumnEdit = this.templateCombo;
            this.coliManageProfileTemplate.FieldName = "iManageld";
            this.coliManageProfileTemplate.Name = "coliManageProfileTemplate";
            this.coliManageProfileTemplate.Visible = true;
            this.coliManageProfileTemplate.VisibleIndex = 1;
            // 
            // templateCombo
            // 
            this.templateCombo.AutoHeight = false;
            this.templateCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.templateCombo.Name = "templateCombo";
            // 
            // iManageToolTipController
            // 
            this.iManageToolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.IManageToolTipController_GetActiveObjectInfo);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem3,
            this.layoutControlItem2});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(947, 692);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.iManageMapGridControl;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 57);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(927, 615);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.applyToAllButton;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(927, 31);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.newMatterTamplateLookUpEdit;
            this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(927, 26);
            this.layoutControlItem2.Text = "New Matter Type Template";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(156, 16);
            // 
            // iManageTemplatesConfigTab
            // 
            this.Controls.Add(this.layoutControl1);
            this.Name = "iManageTemplatesConfigTab";
            this.Size = new System.Drawing.Size(947, 692);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.newMatterTamplateLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iManageMapGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iManageFieldMapBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iManageMapGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ixmeVexObjectValueFieldCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Grid row type. Its iManageld carries a template Name while in the grid and an Id once
        /// ToMap converts it for saving.
        /// </summary>
        [Serializable]
        public class iManageProfileMapUIAggregate : iManageProfileMap
        {
            public DDAttributeListItem EvolveFieldAggregate { get; set; }

            public iManageProfileMapUIAggregate()
            {
            }
        }
    }
}
