/*
 * Produces the third party return through the same chain of steps, which pass their results to one
 * another only through the four private fields. The parameter view supplies validated criteria,
 * and Execute passes them to the Irish accounting service. DisplayReport hands the returned data
 * to the report that ConstructReport created. Calling DisplayReport before ConstructReport and
 * Execute leaves it with a null report or null data.
 */
using System.Threading;
using IxmeVex.Accounting.Ireland.Client.Views;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;

namespace IxmeVex.Accounting.Ireland.Client.Reports.Controllers
{
    /// <summary>
    /// Drives the third party return: the criteria from its parameter view, the data from the Irish
    /// accounting service, then the report.
    /// </summary>
    public class ThirdPartyReturnReportController : XtraReportController
    {
        private ThirdPartyReturnReportParameterView _view;
        private ThirdPartyReturnReport _report;
        private ThirdPartyReturnReportCriteria _criteria;
        private ThirdPartyReturnReportData _data;

        /// <summary>
        /// The CompositeUI object builder fills this property when it builds the controller, and
        /// only Execute reads it.
        /// </summary>
        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }

        public override object ParameterView
        {
            get { return _view ?? (_view = WorkItem.SmartParts.AddNew<ThirdPartyReturnReportParameterView>()); }
        }

        public override object Report
        {
            get { return _report; }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<ThirdPartyReturnReport>(ReportInfo.ReportName);
        }

        /// <summary>
        /// Reads criteria only from a view that ParameterView has already created and that passes
        /// validation; otherwise it returns false and leaves the previous criteria in place.
        /// </summary>
        public override bool PrepareCriteria(ReportContext context)
        {
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            _data = IrishAccountingService.GetThirdPartyReturnReport(_criteria);
        }

        public override void DisplayReport(ReportContext context)
        {
            // Only the data goes to this report, unlike the fees analysis, which also receives its
            // criteria.
            _report.SetData(_data);
            _report.CreateDocument();
        }
    }
}
