/*
 * Builds the search criteria for the disbursement list report from a panel of optional filters.
 * The constructor binds each filter's editor to its check box, so ticking a box switches its
 * editor on, and it sets the default dates. OnLoad then fills the division list, the status and
 * type lists and the pickers, which need the injected services and the WorkItem. Picking a
 * division reloads the account list. GetCriteria passes on only the ticked filters, and
 * ValidateChildren rejects supplier text that did not resolve to a supplier.
 */
using SelbeRa.Accounting.Resources;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Reports;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System;
using System.Linq;
using System.Windows.Forms;
using log4net.Repository.Hierarchy;
using Microsoft.Practices.CompositeUI.WinForms;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// View for the ReportParameterView class
    /// </summary>
    [SmartPart]
    public partial class DisbursementListReportParameterView : ReportParameterView
    {
        /// <summary>
        /// Holds the office journal of the division last chosen; LoadAccounts sets it each time a
        /// division is picked.
        /// </summary>
        private Journal selectedJournal;

        /// <summary>
        /// Filled by injection before OnLoad runs; LoadAccounts uses it to find accounting
        /// divisions, journals and account categories.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Used in OnLoad to fetch the divisions for the division lookup.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        /// <summary>
        /// Turns the journal returned by AccountingService into the client Journal type in
        /// LoadAccounts.
        /// </summary>
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// CTOR
        /// </summary>
        public DisbursementListReportParameterView()
        {
            // Must run first, because it creates every control that the bindings below refer to.
            this.InitializeComponent();

            // These two bindings run the other way: the check box's Checked follows the combo's
            // Enabled. With OnPropertyChanged, ticking the box writes back to Enabled, so the pair
            // still toggles together.
            billingStatusCheckEdit.DataBindings.Add("Checked",billingStatusCheckedComboBoxEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            paymentStatusCheckEdit.DataBindings.Add("Checked",paymentStatusComboBoxEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            
            // Each editor's Enabled follows its check box, so an unticked filter cannot be edited.
            supplierButtonEdit.DataBindings.Add("Enabled", supplierCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
            responsiblePersonButtonEdit.DataBindings.Add("Enabled", responsiblePersonCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
            actingPersonButtonEdit.DataBindings.Add("Enabled", actingPersonCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
            clientButtonEdit.DataBindings.Add("Enabled", clientCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
            matterButtonEdit.DataBindings.Add("Enabled", matterCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
            disbursementTypeCheckedComboBoxEdit.DataBindings.Add("Enabled", disbursementTypeCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
            receivedComboBoxEdit.DataBindings.Add("Enabled", receivedCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);

            // One date-range box enables both date editors. It starts ticked in the designer, so
            // the dates are active at first.
            startDateEdit.DataBindings.Add("Enabled",dateRangeCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
            endDateEdit.DataBindings.Add("Enabled",dateRangeCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);

            // Defaults to the month so far: on 17 March the range is 1 March to 17 March.
            startDateEdit.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, DateTimeKind.Local);
            endDateEdit.DateTime = DateTime.Today;

            //Dynamic Caption
            actingPersonCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";
            // The caption comes from resources, so the label can differ from the designer's text.
            responsiblePersonCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Runs at load rather than in the constructor, because the injected services are
            // needed.
            var divisions = BusinessCoreService.FindDivisions(null).ToList();
            // Puts one null entry ahead of the divisions, so the list has an empty choice; a null
            // EditValue leaves DivisionID null in GetCriteria.
            divisionsBindingSource.DataSource = (new Division[1]).Concat(divisions).ToList();
            divisionLookUpEdit.EditValue = null;

            // Each selector is given its button edit and added to the WorkItem's SmartParts.
            // GetCriteria later reads that edit's EditValue as the matching formatted entity.
            var supplierSelector = new SupplierSelector(supplierButtonEdit);
            WorkItem.SmartParts.Add(supplierSelector);

            var clientSelector = new ClientSelector(clientButtonEdit);
            WorkItem.SmartParts.Add(clientSelector);

            var matterSelector = new MatterSelector(matterButtonEdit);
            WorkItem.SmartParts.Add(matterSelector);

            var responsiblePersonSelector = new EmployeeSelector(responsiblePersonButtonEdit);
            WorkItem.SmartParts.Add(responsiblePersonSelector);

            var actingPersonSelector = new EmployeeSelector(actingPersonButtonEdit);
            WorkItem.SmartParts.Add(actingPersonSelector);

            billingStatusBindingSource.DataSource = EnumUtils.ToBindingList<BillingStatusType, BillingStatusTypeInfo>();
            // Only the payment statuses whose Value is 0, 1 or 3 are offered.
            var paymentStatusTypeInfoCollection = EnumUtils.ToBindingList<PaymentStatusType, PaymentStatusTypeInfo>().Where(pi => pi.Value == 3 || pi.Value == 1 || pi.Value == 0).ToList();
            paymentStatusBindingSource.DataSource = paymentStatusTypeInfoCollection;

            // The data source is set before the loop, so GetItems already holds the disbursement
            // type items to tick.
            disbursementTypeBindingSource.DataSource = EnumUtils.ToBindingList<DisbursementType, DisbursementTypeInfo>();
            foreach (CheckedListBoxItem item in disbursementTypeCheckedComboBoxEdit.Properties.GetItems().Cast<CheckedListBoxItem>())
            {
                // Ticks only the first Disbursement item, then stops.
                if ((DisbursementType)item.Value == DisbursementType.Disbursement)
                {
                    item.CheckState = CheckState.Checked;
                    break;
                }
            }
            // The type filter is forced on and the box is disabled, so it cannot be unticked.
            // GetCriteria therefore always sends DisbursementTypes.
            disbursementTypeCheckEdit.Checked = true;
            disbursementTypeCheckEdit.Enabled = false;
        }

        private void divisionLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Any change of division, including a change back to null, goes through LoadAccounts.
            LoadAccounts();
        }

        private void LoadAccounts()
        {
            // A null or non-long value, such as the empty choice, leaves the accounts and
            // selectedJournal as they were.
            var divisionId = divisionLookUpEdit.EditValue as long?;
            if (divisionId == null)
                return;

            // Single throws if no accounting division, or more than one, matches the chosen
            // division.
            var division = AccountingService.FindAccountingDivisions().Single(dv => dv.Division.DivisionID == divisionId.Value);
            var journalId = division.AccountingDivision.OfficeJournalID;
            selectedJournal = EntityTranslatorService.Translate<Journal>(AccountingService.GetJournal(journalId));

            // Wraps each account of the office journal as a list node, so journal accounts and
            // account categories fit in one list.
            var journalAccounts = selectedJournal.JournalAccounts.Select(ja => new AccountListNode(new FormattedAccount(ja.Account))).ToList();

            var accountCategories = AccountingService.FindAccountCategories().Select(ac => new AccountListNode(ac)).ToList();

            // Union drops entries that compare equal, then the combined list replaces the accounts
            // data source.
            var resultingList = journalAccounts.Union(accountCategories).ToList();
            accountsBindingSource.DataSource = resultingList;
        }

        /// <summary>
        /// The criteria of the report: the division, each filter whose box is ticked (supplier, client, matter,
        /// responsible and acting person, the period, the payment and billing statuses, the disbursement types,
        /// received in full or outstanding), with the disbursements listed.
        /// </summary>
        public LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.DisbursementsReportCriteria GetCriteria()
        {
            // A filter whose box is unticked is sent as null. ShowOnlyReceipted is true for index
            // 0 ("Received in full"), false for "Outstanding" and null when unticked; ShowListing
            // is always true.
            return new LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.DisbursementsReportCriteria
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
                ShowOnlyReceipted = receivedCheckEdit.Checked ? receivedComboBoxEdit.SelectedIndex == 0 : null,
                ShowListing = true
            };
        }

        /// <summary>
        /// Returns the Value of each ticked item. If the box is ticked but no item is chosen,
        /// GetCriteria sends an empty array, not null.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<object> CheckedValues(CheckedComboBoxEdit edit)
        {
            return edit.Properties.Items.Cast<CheckedListBoxItem>().Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value);
        }

        #region ValidateChildren
        /// <summary>
        /// Validates the form before processing a report
        /// </summary>
        /// <returns></returns>
        public override bool ValidateChildren()
        {
            // Clears earlier errors first, so an error fixed since the last run no longer shows.
            this.ErrorProvider.ClearErrors();

            // Base validation runs first; the supplier check below can only turn a passing result
            // into a failure.
            bool returnValue = base.ValidateChildren();

            // Supplier text that did not resolve to a FormattedSupplier is an error, whether or
            // not the supplier box is ticked. Empty text passes.
            if (!(this.supplierButtonEdit.EditValue is FormattedSupplier))
                if (!string.IsNullOrEmpty(this.supplierButtonEdit.Text))
                {
                    this.ErrorProvider.SetError(this.supplierButtonEdit, "Please specify a valid supplier, or nothing");
                    returnValue = false;
                }

            return returnValue;
        }
        #endregion
    }
}
