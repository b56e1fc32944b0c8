/*
 * Builds the supplier list report. The parameter view is created on first access and then kept.
 * PrepareCriteria copies the view's criteria into _criteria, and Execute asks the accounting
 * service for suppliers that match them. DisplayReport turns each returned aggregate into a
 * formatted supplier row and renders the document. The steps share state through the fields, so
 * ConstructReport and Execute must run before DisplayReport, which reads both _report and
 * _reportData.
 */
using System.Threading;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Views.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;

using LANBEREX.SmartClient.Accounting.BusinessEntities;
using System.Linq;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class SupplierListReportController : XtraReportController
    {
        private SupplierListReportParameterView _view;
        private SupplierListReport _report;
        private SupplierSearchCriteria _criteria;
        private LANBEREX.Infrastructure.Interface.PagedList<LANBEREX.WebService.ServiceContracts.DataTypes.SupplierAggregate> _reportData;

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public override object ParameterView
        {
            get
            {
                // The view is created once through the work item's smart part collection and
                // reused afterwards, so each access returns the same view and the criteria it
                // holds.
                return _view ?? (_view = this.WorkItem.SmartParts.AddNew<SupplierListReportParameterView>());
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = base.ConstructReport<SupplierListReport>(ReportInfo.ReportName);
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
            var isReadyForExecution = false;
            // Criteria are read only once the view exists and its child controls pass validation.
            // The flag becomes true in that case and stays false otherwise.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                isReadyForExecution = true;
            }
            return isReadyForExecution;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // A newly constructed PageInfo is passed with its default values, so the page the
            // service applies for those defaults decides which suppliers come back.
            _reportData = this.AccountingService.FindSuppliersByCriteria(_criteria, new LANBEREX.Infrastructure.Interface.PageInfo());
        }

        public override void DisplayReport(ReportContext context)
        { 
            // Each aggregate is translated to a Supplier and wrapped as a FormattedSupplier, and
            // the list is bound before CreateDocument so the document is built from it.
            _report.SetData(_reportData.Select(sa => new FormattedSupplier(EntityTranslatorService.Translate<Supplier>(sa))).ToList());
            _report.CreateDocument();
        }
    }
}
