/*
 * Settings page that shows tax code definitions from the accounting service in a read-only grid.
 * It lets the user add, edit or remove them through a modal edit dialog, and choose the default
 * taxable and tax-free codes plus a supplier billing flag. LoadSettings must run before any other
 * member, because it builds the change-tracking list that the grid, both lookup editors and every
 * button handler share through one binding source. Edits collect in that list until Commit
 * validates them, sends them to the service with the defaults, and reloads.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    using LANBEREX.Accounting.Interface.Configuration;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.SmartClient.Infrastructure.Interface;
    using LANBEREX.SmartClient.Infrastructure.Library.UI;
    using LANBEREX.SmartClient.Infrastructure.Library.Utils;
    using LANBEREX.SmartClient.Infrastructure.Library.Views;
    using LANBEREX.WebService.ServiceContracts;
    using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.Collections;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.CompositeUI.UIElements;
    using Microsoft.Practices.CompositeUI.WinForms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for TaxCodeDefinitionConfigView.
    /// </summary> 
    [SmartPart]
    public class TaxCodeDefinitionConfigView : BaseView, ISettingsItemView, ICommitableView
    {
        /// <summary>
        /// Wraps each TaxCodeDefinition in a UITaxCodeDefinition and records which wrappers were
        /// added, updated or deleted since the last load. It stays null until LoadSettings runs.
        /// </summary>
        private DecoratedItemTrackingList<TaxCodeDefinition, UITaxCodeDefinition> definitions = null;
        [ServiceDependency] public IAccountingService AccountingService { get; set; }
        [ServiceDependency] public IMessageBoxService MessageBoxService { get; set; }
        private long? _defaultTaxableCodeId;
        private long? _defaultTaxFreeCodeId;

        #region Constructor
        public TaxCodeDefinitionConfigView()
        {
            InitializeComponent();
        }
        #endregion

        #region ISettingsItemView Implementation

        /// <summary>
        /// Old error marks are cleared first so they do not linger from an earlier pass. Each added
        /// or updated definition then validates itself, and unchanged rows are skipped. The loop
        /// does not stop at the first failure, so every invalid row reports its own errors.
        /// </summary>
        public override bool ValidateChildren()
        {
            this.ErrorProvider.ClearErrors();
            bool valid = base.ValidateChildren();

            foreach (var definition in definitions.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Added | LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updated))
            {
                if (!definition.Validate())
                {
                    valid = false;
                }
            }

            return valid;
        }

        public void LoadSettings()
        {
            // Building a new list here throws away any pending change records. That is why Commit
            // calls this after a successful save.
            definitions = new DecoratedItemTrackingList<TaxCodeDefinition, UITaxCodeDefinition>(AccountingService.FindTaxCodeDefinitions().ToList(), (TaxCodeDefinition entity) => new UITaxCodeDefinition(entity));
            // Rows created through AddNew get a fresh, empty domain entity, wrapped the same way
            // as loaded ones.
            definitions.AddingNew += (s, e) => { e.NewObject = new UITaxCodeDefinition(new LANBEREX.Infrastructure.Domain.TaxCodeDefinition()); };

            // The grid and both lookup editors read from this source. A definition added or
            // removed here therefore appears in the default-code dropdowns before it is saved.
            this.taxDefinitionBindingSource.DataSource = definitions;

            AccountingConfig accountingConfig = AccountingService.GetAccountingConfig();

            _defaultTaxableCodeId = accountingConfig.DefaultTaxableCodeID;
            // The lookups store TaxCodeDefinitionID, so a null id shows their "[Not Set]" text.
            defaultTaxCodeLookUpEdit.EditValue = _defaultTaxableCodeId;

            _defaultTaxFreeCodeId = accountingConfig.DefaultTaxFreeCodeID;
            defaultTaxFreeLookUpEdit.EditValue = _defaultTaxFreeCodeId;

            defaultBillingTaxCodeCheckEdit.Checked = accountingConfig.DefaultBillingTaxCodeToSuppliers;
        }

        public bool Commit()
        {
            // When any changed row is invalid, nothing is sent. The caller gets false and the
            // pending edits stay in the list.
            if (!ValidateChildren())
            {
                return false;
            }

            // Added and updated rows are sent as their inner entities and deleted rows only as
            // ids, in a single call that comes before the config save.
            try
            {
                //Get all inserted/modified/deleted definitions...
                AccountingService.SaveTaxCodeDefinition(
                    definitions.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Added |
                                           LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updated).Select((defn) => { return defn.Inner; }).ToArray(),
                    definitions.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Deleted).Select((defn) => { return defn.TaxCodeDefinitionID; }).ToArray());

                //Save Default Tax Code...
                AccountingConfig accountingConfig = AccountingService.GetAccountingConfig();
                // The config is fetched fresh so its other fields keep the values the service
                // returned. "as long?" yields null when the editor is empty or holds a value that
                // is not a long, which clears the stored default.
                accountingConfig.DefaultTaxableCodeID = defaultTaxCodeLookUpEdit.EditValue as long?;
                accountingConfig.DefaultTaxFreeCodeID = defaultTaxFreeLookUpEdit.EditValue as long?;
                accountingConfig.DefaultBillingTaxCodeToSuppliers = defaultBillingTaxCodeCheckEdit.Checked;
                AccountingService.SaveAccountingConfig(accountingConfig);
            }
            catch (Exception ex)
            {
                // On any failure the user sees the message and the caller gets false. The list is
                // not reloaded, so the unsaved changes remain for another attempt.
                MessageBoxService.Show(ex.Message, "Edit Tax Code Definitions");
                return false;
            }

            // Reloading resets the tracking list so the changes just saved are not sent again.
            LoadSettings();
            return true;
        }

        public void Cancel()
        {
            return;
        }
        #endregion

        #region Link Events

        private void taxDefinitionsGridView_DoubleClick(object sender, EventArgs e)
        {
            // The focused wrapper itself, not a copy, is handed to the dialog.
            UITaxCodeDefinition definition = (UITaxCodeDefinition)taxDefinitionsGridView.GetRow(taxDefinitionsGridView.FocusedRowHandle);

            TaxCodeDefinitionEditView emailEditView = WorkItem.SmartParts.AddNew<TaxCodeDefinitionEditView>();
            Icon windowIcon = Icon.FromHandle(LANBEREX.SmartClient.Infrastructure.Library.Utils.IconUtils.ResizeBitmap(LANBEREX.SmartClient.Accounting.IconResources.ApplicationIcon_16, 16, 16).GetHicon());
            RibbonWindowSmartPartInfo emailEditWindowInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Edit Tax Code Definition",
                Modal = true,
                Icon = windowIcon
            };

            emailEditView.LoadDefinition(definition);

            //Show Modal Dialog...
            WorkItem.Workspaces["ModalWindows"].Show(emailEditView, emailEditWindowInfo);
        }

        private void addDefinitionButton_Click(object sender, EventArgs e)
        {
            TaxCodeDefinitionEditView emailEditView = WorkItem.SmartParts.AddNew<TaxCodeDefinitionEditView>();
            Icon windowIcon = Icon.FromHandle(LANBEREX.SmartClient.Infrastructure.Library.Utils.IconUtils.ResizeBitmap(LANBEREX.SmartClient.Accounting.IconResources.ApplicationIcon_16, 16, 16).GetHicon());
            RibbonWindowSmartPartInfo emailEditWindowInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Edit Tax Code Definition",
                Modal = true,
                Icon = windowIcon
            };

            // AddNew raises the AddingNew handler set in LoadSettings. The row's position is kept
            // so the pending row can be kept or rolled back after the dialog closes.
            UITaxCodeDefinition definition = definitions.AddNew();
            int index = definitions.IndexOf(definition);

            emailEditView.LoadDefinition(definition);

            //Show Modal Dialog...
            WorkItem.Workspaces["ModalWindows"].Show(emailEditView, emailEditWindowInfo);

            // Reading DialogResult right after Show relies on the modal workspace returning only
            // once the dialog has closed. OK keeps the new row; any other result discards it.
            if (emailEditView.DialogResult == DialogResult.OK)
            {
                definitions.EndNew(index);
            }
            else
            {
                definitions.CancelNew(index);
            }

        }

        private void removeDefinitionButton_Click(object sender, EventArgs e)
        {
            UITaxCodeDefinition definition = (UITaxCodeDefinition)taxDefinitionsGridView.GetRow(taxDefinitionsGridView.FocusedRowHandle);
            // When no row is focused, for example in an empty grid, the click does nothing.
            if (definition == null)
            {
                return;
            }

            string inUse = "";
            // The service reports whether the id is referenced elsewhere and fills inUse with
            // those places. A code in use stays in the list, and the user is told where it is
            // used.
            if (AccountingService.IsTaxCodeInUse(definition.TaxCodeDefinitionID, out inUse))
            {
                MessageBoxService.Show($"You cannot remove this Tax code. It is in use in one or more locations: {inUse}", "Remove Tax Code Definition");
                return;
            }

            // The removal is only recorded in the tracking list. The delete reaches the service on
            // the next Commit.
            definitions.Remove(definition);
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only on explicit disposal are the designer components released; finalizer calls go
            // straight to the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The designer types this source to TaxCodeDefinition for column layout. LoadSettings
        /// replaces it at run time with the tracking list.
        /// </summary>
        private System.Windows.Forms.BindingSource taxDefinitionBindingSource;
        private DevExpress.XtraGrid.GridControl taxDefinitionsGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView taxDefinitionsGridView;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn colCodeName;
        private DevExpress.XtraGrid.Columns.GridColumn colTaxRate;
        private DevExpress.XtraGrid.Columns.GridColumn colDisplayName;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colExpression;
        private DevExpress.XtraGrid.Columns.GridColumn colInverseExpression;
        private DevExpress.XtraEditors.SimpleButton addDefinitionButton;
        private DevExpress.XtraEditors.SimpleButton removeDefinitionButton;
        /// <summary>
        /// Both lookup editors bind to the grid's source, show DisplayName and store
        /// TaxCodeDefinitionID as their value.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit defaultTaxCodeLookUpEdit;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LookUpEdit defaultTaxFreeLookUpEdit;
        private DevExpress.XtraEditors.CheckEdit defaultBillingTaxCodeCheckEdit;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.taxDefinitionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.taxDefinitionsGridControl = new DevExpress.XtraGrid.GridControl();
            this.taxDefinitionsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCodeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTaxRate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExpression = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInverseExpression = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.addDefinitionButton = new DevExpress.XtraEditors.SimpleButton();
            this.removeDefinitionButton = new DevExpress.XtraEditors.SimpleButton();
            this.defaultTaxCodeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.defaultTaxFreeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.defaultBillingTaxCodeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxDefinitionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxDefinitionsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxDefinitionsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultTaxCodeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.defaultTaxFreeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultBillingTaxCodeCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // taxDefinitionBindingSource
            // 
            this.taxDefinitionBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.TaxCodeDefinition);
            // 
            // taxDefinitionsGridControl
            // 
            this.taxDefinitionsGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.taxDefinitionsGridControl.DataSource = this.taxDefinitionBindingSource;
            this.taxDefinitionsGridControl.Location = new System.Drawing.Point(3, 3);
            this.taxDefinitionsGridControl.MainView = this.taxDefinitionsGridView;
            this.taxDefinitionsGridControl.Name = "taxDefinitionsGridControl";
            this.taxDefinitionsGridControl.ShowOnlyPredefinedDetails = true;
            this.taxDefinitionsGridControl.Size = new System.Drawing.Size(550, 178);
            this.taxDefinitionsGridControl.TabIndex = 0;
            this.taxDefinitionsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.taxDefinitionsGridView,
            this.gridView2});
            // 
            // taxDefinitionsGridView
            // 
            this.taxDefinitionsGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.taxDefinitionsGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.taxDefinitionsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCodeName,
            this.colTaxRate,
            this.colDisplayName,
            this.colDescription,
            this.colExpression,
            this.colInverseExpression});
            this.taxDefinitionsGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.taxDefinitionsGridView.GridControl = this.taxDefinitionsGridControl;
            this.taxDefinitionsGridView.Name = "taxDefinitionsGridView";
            this.taxDefinitionsGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.taxDefinitionsGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.taxDefinitionsGridView.OptionsBehavior.Editable = false;
            this.taxDefinitionsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.taxDefinitionsGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.taxDefinitionsGridView.OptionsView.ShowGroupPanel = false;
            this.taxDefinitionsGridView.OptionsView.ShowIndicator = false;
            this.taxDefinitionsGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.taxDefinitionsGridView.RowHeight = 21;
            this.taxDefinitionsGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colCodeName, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.taxDefinitionsGridView.DoubleClick += new System.EventHandler(this.taxDefinitionsGridView_DoubleClick);
            // 
            // colCodeName
            // 
            this.colCodeName.FieldName = "CodeName";
            this.colCodeName.Name = "colCodeName";
            this.colCodeName.OptionsColumn.FixedWidth = true;
            this.colCodeName.Visible = true;
            this.colCodeName.VisibleIndex = 0;
            // 
            // colTaxRate
            // 
            this.colTaxRate.DisplayFormat.FormatString = "p";
            this.colTaxRate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTaxRate.FieldName = "TaxRate";
            this.colTaxRate.Name = "colTaxRate";
            this.colTaxRate.OptionsColumn.FixedWidth = true;
            this.colTaxRate.Visible = true;
            this.colTaxRate.VisibleIndex = 3;
            // 
            // colDisplayName
            // 
            this.colDisplayName.FieldName = "DisplayName";
            this.colDisplayName.Name = "colDisplayName";
            this.colDisplayName.OptionsColumn.FixedWidth = true;
            this.colDisplayName.Visible = true;
            this.colDisplayName.VisibleIndex = 1;
            // 
            // colDescription
            // 
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 2;
            // 
            // colExpression
            // 
            this.colExpression.Caption = "Function";
            this.colExpression.FieldName = "Expression";
            this.colExpression.Name = "colExpression";
            this.colExpression.Visible = true;
            this.colExpression.VisibleIndex = 4;
            // 
            // colInverseExpression
            // 
            this.colInverseExpression.Caption = "Inverse Function";
            this.colInverseExpression.FieldName = "InverseExpression";
            this.colInverseExpression.Name = "colInverseExpression";
            this.colInverseExpression.Visible = true;
            this.colInverseExpression.VisibleIndex = 5;
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.taxDefinitionsGridControl;
            this.gridView2.Name = "gridView2";
            // 
            // addDefinitionButton
            // 
            this.addDefinitionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addDefinitionButton.Location = new System.Drawing.Point(3, 187);
            this.addDefinitionButton.Name = "addDefinitionButton";
            this.addDefinitionButton.Size = new System.Drawing.Size(75, 23);
            this.addDefinitionButton.TabIndex = 1;
            this.addDefinitionButton.Text = "Add";
            this.addDefinitionButton.Click += new System.EventHandler(this.addDefinitionButton_Click);
            // 
            // removeDefinitionButton
            // 
            this.removeDefinitionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeDefinitionButton.Location = new System.Drawing.Point(84, 187);
            this.removeDefinitionButton.Name = "removeDefinitionButton";
            this.removeDefinitionButton.Size = new System.Drawing.Size(75, 23);
            this.removeDefinitionButton.TabIndex = 2;
            this.removeDefinitionButton.Text = "Remove";
            this.removeDefinitionButton.Click += new System.EventHandler(this.removeDefinitionButton_Click);
            // 
            // defaultTaxCodeLookUpEdit
            // 
            this.defaultTaxCodeLookUpEdit.Location = new System.Drawing.Point(161, 32);
            this.defaultTaxCodeLookUpEdit.Name = "defaultTaxCodeLookUpEdit";
            this.defaultTaxCodeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.defaultTaxCodeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("TaxRate", "Tax Rate", 54, DevExpress.Utils.FormatType.Numeric, "", true, DevExpress.Utils.HorzAlignment.Far, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.defaultTaxCodeLookUpEdit.Properties.DataSource = this.taxDefinitionBindingSource;
            this.defaultTaxCodeLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.defaultTaxCodeLookUpEdit.Properties.NullText = "[Not Set]";
            this.defaultTaxCodeLookUpEdit.Properties.ValueMember = "TaxCodeDefinitionID";
            this.defaultTaxCodeLookUpEdit.Size = new System.Drawing.Size(128, 20);
            this.defaultTaxCodeLookUpEdit.TabIndex = 3;
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.Controls.Add(this.defaultBillingTaxCodeCheckEdit);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.defaultTaxFreeLookUpEdit);
            this.groupControl1.Controls.Add(this.defaultTaxCodeLookUpEdit);
            this.groupControl1.Location = new System.Drawing.Point(3, 216);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(550, 91);
            this.groupControl1.TabIndex = 4;
            this.groupControl1.Text = "Default Tax Code";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 61);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(135, 13);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "Default Tax-Free Tax Code:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 35);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(129, 13);
            this.labelControl1.TabIndex = 4;
            this.labelControl1.Text = "Default Taxable Tax Code:";
            // 
            // defaultTaxFreeLookUpEdit
            // 
            this.defaultTaxFreeLookUpEdit.Location = new System.Drawing.Point(161, 58);
            this.defaultTaxFreeLookUpEdit.Name = "defaultTaxFreeLookUpEdit";
            this.defaultTaxFreeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.defaultTaxFreeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("TaxRate", "Tax Rate", 54, DevExpress.Utils.FormatType.Numeric, "", true, DevExpress.Utils.HorzAlignment.Far, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.defaultTaxFreeLookUpEdit.Properties.DataSource = this.taxDefinitionBindingSource;
            this.defaultTaxFreeLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.defaultTaxFreeLookUpEdit.Properties.NullText = "[Not Set]";
            this.defaultTaxFreeLookUpEdit.Properties.ValueMember = "TaxCodeDefinitionID";
            this.defaultTaxFreeLookUpEdit.Size = new System.Drawing.Size(128, 20);
            this.defaultTaxFreeLookUpEdit.TabIndex = 3;
            // 
            // defaultBillingTaxCodeCheckEdit
            // 
            this.defaultBillingTaxCodeCheckEdit.Location = new System.Drawing.Point(332, 32);
            this.defaultBillingTaxCodeCheckEdit.Name = "defaultBillingTaxCodeCheckEdit";
            this.defaultBillingTaxCodeCheckEdit.Properties.Caption = "Default Billing Tax Code To Suppliers";
            this.defaultBillingTaxCodeCheckEdit.Size = new System.Drawing.Size(213, 20);
            this.defaultBillingTaxCodeCheckEdit.TabIndex = 5;
            // 
            // TaxCodeDefinitionConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.removeDefinitionButton);
            this.Controls.Add(this.addDefinitionButton);
            this.Controls.Add(this.taxDefinitionsGridControl);
            this.Controls.Add(this.groupControl1);
            this.Name = "TaxCodeDefinitionConfigView";
            this.Size = new System.Drawing.Size(556, 310);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxDefinitionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxDefinitionsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxDefinitionsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultTaxCodeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.defaultTaxFreeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultBillingTaxCodeCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
