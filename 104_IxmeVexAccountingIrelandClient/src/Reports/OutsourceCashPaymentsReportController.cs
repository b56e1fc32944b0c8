/*
 * Drives the outsource cash payments report through the same sequence as the receipts controller,
 * but its parameter view also supplies a grouping choice. PrepareCriteria reads criteria from the
 * view, Execute fetches cashbook data from the accounting service, and DisplayReport binds and
 * renders it, passing the grouping along. Each step relies on the one before it having filled the
 * shared fields. The file also defines data-contract classes for a payments report: a header
 * holding a date range, an account and a list of rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Accounting.Views.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Accounting.Ireland.Interface.Services;


namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    #region Controller

    /// <summary>
    /// Cashbook Report Controller
    /// </summary>
    public class OutsourceCashPaymentsReportController : XtraReportController
    {
        #region Members
        /// <summary>
        /// Lazily created by ParameterView; its GroupBy value is read when the report is displayed.
        /// </summary>
        private IrishCashReportParameterView _view;
        private OutsourceCashPaymentsReport _report;

        private CashbookReportData _reportData;
        private CashbookReportCriteria _criteria;
        #endregion

        #region ReportController Overrides

        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    // Added to the work item's smart parts only on first access, and reused on
                    // every later read.
                    _view = WorkItem.SmartParts.AddNew<IrishCashReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<OutsourceCashPaymentsReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false while the view has not yet been created, because there is nothing to
            // read criteria from.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            // GroupBy is read from the view at display time rather than captured alongside the
            // criteria in PrepareCriteria.
            _report.SetData(_reportData, _criteria, _view.GroupBy);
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
            // Uses the general accounting service's cashbook query, which returns the same data
            // type the receipts controller works with.
            _reportData = AccountingService.GetCashbookReport(_criteria);
        }
        #endregion
        
        #region Service Dependency Injection
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }

        #endregion
    }
    #endregion

    /// <summary>
    /// Header for a payments report: the period from From to To, the account it covers, and the
    /// rows listed under it.
    /// </summary>
    [DataContract]
    public class OutourceCashPaymentsReportData
    {
        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public String Account { get; set; }

        public List<OutourceCashPaymentsReportUiDataRow> Rows { get; set; }
    }

    /// <summary>
    /// Every property here is marked DataMember, so all eleven are included when a row is
    /// serialized as a data contract.
    /// </summary>
    [DataContract]
    public class OutourceCashPaymentsReportUiDataRow
    {
        [DataMember]
        public String AccountCode { get; set; }

        [DataMember]
        public DateTime EntryDate { get; set; }

        [DataMember]
        public String ReferenceNumber { get; set; }

        [DataMember]
        public String ClientNumber { get; set; }

        [DataMember]
        public String MatterNumber { get; set; }

        [DataMember]
        public String Narrative { get; set; }

        [DataMember]
        public String TransactionNumber { get; set; }

        [DataMember]
        public String ChequeNumber { get; set; }

        /// <summary>
        /// Amount, VAT and Total are stored as three separate values, and nothing in this class
        /// derives Total from the other two.
        /// </summary>
        [DataMember]
        public Decimal Amount { get; set; }

        [DataMember]
        public Decimal VAT { get; set; }

        [DataMember]
        public Decimal Total { get; set; }
    }
}
