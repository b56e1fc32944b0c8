/*
 * Shows the cost centre list and the fee revenue posting rules in an editable grid and a set of
 * check and radio options, then saves both through the accounting service. LoadSettings fetches
 * the cost centres into a change-tracking list bound to the grid and copies the accounting config
 * onto the check edits. Commit validates, sends the added, updated and deleted cost centres, then
 * reads the config again, overlays the current option choices and saves it. After a successful
 * save it reloads everything, so the tracked changes start from empty again.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraEditors.Controls;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public class CostCentreConfigView : BaseView, ISettingsItemView, ICommitableView
    {
        /// <summary>
        /// Change-tracking list of UI wrappers around CostCentre entities; Commit reads its added,
        /// updated and deleted entries, and LoadSettings replaces it on each load.
        /// </summary>
        private DecoratedItemTrackingList<CostCentre, UICostCentre> definitions;

        public CostCentreConfigView()
        {
            InitializeComponent();

            // These bindings make each option panel's Enabled follow its check edit, so the
            // sub-options can only be changed while the parent option is ticked. They come after
            // InitializeComponent because the controls must exist first.
            costCentreFeePanel.DataBindings.Add("Enabled", feeUsesCostCentreCheckEdit, "Checked");
            splitAccountPanelControl.DataBindings.Add("Enabled", splitAccountCheckEdit, "Checked");
        }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IMessageBoxService MessageBoxService { get; set; }

        /// <summary>
        /// Clears earlier error marks before running the base validation, so only problems from
        /// this pass stay shown; the result is the base result.
        /// </summary>
        public override bool ValidateChildren()
        {
            ErrorProvider.ClearErrors();

            bool validated = base.ValidateChildren();

            foreach (UICostCentre defn in definitions.GetChanges(EntityChangeType.Added | EntityChangeType.Updates))
            {
            }

            return validated;
        }

        public void LoadSettings()
        {
            // Each UICostCentre wraps one CostCentre returned by FindCostCentres with empty
            // criteria. Building a new list throws away any changes tracked before.
            definitions = new DecoratedItemTrackingList<CostCentre, UICostCentre>(
                AccountingService.FindCostCentres(new LANBEREX.Accounting.Interface.DataTypes.CostCentreCriteria()).ToList(),
                entity => new UICostCentre(entity));
            // Rows added through AddNew get a UICostCentre around a fresh CostCentre, which the
            // tracking list then sees as added.
            definitions.AddingNew += (s, e) => { e.NewObject = new UICostCentre(new CostCentre()); };

            costCentreBindingSource.DataSource = definitions;

            AccountingConfig config = AccountingService.GetAccountingConfig();
            // The five matter target edits share one radio group in the designer, so at most one
            // is ticked. A target that matches none of them leaves all five unticked.
            feeUsesCostCentreCheckEdit.Checked = config.CostCentre.UseMatterCostCentres;
            responsiblePersonCheckEdit.Checked = (config.CostCentre.MatterCostCentre == MatterCostCentreTarget.ResponsiblePerson);
            actingPersonCheckEdit.Checked = (config.CostCentre.MatterCostCentre == MatterCostCentreTarget.ActingPerson);
            divisionCheckEdit.Checked = (config.CostCentre.MatterCostCentre == MatterCostCentreTarget.Division);
            clientCheckEdit.Checked = (config.CostCentre.MatterCostCentre == MatterCostCentreTarget.Client);
            matterCheckEdit.Checked = (config.CostCentre.MatterCostCentre == MatterCostCentreTarget.Matter);
            useFeeEarnerCostCentreCeckEdit.Checked = config.CostCentre.UseFeeEarnerCostCentres;
            // A Single allocation method clears the split option and all four split radios. Any
            // other method, such as Division, ticks the split option and the matching radio.
            splitAccountCheckEdit.Checked = (config.BillingAllocationMethod != BillingAllocationMethod.Single);
            splitToRespPersonCheckEdit.Checked = config.BillingAllocationMethod == BillingAllocationMethod.ResponsiblePerson;
            splitToActingPersonCheckEdit.Checked = config.BillingAllocationMethod == BillingAllocationMethod.ActingPerson;
            splitToFeeEarnerCheckEdit.Checked = config.BillingAllocationMethod == BillingAllocationMethod.FeeEarner;
            splitToDivisionCheckEdit.Checked = config.BillingAllocationMethod == BillingAllocationMethod.Division;
            // Setting Checked above fires the CheckedChanged handler only when the value actually
            // changes, so the label is set here as well for the case where it stays the same.
            feesAndDisbSplitLabelControl.Visible = !splitToFeeEarnerCheckEdit.Checked;
        }

        public bool Commit()
        {
            // Returns false without saving when validation fails. It also returns false when any
            // service call throws; the message is shown and the grid keeps its pending changes.
            if (!ValidateChildren())
                return false;

            try
            {
                // Added and updated rows are both sent as their inner entities, and the same call
                // saves them together with the deleted IDs.
                var changedCostCenters = definitions.GetChanges(EntityChangeType.Added | EntityChangeType.Updates)
                    .Select(cc => cc.Inner)
                    .ToArray();

                // Deleted rows are sent by ID only.
                var deletedCostCenters = definitions.GetChanges(EntityChangeType.Deleted)
                    .Select(defn => defn.CostCenterID)
                    .ToArray();

                AccountingService.SaveCostCentre(changedCostCenters, deletedCostCenters);

                // Record the configuration used
                AccountingConfig config = AccountingService.GetAccountingConfig();
                // The config is fetched again rather than kept from LoadSettings, so fields this
                // view does not show keep their stored values.
                config.CostCentre.UseMatterCostCentres = feeUsesCostCentreCheckEdit.Checked;
                // The first ticked radio in this order wins. If none is ticked, MatterCostCentre
                // keeps the value just fetched.
                if (responsiblePersonCheckEdit.Checked)
                    config.CostCentre.MatterCostCentre = MatterCostCentreTarget.ResponsiblePerson;
                else if (actingPersonCheckEdit.Checked)
                    config.CostCentre.MatterCostCentre = MatterCostCentreTarget.ActingPerson;
                else if (divisionCheckEdit.Checked)
                    config.CostCentre.MatterCostCentre = MatterCostCentreTarget.Division;
                else if (clientCheckEdit.Checked)
                    config.CostCentre.MatterCostCentre = MatterCostCentreTarget.Client;
                else if (matterCheckEdit.Checked)
                    config.CostCentre.MatterCostCentre = MatterCostCentreTarget.Matter;
                config.CostCentre.UseFeeEarnerCostCentres = useFeeEarnerCostCentreCeckEdit.Checked;
                // An unticked split option always saves Single, whatever the sub-radios show. A
                // ticked one with no radio chosen keeps the fetched method.
                if (!splitAccountCheckEdit.Checked)
                    config.BillingAllocationMethod = BillingAllocationMethod.Single;
                else if (splitToFeeEarnerCheckEdit.Checked)
                    config.BillingAllocationMethod = BillingAllocationMethod.FeeEarner;
                else if (splitToActingPersonCheckEdit.Checked)
                    config.BillingAllocationMethod = BillingAllocationMethod.ActingPerson;
                else if (splitToRespPersonCheckEdit.Checked)
                    config.BillingAllocationMethod = BillingAllocationMethod.ResponsiblePerson;
                else if(splitToDivisionCheckEdit.Checked)
                    config.BillingAllocationMethod = BillingAllocationMethod.Division;
                
                AccountingService.SaveAccountingConfig(config);
            }
            catch (Exception ex)
            {
                // The cost centres may already be saved when the config save fails, because the
                // two calls are separate.
                MessageBoxService.Show(ex.Message, "Accounting Configuration");
                return false;
            }

            // Reloading rebuilds the tracking list, so the changes just saved are not sent again
            // on the next Commit.
            LoadSettings();

            return true;
        }

        public void Cancel()
        {
            // No need
        }

        /// <summary>
        /// The fees and disbursements label is hidden only while fee earner allocation is chosen.
        /// </summary>
        private void splitToFeeEarnerCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            feesAndDisbSplitLabelControl.Visible = !splitToFeeEarnerCheckEdit.Checked;
        }

        private void addDefinitionButton_Click(object sender, EventArgs e)
        {
            // AddNew raises AddingNew, whose handler from LoadSettings creates the row object.
            UICostCentre newDefn = definitions.AddNew();
            // The list index is turned into a grid row handle, because the grid's row order can
            // differ from the list order. The Name cell of the new row then opens for editing.
            costCentreGridView.FocusedRowHandle = costCentreGridView.GetRowHandle(definitions.IndexOf(newDefn));
            costCentreGridView.FocusedColumn = colName;
            costCentreGridView.ShowEditor();
        }

        private void removeDefinitionButton_Click(object sender, EventArgs e)
        {
            // Removes whichever row has focus, so the tracking list records it as deleted for
            // Commit.
            var objToDelete = (UICostCentre)costCentreGridView.GetRow(costCentreGridView.FocusedRowHandle);
            definitions.Remove(objToDelete);
        }

        #region Designer Generated Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components in the designer container are released only on an explicit dispose, not
            // when called from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CostCentreConfigView));
            this.costCentreBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.costCentreGridControl = new DevExpress.XtraGrid.GridControl();
            this.costCentreGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.addDefinitionButton = new DevExpress.XtraEditors.SimpleButton();
            this.removeDefinitionButton = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.feesAndDisbSplitLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.splitAccountPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.splitToRespPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.splitToActingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.splitToFeeEarnerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.splitToDivisionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.costCentreFeePanel = new DevExpress.XtraEditors.PanelControl();
            this.matterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsiblePersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.splitAccountCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.useFeeEarnerCostCentreCeckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.feeUsesCostCentreCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitAccountPanelControl)).BeginInit();
            this.splitAccountPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitToRespPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitToActingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitToFeeEarnerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitToDivisionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreFeePanel)).BeginInit();
            this.costCentreFeePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitAccountCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.useFeeEarnerCostCentreCeckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeUsesCostCentreCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            //
            // costCentreBindingSource
            //
            this.costCentreBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UICostCentre);
            //
            // costCentreGridControl
            //
            this.costCentreGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.costCentreGridControl.DataSource = this.costCentreBindingSource;
            this.costCentreGridControl.Location = new System.Drawing.Point(3, 27);
            this.costCentreGridControl.MainView = this.costCentreGridView;
            this.costCentreGridControl.Name = "costCentreGridControl";
            this.costCentreGridControl.ShowOnlyPredefinedDetails = true;
            this.costCentreGridControl.Size = new System.Drawing.Size(477, 126);
            this.costCentreGridControl.TabIndex = 0;
            this.costCentreGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.costCentreGridView,
            this.gridView2});
            //
            // costCentreGridView
            //
            this.costCentreGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.costCentreGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.costCentreGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colDescription});
            this.costCentreGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.costCentreGridView.GridControl = this.costCentreGridControl;
            this.costCentreGridView.Name = "costCentreGridView";
            this.costCentreGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.costCentreGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.costCentreGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.costCentreGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.costCentreGridView.OptionsView.ShowGroupPanel = false;
            this.costCentreGridView.OptionsView.ShowIndicator = false;
            this.costCentreGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.costCentreGridView.RowHeight = 21;
            //
            // colName
            //
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            //
            // colDescription
            //
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 1;
            //
            // gridView2
            //
            this.gridView2.GridControl = this.costCentreGridControl;
            this.gridView2.Name = "gridView2";
            //
            // addDefinitionButton
            //
            this.addDefinitionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addDefinitionButton.Location = new System.Drawing.Point(3, 159);
            this.addDefinitionButton.Name = "addDefinitionButton";
            this.addDefinitionButton.Size = new System.Drawing.Size(75, 23);
            this.addDefinitionButton.TabIndex = 1;
            this.addDefinitionButton.Text = "Add";
            this.addDefinitionButton.Click += new System.EventHandler(this.addDefinitionButton_Click);
            //
            // removeDefinitionButton
            //
            this.removeDefinitionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeDefinitionButton.Location = new System.Drawing.Point(84, 159);
            this.removeDefinitionButton.Name = "removeDefinitionButton";
            this.removeDefinitionButton.Size = new System.Drawing.Size(75, 23);
            this.removeDefinitionButton.TabIndex = 2;
            this.removeDefinitionButton.Text = "Remove";
            this.removeDefinitionButton.Click += new System.EventHandler(this.removeDefinitionButton_Click);
            //
            // groupControl1
            //
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.feesAndDisbSplitLabelControl);
            this.groupControl1.Controls.Add(this.splitAccountPanelControl);
            this.groupControl1.Controls.Add(this.costCentreFeePanel);
            this.groupControl1.Controls.Add(this.splitAccountCheckEdit);
            this.groupControl1.Controls.Add(this.useFeeEarnerCostCentreCeckEdit);
            this.groupControl1.Controls.Add(this.feeUsesCostCentreCheckEdit);
            this.groupControl1.Location = new System.Drawing.Point(3, 188);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(477, 340);
            this.groupControl1.TabIndex = 3;
            this.groupControl1.Text = "Fees Revenue Posting Rule";
            //
            // feesAndDisbSplitLabelControl
            //
            this.feesAndDisbSplitLabelControl.Location = new System.Drawing.Point(26, 208);
            this.feesAndDisbSplitLabelControl.Name = "feesAndDisbSplitLabelControl";
            this.feesAndDisbSplitLabelControl.Size = new System.Drawing.Size(359, 13);
            this.feesAndDisbSplitLabelControl.TabIndex = 5;
            this.feesAndDisbSplitLabelControl.Text = "When posting to Fees and Disbursements, allocate to sub-accounts of the:";
            //
            // splitAccountPanelControl
            //
            this.splitAccountPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.splitAccountPanelControl.Controls.Add(this.splitToRespPersonCheckEdit);
            this.splitAccountPanelControl.Controls.Add(this.splitToActingPersonCheckEdit);
            this.splitAccountPanelControl.Controls.Add(this.splitToFeeEarnerCheckEdit);
            this.splitAccountPanelControl.Controls.Add(this.splitToDivisionCheckEdit);
            this.splitAccountPanelControl.Location = new System.Drawing.Point(23, 227);
            this.splitAccountPanelControl.Name = "splitAccountPanelControl";
            this.splitAccountPanelControl.Size = new System.Drawing.Size(280, 102);
            this.splitAccountPanelControl.TabIndex = 4;
            //
            // splitToRespPersonCheckEdit
            //
            this.splitToRespPersonCheckEdit.Location = new System.Drawing.Point(3, 3);
            this.splitToRespPersonCheckEdit.Name = "splitToRespPersonCheckEdit";
            this.splitToRespPersonCheckEdit.Properties.Caption = "Matter Responsible Person";
            this.splitToRespPersonCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.splitToRespPersonCheckEdit.Properties.RadioGroupIndex = 1;
            this.splitToRespPersonCheckEdit.Size = new System.Drawing.Size(206, 19);
            this.splitToRespPersonCheckEdit.TabIndex = 0;
            this.splitToRespPersonCheckEdit.TabStop = false;
            //
            // splitToActingPersonCheckEdit
            //
            this.splitToActingPersonCheckEdit.Location = new System.Drawing.Point(3, 28);
            this.splitToActingPersonCheckEdit.Name = "splitToActingPersonCheckEdit";
            this.splitToActingPersonCheckEdit.Properties.Caption = "Matter Acting Person";
            this.splitToActingPersonCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.splitToActingPersonCheckEdit.Properties.RadioGroupIndex = 1;
            this.splitToActingPersonCheckEdit.Size = new System.Drawing.Size(206, 19);
            this.splitToActingPersonCheckEdit.TabIndex = 1;
            this.splitToActingPersonCheckEdit.TabStop = false;
            //
            // splitToFeeEarnerCheckEdit
            //
            this.splitToFeeEarnerCheckEdit.Location = new System.Drawing.Point(3, 53);
            this.splitToFeeEarnerCheckEdit.Name = "splitToFeeEarnerCheckEdit";
            this.splitToFeeEarnerCheckEdit.Properties.Caption = "Fee Earner";
            this.splitToFeeEarnerCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.splitToFeeEarnerCheckEdit.Properties.RadioGroupIndex = 1;
            this.splitToFeeEarnerCheckEdit.Size = new System.Drawing.Size(206, 19);
            this.splitToFeeEarnerCheckEdit.TabIndex = 2;
            this.splitToFeeEarnerCheckEdit.TabStop = false;
            this.splitToFeeEarnerCheckEdit.CheckedChanged += new System.EventHandler(this.splitToFeeEarnerCheckEdit_CheckedChanged);
            //
            // splitToDivisionCheckEdit
            //
            this.splitToDivisionCheckEdit.Location = new System.Drawing.Point(3, 78);
            this.splitToDivisionCheckEdit.Name = "splitToDivisionCheckEdit";
            this.splitToDivisionCheckEdit.Properties.Caption = "Division";
            this.splitToDivisionCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.splitToDivisionCheckEdit.Properties.RadioGroupIndex = 1;
            this.splitToDivisionCheckEdit.Size = new System.Drawing.Size(206, 19);
            this.splitToDivisionCheckEdit.TabIndex = 3;
            this.splitToDivisionCheckEdit.TabStop = false;
            //
            // costCentreFeePanel
            //
            this.costCentreFeePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.costCentreFeePanel.Controls.Add(this.matterCheckEdit);
            this.costCentreFeePanel.Controls.Add(this.responsiblePersonCheckEdit);
            this.costCentreFeePanel.Controls.Add(this.actingPersonCheckEdit);
            this.costCentreFeePanel.Controls.Add(this.clientCheckEdit);
            this.costCentreFeePanel.Controls.Add(this.divisionCheckEdit);
            this.costCentreFeePanel.Location = new System.Drawing.Point(23, 50);
            this.costCentreFeePanel.Name = "costCentreFeePanel";
            this.costCentreFeePanel.Size = new System.Drawing.Size(366, 124);
            this.costCentreFeePanel.TabIndex = 1;
            //
            // matterCheckEdit
            //
            this.matterCheckEdit.Location = new System.Drawing.Point(3, 53);
            this.matterCheckEdit.Name = "matterCheckEdit";
            this.matterCheckEdit.Properties.Caption = "Matter";
            this.matterCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.matterCheckEdit.Properties.RadioGroupIndex = 0;
            this.matterCheckEdit.Size = new System.Drawing.Size(206, 19);
            this.matterCheckEdit.TabIndex = 2;
            this.matterCheckEdit.TabStop = false;
            //
            // responsiblePersonCheckEdit
            //
            this.responsiblePersonCheckEdit.Location = new System.Drawing.Point(3, 3);
            this.responsiblePersonCheckEdit.Name = "responsiblePersonCheckEdit";
            this.responsiblePersonCheckEdit.Properties.Caption = "Matter Responsible Person";
            this.responsiblePersonCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.responsiblePersonCheckEdit.Properties.RadioGroupIndex = 0;
            this.responsiblePersonCheckEdit.Size = new System.Drawing.Size(206, 19);
            this.responsiblePersonCheckEdit.TabIndex = 0;
            this.responsiblePersonCheckEdit.TabStop = false;
            //
            // actingPersonCheckEdit
            //
            this.actingPersonCheckEdit.Location = new System.Drawing.Point(3, 28);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Matter Acting Person";
            this.actingPersonCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.actingPersonCheckEdit.Properties.RadioGroupIndex = 0;
            this.actingPersonCheckEdit.Size = new System.Drawing.Size(206, 19);
            this.actingPersonCheckEdit.TabIndex = 1;
            this.actingPersonCheckEdit.TabStop = false;
            //
            // clientCheckEdit
            //
            this.clientCheckEdit.Location = new System.Drawing.Point(3, 78);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client";
            this.clientCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.clientCheckEdit.Properties.RadioGroupIndex = 0;
            this.clientCheckEdit.Size = new System.Drawing.Size(206, 19);
            this.clientCheckEdit.TabIndex = 3;
            this.clientCheckEdit.TabStop = false;
            //
            // divisionCheckEdit
            //
            this.divisionCheckEdit.Location = new System.Drawing.Point(3, 103);
            this.divisionCheckEdit.Name = "divisionCheckEdit";
            this.divisionCheckEdit.Properties.Caption = "Division";
            this.divisionCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.divisionCheckEdit.Properties.RadioGroupIndex = 0;
            this.divisionCheckEdit.Size = new System.Drawing.Size(206, 19);
            this.divisionCheckEdit.TabIndex = 4;
            this.divisionCheckEdit.TabStop = false;
            //
            // splitAccountCheckEdit
            //
            this.splitAccountCheckEdit.Location = new System.Drawing.Point(9, 205);
            this.splitAccountCheckEdit.Name = "splitAccountCheckEdit";
            this.splitAccountCheckEdit.Properties.Caption = "When posting to Fees Revenue, allocate to sub-accounts of the:";
            this.splitAccountCheckEdit.Size = new System.Drawing.Size(347, 19);
            this.splitAccountCheckEdit.TabIndex = 3;
            //
            // useFeeEarnerCostCentreCeckEdit
            //
            this.useFeeEarnerCostCentreCeckEdit.Location = new System.Drawing.Point(9, 180);
            this.useFeeEarnerCostCentreCeckEdit.Name = "useFeeEarnerCostCentreCeckEdit";
            this.useFeeEarnerCostCentreCeckEdit.Properties.Caption = "When posting to Fees Revenue, further categorise to the Fee Earner\'s cost centre";
            this.useFeeEarnerCostCentreCeckEdit.Size = new System.Drawing.Size(434, 19);
            toolTipTitleItem2.Text = "Use Fee Earner\'s Cost Centre";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "When finalising invoices and writing off invoices, post revenue and expense journa" +
                "l entries against the fee-earner\'s cost centre. This overrides the matter-level " +
                "cost centre.";
            superToolTip1.Items.Add(toolTipTitleItem2);
            superToolTip1.Items.Add(toolTipItem2);
            this.useFeeEarnerCostCentreCeckEdit.SuperTip = superToolTip1;
            this.useFeeEarnerCostCentreCeckEdit.TabIndex = 2;
            //
            // feeUsesCostCentreCheckEdit
            //
            this.feeUsesCostCentreCheckEdit.Location = new System.Drawing.Point(9, 28);
            this.feeUsesCostCentreCheckEdit.Name = "feeUsesCostCentreCheckEdit";
            this.feeUsesCostCentreCheckEdit.Properties.Caption = "When posting to Fees Revenue, use the cost centre of the:";
            this.feeUsesCostCentreCheckEdit.Size = new System.Drawing.Size(324, 19);
            toolTipTitleItem3.Text = "Use Matter-level Cost Centre";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = resources.GetString("toolTipItem3.Text");
            superToolTip2.Items.Add(toolTipTitleItem3);
            superToolTip2.Items.Add(toolTipItem3);
            this.feeUsesCostCentreCheckEdit.SuperTip = superToolTip2;
            this.feeUsesCostCentreCheckEdit.TabIndex = 0;
            //
            // labelControl1
            //
            this.labelControl1.Location = new System.Drawing.Point(3, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(349, 13);
            this.labelControl1.TabIndex = 4;
            this.labelControl1.Text = "The Cost Centres feature is only supported for Accrual Basis accounting.";
            //
            // CostCentreConfigView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.removeDefinitionButton);
            this.Controls.Add(this.addDefinitionButton);
            this.Controls.Add(this.costCentreGridControl);
            this.Name = "CostCentreConfigView";
            this.Size = new System.Drawing.Size(483, 531);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitAccountPanelControl)).EndInit();
            this.splitAccountPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitToRespPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitToActingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitToFeeEarnerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitToDivisionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.costCentreFeePanel)).EndInit();
            this.costCentreFeePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitAccountCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.useFeeEarnerCostCentreCeckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeUsesCostCentreCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Container that owns the binding source; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource costCentreBindingSource;
        private DevExpress.XtraGrid.GridControl costCentreGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView costCentreGridView;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraEditors.SimpleButton addDefinitionButton;
        private DevExpress.XtraEditors.SimpleButton removeDefinitionButton;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private DevExpress.XtraEditors.CheckEdit responsiblePersonCheckEdit;
        private DevExpress.XtraEditors.CheckEdit feeUsesCostCentreCheckEdit;
        private DevExpress.XtraEditors.PanelControl costCentreFeePanel;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.CheckEdit divisionCheckEdit;
        private DevExpress.XtraEditors.CheckEdit splitAccountCheckEdit;
        private DevExpress.XtraEditors.PanelControl splitAccountPanelControl;
        private DevExpress.XtraEditors.CheckEdit splitToRespPersonCheckEdit;
        private DevExpress.XtraEditors.CheckEdit splitToActingPersonCheckEdit;
        private DevExpress.XtraEditors.CheckEdit splitToFeeEarnerCheckEdit;
        private DevExpress.XtraEditors.CheckEdit splitToDivisionCheckEdit;
        private DevExpress.XtraEditors.CheckEdit matterCheckEdit;
        private DevExpress.XtraEditors.CheckEdit useFeeEarnerCostCentreCeckEdit;
        private DevExpress.XtraEditors.LabelControl feesAndDisbSplitLabelControl;
        private DevExpress.XtraEditors.LabelControl labelControl1;
    }
}
