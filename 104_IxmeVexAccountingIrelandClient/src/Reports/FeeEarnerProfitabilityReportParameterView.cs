/*
 * Lets the user choose a period and optional fee earner, client and department filters for the
 * fee-earner profitability report, then turns them into a criteria object. On load it attaches an
 * employee picker to the fee-earner editor and sets the period to the current calendar month. A
 * filter counts only while its check box is ticked. The controller calls GetCriteria only after
 * ValidateChildren has passed.
 */
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using System;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.Views;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    [SmartPart]
    public partial class FeeEarnerProfitabilityReportParameterView : ReportParameterView
    {
        public FeeEarnerProfitabilityReportParameterView()
        {
            this.InitializeComponent();

            // Checked is bound to the fee-earner editor's Enabled property and updates on every
            // change, so ticking the box enables the editor.
            this.employeeCheckEdit.DataBindings.Add("Checked", this.employeeButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Register event handlers for pickers
            EmployeeSelector employeeSelector = new EmployeeSelector(this.employeeButtonEdit);
            // Registers the picker with the view's work item so that it works on the fee-earner
            // editor.
            this.WorkItem.Items.Add(employeeSelector);

            // Example: on 15 March the period becomes 1 March to 31 March, because the end date is
            // the first of the next month minus one day.
            DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, DateTimeKind.Local);
            this.minDateEdit.DateTime = month.Date;
            this.maxDateEdit.DateTime = month.Date.AddMonths(1).AddDays(-1);
        }

        /// <summary>
        /// Validates the contained Controls.
        /// </summary>
        public override bool ValidateChildren()
        {
            // Errors from an earlier attempt are cleared first, so only failures from this pass
            // are shown.
            this.ErrorProvider.ClearErrors();

            return base.ValidateChildren();
        }

        [Microsoft.Practices.CompositeUI.ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IBusinessCoreService BusinessCoreService { get; set; }

        [Microsoft.Practices.CompositeUI.ServiceDependency]
        public LANBEREX.SmartClient.Accounting.Interface.Services.IAccountingClientService AccountingClientService { get; set; }

        [Microsoft.Practices.CompositeUI.ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IAccountingService AccountingService { get; set; }

        [Microsoft.Practices.CompositeUI.ServiceDependency]
        public LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService EntityTranslatorService { get; set; }

        private void labelControl4_Click(object sender, EventArgs e)
        {

        }

        private void FeeEarnerProfitabilityReportParameterView_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The criteria the editors hold: the period, and each filter whose box is ticked and
        /// whose editor holds a value.
        /// </summary>
        public FeesInvoicedTimeRecordedReportCriteria GetCriteria()
        {
            // A ticked box whose editor is empty, or holds a value of another type, still yields
            // null because the as cast fails.
            return new FeesInvoicedTimeRecordedReportCriteria
            {
                From = this.minDateEdit.DateTime,
                To = this.maxDateEdit.DateTime,
                FeeEarnerID = this.employeeCheckEdit.Checked ? (this.employeeButtonEdit.EditValue as FormattedEmployee)?.EmployeeID : null,
                ClientID = this.clientCheckEdit.Checked ? (this.clientButtonEdit.EditValue as FormattedClient)?.ClientID : null,
                Department = this.departmentCheckEdit.Checked ? this.departmentComboBoxEdit.EditValue as string : null
            };
        }
    }
}
