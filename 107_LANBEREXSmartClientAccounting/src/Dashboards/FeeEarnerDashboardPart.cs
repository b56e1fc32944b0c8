/*
 * Acts as both the dashboard part and its own UI, since GetPartUI returns this. LoadData fetches
 * the signed-in employee's snapshot from the accounting service, keeps it in a field and rewrites
 * one label; ReloadData repeats the whole load. OnInit shows a placeholder title until data
 * arrives, and Init and Unload ignore their settings.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    /// <summary>
    /// The dashboard's fee earner part: the signed-in fee earner's billed, collected and
    /// outstanding figures, this month and last, against their budgets.
    /// </summary>
    [SmartPart]
    public class FeeEarnerDashboardPart : UserControl, IDashboardPart, IDashboardPartUI
    {
        private readonly Label figuresLabel = new Label { Dock = DockStyle.Fill };
        /// <summary>
        /// Null until LoadData has run. OnReloadData reads it without a check, so it must follow
        /// LoadData.
        /// </summary>
        private DashboardBillingSnapshotData data;

        public FeeEarnerDashboardPart()
        {
            Width = 360;
            Height = 160;
            Controls.Add(figuresLabel);
        }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public string PartID => "FeeEarner";

        public IDashboardPartUI GetPartUI() => this;

        public void Init(IDictionary<string, object> settings)
        {
        }

        public void LoadData()
        {
            // The service call is synchronous, so the calling thread waits for it.
            data = AccountingService.GetDashboardBillingSnapshotData(new DashboardBillingSnapshotCriteria { EmployeeID = BDIdentity.GetCurrent().Employee.EmployeeID });
            OnReloadData();
        }

        public void ReloadData() => LoadData();

        public void Unload(IDictionary<string, object> settings)
        {
        }

        public void OnInit()
        {
            figuresLabel.Text = "Fee earner";
        }

        public void OnReloadData()
        {
            // N2 gives two decimals with group separators, so 12345.5 shows as 12,345.50. Counts
            // are written with no format.
            figuresLabel.Text = string.Format(
                "Fee earner\nBilled this month: {0:N2} (budget {1:N2}); last month: {2:N2} (budget {3:N2})\n" +
                "Collected this month: {4:N2} (budget {5:N2}); last month: {6:N2} (budget {7:N2})\n" +
                "Outstanding this month: {8} bills, {9:N2}; last month: {10} bills, {11:N2}",
                data.BilledThisMonthActual, data.BilledThisMonthBudget, data.BilledLastMonthActual, data.BilledLastMonthBudget,
                data.CollectedThisMonthActual, data.CollectedThisMonthBudget, data.CollectedLastMonthActual, data.CollectedLastMonthBudget,
                data.OutstandingThisMonthCount, data.OutstandingThisMonthAmount, data.OutstandingLastMonthCount, data.OutstandingLastMonthAmount);
        }
    }
}
