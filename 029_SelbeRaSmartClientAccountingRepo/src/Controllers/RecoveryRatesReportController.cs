/*
 * Builds the recovery rates report from the fee earner WIP billing collection data returned by the
 * accounting service. Execute copies the criteria values echoed in the result into the report's
 * header fields. It then turns each service row into a report row with rounded amounts and zeroes
 * the amounts on repeated matter rows. DisplayReport applies the grouping chosen in the parameter
 * view and renders. _parameter, filled by PrepareCriteria, supplies both the search criteria for
 * Execute and the grouping for DisplayReport.
 */
using System;

using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Interface.Services;
using SelbeRa.SmartClient.Accounting.Report.Views;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using LANBEREX.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using SelbeRa.SmartClient.Accounting.Report.ReportParameterEntities;
using System.Linq;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.DataTypes;

using DevExpress.Utils.Extensions;
using LANBEREX.Infrastructure.Library;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class RecoveryRatesReportController : XtraReportController
    {
        private RecoveryRatesReportParameterView _view;
        private RecoveryRatesReport _report = null;
        private RecoveryRatesReportParameter _parameter = null;
        private RecoveryRatesReportData _reportData = null;


        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }


        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<RecoveryRatesReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<RecoveryRatesReport>(this.ReportInfo.ReportName);
        }

        public override object Report
        {
            get { return _report; }
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            if (_view != null && _view.ValidateChildren())
            {
                _parameter = _view.GetCriteria();

                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            var result = AccountingService.GetFeeEarnerWIPBillingCollectionReport(_parameter.SearchCriteria);

            // Department names are trimmed, and a null department stays null through the
            // conditional access.
            _reportData = new RecoveryRatesReportData()
            {
                ClientName = result.CriteriaClientName,
                DepartmentName = result.CriteriaDepartment?.Trim(),
                DivisionName = result.CriteriaDivisionName,
                FeeEarnerName = result.CriteriaFeeEarner,
                MatterNumber = result.CriteriaMatterNumber,
                PeriodStart = result.CriteriaPeriodStart,
                PeriodEnd = result.CriteriaPeriodEnd,
            };

            var dataRows = new List<RecoveryRatesReportDataRow>();
            result.Rows.ForEach(r =>
            {
                // When the matter has a title, it is shown in the client column. A null, empty or
                // whitespace-only title falls back to the client name.
                string clientName = string.IsNullOrWhiteSpace(r.MatterTitle) ? r.ClientName : r.MatterTitle;

                var row = new RecoveryRatesReportDataRow()
                {
                    FeeEarnerName = r.FeeEarnerName,
                    MatterID = r.MatterID,
                    MatterTitle = r.MatterTitle,
                    Department = r.FeeEarnerDepartment?.Trim(),
                    DivisionID = r.DivisionID,
                    MatterNumber = r.MatterNumber,
                    ClientID = r.ClientID,
                    ClientName = clientName,
                    WipBilled = Math.Round(r.WIPBilled, 2),
                    WipWrittenOff = Math.Round(r.WrittenOffWIP, 2),
                    FeesBilled = Math.Round(r.BilledFees, 2),
                };

                dataRows.Add(row);
            });

            _reportData.Rows = dataRows.ToArray();

            // Groups rows by matter and keeps the amounts only on the first row of each group, in
            // array order. Every later row in the group gets WipBilled, WipWrittenOff and
            // FeesBilled of 0. For example, with three rows for one matter, rows two and three end
            // at zero, so the matter's amounts count once. Groups are processed in parallel, and
            // each row belongs to exactly one group.
            _reportData.Rows.GroupBy(r => r.MatterID).AsParallel().ForAll(gp => gp.Skip(1).ForEach(i => i.WipBilled = i.WipWrittenOff = i.FeesBilled = 0));
        }

        public override void DisplayReport(ReportContext context)
        {
            // Grouping comes from the parameter captured in PrepareCriteria, not from the fetched
            // data.
            _report.Grouping = _parameter.Grouping;
            _report.SetData(_reportData);
            _report.CreateDocument();
        }

        /// <summary>
        /// The values are explicit and not contiguous, and each EnumInfo text is the label for its
        /// option.
        /// </summary>
        public enum GroupByProperty
        {
            [EnumInfo("Fee Earner")]
            FeeEarner = 0,

            [EnumInfo("Division")]
            Division = 3,

            [EnumInfo("Department")]
            Department = 4,

            [EnumInfo("Client")]
            Client = 5,

            [EnumInfo("Matter")]
            Matter = 6,
        }

        public class GroupByPropertyEnumInfo : EnumInfo
        {
        }
    }
}
