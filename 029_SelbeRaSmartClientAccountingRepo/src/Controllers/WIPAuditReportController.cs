using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using Microsoft.Practices.CompositeUI;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    /// <summary>
    /// Controller for the WIP Audit report. It lists audit log entries for work item changes.
    /// </summary>
    public class WIPAuditReportController : XtraReportController
    {
        #region Private Fields

        private Views.WIPAuditReportParameterView _view;
        private Reports.WIPAuditReport _report;

        private AuditEntryCriteria _criteria;
        private AuditEntryData _reportData;

        #endregion

        #region Service Dependencies

        /// <summary>
        /// Gets or sets the business core service.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        #endregion

        /// <summary>
        /// Gets the report parameter view.
        /// </summary>
        public override object ParameterView
        {
            get
            {
                if (_view == null)
                    _view = WorkItem.SmartParts.AddNew<Views.WIPAuditReportParameterView>();

                return _view;
            }
        }

        #region ConstructReport

        /// <summary>
        /// Prepares any services needed to generate the report.
        /// </summary>
        /// <param name="context">The context for the report.</param>
        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<WIPAuditReport>(ReportInfo.ReportName);
        }

        #endregion

        #region PrepareCriteria

        /// <summary>
        /// Prepares any criteria needed to fetch the report data.
        /// </summary>
        /// <param name="context">The context for the report.</param>
        public override bool PrepareCriteria(ReportContext context)
        {
            // Criteria are only taken from a view that exists and validates. Returning false stops
            // the run.
            if ((_view != null) && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        #endregion

        #region Execute

        /// <summary>
        /// Fetches the audit log entries for the report.
        /// </summary>
        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // Whatever event filter the view set, it is overwritten so that only work item entry
            // changes are queried.
            _criteria.EventName = new string[] { "BusinessCore.WorkItemEntryChanged" };
            _reportData = BusinessCoreService.FindAuditLogEntries(_criteria);
        }

        #endregion

        #region DisplayReport

        /// <summary>
        /// Displays the WIP Audit report.
        /// </summary>
        /// <param name="context">The context for the report.</param>
        public override void DisplayReport(ReportContext context)
        {
            // The criteria are passed along with the entries, so the report can show the filter
            // that was used.
            _report.SetData(_criteria, _reportData);
            _report.CreateDocument();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a reference to the report itself.
        /// </summary>
        public override object Report
        {
            get { return _report; }
        }

        #endregion
    }
}
