/*
 * Produces the WIP billing collection report. ParameterView creates the criteria form on first
 * read, and PrepareCriteria stores validated criteria from it. Execute fetches the data from the
 * accounting service and labels it with the grouping's display name. DisplayReport applies the
 * details and grouping options, sets the data, and builds the pages. The criteria and data fields
 * carry state between these steps, so each one expects the earlier ones to have run.
 */
using System.Threading;
using System.Windows.Forms;

using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;

using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Accounting.Interface.DataTypes;

using LANBEREX.WebService.ServiceContracts;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class WIPBillingCollectionReportController : XtraReportController
    {
        private WIPBillingCollectionReportParameterView _view;
        private WIPBillingCollectionReport _report;
        /// <summary>
        /// Criteria and data use the accounting interface types, fully qualified here; the
        /// introducer report uses the same types.
        /// </summary>
        private LANBEREX.Accounting.Interface.DataTypes.FeeEarnerWIPBillingCollectionReportCriteria _criteria;
        private LANBEREX.Accounting.Interface.DataTypes.FeeEarnerWIPBillingCollectionReportData _reportData;

        public override object ParameterView
        {
            get 
            {
                if (_view == null)
                {
                    // Created and registered with the work item once; later reads return the same
                    // form.
                    _view = this.WorkItem.SmartParts.AddNew<WIPBillingCollectionReportParameterView>();
                }  
                return _view; 
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = this.ConstructReport<WIPBillingCollectionReport>(this.ReportInfo.ReportName);
        }


        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false and keeps the previous criteria when the form is missing or a child
            // control fails validation.
            if ( _view != null && _view.ValidateChildren() )
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken token)
        {
            // Passes the form's criteria to the service unchanged, unlike the introducer report,
            // which builds its own criteria and filters the rows afterwards.
            _reportData = AccountingService.GetFeeEarnerWIPBillingCollectionReport(_criteria);
            // The grouping is stored on the data as display text, while DisplayReport passes the
            // enum value itself to the report.
            _reportData.GroupBy = _criteria.Grouping.GetDisplayName();
        }

        public override void DisplayReport(ReportContext context)
        {
            // Options come from the current criteria at display time, so they match the fetched
            // data only if the criteria have not been replaced since Execute.
            _report.ShowDetails = _criteria.ShowDetails;
            _report.Grouping = _criteria.Grouping;
            _report.SetData(_reportData);
            // CreateDocument follows SetData so the pages are generated from the data and options
            // just applied.
            _report.CreateDocument();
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
