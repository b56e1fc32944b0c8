/*
 * Wraps a WIP report for UI binding, keeping the original report alongside a BindingList of its
 * rows built once in the constructor.
 */
using System.ComponentModel;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    public class UIWIPReportData
    {
        private BindingList<WIPReportDataRow> rows;

        public UIWIPReportData(WIPReportData data)
        {
            this.Report = data;
            // Built only here, so every read of Rows returns this same list.
            rows = new BindingList<WIPReportDataRow>(data.Rows);
        }

        public WIPReportData Report
        {
            get;
            private set;
        }

        public BindingList<WIPReportDataRow> Rows
        {
            get { return rows; }
        }
    }
}
