/*
 * Builds the introducer report by reusing the WIP billing collection service operation. The
 * controller maps introducer criteria onto that operation's criteria, fetches the data, and then
 * post-processes it on the client. It removes rows whose amounts are all effectively zero and adds
 * per-department shares of fees and WIP. ParameterView, PrepareCriteria, Execute and DisplayReport
 * pass state through the criteria and data fields, so they must run in that order.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;

using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Accounting.Interface.DataTypes;

using LANBEREX.WebService.ServiceContracts;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class IntroducerReportController : XtraReportController
    {
        private IntroducerReportParameterView _view;
        private IntroducerReport _report;
        private IntroducerReportCriteria criteria;
        /// <summary>
        /// Holds the WIP billing collection data type, because Execute obtains the introducer
        /// report from that operation.
        /// </summary>
        private FeeEarnerWIPBillingCollectionReportData data;

        public override object ParameterView
        {
            get 
            {
                if (_view == null)
                {
                    _view = this.WorkItem.SmartParts.AddNew<IntroducerReportParameterView>();
                }  
                return _view; 
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = this.ConstructReport<IntroducerReport>(this.ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            if ( _view != null && _view.ValidateChildren() )
            {
                this.criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // Only the period, introducer, and details flag come from the form. Time resolution is
            // always set to Invoice.
            this.data = this.AccountingService.GetFeeEarnerWIPBillingCollectionReport(
                new LANBEREX.Accounting.Interface.DataTypes.FeeEarnerWIPBillingCollectionReportCriteria()
                {
                    Period = criteria.Period,
                    ClientIntroducerID = criteria.ClientIntroducerID,
                    ShowDetails = criteria.ShowDetails,
                    TimeResolution = LANBEREX.Infrastructure.Library.TimeResolution.Invoice,
                });
            // The grouping is stored on the data as its display name text, not as the enum value.
            this.data.GroupBy = criteria.Grouping.GetDisplayName();

            // Keeps a row if any of its four amounts is non-zero after rounding to two decimals.
            // For example, a row with ChargeableValue 0.004 and the other amounts zero is removed,
            // while a row with BilledFees 0.01 is kept.
            this.data.Rows = this.data.Rows.Where(r =>
                Math.Round(r.ChargeableValue, 2) != 0 ||
                Math.Round(r.BilledFees, 2) != 0 ||
                Math.Round(r.DebtorBalance, 2) != 0 ||
                Math.Round(r.CollectedFees, 2) != 0).ToList();

            // Both totals are taken after filtering, so removed rows never count toward the
            // department shares.
            var totalFees = data.Rows.Sum(r => r.BilledFees);
            var totalWip = data.Rows.Sum(r => r.ChargeableValue);

            // Groups rows by trimmed department name, so " Tax" and "Tax" merge, and null
            // departments fall into the empty-string group. Each share is a fraction, not a
            // percentage: 250 billed out of 1000 total gives PercentFee 0.25. When a total is
            // zero, the share is null to avoid dividing by zero.
            data.DepartmentSummaries = data.Rows.GroupBy(dp => dp.FeeEarnerDepartment?.Trim()
                ?? String.Empty)
            .Select(gp => new FeeEarnerPerformanceReportDepartmentRow()
            {
                DepartmentName = gp.Key,
                PercentFee = totalFees != 0 ? gp.Sum(r => r.BilledFees) / totalFees : null,
                PercentWIP = totalWip != 0 ? gp.Sum(r => r.ChargeableValue) / totalWip : null
            }).ToList();
        }

        public override void DisplayReport(ReportContext context)
        {
            // Display options are read from the current criteria, so they match the fetched data
            // only if PrepareCriteria has not run again since Execute.
            _report.ShowDetails = criteria.ShowDetails;
            _report.Grouping = criteria.Grouping;
             _report.SetData(this.data);
        }

        #region IReportController

        public override object Report
        {
            get { return _report; }
        }

        #endregion

        #region web service access
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        #endregion

    }
}
