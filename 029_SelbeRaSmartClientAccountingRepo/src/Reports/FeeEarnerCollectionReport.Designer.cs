using DevExpress.XtraReports.UI;
using LANBEREX.Accounting.Interface.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    // The fee earner collection report's layout was not shipped. In its plainest form: its title and criteria, a line
    // for each fee earner's row (the month, number, name, department and target), under the grouping's month or
    // department when the grouping names one, and the row's matters under it when the details are shown.
    public partial class FeeEarnerCollectionReport
    {
        private readonly XRLabel criteriaLabel = new XRLabel();
        private readonly GroupHeaderBand groupHeader = new GroupHeaderBand();
        private readonly DetailReportBand mattersBand = new DetailReportBand { DataMember = "Rows.Matters" };

        public FeeEarnerCollectionReport()
        {
            var header = new ReportHeaderBand();
            header.Controls.Add(new XRLabel { Text = "Fee Earner Collection Report" });
            header.Controls.Add(criteriaLabel);
            var detail = new DetailBand();
            foreach (string field in new[] { "MonthPeriod", "FeeEarnerNumber", "FeeEarnerName", "FeeEarnerDepartment", "FeeEarnerAdjustedBillingTarget" })
                detail.Controls.Add(Bound("Rows." + field));
            var matterDetail = new DetailBand();
            matterDetail.Controls.Add(Bound("Rows.Matters.MatterID"));
            mattersBand.Bands.Add(matterDetail);
            Bands.AddRange(new Band[] { header, groupHeader, detail, mattersBand });
        }

        public bool ShowDetails { get; set; }

        public FeeEarnerCollectionReportGrouping GroupBy { get; set; }

        public void SetData(FeeEarnerCollectionReportData data)
        {
            criteriaLabel.Text = string.Format("{0:d} to {1:d}  {2}", data.CriteriaPeriodStart, data.CriteriaPeriodEnd, data.GroupBy);
            string groupField = GroupBy == FeeEarnerCollectionReportGrouping.FeeEarner ? null
                : GroupBy == FeeEarnerCollectionReportGrouping.DepartmentThenByFeeEarner ? "Rows.FeeEarnerDepartment" : "Rows.MonthPeriod";
            if (groupField != null)
            {
                groupHeader.GroupFields.Add(new GroupField(groupField));
                groupHeader.Controls.Add(Bound(groupField));
            }
            mattersBand.Visible = ShowDetails;
            DataSource = data;
            DataMember = "Rows";
            CreateDocument();
        }

        private static XRLabel Bound(string field)
        {
            var label = new XRLabel();
            label.DataBindings.Add(new XRBinding("Text", null, field));
            return label;
        }
    }
}
