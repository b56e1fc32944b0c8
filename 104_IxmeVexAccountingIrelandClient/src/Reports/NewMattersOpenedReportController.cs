/*
 * Runs the new-matters-opened report by gathering criteria from a parameter view, fetching data
 * from the Irish accounting service, and binding it to a DevExpress report. The parameter view is
 * created lazily and validated before its criteria are stored. Execute then fetches data using
 * those criteria, and DisplayReport binds that data to the report built by ConstructReport. The
 * calls share these fields, so criteria preparation must come before Execute, and both
 * construction and Execute must come before display.
 */
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Accounting.Ireland.Interface;
using IxmeVex.Accounting.Ireland.Client.Views;
using IxmeVex.Accounting.Ireland.Interface.Services;
using System.ServiceModel;
using System.Threading;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class NewMattersOpenedReportController : XtraReportController
    {
        #region fields

        /// <summary>
        /// Stays null until ParameterView is first read; PrepareCriteria returns false while it is
        /// null.
        /// </summary>
        private NewMattersOpenedParameterView _view;
        private NewMattersOpenedReport _report;

        private Interface.NewMattersOpenedReportData _data;
        private Interface.NewMattersOpenedReportCritera _criteria;

        #endregion fields

        #region Service Dependecies

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }

        #endregion Service Dependecies

        #region ReportController methods

        public override object ParameterView
        {
            get
            {
                // Adds the view to the work item's smart parts once; later reads return the same
                // instance.
                if (_view == null)
                    _view = WorkItem.SmartParts.AddNew<NewMattersOpenedParameterView>();

                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<NewMattersOpenedReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // When validation fails, the earlier _criteria value is left unchanged.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }

            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            // Both _report and _data must already be set, or this call hits a null reference.
            _report.SetData(_data);
            _report.CreateDocument();
        }

        public override object Report
        {
            get
            {
                return _report;
            }
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // Uses the criteria stored by the last successful PrepareCriteria call.
            _data = IrishAccountingService.GetNewMattersOpenedReport(_criteria);
        }

        #endregion ReportController methods
    }
}
