/*
 * Builds the fee-earner profitability report from fees-invoiced and time-recorded data fetched
 * through the Irish accounting service. The parameter view is created lazily, PrepareCriteria
 * reads validated criteria from it, Execute fetches the rows and merges them into one row per fee
 * earner and matter, and DisplayReport hands that data to the report made by ConstructReport. The
 * criteria, data and report fields carry state between these calls. PrepareCriteria must therefore
 * run before Execute, and DisplayReport needs both ConstructReport and Execute to have run.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LANBEREX.SmartClient.Accounting.Controllers;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class FeeEarnerProfitabilityReportController : XtraReportController
    {
        /// <summary>
        /// Created on the first read of ParameterView. PrepareCriteria dereferences it, so that
        /// property must be read first.
        /// </summary>
        FeeEarnerProfitabilityReportParameterView _view = null;
        FeeEarnerProfitabilityReport _report = null;
        /// <summary>
        /// Set by PrepareCriteria only when the view validates; Execute passes it to the service
        /// unchanged.
        /// </summary>
        FeesInvoicedTimeRecordedReportCriteria criteria;
        /// <summary>
        /// Replaced by Execute with the grouped rows before DisplayReport gives it to the report.
        /// </summary>
        FeesInvoicedTimeRecordedReportData data;

        #region Service dependencies

        [Microsoft.Practices.CompositeUI.ServiceDependency]
        public LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService EntityTranslatorService { get; set; }

        [Microsoft.Practices.CompositeUI.ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }

        #endregion

        public override object ParameterView
        {
            get
            {
                // The view is added to the work item's smart parts once, and the same instance is
                // returned afterwards.
                if (this._view == null)
                {
                    this._view = this.WorkItem.SmartParts.AddNew<FeeEarnerProfitabilityReportParameterView>();
                }
                return this._view;
            }
        }

        public override object Report
        {
            get
            {
                return this._report;
            }
        }

        /// <summary>
        /// Constructs the report
        /// </summary>
        /// <param name="context">The report context</param>
        public override void ConstructReport(ReportContext context)
        {
            this._report = this.ConstructReport<FeeEarnerProfitabilityReport>(this.ReportInfo.ReportName);
        }


        public override void DisplayReport(ReportContext context)
        {
            this._report.SetData(data);
            this._report.CreateDocument();
        }


        /// <summary>
        /// Prepare criteria for filtering report information.
        /// </summary>
        /// <returns></returns>
        public override bool PrepareCriteria(ReportContext context)
        {
            // Validate the user input within the parameter view.
            if (this._view.ValidateChildren())
            {
                this.criteria = this._view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {

            try
            {
                this.data = this.IrishAccountingService.GetFeesInvoicedTimeRecordedReport(this.criteria);


                // Rows with the same fee earner and matter collapse into one row: text fields come
                // from the group's first row and amounts are summed. TimeCleared adds 0 for any
                // row whose difference is null. For example, rows (recorded 5, written off 1) and
                // (3, 1) give TimeRecorded 8, TimeWrittenOff 2 and TimeCleared 6.
                var rows = this.data.Rows.GroupBy(r => new { FeeEarnerID = r.FeeEarnerID, MatterNumber = r.MatterNumber }).Select(x => new FeesInvoicedTimeRecordedReportDataRow()
                {
                    ClientName = x.First().ClientName,
                    ClientNumber = x.First().ClientNumber,
                    Date = x.First().Date,
                    FeeEarnerID = x.Key.FeeEarnerID,
                    FeeEarnerName = x.First().FeeEarnerName,
                    FeesBilled = x.Sum(z => z.FeesBilled),
                    InvoiceNumber = x.First().InvoiceNumber,
                    MatterName = x.First().MatterName,
                    MatterNumber = x.First().MatterNumber,
                    OverUnderRecovery = x.Sum(z => z.OverUnderRecovery),
                    TimeCleared = x.Sum(z => (z.TimeRecorded - z.TimeWrittenOff) ?? 0),
                    TimeRecorded = x.Sum(z => z.TimeRecorded),
                    TimeWrittenOff = x.Sum(z=>z.TimeWrittenOff),
                    Worktype = x.First().Worktype
                });

                // ToList runs the deferred query over the fetched rows before Rows is replaced.
                data.Rows = rows.ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
