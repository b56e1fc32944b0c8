/*
 * Supplies the firm snapshot widget with its data. GetData fetches live figures from the
 * accounting service on a thread-pool thread. GetSampleData returns a fixed
 * DashboardFirmSnapshotData built in memory. Both ignore the config argument.
 */
using Microsoft.Practices.CompositeUI;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using System;
using System.Threading.Tasks;

using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using LANBEREX.WebService.ServiceContracts;
using DevExpress.XtraEditors;
using IxmeVex.Infrastructure.Client.Interface.Views;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    public class FirmSnapshotDataProvider : IDashboardDataProvider
    {
        [ServiceDependency]
        public IAccountingService AccountingSvc { get; set; }

        public async Task<object> GetData(string config)
        {
            // AccountingSvc must be set before this runs, since it is only assigned through the
            // ServiceDependency property.
            return await Task.Run(() => AccountingSvc.GetDashboardFirmSnapshotData());
        }

        /// <summary>
        /// Has no await, so it completes at once. With these figures, billed this month (25000
        /// against 20000) shows green in FirmSnapshotWidget and billed last month (16500 against
        /// 20000) shows red.
        /// </summary>
        public async Task<object> GetSampleData(string config)
        {
            return new DashboardFirmSnapshotData()
            {
                UpdatedOn = DateTime.Now.AddMinutes(-10),
                BilledLastMonthActual = 16500,
                BilledLastMonthBudget = 20000,
                BilledThisMonthActual = 25000,
                BilledThisMonthBudget = 20000,
                CollectedLastMonthActual = 12000,
                CollectedLastMonthBudget = 14500,
                CollectedThisMonthActual = 13520,
                CollectedThisMonthBudget = 14500,
                MattersOpenedThisMonth = 20,
                MattersCompletedThisMonth = 30
            };
        }
    }
}
