/*
 * Wraps service-side aged-disbursement report data in UI objects for a data-bound report. The
 * report object builds one row wrapper per service row and keeps them in a binding list. Each row
 * holds a reference back to the report so it can read the shared age ranges and balance date. Each
 * row places itself in an aging group from its oldest non-zero period and builds a label for that
 * group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class UIAgedDisbursementReportData
    {
        private AgedDisbursementsReportData _reportData;
        private BindingList<UIAgedDisbursementReportDataRow> _rows;

        /// <summary>
        /// Every service row is wrapped once here, so later changes to reportData.Rows do not reach
        /// Rows.
        /// </summary>
        public UIAgedDisbursementReportData(AgedDisbursementsReportData reportData)
        {
            _reportData = reportData;
            _rows = new BindingList<UIAgedDisbursementReportDataRow>(_reportData.Rows.Select(row => new UIAgedDisbursementReportDataRow(this, row)).ToList());
        }

        public string DivisionName { get { return _reportData.DivisionName; } }
        public DateTime BalanceAsAt { get { return _reportData.BalanceAsAt; } }

        public IList<Range<DateTime?>> AgeRanges { get { return _reportData.AgeRanges; } }

        public string ResponsiblePerson { get { return _reportData.ResponsiblePerson; } }
        public string FeeEarner { get { return _reportData.FeeEarner; } }
        public string ActingPerson { get { return _reportData.ActingPerson; } }
        public string Department { get { return _reportData.DepartmentName; } }

        public BindingList<UIAgedDisbursementReportDataRow> Rows { get { return _rows; } }
    }

    /// <summary>
    /// Reads through to the service row, except for the three settable properties at the end.
    /// </summary>
    public class UIAgedDisbursementReportDataRow
    {
        private AgedDisbursementsReportDataRow _row;
        private UIAgedDisbursementReportData _data;

        public UIAgedDisbursementReportDataRow(UIAgedDisbursementReportData report, AgedDisbursementsReportDataRow row)
        {
            _row = row;
            _data = report;
        }

        public string MatterNumber { get { return _row.MatterNumber; } }

        public string ResponsiblePerson { get { return _row.ResponsiblePerson; } }
        public string ActingPerson { get { return _row.ActingPerson; } }
        public string ActingPersonDepartment { get { return _row.ActingPersonDepartment; } }
        public string FeeEarner { get { return string.Empty; } }

        public string MatterDetails { get { return _row.MatterDetails; } }
        public string ClientName { get { return _row.ClientName; } }
        /// <summary>
        /// Computed from the four period totals rather than read from a stored total.
        /// </summary>
        public decimal TotalDisbursement { get { return AgingPeriod0Total + AgingPeriod1Total + AgingPeriod2Total + AgingPeriod3Total; } }

        public decimal AgingPeriod0Total { get { return _row.AgingPeriod0Total; } }
        public decimal AgingPeriod1Total { get { return _row.AgingPeriod1Total; } }
        public decimal AgingPeriod2Total { get { return _row.AgingPeriod2Total; } }
        public decimal AgingPeriod3Total { get { return _row.AgingPeriod3Total; } }

        /// <summary>
        /// The oldest period with a non-zero amount wins, checked from 3 down. A row with amounts
        /// in periods 1 and 3 gets 3. A row whose four totals are all zero falls to 0.
        /// </summary>
        public int AgingGroupIndex
        {
            get
            {
                if (AgingPeriod3Total != 0)
                    return 3;
                if (AgingPeriod2Total != 0)
                    return 2;
                if (AgingPeriod1Total != 0)
                    return 1;
                return 0;
            }
        }

        /// <summary>
        /// The group index is used to index AgeRanges, so AgeRanges needs an entry at every index
        /// this can return. Min is the earlier date and Max the later one, and both are turned into
        /// day counts back from the balance date.
        /// </summary>
        public string AgingGroupName
        {
            get
            {
                var range = _data.AgeRanges[AgingGroupIndex];
                // Day counts are measured from the report's BalanceAsAt date.
                var balance = _data.BalanceAsAt;

                if (range.Min == null)
                {
                    if (range.Max == null)
                    {
                        return "All Disbursement";
                    }

                    // Example: with Max 90 days before the balance date, the result is "More than
                    // 91 days". The n0 format rounds to a whole number with digit grouping.
                    return string.Format("More than {0:n0} days", ((balance - range.Max.Value).TotalDays) + 1);
                }

                if (range.Max == null)
                {
                    // Example: with Min 30 days before the balance date, the result is "Less than
                    // 30 days".
                    return string.Format("Less than {0:n0} days", (balance - range.Min.Value).TotalDays);
                }


                // Example: with Max 30 days and Min 60 days before the balance date, the result is
                // "Between 31 to 60 days". The +1 keeps the lower bound from overlapping the
                // previous band's upper count.
                return string.Format("Between {0:n0} to {1:n0} days", ((balance - range.Max.Value).TotalDays) + 1, (balance - range.Min.Value).TotalDays);

            }
        }


        public string SupplierName { get { return _row.SupplierName; } }
        public long? DisbursementID { get { return _row.DisbursementID; } }
        public DateTime? EntryDate { get { return _row.EntryDate; } }
        public string Description { get { return _row.Description; } }
        /// <summary>
        /// These three are not copied from the service row, so they hold null or zero until a
        /// caller assigns them.
        /// </summary>
        public string MatterCategory { get; set; }
        public decimal ClientBalance { get; set; }
        public string DisbursementReference { get; set; }

    }
}
