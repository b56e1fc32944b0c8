/*
 * Builds audit search criteria from a date range and an optional employee filter. The constructor
 * ties the employee checkbox to whether the employee editor is enabled. OnLoad registers an
 * EmployeeSelector with the WorkItem and sets the range to the current calendar month.
 * ValidateChildren rejects a checked filter with no employee. GetCriteria reads the editors into
 * an AuditEntryCriteria.
 */
using System;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.SmartParts;
using WebSvc = LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;

namespace SelbeRa.SmartClient.Accounting.Report.Views {
    [SmartPart]
    public partial class WIPAuditReportParameterView : ReportParameterView
    {
        public WIPAuditReportParameterView() {
            InitializeComponent();
            // Checking or unchecking writes straight to the editor's Enabled property, so the
            // editor, which starts disabled, follows the box.
            employeeCheckEdit.DataBindings.Add("Checked", employeeButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            EmployeeSelector employeeSelector = new EmployeeSelector(employeeButtonEdit);
            this.WorkItem.Items.Add(employeeSelector);

            // For any day in a 30-day month, the range runs from the 1st to the 30th: first day
            // plus one month, minus one day.
            var minDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, DateTimeKind.Local);
            minDateEdit.DateTime = minDate.Date;
            maxDateEdit.DateTime = minDate.Date.AddMonths(1).AddDays(-1);
        }

        public override bool ValidateChildren()
        {
            // Clearing first drops errors left by an earlier validation pass.
            ErrorProvider.ClearErrors();
            var isValid = base.ValidateChildren();

            if (employeeCheckEdit.Checked && (employeeButtonEdit.EditValue == null))
            {
                ErrorProvider.SetError(employeeButtonEdit, "Please specify a valid fee earner");
                isValid = false;
            }

            return isValid;
        }

        public AuditEntryCriteria GetCriteria()
        {
            // A cleared date editor passes null. UserID stays null unless the box is checked and
            // an employee is set.
            var criteria = new AuditEntryCriteria
            {
                MinDateTime = (DateTime?)minDateEdit.EditValue,
                MaxDateTime = (DateTime?)maxDateEdit.EditValue,
                UserID = employeeCheckEdit.Checked && employeeButtonEdit.EditValue != null
                    ? ((FormattedEmployee)employeeButtonEdit.EditValue).EmployeeID
                    : default(long?)
            };
            return criteria;
        }

        /// <summary>
        /// Set by the CompositeUI container through the ServiceDependency attribute.
        /// </summary>
        [ServiceDependency]
        public WebSvc.IBusinessCoreService BusinessCoreService { get; set; }
    }
}
