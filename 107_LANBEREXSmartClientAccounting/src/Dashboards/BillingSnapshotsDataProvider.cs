/*
 * Supplies dashboard data on demand. GetData asks the accounting service for the current
 * employee's snapshot on a worker thread, so the caller's thread is not blocked. GetSampleData
 * returns an empty snapshot at once. Neither reads config.
 */
using System.Threading.Tasks;
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using LANBEREX.Infrastructure.Security;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    /// <summary>The signed-in fee earner's billing snapshot (billed, collected and outstanding, this month and last).</summary>
    public class BillingSnapshotsDataProvider : IDashboardDataProvider
    {
        [ServiceDependency]
        public IAccountingService AccountingSvc { get; set; }

        public async Task<object> GetData(string config)
        {
            // Needs a signed-in identity with an employee. The lookup runs on the calling thread
            // before the worker starts.
            var criteria = new DashboardBillingSnapshotCriteria { EmployeeID = BDIdentity.GetCurrent().Employee.EmployeeID };
            return await Task.Run(() => AccountingSvc.GetDashboardBillingSnapshotData(criteria));
        }

        /// <summary>The snapshot's layout with no figures.</summary>
        public Task<object> GetSampleData(string config)
        {
            return Task.FromResult<object>(new DashboardBillingSnapshotData());
        }
    }
}
