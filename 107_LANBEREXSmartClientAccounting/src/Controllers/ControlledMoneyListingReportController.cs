/*
 * Runs a controlled-money listing report through the XtraReportController stages. ParameterView
 * supplies the input form, PrepareCriteria turns it into criteria, Execute fetches ledger data
 * from the accounting service, and DisplayReport binds and renders it. The stages share state only
 * through the private fields. So Execute needs a successful PrepareCriteria, and DisplayReport
 * needs ConstructReport and Execute to have run.
 */
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using System.Threading;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class ControlledMoneyListingReportController : XtraReportController
    {
        private ControlledMoneyListingReportParameterView _view;

        public override object ParameterView
        {
            get
            {
                // Created on first read and cached, so later reads return the same view with its
                // entered values.
                if (_view == null)
                {
                    _view = this.WorkItem.SmartParts.AddNew<ControlledMoneyListingReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<ControlledMoneyListingReport>(this.ReportInfo.ReportName);
        }

        public override object Report
        {
            get
            {
                return _report;
            }
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false if the view was never requested or fails validation; _criteria then
            // keeps whatever value it held before.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                // Set after reading the view, so any account type the view chose is overwritten.
                _criteria.AccountType = "ControlledMoney";
                return true;
            }
            return false;
        }


        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            _reportData = this.AccountingService.GetControlledMoneyLedgersReport(_criteria);
        }

        public override void DisplayReport(ReportContext context)
        {
            _report.SetData(_reportData);
            _report.CreateDocument();
        }

        private ControlledMoneyListingReport _report;

        private ControlledMoneyLedgersReportCriteria _criteria;

        private ControlledMoneyLedgersReportData _reportData;

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
    }
}
