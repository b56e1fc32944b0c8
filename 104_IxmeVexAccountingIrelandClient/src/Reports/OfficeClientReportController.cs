/*
 * Shared base for the control report controllers: it builds an OfficeClientControlReport named by
 * ReportInfo.ReportName, runs the subclass's OnExecute to fetch a title and data, and pushes both
 * into the report for display. The expected order is ConstructReport, PrepareCriteria, Execute,
 * then DisplayReport, because DisplayReport reads _report and the title and data stored by
 * Execute.
 */
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;
using System.Threading;
using System.Windows.Forms;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public abstract class OfficeClientReportController : XtraReportController
    {
        protected OfficeClientControlReport _report;

        protected abstract void OnExecute(out string title, out ControlReportData data);

        protected abstract bool OnPrepareCriteria(ReportContext context);

        /// <summary>
        /// Set by Execute and held until DisplayReport reads them; each Execute overwrites the
        /// previous values.
        /// </summary>
        private string reportTitle;
        private ControlReportData reportData;

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<OfficeClientControlReport>(this.ReportInfo.ReportName);
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            OnExecute(out reportTitle, out reportData);
        }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }


        /// <summary>
        /// Injected by the CompositeUI container; subclasses call it from OnExecute to fetch their
        /// report data.
        /// </summary>
        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }

        public override void DisplayReport(ReportContext context)
        {
            _report.SetData(reportTitle, reportData);
            _report.CreateDocument();
        }
        public override bool PrepareCriteria(ReportContext context)
        {
            return OnPrepareCriteria(context);
        }

        public override object Report
        {
            get { return _report; }
        }
    }
}
