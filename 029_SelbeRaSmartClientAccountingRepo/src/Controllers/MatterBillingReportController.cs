/*
 * Runs the matter billing report and defines the data wrapper that matter summary reports bind to.
 * The controller keeps the view, report, criteria and fetched data in fields. PrepareCriteria
 * stores the view's criteria, Execute sends them to the accounting service, and DisplayReport
 * applies the grouping, wraps the result in UIMatterSummaryReportData and builds the document.
 * UIMatterSummaryReportData exposes the report's header fields from the service object and holds
 * the matter summaries translated into client business entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.Threading;
using DevExpress.XtraReports.UI;
using LANBEREX.SmartClient.Accounting.Reports;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Interface.Services;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class MatterBillingReportController : XtraReportController
    {
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        MatterBillingReportParameterView _view = null;
        MatterBillingReport _report;

        LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.MattersReportCriteria criteria;
        LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.MattersSummaryReportData data;

        public override object ParameterView
        {
            get
            {
                // Lazily created once and registered with the work item; PrepareCriteria returns
                // false until this has run.
                if (_view == null)
                    _view = WorkItem.SmartParts.AddNew<MatterBillingReportParameterView>();
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = this.ConstructReport<MatterBillingReport>(this.ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            if (_view != null && _view.ValidateChildren())
            {
                criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            // Grouping is set before SetData and CreateDocument so the document is built with it.
            // It reads the criteria stored by PrepareCriteria.
            _report.GroupBy = criteria.GroupBy;
            // Wrapping happens here, after Execute has filled data, and a fresh wrapper is made on
            // every display.
            _report.SetData(criteria, new UIMatterSummaryReportData(data));
            _report.CreateDocument();
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            data = AccountingService.GetMattersSummaryReport(criteria);
        }

        public override object Report
        {
            get
            {
                return _report;
            }
        }

    }

    /// <summary>
    /// Also constructed by MatterSummaryReportController, which shares this namespace.
    /// </summary>
    public class UIMatterSummaryReportData : LANBEREX.SmartClient.Infrastructure.Interface.Decorator<MattersSummaryReportData>
    {
        /// <summary>
        /// Filled only in OnDecorate; until that runs, MatterSummaries returns null.
        /// </summary>
        private List<LANBEREX.SmartClient.Accounting.BusinessEntities.UIMatterAccountSummary> _matters;
        public UIMatterSummaryReportData(MattersSummaryReportData inner)
            : base(inner) { }

        /// <summary>
        /// Runs base.OnDecorate first. It then fetches the entity translator from the decorator's
        /// own work item services and converts each service matter summary into a
        /// UIMatterAccountSummary, keeping the service order.
        /// </summary>
        protected override void OnDecorate(MattersSummaryReportData inner)
        {
            base.OnDecorate(inner);
            var entityTxSvc = base.WorkItem.Services.Get<IEntityTranslatorService>();

            _matters = base.Inner.Matters
                .Select(sm => entityTxSvc.Translate<LANBEREX.SmartClient.Accounting.BusinessEntities.UIMatterAccountSummary>(sm))
                .ToList();
        }

        public string ClientName => base.Inner.ClientName;

        public string GroupingName => base.Inner.GroupingName;

        public string DivisionName => base.Inner.DivisionName;

        public string MatterDisplayName => base.Inner.MatterDisplayName;

        public string MatterCategory => base.Inner.MatterCategory;

        public string MatterStatuses => base.Inner.MatterStatuses;

        public string ReponsiblePerson => base.Inner.ReponsiblePerson;

        public string ActingPerson => base.Inner.ActingPerson;

        public string AssistingPerson => base.Inner.AssistingPerson;

        public DateTime? TimePeriodStart => base.Inner.TimePeriodStart;

        public DateTime? TimePeriodEnd => base.Inner.TimePeriodEnd;

        public DateTime? OpenPeriodStart => base.Inner.OpenPeriodStart;

        public DateTime? OpenPeriodEnd => base.Inner.OpenPeriodEnd;

        public bool IncludeAllActiveMatters => base.Inner.IncludeAllActiveMatters;

        public decimal? MinWIPValue => base.Inner.MinWIPValue;

        public decimal? MinExpenseValue => base.Inner.MinExpenseValue;

        public decimal? MinExposureValue => base.Inner.MinExposureValue;

        /// <summary>
        /// Returns the translated list itself rather than a copy, so edits to it change what the
        /// report binds to.
        /// </summary>
        public List<LANBEREX.SmartClient.Accounting.BusinessEntities.UIMatterAccountSummary> MatterSummaries => this._matters;

    }
}
