/*
 * A debtor-notice search bar in which most filters pair a checkbox with an editor, and each read
 * of SearchCriteria or each search click builds a fresh UIDebtorNoticeSearchCriteria from the
 * current control state. The constructor ties each editor's Enabled to its checkbox. OnLoad fills
 * the client status, division, credit controller and invoice label lists from the injected
 * services and attaches employee selectors to two button edits. GetCriteria reads most filters
 * only while their checkbox is checked, leaving the rest null, and uses two helpers for the
 * checked-list selections. SetContext shows the client and matter the search applies to.
 */
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.Accounting.Resources;
using DivisionDecorator = LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.DivisionDecorator;
using EmployeeDecorator = LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.EmployeeDecorator;
using InvoiceDecorator = LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.InvoiceDecorator;
using MatterDecorator = LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.MatterDecorator;
using SearchCriteria = LANBEREX.SmartClient.Infrastructure.Interface.SearchCriteria;
using Label = LANBEREX.Infrastructure.Domain.Label;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Represents a business-specific view control containing the invoice search criteria.
    /// </summary>
    [SmartPart]
    public class DebtorNoticeSearchBarView : LANBEREX.SmartClient.Infrastructure.Library.Views.SearchBarView
    {
        #region Fields 

        /// <summary>
        /// Invoice-type labels loaded in OnLoad, and null before then.
        /// GetSelectedExcludeInvoiceLabels matches the checked IDs against this list.
        /// </summary>
        private List<Label> invoiceLabels;
        private string[] clientStatuses;
        /// <summary>
        /// Used as the data source of criteriaBindingSource in the constructor. GetCriteria returns
        /// a separate new instance each time.
        /// </summary>
        private UIDebtorNoticeSearchCriteria searchCriteria;
        private IContainer components;
        private DevExpress.XtraEditors.CheckEdit outstandingInvoicesCheckBox;
        private DevExpress.XtraEditors.CheckEdit clientNameContainingCheckBox;
        private DevExpress.XtraEditors.CheckEdit lastNoticeCheckBox;
        private DevExpress.XtraEditors.TextEdit clientNameContainingTextBox;
        private BindingSource criteriaBindingSource;
        private DevExpress.XtraEditors.DateEdit invoiceDateToDateEdit;
        private System.Windows.Forms.Label issueDateToLabel;
        private DevExpress.XtraEditors.DateEdit invoiceDateFromDateEdit;
        private DevExpress.XtraEditors.DateEdit lastStatementDateEdit;
        private DevExpress.XtraEditors.PanelControl invoiceDatePanelControl1;
        private DevExpress.XtraEditors.PanelControl searchControlsPanel;
        private DevExpress.XtraEditors.PanelControl contextPanelControl;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl contextMatterValueLabel;
        private DevExpress.XtraEditors.LabelControl contextClientValueLabel;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private DevExpress.XtraEditors.CheckEdit divisionCheckEdit;
        private BindingSource divisionBindingSource;
        private DevExpress.XtraEditors.ButtonEdit actingButtonEdit;
        private DevExpress.XtraEditors.ButtonEdit responsibleButtonEdit;
        private DevExpress.XtraEditors.CheckEdit actingCheckEdit;
        private DevExpress.XtraEditors.CheckEdit responsibleCheckEdit;
        private DevExpress.XtraEditors.CheckEdit creditControllerCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit labelsCheckedComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit labelCheckEdit;
        private BindingSource labelsBindingSource;
        private DevExpress.XtraEditors.ComboBoxEdit creditControllerComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit clientStatusCheckEdit;
        private DevExpress.XtraEditors.CheckedComboBoxEdit clientStatusCheckedComboBoxEdit;
        private DevExpress.XtraEditors.CheckEdit includeInstalmentPlanInvoicesCheckEdit;
        /// <summary>
        /// Credit controllers loaded in OnLoad. GetCriteria maps the selected name back to an ID
        /// through this list. It starts empty, so a lookup made before loading yields null.
        /// </summary>
        private List<EmployeeSimpleAggregate> controllers = new List<EmployeeSimpleAggregate>();
        #endregion
        public DebtorNoticeSearchBarView()
        {
            InitializeComponent();

            searchCriteria = new UIDebtorNoticeSearchCriteria();
            this.criteriaBindingSource.DataSource = searchCriteria;
            // Each binding keeps an editor enabled only while its checkbox is checked. For
            // example, unchecking the outstanding-invoices box disables the whole date-range
            // panel.
            this.invoiceDatePanelControl1.DataBindings.Add("Enabled", this.outstandingInvoicesCheckBox, "Checked");
            this.clientNameContainingTextBox.DataBindings.Add("Enabled", this.clientNameContainingCheckBox, "Checked");
            this.lastStatementDateEdit.DataBindings.Add("Enabled", this.lastNoticeCheckBox, "Checked");
            this.divisionLookUpEdit.DataBindings.Add("Enabled", this.divisionCheckEdit, "Checked");
            this.responsibleButtonEdit.DataBindings.Add("Enabled", this.responsibleCheckEdit, "Checked");
            this.actingButtonEdit.DataBindings.Add("Enabled", this.actingCheckEdit, "Checked");
            this.creditControllerComboBoxEdit.DataBindings.Add("Enabled", this.creditControllerCheckEdit, "Checked");
            // These captions replace the designer text, so they must run after
            // InitializeComponent.
            this.actingCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";
            this.responsibleCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";
        }


        // when the view is loaded
        protected override void OnLoad(EventArgs e)
        {
            // Returning before base.OnLoad stops a repeated load from appending the statuses and
            // controller names again or attaching extra selectors.
            if (HasLoaded)
            {
                return;
            }

            base.OnLoad(e);

            // Get the statuses and add them to the client status check box
            clientStatuses = this.BusinessCoreService.GetClientsStatuses();
            foreach (string clientStatus in clientStatuses)
            {
                // The status string is both the value and the description, which lets
                // GetSelectedExcludeClientStatuses cast each item's Value to string.
                clientStatusCheckedComboBoxEdit.Properties.Items.Add(clientStatus, clientStatus);
            }

            // Get the divisions and set the division UI
            Division[] divisions = this.BusinessCoreClientService.FindDivisions(null);
            divisionBindingSource.DataSource = divisions;
            // Preselects the first division. With no divisions this is null, and the editor
            // shows its null text.
            this.divisionLookUpEdit.EditValue = divisions
                .FirstOrDefault();

            // Each selector wraps one button edit. GetCriteria expects that editor's EditValue,
            // when it is set, to be an EmployeeDecorator.
            var actingSelector = new EmployeeSelector(actingButtonEdit);
            WorkItem.Items.Add(actingSelector);

            var responsibleSelecotr = new EmployeeSelector(responsibleButtonEdit);
            WorkItem.Items.Add(responsibleSelecotr);

            // Get the list of credit controllers
            controllers = BusinessCoreService.FindEmployeesByCriteria(new EmployeeSearchCriteria{IsCreditController = true}, new PageInfo(0, 200)).ToList();

            // Populate the credit controllers
            var controllerNames = controllers.Select(c => c.EntityAggregate.Entity.PreferredName).ToList();
            // Only the first page of 200 controllers is listed. The combo holds plain names rather
            // than entities, so a selection is later resolved by name.
            this.creditControllerComboBoxEdit.Properties.Items.AddRange(controllerNames);

            // The binding source feeds labelsCheckedComboBoxEdit, which shows DisplayName and uses
            // LabelID as the item value.
            invoiceLabels = AccountingService.FindLabels(new LabelCriteria { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Invoice }).ToList();
            labelsBindingSource.DataSource = invoiceLabels;
        }

        /// <summary>
        /// The criteria are rebuilt on every read, so two reads return distinct objects that
        /// reflect the controls at that moment.
        /// </summary>
        public override SearchCriteria SearchCriteria
        {
            get
            {
                return GetCriteria();
            }
        }
        /// <summary>
        /// Sets the client and matter contextual information which is displayed in
        /// the kepad portion of this view
        /// </summary>
        /// <param name="client"></param>
        /// <param name="matter"></param>
        public void SetContext(FormattedClient client, FormattedMatter matter)
        {
            // A matter takes precedence: its Client replaces the client argument. If both are
            // null, the labels keep their previous text ("-" at first), but the panel is still
            // shown.
            if (matter != null)
            {
                contextMatterValueLabel.Text = string.Format("[{0}] {1}", matter.MatterNumber, matter.Details);

                // The matter supplies the client information
                client = matter.Client;
            }
            if (client != null)
            {
                contextClientValueLabel.Text = client.FullName;
            }

            // The context panel sits almost exactly over searchControlsPanel, so bringing it
            // forward covers the employee, client-name and last-notice filters.
            this.contextPanelControl.BringToFront();
            this.contextPanelControl.Visible = true;
        }

        /// <summary>
        /// Wired to EditValueChanged. GetCriteria already ignores the text while the box is
        /// unchecked, so this only resets the editor.
        /// </summary>
        private void clientNameContainingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!clientNameContainingCheckBox.Checked)
            {
                clientNameContainingTextBox.Text = null;
            }
        }

        /// <summary>
        /// Clears the date when the box is unchecked. The date editor also starts disabled in the
        /// designer.
        /// </summary>
        private void lastStatementCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!lastNoticeCheckBox.Checked)
            {
                lastStatementDateEdit.EditValue = null;
            }
        }
        /// <summary>
        /// The args are filled before the base raises the search, so handlers receive the current
        /// criteria.
        /// </summary>
        protected override void OnSearchClick(SearchEventArgs e)
        {
            e.SearchCriteria = GetCriteria();
            base.OnSearchClick(e);
        }

        private UIDebtorNoticeSearchCriteria GetCriteria()
        {
            UIDebtorNoticeSearchCriteria criteria = new UIDebtorNoticeSearchCriteria();

            // If the box is checked but no division is selected, DivisionID stays null, which
            // matches the editor's "(Show All Divisions)" null text.
            if (this.divisionCheckEdit.Checked)
            {
                var division = this.divisionLookUpEdit.EditValue as Division;
                criteria.DivisionID = this.divisionCheckEdit.Checked && division != null ? division.DivisionID : null;
            }
            criteria.LastNoticeSentBefore = lastNoticeCheckBox.Checked ? lastStatementDateEdit.DateTime : null;
            // Surrounding spaces are removed, so "  Smith " becomes "Smith".
            criteria.ClientKeyword = clientNameContainingCheckBox.Checked ? clientNameContainingTextBox.Text.Trim() : null;
            if (outstandingInvoicesCheckBox.Checked)
            {
                // The period uses the from and to editors in that order, exactly as entered.
                criteria.InvoicePeriod = new Range<DateTime>(invoiceDateFromDateEdit.DateTime, invoiceDateToDateEdit.DateTime);
            }

            // Employee IDs come from the decorator held in each button edit. An empty editor
            // leaves the ID unset even when its box is checked.
            if(actingCheckEdit.Checked && actingButtonEdit.EditValue != null)
                criteria.ActingPersonID = ((EmployeeDecorator) actingButtonEdit.EditValue).EmployeeID;

            if (responsibleCheckEdit.Checked && responsibleButtonEdit.EditValue != null)
                criteria.ResponsiblePersonID = ((EmployeeDecorator)responsibleButtonEdit.EditValue).EmployeeID;

            long? creditControllerId = null;
            // The lookup matches on PreferredName. For example, selecting "J Smith" takes the
            // EntityID of the first controller with that name, so a duplicate name resolves to the
            // first match. No match gives null through the ?. operator.
            if (creditControllerCheckEdit.Checked  && creditControllerComboBoxEdit.EditValue != null)
                creditControllerId = controllers.Where(c => c.EntityAggregate.Entity.PreferredName == (string)creditControllerComboBoxEdit.SelectedItem)
                    .FirstOrDefault()?.EntityAggregate.Entity.EntityID;

            criteria.CreditControllerID = creditControllerId;

            // This is set on every criteria object, whatever the checkboxes say.
            criteria.IncludeMatterAccountSummary = true;
            criteria.ExcludeInvoiceLabels = GetSelectedExcludeInvoiceLabels();
            criteria.ExcludeClientStatuses = GetSelectedExcludeClientStatuses();
            criteria.IncludeInstalmentPlanInvoices = includeInstalmentPlanInvoicesCheckEdit.Checked;

            return criteria;
        }

        /// <summary>
        /// Unlike the other filters, the checked lists toggle ReadOnly rather than Enabled. The
        /// designer starts them read-only, so they become editable only while their checkbox is
        /// checked.
        /// </summary>
        private void labelCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            labelsCheckedComboBoxEdit.Properties.ReadOnly = !labelCheckEdit.Checked;
        }

        /// <summary>
        /// Returns null when the filter is off, and an empty array when it is on but nothing is
        /// checked.
        /// </summary>
        private string[] GetSelectedExcludeClientStatuses()
        {
            if (!clientStatusCheckEdit.Checked) return null;

            return clientStatusCheckedComboBoxEdit.Properties.GetItems().Cast<CheckedListBoxItem>()
                .Where(item => item.CheckState == CheckState.Checked)
                .Select(item => (string)item.Value)
                .ToList()
                .ToArray();
        }

        private long[] GetSelectedExcludeInvoiceLabels()
        {
            if (!labelCheckEdit.Checked) return null;

            // Each value is cast to long because ValueMember is LabelID.
            List<long> selectedLabelnames = labelsCheckedComboBoxEdit.Properties.GetItems().Cast<CheckedListBoxItem>()
                .Where(item => item.CheckState == CheckState.Checked)
                .Select(item => (long)item.Value).ToList();

            // The result keeps the order of invoiceLabels, and any checked ID not found in that
            // list is dropped.
            return invoiceLabels
                .Where(l => selectedLabelnames.Contains(l.LabelID))
                .Select(l => l.LabelID).ToArray();
        }

        private void clientStatusCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            clientStatusCheckedComboBoxEdit.Properties.ReadOnly = !clientStatusCheckEdit.Checked;
        }

        /// <summary>
        /// The Composite UI Application Block fills [ServiceDependency] properties when the view is
        /// built into a WorkItem. OnLoad uses all three.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreClientService { get; set; }

        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IBusinessCoreService BusinessCoreService { get; set; }

        /// <summary>
        /// The components container owns the three binding sources.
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
        /// Designer layout code. SetChildIndex(…, 0) reorders the z-order of the advanced panel's
        /// children, and the constructor later replaces the criteriaBindingSource data source set
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.clientNameContainingTextBox = new DevExpress.XtraEditors.TextEdit();
            this.outstandingInvoicesCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.lastNoticeCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.clientNameContainingCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.invoiceDateToDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.issueDateToLabel = new System.Windows.Forms.Label();
            this.invoiceDateFromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.lastStatementDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.invoiceDatePanelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.searchControlsPanel = new DevExpress.XtraEditors.PanelControl();
            this.actingButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.responsibleButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.actingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.responsibleCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.contextPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.contextMatterValueLabel = new DevExpress.XtraEditors.LabelControl();
            this.contextClientValueLabel = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.divisionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.criteriaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.creditControllerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelsCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.labelsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.creditControllerComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.clientStatusCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientStatusCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.includeInstalmentPlanInvoicesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameContainingTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outstandingInvoicesCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastNoticeCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameContainingCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastStatementDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastStatementDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDatePanelControl1)).BeginInit();
            this.invoiceDatePanelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchControlsPanel)).BeginInit();
            this.searchControlsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actingButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsibleButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsibleCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextPanelControl)).BeginInit();
            this.contextPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditControllerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelsCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditControllerComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientStatusCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientStatusCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeInstalmentPlanInvoicesCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.includeInstalmentPlanInvoicesCheckEdit);
            this.advancedPanel.Controls.Add(this.clientStatusCheckedComboBoxEdit);
            this.advancedPanel.Controls.Add(this.clientStatusCheckEdit);
            this.advancedPanel.Controls.Add(this.creditControllerCheckEdit);
            this.advancedPanel.Controls.Add(this.labelsCheckedComboBoxEdit);
            this.advancedPanel.Controls.Add(this.labelCheckEdit);
            this.advancedPanel.Controls.Add(this.divisionLookUpEdit);
            this.advancedPanel.Controls.Add(this.divisionCheckEdit);
            this.advancedPanel.Controls.Add(this.outstandingInvoicesCheckBox);
            this.advancedPanel.Controls.Add(this.invoiceDatePanelControl1);
            this.advancedPanel.Controls.Add(this.searchControlsPanel);
            this.advancedPanel.Controls.Add(this.contextPanelControl);
            this.advancedPanel.Controls.Add(this.creditControllerComboBoxEdit);
            this.advancedPanel.Location = new System.Drawing.Point(4, 4);
            this.advancedPanel.Margin = new System.Windows.Forms.Padding(4);
            this.advancedPanel.Size = new System.Drawing.Size(1353, 157);
            this.advancedPanel.Text = "Filter";
            this.advancedPanel.Controls.SetChildIndex(this.creditControllerComboBoxEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.contextPanelControl, 0);
            this.advancedPanel.Controls.SetChildIndex(this.searchControlsPanel, 0);
            this.advancedPanel.Controls.SetChildIndex(this.invoiceDatePanelControl1, 0);
            this.advancedPanel.Controls.SetChildIndex(this.outstandingInvoicesCheckBox, 0);
            this.advancedPanel.Controls.SetChildIndex(this.divisionCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.divisionLookUpEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.labelCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.labelsCheckedComboBoxEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.creditControllerCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.clientStatusCheckEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.clientStatusCheckedComboBoxEdit, 0);
            this.advancedPanel.Controls.SetChildIndex(this.includeInstalmentPlanInvoicesCheckEdit, 0);
            // 
            // clientNameContainingTextBox
            // 
            this.clientNameContainingTextBox.Location = new System.Drawing.Point(245, 0);
            this.clientNameContainingTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.clientNameContainingTextBox.Name = "clientNameContainingTextBox";
            this.clientNameContainingTextBox.Size = new System.Drawing.Size(223, 20);
            this.clientNameContainingTextBox.TabIndex = 11;
            // 
            // outstandingInvoicesCheckBox
            // 
            this.outstandingInvoicesCheckBox.Location = new System.Drawing.Point(491, 36);
            this.outstandingInvoicesCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.outstandingInvoicesCheckBox.Name = "outstandingInvoicesCheckBox";
            this.outstandingInvoicesCheckBox.Properties.Caption = "Show only invoices dated:";
            this.outstandingInvoicesCheckBox.Size = new System.Drawing.Size(156, 20);
            this.outstandingInvoicesCheckBox.TabIndex = 4;
            // 
            // lastNoticeCheckBox
            // 
            this.lastNoticeCheckBox.Location = new System.Drawing.Point(6, 32);
            this.lastNoticeCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.lastNoticeCheckBox.Name = "lastNoticeCheckBox";
            this.lastNoticeCheckBox.Properties.Caption = "Last notice generated before:";
            this.lastNoticeCheckBox.Size = new System.Drawing.Size(185, 20);
            this.lastNoticeCheckBox.TabIndex = 6;
            this.lastNoticeCheckBox.EditValueChanged += new System.EventHandler(this.lastStatementCheckBox_CheckedChanged);
            // 
            // clientNameContainingCheckBox
            // 
            this.clientNameContainingCheckBox.Location = new System.Drawing.Point(6, 0);
            this.clientNameContainingCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.clientNameContainingCheckBox.Name = "clientNameContainingCheckBox";
            this.clientNameContainingCheckBox.Properties.Caption = "Client name containing:";
            this.clientNameContainingCheckBox.Size = new System.Drawing.Size(175, 20);
            this.clientNameContainingCheckBox.TabIndex = 5;
            this.clientNameContainingCheckBox.EditValueChanged += new System.EventHandler(this.clientNameContainingCheckBox_CheckedChanged);
            // 
            // invoiceDateToDateEdit
            // 
            this.invoiceDateToDateEdit.EditValue = null;
            this.invoiceDateToDateEdit.Location = new System.Drawing.Point(160, 0);
            this.invoiceDateToDateEdit.Margin = new System.Windows.Forms.Padding(4);
            this.invoiceDateToDateEdit.Name = "invoiceDateToDateEdit";
            this.invoiceDateToDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.invoiceDateToDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.invoiceDateToDateEdit.Properties.MaskSettings.Set("mask", "dd/MM/yyyy");
            this.invoiceDateToDateEdit.Size = new System.Drawing.Size(98, 20);
            this.invoiceDateToDateEdit.TabIndex = 16;
            // 
            // issueDateToLabel
            // 
            this.issueDateToLabel.Location = new System.Drawing.Point(103, 4);
            this.issueDateToLabel.Name = "issueDateToLabel";
            this.issueDateToLabel.Size = new System.Drawing.Size(20, 20);
            this.issueDateToLabel.TabIndex = 15;
            this.issueDateToLabel.Text = "to";
            // 
            // invoiceDateFromDateEdit
            // 
            this.invoiceDateFromDateEdit.EditValue = null;
            this.invoiceDateFromDateEdit.Location = new System.Drawing.Point(4, 1);
            this.invoiceDateFromDateEdit.Margin = new System.Windows.Forms.Padding(4);
            this.invoiceDateFromDateEdit.Name = "invoiceDateFromDateEdit";
            this.invoiceDateFromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.invoiceDateFromDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.invoiceDateFromDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.invoiceDateFromDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            this.invoiceDateFromDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.invoiceDateFromDateEdit.Properties.MaskSettings.Set("mask", "dd/MM/yyyy");
            this.invoiceDateFromDateEdit.Size = new System.Drawing.Size(97, 20);
            this.invoiceDateFromDateEdit.TabIndex = 14;
            // 
            // lastStatementDateEdit
            // 
            this.lastStatementDateEdit.EditValue = null;
            this.lastStatementDateEdit.Enabled = false;
            this.lastStatementDateEdit.Location = new System.Drawing.Point(245, 32);
            this.lastStatementDateEdit.Margin = new System.Windows.Forms.Padding(4);
            this.lastStatementDateEdit.Name = "lastStatementDateEdit";
            this.lastStatementDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lastStatementDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.lastStatementDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.lastStatementDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.lastStatementDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            this.lastStatementDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.lastStatementDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.lastStatementDateEdit.Size = new System.Drawing.Size(95, 20);
            this.lastStatementDateEdit.TabIndex = 17;
            // 
            // invoiceDatePanelControl1
            // 
            this.invoiceDatePanelControl1.AutoSize = true;
            this.invoiceDatePanelControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.invoiceDatePanelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.invoiceDatePanelControl1.Controls.Add(this.invoiceDateFromDateEdit);
            this.invoiceDatePanelControl1.Controls.Add(this.issueDateToLabel);
            this.invoiceDatePanelControl1.Controls.Add(this.invoiceDateToDateEdit);
            this.invoiceDatePanelControl1.Location = new System.Drawing.Point(727, 36);
            this.invoiceDatePanelControl1.Margin = new System.Windows.Forms.Padding(4);
            this.invoiceDatePanelControl1.Name = "invoiceDatePanelControl1";
            this.invoiceDatePanelControl1.Size = new System.Drawing.Size(262, 25);
            this.invoiceDatePanelControl1.TabIndex = 18;
            // 
            // searchControlsPanel
            // 
            this.searchControlsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.searchControlsPanel.Controls.Add(this.actingButtonEdit);
            this.searchControlsPanel.Controls.Add(this.responsibleButtonEdit);
            this.searchControlsPanel.Controls.Add(this.actingCheckEdit);
            this.searchControlsPanel.Controls.Add(this.responsibleCheckEdit);
            this.searchControlsPanel.Controls.Add(this.clientNameContainingTextBox);
            this.searchControlsPanel.Controls.Add(this.lastStatementDateEdit);
            this.searchControlsPanel.Controls.Add(this.lastNoticeCheckBox);
            this.searchControlsPanel.Controls.Add(this.clientNameContainingCheckBox);
            this.searchControlsPanel.Location = new System.Drawing.Point(6, 69);
            this.searchControlsPanel.Margin = new System.Windows.Forms.Padding(4);
            this.searchControlsPanel.Name = "searchControlsPanel";
            this.searchControlsPanel.Size = new System.Drawing.Size(422, 100);
            this.searchControlsPanel.TabIndex = 19;
            // 
            // actingButtonEdit
            // 
            this.actingButtonEdit.Location = new System.Drawing.Point(245, 98);
            this.actingButtonEdit.Margin = new System.Windows.Forms.Padding(4);
            this.actingButtonEdit.Name = "actingButtonEdit";
            this.actingButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.actingButtonEdit.Size = new System.Drawing.Size(185, 20);
            this.actingButtonEdit.TabIndex = 34;
            // 
            // responsibleButtonEdit
            // 
            this.responsibleButtonEdit.Location = new System.Drawing.Point(245, 65);
            this.responsibleButtonEdit.Margin = new System.Windows.Forms.Padding(4);
            this.responsibleButtonEdit.Name = "responsibleButtonEdit";
            this.responsibleButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.responsibleButtonEdit.Size = new System.Drawing.Size(185, 20);
            this.responsibleButtonEdit.TabIndex = 32;
            // 
            // actingCheckEdit
            // 
            this.actingCheckEdit.Location = new System.Drawing.Point(6, 98);
            this.actingCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.actingCheckEdit.Name = "actingCheckEdit";
            this.actingCheckEdit.Properties.Caption = "Acting Person:";
            this.actingCheckEdit.Size = new System.Drawing.Size(100, 20);
            this.actingCheckEdit.TabIndex = 33;
            // 
            // responsibleCheckEdit
            // 
            this.responsibleCheckEdit.Location = new System.Drawing.Point(6, 65);
            this.responsibleCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.responsibleCheckEdit.Name = "responsibleCheckEdit";
            this.responsibleCheckEdit.Properties.Caption = "Responsible Person:";
            this.responsibleCheckEdit.Size = new System.Drawing.Size(139, 20);
            this.responsibleCheckEdit.TabIndex = 31;
            // 
            // contextPanelControl
            // 
            this.contextPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.contextPanelControl.Controls.Add(this.contextMatterValueLabel);
            this.contextPanelControl.Controls.Add(this.contextClientValueLabel);
            this.contextPanelControl.Controls.Add(this.labelControl2);
            this.contextPanelControl.Controls.Add(this.labelControl1);
            this.contextPanelControl.Location = new System.Drawing.Point(6, 68);
            this.contextPanelControl.Margin = new System.Windows.Forms.Padding(4);
            this.contextPanelControl.Name = "contextPanelControl";
            this.contextPanelControl.Size = new System.Drawing.Size(422, 50);
            this.contextPanelControl.TabIndex = 20;
            // 
            // contextMatterValueLabel
            // 
            this.contextMatterValueLabel.AutoEllipsis = true;
            this.contextMatterValueLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.contextMatterValueLabel.Location = new System.Drawing.Point(109, 36);
            this.contextMatterValueLabel.Margin = new System.Windows.Forms.Padding(4);
            this.contextMatterValueLabel.Name = "contextMatterValueLabel";
            this.contextMatterValueLabel.Size = new System.Drawing.Size(281, 13);
            this.contextMatterValueLabel.TabIndex = 0;
            this.contextMatterValueLabel.Text = "-";
            // 
            // contextClientValueLabel
            // 
            this.contextClientValueLabel.AutoEllipsis = true;
            this.contextClientValueLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.contextClientValueLabel.Location = new System.Drawing.Point(109, 8);
            this.contextClientValueLabel.Margin = new System.Windows.Forms.Padding(4);
            this.contextClientValueLabel.Name = "contextClientValueLabel";
            this.contextClientValueLabel.Size = new System.Drawing.Size(281, 13);
            this.contextClientValueLabel.TabIndex = 0;
            this.contextClientValueLabel.Text = "-";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(9, 8);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(31, 13);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Client:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(9, 35);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(36, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Matter:";
            // 
            // divisionCheckEdit
            // 
            this.divisionCheckEdit.Location = new System.Drawing.Point(12, 36);
            this.divisionCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.divisionCheckEdit.Name = "divisionCheckEdit";
            this.divisionCheckEdit.Properties.Caption = "Division:";
            this.divisionCheckEdit.Size = new System.Drawing.Size(162, 20);
            this.divisionCheckEdit.TabIndex = 21;
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(251, 36);
            this.divisionLookUpEdit.Margin = new System.Windows.Forms.Padding(4);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "Division Name", 76, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(223, 20);
            this.divisionLookUpEdit.TabIndex = 22;
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(Division);
            // 
            // criteriaBindingSource
            // 
            this.criteriaBindingSource.DataSource = typeof(InvoiceSearchCriteria);
            // 
            // creditControllerCheckEdit
            // 
            this.creditControllerCheckEdit.Location = new System.Drawing.Point(491, 69);
            this.creditControllerCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.creditControllerCheckEdit.Name = "creditControllerCheckEdit";
            this.creditControllerCheckEdit.Properties.Caption = "Credit Controller:";
            this.creditControllerCheckEdit.Size = new System.Drawing.Size(156, 20);
            this.creditControllerCheckEdit.TabIndex = 35;
            // 
            // labelsCheckedComboBoxEdit
            // 
            this.labelsCheckedComboBoxEdit.EditValue = "";
            this.labelsCheckedComboBoxEdit.Location = new System.Drawing.Point(731, 99);
            this.labelsCheckedComboBoxEdit.Margin = new System.Windows.Forms.Padding(4);
            this.labelsCheckedComboBoxEdit.Name = "labelsCheckedComboBoxEdit";
            this.labelsCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.labelsCheckedComboBoxEdit.Properties.DataSource = this.labelsBindingSource;
            this.labelsCheckedComboBoxEdit.Properties.DisplayMember = "DisplayName";
            this.labelsCheckedComboBoxEdit.Properties.ReadOnly = true;
            this.labelsCheckedComboBoxEdit.Properties.ValueMember = "LabelID";
            this.labelsCheckedComboBoxEdit.Size = new System.Drawing.Size(223, 20);
            this.labelsCheckedComboBoxEdit.TabIndex = 33;
            // 
            // labelsBindingSource
            // 
            this.labelsBindingSource.DataSource = typeof(Label);
            // 
            // labelCheckEdit
            // 
            this.labelCheckEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCheckEdit.Location = new System.Drawing.Point(491, 101);
            this.labelCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.labelCheckEdit.Name = "labelCheckEdit";
            this.labelCheckEdit.Properties.Caption = "Exclude Invoice Label:";
            this.labelCheckEdit.Size = new System.Drawing.Size(510, 20);
            this.labelCheckEdit.TabIndex = 32;
            this.labelCheckEdit.CheckedChanged += new System.EventHandler(this.labelCheckEdit_CheckedChanged);
            // 
            // creditControllerComboBoxEdit
            // 
            this.creditControllerComboBoxEdit.Location = new System.Drawing.Point(731, 70);
            this.creditControllerComboBoxEdit.Margin = new System.Windows.Forms.Padding(4);
            this.creditControllerComboBoxEdit.Name = "creditControllerComboBoxEdit";
            this.creditControllerComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.creditControllerComboBoxEdit.Size = new System.Drawing.Size(223, 20);
            this.creditControllerComboBoxEdit.TabIndex = 36;
            // 
            // clientStatusCheckEdit
            // 
            this.clientStatusCheckEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clientStatusCheckEdit.Location = new System.Drawing.Point(491, 130);
            this.clientStatusCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.clientStatusCheckEdit.Name = "clientStatusCheckEdit";
            this.clientStatusCheckEdit.Properties.Caption = "Exclude Client Status:";
            this.clientStatusCheckEdit.Size = new System.Drawing.Size(175, 20);
            this.clientStatusCheckEdit.TabIndex = 37;
            this.clientStatusCheckEdit.CheckedChanged += new System.EventHandler(this.clientStatusCheckEdit_CheckedChanged);
            // 
            // clientStatusCheckedComboBoxEdit
            // 
            this.clientStatusCheckedComboBoxEdit.EditValue = "";
            this.clientStatusCheckedComboBoxEdit.Location = new System.Drawing.Point(731, 130);
            this.clientStatusCheckedComboBoxEdit.Margin = new System.Windows.Forms.Padding(4);
            this.clientStatusCheckedComboBoxEdit.Name = "clientStatusCheckedComboBoxEdit";
            this.clientStatusCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.clientStatusCheckedComboBoxEdit.Properties.ReadOnly = true;
            this.clientStatusCheckedComboBoxEdit.Properties.ValueMember = "Value";
            this.clientStatusCheckedComboBoxEdit.Size = new System.Drawing.Size(223, 20);
            this.clientStatusCheckedComboBoxEdit.TabIndex = 38;
            // 
            // includeInstalmentPlanInvoicesCheckEdit
            // 
            this.includeInstalmentPlanInvoicesCheckEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.includeInstalmentPlanInvoicesCheckEdit.Location = new System.Drawing.Point(1008, 36);
            this.includeInstalmentPlanInvoicesCheckEdit.Margin = new System.Windows.Forms.Padding(2);
            this.includeInstalmentPlanInvoicesCheckEdit.Name = "includeInstalmentPlanInvoicesCheckEdit";
            this.includeInstalmentPlanInvoicesCheckEdit.Properties.Caption = "Include invoices with instalment plans";
            this.includeInstalmentPlanInvoicesCheckEdit.Size = new System.Drawing.Size(327, 20);
            this.includeInstalmentPlanInvoicesCheckEdit.TabIndex = 37;
            // 
            // DebtorNoticeSearchBarView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.HideKeywordPanel = true;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MinimumSize = new System.Drawing.Size(995, 178);
            this.Name = "DebtorNoticeSearchBarView";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Size = new System.Drawing.Size(1361, 192);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            this.advancedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameContainingTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outstandingInvoicesCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastNoticeCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameContainingCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateToDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDateFromDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastStatementDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastStatementDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDatePanelControl1)).EndInit();
            this.invoiceDatePanelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.searchControlsPanel)).EndInit();
            this.searchControlsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.actingButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsibleButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.responsibleCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextPanelControl)).EndInit();
            this.contextPanelControl.ResumeLayout(false);
            this.contextPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.divisionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditControllerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelsCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditControllerComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientStatusCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientStatusCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.includeInstalmentPlanInvoicesCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
