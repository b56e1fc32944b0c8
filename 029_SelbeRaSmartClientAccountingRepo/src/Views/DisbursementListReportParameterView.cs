/*
 * Builds a parameter panel for a disbursement list report and turns the user's filter choices into
 * a DisbursementsReportCriteria. The constructor ties each filter editor's enabled state to a tick
 * box and sets default dates and grouping. OnLoad fills the division, status, type and category
 * lists from the injected services and attaches selector parts to the lookup editors. Choosing a
 * division reloads that division's journal and account list through LoadAccounts. GetCriteria
 * reads the controls into the criteria, and ValidateChildren rejects supplier text that did not
 * resolve to a supplier.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.Infrastructure;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.Accounting.Resources;
using LANBEREX.SmartClient.Accounting;
using System.ComponentModel;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    /// <summary>
    /// DisbursementListReportParameterView
    /// </summary>
    [SmartPart]
    public class DisbursementListReportParameterView : ReportParameterView
    {
        #region Fields

        /// <summary>
        /// Set by LoadAccounts to the journal of the last division picked, and only when that
        /// division has a value.
        /// </summary>
        private Journal selectedJournal;

        private IContainer components;
        private ButtonEdit supplierButtonEdit;
        private DateEdit endDateEdit;
        private DateEdit startDateEdit;
        private LabelControl toLabel;
        private LabelControl labelControl2;
        private LookUpEdit divisionLookUpEdit;
        /// <summary>
        /// The binding sources start typed to their item class and receive real lists in OnLoad.
        /// </summary>
        private BindingSource divisionsBindingSource;
        private BindingSource accountsBindingSource;
        private BindingSource paymentStatusBindingSource;
        private ButtonEdit clientButtonEdit;
        private CheckEdit clientCheckEdit;
        private CheckEdit supplierCheckEdit;
        private BindingSource billingStatusBindingSource;
        private CheckEdit matterCheckEdit;
        private ButtonEdit matterButtonEdit;
        private CheckEdit billingStatusCheckEdit;
        private CheckedComboBoxEdit paymentStatusComboBoxEdit;
        private CheckEdit paymentStatusCheckEdit;
        private CheckedComboBoxEdit billingStatusCheckedComboBoxEdit;
        private CheckEdit disbursementTypeCheckEdit;
        private CheckedComboBoxEdit disbursementTypeCheckedComboBoxEdit;
        private BindingSource disbursementTypeBindingSource;
        private CheckEdit responsiblePersonCheckEdit;
        private ButtonEdit responsiblePersonButtonEdit;
        /// <summary>
        /// Index 0 ("Received in full") becomes ShowOnlyReceipted true and index 1 becomes false;
        /// an unticked box sends null.
        /// </summary>
        private ComboBoxEdit receivedComboBoxEdit;
        private CheckEdit receivedCheckEdit;
        private CheckEdit showListingCheckEdit;
        private LabelControl labelControl1;
        private ComboBoxEdit groupByComboBoxEdit;
        private ButtonEdit actingPersonButtonEdit;
        private CheckEdit actingPersonCheckEdit;
        private CheckEdit dateRangeCheckEdit;
        private CheckedComboBoxEdit disbursementCategoryCheckedComboBoxEdit;
        private CheckEdit disbursementCategoryCheckEdit;
        private BindingSource disbursementCategoryBindingSource;

        #endregion

        #region Properties

        /// <summary>
        /// The three services are injected by the CompositeUI container and are first used in
        /// OnLoad, so they must be set before the control loads.
        /// </summary>
        [ServiceDependency()]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency()]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public DisbursementListReportParameterView()
            : base()
        {
            // Must run first, because every binding below refers to controls it creates.
            InitializeComponent();
            
            // Here the tick box is the bound control and the combo's Enabled is the data source.
            // With OnPropertyChanged, each tick is written back to Enabled, so the result matches
            // the other pairs, where the editor follows the box.
            billingStatusCheckEdit.DataBindings.Add("Checked", billingStatusCheckedComboBoxEdit, "Enabled", false,
                DataSourceUpdateMode.OnPropertyChanged);

            paymentStatusCheckEdit.DataBindings.Add("Checked", paymentStatusComboBoxEdit, "Enabled", false,
                DataSourceUpdateMode.OnPropertyChanged);

            supplierButtonEdit.DataBindings.Add("Enabled", supplierCheckEdit, "Checked", false,
                DataSourceUpdateMode.OnPropertyChanged);

            responsiblePersonButtonEdit.DataBindings.Add("Enabled", responsiblePersonCheckEdit, "Checked", false,
                DataSourceUpdateMode.OnPropertyChanged);

            actingPersonButtonEdit.DataBindings.Add("Enabled", actingPersonCheckEdit, "Checked", false,
                DataSourceUpdateMode.OnPropertyChanged);

            clientButtonEdit.DataBindings.Add("Enabled", clientCheckEdit, "Checked", false,
                DataSourceUpdateMode.OnPropertyChanged);

            matterButtonEdit.DataBindings.Add("Enabled", matterCheckEdit, "Checked", false,
                DataSourceUpdateMode.OnPropertyChanged);

            disbursementTypeCheckedComboBoxEdit.DataBindings.Add("Enabled", disbursementTypeCheckEdit, "Checked", false,
                DataSourceUpdateMode.OnPropertyChanged);

            this.disbursementCategoryCheckedComboBoxEdit.DataBindings.Add("Enabled", this.disbursementCategoryCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);

            receivedComboBoxEdit.DataBindings.Add("Enabled", receivedCheckEdit, "Checked", false,
                DataSourceUpdateMode.OnPropertyChanged);

            // One tick box drives both date editors. The designer leaves it ticked, so a date
            // range is sent by default.
            startDateEdit.DataBindings.Add("Enabled", dateRangeCheckEdit, "Checked", false,
                DataSourceUpdateMode.OnPropertyChanged);

            endDateEdit.DataBindings.Add("Enabled", dateRangeCheckEdit, "Checked", false,
                DataSourceUpdateMode.OnPropertyChanged);

            // Defaults to the current month to date; on the 17th, for example, the start is the
            // 1st at midnight and the end is today.
            startDateEdit.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, DateTimeKind.Local);
            endDateEdit.DateTime = DateTime.Today;

            responsiblePersonCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";
            actingPersonCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";

            // EditValue is set before the item list is replaced, and clearing the items does not
            // reset it. It starts on the responsible person, the grouping GetCriteria sends by default.
            groupByComboBoxEdit.EditValue = UIResources.ResponsiblePerson;
            groupByComboBoxEdit.Properties.Items.Clear();
            groupByComboBoxEdit.Properties.Items.AddRange(new object[]
            {
                UIResources.ResponsiblePerson,
                "Client and Matter"
            });
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Overridden
        /// Called when control first shown
        /// Used for initialisation
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            List<Division> divisions =
                BusinessCoreService.FindDivisions(null).ToList();

            // new Division[1] holds a single null, so the list starts with a blank row that shows
            // the "(Show All Divisions)" null text. Choosing that row leaves EditValue null and
            // sends no division.
            divisionsBindingSource.DataSource = new Division[1].Concat(divisions).ToList();
            // With EditValue null, LoadAccounts returns at once, so no journal is fetched until a
            // real division is chosen.
            divisionLookUpEdit.EditValue = null;

            SupplierSelector supplierSelector = new SupplierSelector(supplierButtonEdit);
            WorkItem.SmartParts.Add(supplierSelector);

            ClientSelector clientSelector = new ClientSelector(clientButtonEdit);
            WorkItem.SmartParts.Add(clientSelector);

            MatterSelector matterSelector = new MatterSelector(matterButtonEdit);
            WorkItem.SmartParts.Add(matterSelector);

            EmployeeSelector responsiblePersonSelector = new EmployeeSelector(responsiblePersonButtonEdit);
            WorkItem.SmartParts.Add(responsiblePersonSelector);

            EmployeeSelector actingPersonSelector = new EmployeeSelector(actingPersonButtonEdit);
            WorkItem.SmartParts.Add(actingPersonSelector);

            billingStatusBindingSource.DataSource = LANBEREX.Infrastructure.Interface.EnumUtils.ToBindingList<BillingStatusType, BillingStatusTypeInfo>();

            // Only the PartiallyPaid, Paid and Unpaid payment statuses are offered; other values
            // of the enum are filtered out.
            List<PaymentStatusTypeInfo> paymentStatusTypes =
                LANBEREX.Infrastructure.Interface.EnumUtils.ToBindingList<PaymentStatusType, PaymentStatusTypeInfo>()
                    .Where(pi => pi.Value == (int)PaymentStatusType.PartiallyPaid || pi.Value == (int)PaymentStatusType.Paid || pi.Value == (int)PaymentStatusType.Unpaid)
                    .ToList();

            paymentStatusBindingSource.DataSource = paymentStatusTypes;

            disbursementTypeBindingSource.DataSource =
                LANBEREX.Infrastructure.Interface.EnumUtils.ToBindingList<DisbursementType, DisbursementTypeInfo>();

            List<DisbursementCategory> list = new List<DisbursementCategory>();

            IList<DisbursementCategory> disbursementCategories =
                AccountingService.FindDisbursementCategories(new DisbursementCategorySearchCriteria());

            list.AddRange(disbursementCategories);

            // The ID -1 marks the "no category" row, which GetCriteria turns into a null ID. It is
            // inserted at index 0 so it lists first, ahead of the service's categories.
            list.Insert(0, new DisbursementCategory() { DisbursementCategoryName = "Unidefined", DisbursementCategoryID = -1L });

            disbursementCategoryBindingSource.DataSource = list;
        }

        /// <summary>
        /// Edit Value Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void divisionLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            LoadAccounts();
        }

        #endregion

        #region Methods

        private void LoadAccounts()
        {
            // A null EditValue, including the blank first row, gives null here and ends the
            // method.
            long? divisionId = divisionLookUpEdit.EditValue as long?;

            if (!divisionId.HasValue)
            {
                return;
            }

            // Single throws if no accounting division, or more than one, matches the chosen
            // division ID.
            long journalId = AccountingService.FindAccountingDivisions()
                .Single(dv => dv.Division.DivisionID == divisionId.Value).AccountingDivision.OfficeJournalID;

            selectedJournal = EntityTranslatorService.Translate<Journal>(AccountingService.GetJournal(journalId));

            List<AccountListNode> accountListNodes1 = (from ja in selectedJournal.JournalAccounts
                                                       select new AccountListNode(new FormattedAccount(ja.Account))).ToList();

            List<AccountListNode> accountListNodes2 = AccountingService.FindAccountCategories().Select(ac => new AccountListNode(ac)).ToList();

            // Joins the journal's accounts with every account category. Union drops entries that
            // AccountListNode's equality counts as the same.
            List<AccountListNode> listNodes = accountListNodes1.Union(accountListNodes2).ToList();

            accountsBindingSource.DataSource = listNodes;
        }

        /// <summary>
        /// The criteria of the view's choices: each filter only while its box is ticked; the categories' "undefined"
        /// entry asks for disbursements with no category.
        /// </summary>
        public DisbursementsReportCriteria GetCriteria()
        {
            // Each filter goes through only while its box is ticked. A ticked multi-select with
            // nothing checked sends an empty array, not null. Checked categories {-1, 5} become
            // {null, 5}. A GroupBy SelectedIndex of 1 picks ClientAndMatter; 0 or -1 picks
            // ResponsiblePerson.
            return new DisbursementsReportCriteria
            {
                DivisionID = divisionLookUpEdit.EditValue as long?,
                SupplierID = supplierCheckEdit.Checked ? (supplierButtonEdit.EditValue as FormattedSupplier)?.SupplierID : null,
                ClientID = clientCheckEdit.Checked ? (clientButtonEdit.EditValue as FormattedClient)?.ClientID : null,
                MatterID = matterCheckEdit.Checked ? (matterButtonEdit.EditValue as FormattedMatter)?.MatterID : null,
                ResponsiblePersonID = responsiblePersonCheckEdit.Checked ? (responsiblePersonButtonEdit.EditValue as FormattedEmployee)?.EmployeeID : null,
                ActingPersonID = actingPersonCheckEdit.Checked ? (actingPersonButtonEdit.EditValue as FormattedEmployee)?.EmployeeID : null,
                PeriodStart = dateRangeCheckEdit.Checked ? startDateEdit.DateTime : null,
                PeriodEnd = dateRangeCheckEdit.Checked ? endDateEdit.DateTime : null,
                PaymentStatuses = paymentStatusCheckEdit.Checked ? CheckedValues(paymentStatusComboBoxEdit).Cast<PaymentStatusType>().ToArray() : null,
                BillingStatuses = billingStatusCheckEdit.Checked ? CheckedValues(billingStatusCheckedComboBoxEdit).Cast<BillingStatusType>().ToArray() : null,
                DisbursementTypes = disbursementTypeCheckEdit.Checked ? CheckedValues(disbursementTypeCheckedComboBoxEdit).Cast<DisbursementType>().ToArray() : null,
                DisbursementCategories = disbursementCategoryCheckEdit.Checked
                    ? CheckedValues(disbursementCategoryCheckedComboBoxEdit).Cast<long>().Select(id => id == -1L ? (long?)null : id).ToArray() : null,
                ShowOnlyReceipted = receivedCheckEdit.Checked ? receivedComboBoxEdit.SelectedIndex == 0 : null,
                ShowListing = showListingCheckEdit.Checked,
                GroupBy = groupByComboBoxEdit.SelectedIndex == 1 ? DisbursementsReportGroupBy.ClientAndMatter : DisbursementsReportGroupBy.ResponsiblePerson
            };
        }

        /// <summary>
        /// Returns the ValueMember value of each item whose state is Checked, in list order, as a
        /// lazy sequence. GetCriteria casts these values to the enum or to long.
        /// </summary>
        private static IEnumerable<object> CheckedValues(CheckedComboBoxEdit edit)
        {
            return edit.Properties.Items.Cast<CheckedListBoxItem>().Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value);
        }

        public override bool ValidateChildren()
        {
            // Clears the errors from an earlier run first, so only errors found in this pass
            // remain.
            ErrorProvider.ClearErrors();

            bool valid = base.ValidateChildren();

            // Typed text that never resolved to a FormattedSupplier fails, even when the supplier
            // box is unticked. An empty box passes.
            if (!(supplierButtonEdit.EditValue is FormattedSupplier) && !string.IsNullOrEmpty(supplierButtonEdit.Text))
            {
                ErrorProvider.SetError(supplierButtonEdit, "Please specify a valid supplier, or nothing");
                valid = false;
            }

            return valid;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer component container when one exists, then lets the base class
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. GetCriteria relies on these ValueMember settings: DivisionID gives the
        /// division editor's EditValue, and InternalValue or DisbursementCategoryID gives the
        /// values that CheckedValues returns. Editors start disabled to match their unticked boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.supplierButtonEdit = new ButtonEdit();
            this.endDateEdit = new DateEdit();
            this.startDateEdit = new DateEdit();
            this.toLabel = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.divisionLookUpEdit = new LookUpEdit();
            this.divisionsBindingSource = new BindingSource();
            this.paymentStatusBindingSource = new BindingSource();
            this.accountsBindingSource = new BindingSource();
            this.clientButtonEdit = new ButtonEdit();
            this.clientCheckEdit = new CheckEdit();
            this.supplierCheckEdit = new CheckEdit();
            this.billingStatusBindingSource = new BindingSource();
            this.matterCheckEdit = new CheckEdit();
            this.matterButtonEdit = new ButtonEdit();
            this.billingStatusCheckEdit = new CheckEdit();
            this.paymentStatusComboBoxEdit = new CheckedComboBoxEdit();
            this.paymentStatusCheckEdit = new CheckEdit();
            this.billingStatusCheckedComboBoxEdit = new CheckedComboBoxEdit();
            this.disbursementTypeCheckEdit = new CheckEdit();
            this.disbursementTypeCheckedComboBoxEdit = new CheckedComboBoxEdit();
            this.disbursementTypeBindingSource = new BindingSource();
            this.responsiblePersonCheckEdit = new CheckEdit();
            this.responsiblePersonButtonEdit = new ButtonEdit();
            this.receivedComboBoxEdit = new ComboBoxEdit();
            this.receivedCheckEdit = new CheckEdit();
            this.showListingCheckEdit = new CheckEdit();
            this.labelControl1 = new LabelControl();
            this.groupByComboBoxEdit = new ComboBoxEdit();
            this.actingPersonButtonEdit = new ButtonEdit();
            this.actingPersonCheckEdit = new CheckEdit();
            this.dateRangeCheckEdit = new CheckEdit();
            this.disbursementCategoryCheckedComboBoxEdit = new CheckedComboBoxEdit();
            this.disbursementCategoryCheckEdit = new CheckEdit();
            this.disbursementCategoryBindingSource = new BindingSource();
            ((ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((ISupportInitialize)(this.supplierButtonEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.endDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.endDateEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.startDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.startDateEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((ISupportInitialize)(this.paymentStatusBindingSource)).BeginInit();
            ((ISupportInitialize)(this.accountsBindingSource)).BeginInit();
            ((ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.supplierCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.billingStatusBindingSource)).BeginInit();
            ((ISupportInitialize)(this.matterCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.matterButtonEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.billingStatusCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.paymentStatusComboBoxEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.paymentStatusCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.billingStatusCheckedComboBoxEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.disbursementTypeCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.disbursementTypeCheckedComboBoxEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.disbursementTypeBindingSource)).BeginInit();
            ((ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.receivedComboBoxEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.receivedCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.showListingCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.groupByComboBoxEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.actingPersonButtonEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.actingPersonCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.dateRangeCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.disbursementCategoryCheckedComboBoxEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.disbursementCategoryCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.disbursementCategoryBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // supplierButtonEdit
            // 
            this.supplierButtonEdit.EditValue = "";
            this.supplierButtonEdit.Enabled = false;
            this.supplierButtonEdit.Location = new Point(143, 107);
            this.supplierButtonEdit.Name = "supplierButtonEdit";
            this.supplierButtonEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.supplierButtonEdit.Properties.NullValuePrompt = "[All Suppliers]";
            this.supplierButtonEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.supplierButtonEdit.Size = new Size(183, 20);
            this.supplierButtonEdit.TabIndex = 11;
            // 
            // endDateEdit
            // 
            this.endDateEdit.EditValue = null;
            this.endDateEdit.Enabled = false;
            this.endDateEdit.Location = new Point(246, 29);
            this.endDateEdit.Name = "endDateEdit";
            this.endDateEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.endDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.endDateEdit.Size = new Size(81, 20);
            this.endDateEdit.TabIndex = 5;
            // 
            // startDateEdit
            // 
            this.startDateEdit.EditValue = null;
            this.startDateEdit.Enabled = false;
            this.startDateEdit.Location = new Point(143, 29);
            this.startDateEdit.Name = "startDateEdit";
            this.startDateEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.startDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.startDateEdit.Size = new Size(81, 20);
            this.startDateEdit.TabIndex = 3;
            // 
            // toLabel
            // 
            this.toLabel.Location = new Point(230, 32);
            this.toLabel.Name = "toLabel";
            this.toLabel.Size = new Size(10, 13);
            this.toLabel.TabIndex = 4;
            this.toLabel.Text = "to";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new Point(17, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(40, 13);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Division:";
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new Point(143, 3);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new LookUpColumnInfo[] {
            new LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new Size(184, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            this.divisionLookUpEdit.EditValueChanged += new EventHandler(this.divisionLookUpEdit_EditValueChanged);
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(Division);
            // 
            // paymentStatusBindingSource
            // 
            this.paymentStatusBindingSource.DataSource = typeof(PaymentStatusTypeInfo);
            // 
            // accountsBindingSource
            // 
            this.accountsBindingSource.DataSource = typeof(AccountListNode);
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.EditValue = "";
            this.clientButtonEdit.Enabled = false;
            this.clientButtonEdit.Location = new Point(144, 55);
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.clientButtonEdit.Properties.NullValuePrompt = "[All Clients]";
            this.clientButtonEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.clientButtonEdit.Size = new Size(184, 20);
            this.clientButtonEdit.TabIndex = 7;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new Point(15, 55);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client:";
            this.clientCheckEdit.Size = new Size(85, 19);
            this.clientCheckEdit.TabIndex = 6;
            // 
            // supplierCheckEdit
            // 
            this.supplierCheckEdit.Location = new Point(14, 107);
            this.supplierCheckEdit.Name = "supplierCheckEdit";
            this.supplierCheckEdit.Properties.Caption = "Supplier:";
            this.supplierCheckEdit.Size = new Size(84, 19);
            this.supplierCheckEdit.TabIndex = 10;
            // 
            // billingStatusBindingSource
            // 
            this.billingStatusBindingSource.DataSource = typeof(BillingStatusTypeInfo);
            // 
            // matterCheckEdit
            // 
            this.matterCheckEdit.Location = new Point(15, 81);
            this.matterCheckEdit.Name = "matterCheckEdit";
            this.matterCheckEdit.Properties.Caption = "Matter:";
            this.matterCheckEdit.Size = new Size(91, 19);
            this.matterCheckEdit.TabIndex = 8;
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.Enabled = false;
            this.matterButtonEdit.Location = new Point(144, 81);
            this.matterButtonEdit.Name = "matterButtonEdit";
            this.matterButtonEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.matterButtonEdit.Size = new Size(184, 20);
            this.matterButtonEdit.TabIndex = 9;
            // 
            // billingStatusCheckEdit
            // 
            this.billingStatusCheckEdit.Location = new Point(348, 3);
            this.billingStatusCheckEdit.Name = "billingStatusCheckEdit";
            this.billingStatusCheckEdit.Properties.Caption = "Billing Status:";
            this.billingStatusCheckEdit.Size = new Size(84, 19);
            this.billingStatusCheckEdit.TabIndex = 16;
            // 
            // paymentStatusComboBoxEdit
            // 
            this.paymentStatusComboBoxEdit.Enabled = false;
            this.paymentStatusComboBoxEdit.Location = new Point(492, 29);
            this.paymentStatusComboBoxEdit.Name = "paymentStatusComboBoxEdit";
            this.paymentStatusComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.paymentStatusComboBoxEdit.Properties.DataSource = this.paymentStatusBindingSource;
            this.paymentStatusComboBoxEdit.Properties.DisplayMember = "DisplayName";
            this.paymentStatusComboBoxEdit.Properties.NullValuePrompt = "[Show All]";
            this.paymentStatusComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.paymentStatusComboBoxEdit.Properties.ValueMember = "InternalValue";
            this.paymentStatusComboBoxEdit.Size = new Size(170, 20);
            this.paymentStatusComboBoxEdit.TabIndex = 19;
            // 
            // paymentStatusCheckEdit
            // 
            this.paymentStatusCheckEdit.Location = new Point(348, 29);
            this.paymentStatusCheckEdit.Name = "paymentStatusCheckEdit";
            this.paymentStatusCheckEdit.Properties.Caption = "Payment Status:";
            this.paymentStatusCheckEdit.Size = new Size(109, 19);
            this.paymentStatusCheckEdit.TabIndex = 18;
            // 
            // billingStatusCheckedComboBoxEdit
            // 
            this.billingStatusCheckedComboBoxEdit.Enabled = false;
            this.billingStatusCheckedComboBoxEdit.Location = new Point(492, 3);
            this.billingStatusCheckedComboBoxEdit.Name = "billingStatusCheckedComboBoxEdit";
            this.billingStatusCheckedComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.billingStatusCheckedComboBoxEdit.Properties.DataSource = this.billingStatusBindingSource;
            this.billingStatusCheckedComboBoxEdit.Properties.DisplayMember = "DisplayName";
            this.billingStatusCheckedComboBoxEdit.Properties.NullValuePrompt = "[Show All]";
            this.billingStatusCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.billingStatusCheckedComboBoxEdit.Properties.ValueMember = "InternalValue";
            this.billingStatusCheckedComboBoxEdit.Size = new Size(170, 20);
            this.billingStatusCheckedComboBoxEdit.TabIndex = 17;
            // 
            // disbursementTypeCheckEdit
            // 
            this.disbursementTypeCheckEdit.Location = new Point(348, 55);
            this.disbursementTypeCheckEdit.Name = "disbursementTypeCheckEdit";
            this.disbursementTypeCheckEdit.Properties.Caption = "Disbursement Type:";
            this.disbursementTypeCheckEdit.Size = new Size(123, 19);
            this.disbursementTypeCheckEdit.TabIndex = 20;
            // 
            // disbursementTypeCheckedComboBoxEdit
            // 
            this.disbursementTypeCheckedComboBoxEdit.Enabled = false;
            this.disbursementTypeCheckedComboBoxEdit.Location = new Point(492, 55);
            this.disbursementTypeCheckedComboBoxEdit.Name = "disbursementTypeCheckedComboBoxEdit";
            this.disbursementTypeCheckedComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.disbursementTypeCheckedComboBoxEdit.Properties.DataSource = this.disbursementTypeBindingSource;
            this.disbursementTypeCheckedComboBoxEdit.Properties.DisplayMember = "DisplayName";
            this.disbursementTypeCheckedComboBoxEdit.Properties.NullValuePrompt = "[Show All]";
            this.disbursementTypeCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.disbursementTypeCheckedComboBoxEdit.Properties.ValueMember = "InternalValue";
            this.disbursementTypeCheckedComboBoxEdit.Size = new Size(170, 20);
            this.disbursementTypeCheckedComboBoxEdit.TabIndex = 21;
            // 
            // disbursementTypeBindingSource
            // 
            this.disbursementTypeBindingSource.DataSource = typeof(DisbursementTypeInfo);
            // 
            // responsiblePersonCheckEdit
            // 
            this.responsiblePersonCheckEdit.Location = new Point(14, 133);
            this.responsiblePersonCheckEdit.Name = "responsiblePersonCheckEdit";
            this.responsiblePersonCheckEdit.Properties.Caption = "Responsible Person:";
            this.responsiblePersonCheckEdit.Size = new Size(123, 19);
            this.responsiblePersonCheckEdit.TabIndex = 12;
            // 
            // responsiblePersonButtonEdit
            // 
            this.responsiblePersonButtonEdit.Enabled = false;
            this.responsiblePersonButtonEdit.Location = new Point(143, 133);
            this.responsiblePersonButtonEdit.Name = "responsiblePersonButtonEdit";
            this.responsiblePersonButtonEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.responsiblePersonButtonEdit.Size = new Size(183, 20);
            this.responsiblePersonButtonEdit.TabIndex = 13;
            // 
            // receivedComboBoxEdit
            // 
            this.receivedComboBoxEdit.EditValue = "Received in full";
            this.receivedComboBoxEdit.Location = new Point(492, 109);
            this.receivedComboBoxEdit.Name = "receivedComboBoxEdit";
            this.receivedComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.receivedComboBoxEdit.Properties.Items.AddRange(new object[] {
            "Received in full",
            "Outstanding"});
            this.receivedComboBoxEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.receivedComboBoxEdit.Size = new Size(170, 20);
            this.receivedComboBoxEdit.TabIndex = 23;
            // 
            // receivedCheckEdit
            // 
            this.receivedCheckEdit.Location = new Point(348, 108);
            this.receivedCheckEdit.Name = "receivedCheckEdit";
            this.receivedCheckEdit.Properties.Caption = "Received:";
            this.receivedCheckEdit.Size = new Size(123, 19);
            this.receivedCheckEdit.TabIndex = 22;
            // 
            // showListingCheckEdit
            // 
            this.showListingCheckEdit.Location = new Point(348, 160);
            this.showListingCheckEdit.Name = "showListingCheckEdit";
            this.showListingCheckEdit.Properties.Caption = "Show Disbursement Listing";
            this.showListingCheckEdit.Size = new Size(176, 19);
            this.showListingCheckEdit.TabIndex = 26;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new Point(350, 137);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(48, 13);
            this.labelControl1.TabIndex = 24;
            this.labelControl1.Text = "Group By:";
            // 
            // groupByComboBoxEdit
            // 
            this.groupByComboBoxEdit.EditValue = "Responsible Person";
            this.groupByComboBoxEdit.Location = new Point(492, 135);
            this.groupByComboBoxEdit.Name = "groupByComboBoxEdit";
            this.groupByComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.groupByComboBoxEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.groupByComboBoxEdit.Size = new Size(170, 20);
            this.groupByComboBoxEdit.TabIndex = 25;
            // 
            // actingPersonButtonEdit
            // 
            this.actingPersonButtonEdit.Enabled = false;
            this.actingPersonButtonEdit.Location = new Point(143, 159);
            this.actingPersonButtonEdit.Name = "actingPersonButtonEdit";
            this.actingPersonButtonEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.actingPersonButtonEdit.Size = new Size(183, 20);
            this.actingPersonButtonEdit.TabIndex = 15;
            // 
            // actingPersonCheckEdit
            // 
            this.actingPersonCheckEdit.Location = new Point(14, 159);
            this.actingPersonCheckEdit.Name = "actingPersonCheckEdit";
            this.actingPersonCheckEdit.Properties.Caption = "Acting Person:";
            this.actingPersonCheckEdit.Size = new Size(123, 19);
            this.actingPersonCheckEdit.TabIndex = 14;
            // 
            // dateRangeCheckEdit
            // 
            this.dateRangeCheckEdit.EditValue = true;
            this.dateRangeCheckEdit.Location = new Point(15, 30);
            this.dateRangeCheckEdit.Name = "dateRangeCheckEdit";
            this.dateRangeCheckEdit.Properties.Caption = "Date Range:";
            this.dateRangeCheckEdit.Size = new Size(109, 19);
            this.dateRangeCheckEdit.TabIndex = 2;
            // 
            // disbursementCategoryCheckedComboBoxEdit
            // 
            this.disbursementCategoryCheckedComboBoxEdit.Enabled = false;
            this.disbursementCategoryCheckedComboBoxEdit.Location = new Point(492, 82);
            this.disbursementCategoryCheckedComboBoxEdit.Name = "disbursementCategoryCheckedComboBoxEdit";
            this.disbursementCategoryCheckedComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.disbursementCategoryCheckedComboBoxEdit.Properties.DataSource = this.disbursementCategoryBindingSource;
            this.disbursementCategoryCheckedComboBoxEdit.Properties.DisplayMember = "DisbursementCategoryName";
            this.disbursementCategoryCheckedComboBoxEdit.Properties.NullValuePrompt = "[Show All]";
            this.disbursementCategoryCheckedComboBoxEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.disbursementCategoryCheckedComboBoxEdit.Properties.ValueMember = "DisbursementCategoryID";
            this.disbursementCategoryCheckedComboBoxEdit.Size = new Size(170, 20);
            this.disbursementCategoryCheckedComboBoxEdit.TabIndex = 28;
            // 
            // disbursementCategoryCheckEdit
            // 
            this.disbursementCategoryCheckEdit.Location = new Point(348, 82);
            this.disbursementCategoryCheckEdit.Name = "disbursementCategoryCheckEdit";
            this.disbursementCategoryCheckEdit.Properties.Caption = "Disbursement Category:";
            this.disbursementCategoryCheckEdit.Size = new Size(138, 19);
            this.disbursementCategoryCheckEdit.TabIndex = 27;
            // 
            // disbursementCategoryBindingSource
            // 
            this.disbursementCategoryBindingSource.AllowNew = false;
            this.disbursementCategoryBindingSource.DataSource = typeof(DisbursementCategory);
            // 
            // DisbursementListReportParameterView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.disbursementCategoryCheckedComboBoxEdit);
            this.Controls.Add(this.disbursementCategoryCheckEdit);
            this.Controls.Add(this.dateRangeCheckEdit);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.groupByComboBoxEdit);
            this.Controls.Add(this.receivedComboBoxEdit);
            this.Controls.Add(this.actingPersonCheckEdit);
            this.Controls.Add(this.responsiblePersonCheckEdit);
            this.Controls.Add(this.actingPersonButtonEdit);
            this.Controls.Add(this.responsiblePersonButtonEdit);
            this.Controls.Add(this.billingStatusCheckedComboBoxEdit);
            this.Controls.Add(this.disbursementTypeCheckedComboBoxEdit);
            this.Controls.Add(this.paymentStatusComboBoxEdit);
            this.Controls.Add(this.matterCheckEdit);
            this.Controls.Add(this.showListingCheckEdit);
            this.Controls.Add(this.receivedCheckEdit);
            this.Controls.Add(this.disbursementTypeCheckEdit);
            this.Controls.Add(this.matterButtonEdit);
            this.Controls.Add(this.paymentStatusCheckEdit);
            this.Controls.Add(this.billingStatusCheckEdit);
            this.Controls.Add(this.supplierCheckEdit);
            this.Controls.Add(this.clientCheckEdit);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.divisionLookUpEdit);
            this.Controls.Add(this.endDateEdit);
            this.Controls.Add(this.startDateEdit);
            this.Controls.Add(this.toLabel);
            this.Controls.Add(this.clientButtonEdit);
            this.Controls.Add(this.supplierButtonEdit);
            this.MinimumSize = new Size(739, 194);
            this.Name = "DisbursementListReportParameterView";
            this.Size = new Size(739, 194);
            ((ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((ISupportInitialize)(this.supplierButtonEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.endDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.endDateEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.startDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.startDateEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((ISupportInitialize)(this.paymentStatusBindingSource)).EndInit();
            ((ISupportInitialize)(this.accountsBindingSource)).EndInit();
            ((ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.supplierCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.billingStatusBindingSource)).EndInit();
            ((ISupportInitialize)(this.matterCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.matterButtonEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.billingStatusCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.paymentStatusComboBoxEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.paymentStatusCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.billingStatusCheckedComboBoxEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.disbursementTypeCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.disbursementTypeCheckedComboBoxEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.disbursementTypeBindingSource)).EndInit();
            ((ISupportInitialize)(this.responsiblePersonCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.responsiblePersonButtonEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.receivedComboBoxEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.receivedCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.showListingCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.groupByComboBoxEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.actingPersonButtonEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.actingPersonCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.dateRangeCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.disbursementCategoryCheckedComboBoxEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.disbursementCategoryCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.disbursementCategoryBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
