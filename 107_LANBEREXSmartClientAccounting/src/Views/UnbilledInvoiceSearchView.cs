/*
 * Builds the filter bar for searching unbilled invoices on top of SearchBarView, keeping one
 * UnbilledInvoiceSearchCriteria object that every control feeds. The matter number range and
 * client name reach it through data binding, and the billing period and label selections through
 * change handlers. OnSearchClick copies in division, responsible person and acting person just
 * before the base search runs. Each filter is gated by a check box: bindings set in the
 * constructor tie the box to its editor's Enabled state, and unticking clears or skips that part
 * of the criteria. OnLoad fills the division, employee and label choices from the injected
 * services, so those services must be set before the view loads.
 */
using LANBEREX.Accounting.Interface.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.Accounting.Resources;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using Label = LANBEREX.Infrastructure.Domain.Label;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public class UnbilledInvoiceSearchView : SearchBarView
    {
        /// <summary>
        /// The single criteria object shared by the binding source, the change handlers and the
        /// SearchCriteria property; OnSearchClick hands this same reference to the search event.
        /// </summary>
        private UnbilledInvoiceSearchCriteria searchCriteria;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.TextEdit minMatterNumberTextBox;
        private DevExpress.XtraEditors.CheckEdit matterNumberCheckBox;
        private System.Windows.Forms.BindingSource criteriaBindingSource;
        private DevExpress.XtraEditors.CheckEdit clientNameContainingCheckBox;
        private DevExpress.XtraEditors.TextEdit clientNameTextBox;
        private DevExpress.XtraEditors.DateEdit periodEndDateEdit;
        private DevExpress.XtraEditors.DateEdit periodStartDateEdit;
        private DevExpress.XtraEditors.CheckEdit billingPeriodCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit maxMatterNumberTextEdit;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.CheckEdit responsiblePersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit responsiblePersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit divisionCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.CheckEdit actingPersonCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit actingPersonButtonEdit;
        private DevExpress.XtraEditors.CheckEdit clientLabelCheckEdit;
        private DevExpress.XtraEditors.CheckEdit matterLabelCheckEdit;
        private System.Windows.Forms.BindingSource matterLabelsBindingSource;
        private System.Windows.Forms.BindingSource clientLabelsBindingSource;
        private DevExpress.XtraEditors.CheckedComboBoxEdit clientLabelsCheckedComboBoxEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit matterLabelsCheckedComboBoxEdit;
        /// <summary>
        /// Labels of each type, filled in OnLoad and used by SetSelected*Labels to filter
        /// selections; before loading they are empty, so any selection then yields an empty ID
        /// array.
        /// </summary>
        private List<Label> matterLabels = new List<Label>();
        private List<Label> clientLabels = new List<Label>();

        public UnbilledInvoiceSearchView()
        {
            this.InitializeComponent();

            // Both period bounds start null, so no date filter applies until a date edit changes
            // while the billing period box is ticked.
            this.searchCriteria = new UnbilledInvoiceSearchCriteria
                                      {
                                          BillingPeriodStart = null,
                                          BillingPeriodEnd = null
                                      };

            // Replaces the designer's typeof(UnbilledInvoiceSearchCriteria) source with this
            // instance, so the matter number and client name editors write straight into
            // searchCriteria.
            criteriaBindingSource.DataSource = searchCriteria;

            // The date edits follow the billing period box, which the designer ticks, so they
            // start enabled.
            this.periodStartDateEdit
                .DataBindings.Add("Enabled",
                                  this.billingPeriodCheckEdit, "Checked", false,
                                  DataSourceUpdateMode.OnPropertyChanged);
            this.periodEndDateEdit
                .DataBindings.Add("Enabled",
                                  this.billingPeriodCheckEdit, "Checked", false,
                                  DataSourceUpdateMode.OnPropertyChanged);
            // These three bindings run the other way: the check box is the bound control and the
            // editor's Enabled is the source, so with OnPropertyChanged ticking the box enables
            // the editor. The editors start disabled, so the boxes start unticked.
            this.divisionCheckEdit
                .DataBindings.Add("Checked",
                                  this.divisionLookUpEdit, "Enabled", false,
                                  DataSourceUpdateMode.OnPropertyChanged);
            this.responsiblePersonCheckEdit
                .DataBindings.Add("Checked",
                                  this.responsiblePersonButtonEdit, "Enabled", false,
                                  DataSourceUpdateMode.OnPropertyChanged);
            this.actingPersonCheckEdit
                .DataBindings.Add("Checked",
                                  this.actingPersonButtonEdit, "Enabled", false,
                                  DataSourceUpdateMode.OnPropertyChanged);

            // Unticking client name or matter number disables the text box, or the panel holding
            // both matter number editors.
            this.clientNameTextBox
                .DataBindings.Add("Enabled",
                                  this.clientNameContainingCheckBox, "Checked");
            this.panelControl1.
                DataBindings.Add("Enabled",
                                 this.matterNumberCheckBox, "Checked");

            // Resource strings plus a colon replace the captions set in the designer.
            actingPersonCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";
            responsiblePersonCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";
        }

        protected override void OnLoad(EventArgs e)
        {
            // On a repeat load the guard returns before base.OnLoad, so lookups are fetched and
            // employee selectors registered only once.
            if (this.HasLoaded)
                return;
            
            base.OnLoad(e);

            // The division lookup shows DivisionName and yields DivisionID as its EditValue, which
            // OnSearchClick reads.
            divisionsBindingSource.DataSource =
                new List<Division>(this.BusinessCoreService.FindDivisions(null));

            // Each person ButtonEdit gets an EmployeeSelector added to the WorkItem's items;
            // OnSearchClick expects the edit value to be a FormattedEmployee.
            EmployeeSelector responsiblePersonSelector =
                new EmployeeSelector(responsiblePersonButtonEdit);
            this.WorkItem.Items.Add(responsiblePersonSelector);

            EmployeeSelector actingPersonSelector =
                new EmployeeSelector(actingPersonButtonEdit);
            this.WorkItem.Items.Add(actingPersonSelector);

            // The loaded lists are kept in fields as well as bound, because SetSelected*Labels
            // check selections against them.
            matterLabels = AccountingService.FindLabels(new LabelCriteria() { Type = (short?)LabelType.Matter })
                                            .ToList();
            matterLabelsBindingSource.DataSource = matterLabels;

            clientLabels = AccountingService.FindLabels(new LabelCriteria() { Type = (short?)LabelType.Client })
                                            .ToList();
            clientLabelsBindingSource.DataSource = clientLabels;
        }

        public override SearchCriteria SearchCriteria
        {
            get { return this.searchCriteria; }
        }

        protected override void OnSearchClick(SearchEventArgs e)
        {
            // The event gets the reference first; the assignments below still reach the search
            // because they change the same object.
            e.SearchCriteria = this.searchCriteria;

            // An unticked box yields null even if a division is still selected. With the box
            // ticked and no division chosen, EditValue is null and the cast to long? also gives
            // null.
            this.searchCriteria.DivisionID =
                this.divisionCheckEdit.Checked
                    ? (long?)this.divisionLookUpEdit.EditValue
                    : null;

            // The null check skips the cast on an empty editor, so a ticked box with no employee
            // chosen gives no filter.
            this.searchCriteria.ResponsiblePersonID =
                this.responsiblePersonCheckEdit.Checked && this.responsiblePersonButtonEdit.EditValue != null
                    ? ((FormattedEmployee)this.responsiblePersonButtonEdit.EditValue).EmployeeID
                    : null;


            this.searchCriteria.ActingPersonID =
                this.actingPersonCheckEdit.Checked && this.actingPersonButtonEdit.EditValue != null
                    ? ((FormattedEmployee)this.actingPersonButtonEdit.EditValue).EmployeeID
                    : null;

            // The bound ClientName is kept only while its box is ticked; otherwise it is set to
            // null before the search.
            this.searchCriteria.ClientName =
                this.clientNameContainingCheckBox.Checked
                    ? searchCriteria.ClientName
                    : null;

            base.OnSearchClick(e);
        }

        private void clientNameCheckBox_CheckedChanged(object sender,
                                                       EventArgs e)
        {
            if (!this.clientNameContainingCheckBox.Checked)
            {
                this.clientNameTextBox.EditValue = null;
            }
        }

        private void matterNumberCheckBox_CheckedChanged(object sender,
                                                         EventArgs e)
        {
            // Clearing both editors also clears MatterNumberMin and MatterNumberMax through their
            // OnPropertyChanged bindings.
            if (!this.matterNumberCheckBox.Checked)
            {
                this.minMatterNumberTextBox.EditValue = null;
                this.maxMatterNumberTextEdit.EditValue = null;
            }
        }

        /// <summary>
        /// Wired to the EditValueChanged of both date edits, so a change to either bound re-reads
        /// both.
        /// </summary>
        private void periodStartDateEdit_EditValueChanged(object sender, EventArgs e)
        {
            this.ParseBillingPeriodDateEdits();
        }

        private void unbilledItemAgeCheckBox_CheckedChanged(object sender,
                                                            EventArgs e)
        {
            // Unticking clears both bounds; ticking again does not re-read the editors, so the
            // bounds stay null until a date edit next changes.
            if (!this.billingPeriodCheckEdit.Checked)
            {
                this.searchCriteria.BillingPeriodStart = null;
                this.searchCriteria.BillingPeriodEnd = null;
            }
        }

        /// <summary>
        /// The `as DateTime?` casts turn a null or non-date EditValue into null, leaving that end
        /// open. For example, a start date set with the end empty gives only a lower bound.
        /// </summary>
        private void ParseBillingPeriodDateEdits()
        {
            if (this.billingPeriodCheckEdit.Checked)
            {
                this.searchCriteria.BillingPeriodEnd =
                        this.periodEndDateEdit.EditValue as DateTime?;
                this.searchCriteria.BillingPeriodStart =
                    this.periodStartDateEdit.EditValue as DateTime?;
            }
            else
            {
                this.searchCriteria.BillingPeriodStart = null;
                this.searchCriteria.BillingPeriodEnd = null;
            }
        }

        /// <summary>
        /// Injected by the CompositeUI container; OnLoad uses it to fetch divisions.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreService
        {
            get; set;
        }

        private void matterLabelCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // The combo keeps its checks while read-only, so ticking again rebuilds MatterLabelIds
            // from them. Unticking sets null, which means no label filter.
            matterLabelsCheckedComboBoxEdit.Properties.ReadOnly = !matterLabelCheckEdit.Checked;

            if (matterLabelCheckEdit.Checked)
            {
                SetSelectedMatterLabels();
            }
            else
            {
                searchCriteria.MatterLabelIds = null;
            }
        }

        private void clientLabelCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors the matter label handler for client labels.
            clientLabelsCheckedComboBoxEdit.Properties.ReadOnly = !clientLabelCheckEdit.Checked;

            if (clientLabelCheckEdit.Checked)
            {
                SetSelectedClientLabels();
            }
            else
            {
                searchCriteria.ClientLabelIds = null;
            }
        }

        /// <summary>
        /// Each change of checked items rebuilds ClientLabelIds from scratch.
        /// </summary>
        private void clientLabelsCheckedComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            SetSelectedClientLabels();
        }

        private void matterLabelsCheckedComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            SetSelectedMatterLabels();
        }

        /// <summary>
        /// Reads the checked item values, cast to long to match ValueMember LabelID, and keeps the
        /// loaded labels whose ID is among them, in loaded order. For example, loaded IDs 3, 7 and
        /// 9 with 9 and 3 checked give [3, 9]. Nothing checked gives an empty array, unlike the
        /// null set when the box is unticked.
        /// </summary>
        private void SetSelectedMatterLabels()
        {
            var selectedLabelnames = matterLabelsCheckedComboBoxEdit.Properties.GetItems()
                                                                    .Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>()
                                                                    .Where(item => item.CheckState == System.Windows.Forms.CheckState.Checked)
                                                                    .Select(item => (long)item.Value)
                                                                    .ToList();

            searchCriteria.MatterLabelIds = matterLabels.Where(l => selectedLabelnames.Contains(l.LabelID))
                                                          .Select(l => l.LabelID)
                                                          .ToArray();
        }

        /// <summary>
        /// Same steps as SetSelectedMatterLabels, applied to the client label combo and list.
        /// </summary>
        private void SetSelectedClientLabels()
        {
            var selectedLabelnames = clientLabelsCheckedComboBoxEdit.Properties.GetItems()
                                                                    .Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>()
                                                                    .Where(item => item.CheckState == System.Windows.Forms.CheckState.Checked)
                                                                    .Select(item => (long)item.Value)
                                                                    .ToList();

            searchCriteria.ClientLabelIds = clientLabels.Where(l => selectedLabelnames.Contains(l.LabelID))
                                                          .Select(l => l.LabelID)
                                                          .ToArray();
        }

        /// <summary>
        /// Injected like BusinessCoreService; OnLoad uses it to load matter and client labels.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService
        {
            get; set;
        }

        /// <summary>
        /// Disposes the designer container, which owns the binding sources created in
        /// InitializeComponent, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout. The criteria binding source is typed to UnbilledInvoiceSearchCriteria
        /// until the constructor assigns the instance, and the matter number and client name
        /// editors bind to it with OnPropertyChanged. The end date edit reuses the start date
        /// handler, and the billing period box starts ticked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.minMatterNumberTextBox = new DevExpress.XtraEditors.TextEdit();
            this.criteriaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.matterNumberCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.clientNameContainingCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.clientNameTextBox = new DevExpress.XtraEditors.TextEdit();
            this.periodStartDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.periodEndDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.billingPeriodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.maxMatterNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.responsiblePersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsiblePersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.divisionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.actingPersonButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.actingPersonCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterLabelCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientLabelCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterLabelsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.clientLabelsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.matterLabelsCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.clientLabelsCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minMatterNumberTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameContainingCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingPeriodCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxMatterNumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelsCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsCheckedComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.clientLabelsCheckedComboBoxEdit);
            this.advancedPanel.Controls.Add(this.matterLabelsCheckedComboBoxEdit);
            this.advancedPanel.Controls.Add(this.clientLabelCheckEdit);
            this.advancedPanel.Controls.Add(this.matterLabelCheckEdit);
            this.advancedPanel.Controls.Add(this.divisionCheckEdit);
            this.advancedPanel.Controls.Add(this.divisionLookUpEdit);
            this.advancedPanel.Controls.Add(this.actingPersonCheckEdit);
            this.advancedPanel.Controls.Add(this.responsiblePersonCheckEdit);
            this.advancedPanel.Controls.Add(this.actingPersonButtonEdit);
            this.advancedPanel.Controls.Add(this.responsiblePersonButtonEdit);
            this.advancedPanel.Controls.Add(this.panelControl1);
            this.advancedPanel.Controls.Add(this.periodEndDateEdit);
            this.advancedPanel.Controls.Add(this.periodStartDateEdit);
            this.advancedPanel.Controls.Add(this.labelControl1);
            this.advancedPanel.Controls.Add(this.billingPeriodCheckEdit);
            this.advancedPanel.Controls.Add(this.clientNameContainingCheckBox);
            this.advancedPanel.Controls.Add(this.clientNameTextBox);
            this.advancedPanel.Controls.Add(this.matterNumberCheckBox);
            this.advancedPanel.Location = new System.Drawing.Point(3, 3);
            this.advancedPanel.Size = new System.Drawing.Size(1095, 107);
            this.advancedPanel.Text = "Filter";
            // 
            // minMatterNumberTextBox
            // 
            this.minMatterNumberTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "MatterNumberMin", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.minMatterNumberTextBox.Location = new System.Drawing.Point(0, 0);
            this.minMatterNumberTextBox.Name = "minMatterNumberTextBox";
            this.minMatterNumberTextBox.Size = new System.Drawing.Size(100, 20);
            this.minMatterNumberTextBox.TabIndex = 7;
            // 
            // criteriaBindingSource
            // 
            this.criteriaBindingSource.DataSource = typeof(UnbilledInvoiceSearchCriteria);
            // 
            // matterNumberCheckBox
            // 
            this.matterNumberCheckBox.Location = new System.Drawing.Point(20, 52);
            this.matterNumberCheckBox.Name = "matterNumberCheckBox";
            this.matterNumberCheckBox.Properties.Caption = "&Matter number:";
            this.matterNumberCheckBox.Size = new System.Drawing.Size(101, 20);
            this.matterNumberCheckBox.TabIndex = 5;
            this.matterNumberCheckBox.CheckedChanged += new System.EventHandler(this.matterNumberCheckBox_CheckedChanged);
            // 
            // clientNameContainingCheckBox
            // 
            this.clientNameContainingCheckBox.Location = new System.Drawing.Point(20, 77);
            this.clientNameContainingCheckBox.Name = "clientNameContainingCheckBox";
            this.clientNameContainingCheckBox.Properties.Caption = "Client name containing:";
            this.clientNameContainingCheckBox.Size = new System.Drawing.Size(161, 20);
            this.clientNameContainingCheckBox.TabIndex = 17;
            // 
            // clientNameTextBox
            // 
            this.clientNameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "ClientName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.clientNameTextBox.Location = new System.Drawing.Point(187, 77);
            this.clientNameTextBox.Name = "clientNameTextBox";
            this.clientNameTextBox.Size = new System.Drawing.Size(222, 20);
            this.clientNameTextBox.TabIndex = 18;
            // 
            // periodStartDateEdit
            // 
            this.periodStartDateEdit.EditValue = null;
            this.periodStartDateEdit.Location = new System.Drawing.Point(187, 26);
            this.periodStartDateEdit.Name = "periodStartDateEdit";
            this.periodStartDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.periodStartDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.periodStartDateEdit.Properties.NullText = "[Any Time]";
            this.periodStartDateEdit.Size = new System.Drawing.Size(100, 20);
            this.periodStartDateEdit.TabIndex = 21;
            this.periodStartDateEdit.EditValueChanged += new System.EventHandler(this.periodStartDateEdit_EditValueChanged);
            // 
            // periodEndDateEdit
            // 
            this.periodEndDateEdit.EditValue = null;
            this.periodEndDateEdit.Location = new System.Drawing.Point(309, 26);
            this.periodEndDateEdit.Name = "periodEndDateEdit";
            this.periodEndDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.periodEndDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.periodEndDateEdit.Properties.NullText = "[Any Time]";
            this.periodEndDateEdit.Size = new System.Drawing.Size(100, 20);
            this.periodEndDateEdit.TabIndex = 21;
            this.periodEndDateEdit.EditValueChanged += new System.EventHandler(this.periodStartDateEdit_EditValueChanged);
            // 
            // billingPeriodCheckEdit
            // 
            this.billingPeriodCheckEdit.EditValue = true;
            this.billingPeriodCheckEdit.Location = new System.Drawing.Point(20, 26);
            this.billingPeriodCheckEdit.Name = "billingPeriodCheckEdit";
            this.billingPeriodCheckEdit.Properties.Caption = "Billing items from:";
            this.billingPeriodCheckEdit.Size = new System.Drawing.Size(161, 20);
            this.billingPeriodCheckEdit.TabIndex = 16;
            this.billingPeriodCheckEdit.CheckedChanged += new System.EventHandler(this.unbilledItemAgeCheckBox_CheckedChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(293, 29);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(10, 13);
            this.labelControl1.TabIndex = 20;
            this.labelControl1.Text = "to";
            // 
            // maxMatterNumberTextEdit
            // 
            this.maxMatterNumberTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.criteriaBindingSource, "MatterNumberMax", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.maxMatterNumberTextEdit.Location = new System.Drawing.Point(122, 0);
            this.maxMatterNumberTextEdit.Name = "maxMatterNumberTextEdit";
            this.maxMatterNumberTextEdit.Size = new System.Drawing.Size(100, 20);
            this.maxMatterNumberTextEdit.TabIndex = 7;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(106, 3);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(10, 13);
            this.labelControl2.TabIndex = 20;
            this.labelControl2.Text = "to";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.minMatterNumberTextBox);
            this.panelControl1.Controls.Add(this.maxMatterNumberTextEdit);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Location = new System.Drawing.Point(187, 52);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(222, 22);
            this.panelControl1.TabIndex = 22;
            // 
            // responsiblePersonCheckEdit
            // 
            this.responsiblePersonCheckEdit.Location = new System.Drawing.Point(458, 52);
            this.responsiblePersonCheckEdit.Name = "responsiblePersonCheckEdit";
            this.responsiblePersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.responsiblePersonCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.responsiblePersonCheckEdit.TabIndex = 51;
            // 
            // responsiblePersonButtonEdit
            // 
            this.responsiblePersonButtonEdit.Enabled = false;
            this.responsiblePersonButtonEdit.Location = new System.Drawing.Point(587, 52);
            this.responsiblePersonButtonEdit.Name = "responsiblePersonButtonEdit";
            this.responsiblePersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.responsiblePersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.responsiblePersonButtonEdit.TabIndex = 50;
            // 
            // divisionCheckEdit
            // 
            this.divisionCheckEdit.Location = new System.Drawing.Point(458, 26);
            this.divisionCheckEdit.Name = "divisionCheckEdit";
            this.divisionCheckEdit.Properties.Caption = "Division";
            this.divisionCheckEdit.Size = new System.Drawing.Size(75, 20);
            this.divisionCheckEdit.TabIndex = 53;
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Enabled = false;
            this.divisionLookUpEdit.Location = new System.Drawing.Point(587, 26);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "[Show All Divisions]";
            this.divisionLookUpEdit.Properties.ShowFooter = false;
            this.divisionLookUpEdit.Properties.ShowHeader = false;
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(155, 20);
            this.divisionLookUpEdit.TabIndex = 52;
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(Division);
            // 
            // actingPersonButtonEdit
            // 
            this.actingPersonButtonEdit.Enabled = false;
            this.actingPersonButtonEdit.Location = new System.Drawing.Point(587, 78);
            this.actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            this.actingPersonButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingPersonButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.actingPersonButtonEdit.TabIndex = 50;
            // 
            // actingPersonCheckEdit
            // 
            this.actingPersonCheckEdit.Location = new System.Drawing.Point(458, 78);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            this.actingPersonCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.actingPersonCheckEdit.TabIndex = 51;
            // 
            // matterLabelCheckEdit
            // 
            this.matterLabelCheckEdit.Location = new System.Drawing.Point(791, 26);
            this.matterLabelCheckEdit.Name = "matterLabelCheckEdit";
            this.matterLabelCheckEdit.Properties.Caption = "Matter Labels";
            this.matterLabelCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.matterLabelCheckEdit.TabIndex = 59;
            this.matterLabelCheckEdit.CheckedChanged += new System.EventHandler(this.matterLabelCheckEdit_CheckedChanged);
            // 
            // clientLabelCheckEdit
            // 
            this.clientLabelCheckEdit.Location = new System.Drawing.Point(791, 54);
            this.clientLabelCheckEdit.Name = "clientLabelCheckEdit";
            this.clientLabelCheckEdit.Properties.Caption = "Client Labels";
            this.clientLabelCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.clientLabelCheckEdit.TabIndex = 59;
            this.clientLabelCheckEdit.CheckedChanged += new System.EventHandler(this.clientLabelCheckEdit_CheckedChanged);
            // 
            // matterLabelsCheckedComboBoxEdit
            // 
            this.matterLabelsCheckedComboBoxEdit.Location = new System.Drawing.Point(920, 28);
            this.matterLabelsCheckedComboBoxEdit.Name = "matterLabelsCheckedComboBoxEdit";
            this.matterLabelsCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.matterLabelsCheckedComboBoxEdit.Properties.DataSource = this.matterLabelsBindingSource;
            this.matterLabelsCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.matterLabelsCheckedComboBoxEdit.Properties.ValueMember = "LabelID";
            this.matterLabelsCheckedComboBoxEdit.Size = new System.Drawing.Size(155, 20);
            this.matterLabelsCheckedComboBoxEdit.TabIndex = 60;
            this.matterLabelsCheckedComboBoxEdit.EditValueChanged += new System.EventHandler(this.matterLabelsCheckedComboBoxEdit_EditValueChanged);
            // 
            // clientLabelsCheckedComboBoxEdit
            // 
            this.clientLabelsCheckedComboBoxEdit.Location = new System.Drawing.Point(920, 54);
            this.clientLabelsCheckedComboBoxEdit.Name = "clientLabelsCheckedComboBoxEdit";
            this.clientLabelsCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.clientLabelsCheckedComboBoxEdit.Properties.DataSource = this.clientLabelsBindingSource;
            this.clientLabelsCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.clientLabelsCheckedComboBoxEdit.Properties.ValueMember = "LabelID";
            this.clientLabelsCheckedComboBoxEdit.Size = new System.Drawing.Size(155, 20);
            this.clientLabelsCheckedComboBoxEdit.TabIndex = 61;
            this.clientLabelsCheckedComboBoxEdit.EditValueChanged += new System.EventHandler(this.clientLabelsCheckedComboBoxEdit_EditValueChanged);
            // 
            // UnbilledInvoiceSearchView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.HideKeywordPanel = true;
            this.MinimumSize = new System.Drawing.Size(765, 140);
            this.Name = "UnbilledInvoiceSearchView";
            this.Size = new System.Drawing.Size(1101, 140);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            this.advancedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minMatterNumberTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameContainingCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodStartDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.periodEndDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingPeriodCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxMatterNumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelsCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientLabelsCheckedComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
