/*
 * Runs the anticipated disbursements report: the parameter view supplies criteria, two accounting
 * service queries fetch the data, and the report renders it. The framework is expected to call
 * ConstructReport, then PrepareCriteria, then Execute, then DisplayReport. Each step reads the
 * fields the step before it set: _criteria comes from the view, and _data and matterSummaryData
 * come from Execute.
 */
using System.Threading;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using IxmeVex.Accounting.Ireland.Interface.Services;
using LANBEREX.Infrastructure.Interface.Services;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class AnticipatedDisbursementsReportController : XtraReportController
    {
        private DisbursementListReportParameterView _view;
        private AnticipatedDisbursementsReport _report;
        private DisbursementsReportData _data;
        private DisbursementsReportCriteria _criteria;
        /// <summary>
        /// Matter summaries for the same period and filters as the disbursements; the report uses
        /// them to look up each matter's trust balance and category.
        /// </summary>
        MattersSummaryReportData matterSummaryData;

        public override object ParameterView
        {
            get {
                if (_view == null)
                {
                    // Created on first access and then reused, so PrepareCriteria reads input from
                    // the same view instance the user filled in.
                    _view = WorkItem.SmartParts.AddNew<DisbursementListReportParameterView>();
                }
                return _view;
            }
        }

        [ServiceDependency] public IEntityTranslatorService EntityTranslatorService { get; set; }
        [ServiceDependency] public IAccountingService AccountingService { get; set; }
        [ServiceDependency] public IIrishAccountingService IrishAccountingService { get; set; }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<AnticipatedDisbursementsReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false if the view was never requested or fails validation; _criteria then
            // keeps its previous value.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
           
            // Relies on Execute having filled both result sets.
            _report.SetData(this._data,this.matterSummaryData);
            _report.CreateDocument();               
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // Builds a matter query from the disbursement criteria: period start and end become
            // the activity period, and the acting person becomes the acting employee.
            var listCriteria = new MattersReportCriteria();
            listCriteria.ActivityPeriodStart = _criteria.PeriodStart;
            listCriteria.ActivityPeriodEnd = _criteria.PeriodEnd;
            listCriteria.ClientID = _criteria.ClientID;
            listCriteria.MatterID = _criteria.MatterID;
            listCriteria.ActingEmployeeID = _criteria.ActingPersonID;

            matterSummaryData = this.AccountingService.GetMattersSummaryReport(listCriteria);

            _data = this.AccountingService.GetDisbursementsReport(_criteria);
        }

        public override object Report
        {
            get { return _report; }
        }
    }
}
