/*
 * Adapts a fee earner summary report for UI binding: the constructor reads the report's rows and
 * date range once, and the rows are exposed as a BindingList so bound controls get list change
 * notifications.
 */
using System;
using System.ComponentModel;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Accounting.Interface.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports {
    public class UIFeeEarnerReviewReportData {
        private BindingList<FeeEarnerSummaryReportDataRow> _rows;
        private Range<DateTime> _dateRange;
     
        public UIFeeEarnerReviewReportData(FeeEarnerSummaryReportData inner) {
            // A null inner fails here with a NullReferenceException, before any field is set.
            _rows = new BindingList<FeeEarnerSummaryReportDataRow>(inner.DataRows);
            _dateRange = inner.DateRange;
        }

        public Range<DateTime> DateRange {
            get {
                return _dateRange;
            }
        }

        public BindingList<FeeEarnerSummaryReportDataRow> DataRows {
            get {
                return _rows;
            }
        }
    }
}
