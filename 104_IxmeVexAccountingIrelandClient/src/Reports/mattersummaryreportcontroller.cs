/*
 * Runs the matter summary report through the XtraReportController steps. The parameter view is
 * created lazily in the WorkItem. PrepareCriteria validates the view and captures the criteria,
 * and Execute fetches the summary data from the Irish accounting service. DisplayReport then
 * translates each matter into a UI summary and passes criteria and data to the report before
 * building its document. Criteria and data sit in fields between calls, so PrepareCriteria runs
 * before Execute, Execute before DisplayReport, and ConstructReport must have set the report
 * first.
 */
#region USING DIRECTIVES

using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using IxmeVex.Accounting.Ireland.Client.Views;
using IxmeVex.Accounting.Ireland.Interface.Services;

#endregion

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class MatterSummaryReportController : XtraReportController
    {
        #region Fields

        private MattersReportParameterView _view;
        private MatterSummaryReport _report;
        private MattersSummaryReportData data;
        private IrishMattersReportCriteria criteria;

        #endregion

        #region Service Properties

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }

        #endregion

        #region Properties

        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    // Built on first access and added to the WorkItem's smart parts, so later
                    // calls return the same view; PrepareCriteria reads _view directly and relies
                    // on this getter having run.
                    _view = WorkItem.SmartParts.AddNew<MattersReportParameterView>();
                }
                return _view;
            }
        }

        public override object Report
        {
            // Null until ConstructReport has run.
            get { return _report; }
        }

        #endregion

        #region Methods

        public override void ConstructReport(ReportContext context)
        {
            // create report based on report filename
            _report = ConstructReport<MatterSummaryReport>(ReportInfo.ReportName);
        }

        public override void DisplayReport(ReportContext context)
        {
            // Keeps the raw result and adds one translated UIMatterAccountSummary per matter in
            // the service's order, so three matters give a list of three.
            var reportData = new UIMatterBillingReportData()
            {
                ReportData = this.data,
                MatterSummaries = data.Matters.Select(sm => EntityTranslatorService.Translate<UIMatterAccountSummary>(sm)).ToList()
            };
            _report.SetData(criteria, reportData);
            _report.CreateDocument();
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // if all are ok, set the criteria
            if (_view.ValidateChildren())
            {
                criteria = _view.GetCriteria();
                return true;
            }

            return false;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // Stores the result for DisplayReport, using whatever criteria PrepareCriteria last
            // captured.
            data = IrishAccountingService.GetMattersSummaryReport(criteria);
        }

        #endregion
    }
}
