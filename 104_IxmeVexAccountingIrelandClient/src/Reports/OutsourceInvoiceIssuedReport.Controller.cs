using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using IxmeVex.Accounting.Ireland.Interface;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.Accounting.Interface.Constants;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// Controller for the Outsource invoice issued report.
    /// </summary>
    public class OutsourceInvoiceIssuedReportController : XtraReportController
    {
        private InvoiceIssuedReportParameterView _view;

        private OutsourceInvoiceIssuedReport _report;

        private IrishInvoiceLedgerReportData _data;

        /// <summary>
        /// object storing the original criteria, plus modifications from _view
        /// </summary>
        private IrishInvoiceLedgerReportCriteria _criteria;

        /// <summary>
        /// Keyed by employee ID. Filled by Execute and passed unchanged to the report.
        /// </summary>
        private Dictionary<long, string> _employeeNameMap;

        private Dictionary<long, string> _employeeDeptMap;

        // Maps ClientID to a string in the form of ClientNo - ClientName
        private Dictionary<long, string> _clientLabels;

        // Maps FormattedAccountName to its journal total based on the criteria.
        private Dictionary<string, decimal> _accountTotals;


        /// <summary>
        /// Gets the parameter view. This smartpart is added to the Report Viewer.
        /// It is also also used to properly dispose the smart parts after the report is done processing.
        /// </summary>
        public override object ParameterView
        {
            // Created once and registered in the WorkItem's smart parts, so later reads return the
            // same view.
            get {
                if ( _view == null )
                {
                    _view = WorkItem.SmartParts.AddNew< InvoiceIssuedReportParameterView >();
                }
                return _view;
            }
        }

        /// <summary>
        /// Create a new report.
        /// </summary>
        /// <param name="context"></param>
        public override void ConstructReport( ReportContext context )
        {
            _report = ConstructReport< OutsourceInvoiceIssuedReport >( ReportInfo.ReportName );
        }

        /// <summary>
        /// Ask the user for the criteria (e.g. date range, resource) used for the report.
        /// </summary>
        /// <param name="context">report context</param>
        /// <returns>
        /// true if user selected valid input, false if user cancels (This will cancel the report and no data will be retried.)
        /// </returns>
        public override bool PrepareCriteria( ReportContext context )
        {
            // Returns false if the view was never requested or validation fails, so no data is
            // retrieved.
            if ( _view != null && _view.ValidateChildren() )
            {
                // Construct a criteria object using the input data.
                _criteria = _view.GetInvoiceLedgerReportCriteria();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method to report the retrieved data.
        /// </summary>
        /// <param name="context">report context</param>
        public override void DisplayReport( ReportContext context )
        {
            // Relies on Execute having filled the data, the three maps and the account totals
            // before this runs.
            _report.SetData( _data, _criteria, _employeeNameMap, _employeeDeptMap, _clientLabels, _accountTotals );
            _report.CreateDocument();
        }

        /// <summary>
        /// Do the work of retrieving data for the report.  This method is executed asynchronously.
        /// </summary>
        /// <param name="context">report context</param>
        /// <param name="cancellationToken">
        /// The token to monitor for cancellation requests. If user canceled the operation, IsCancellationRequested will be true.
        /// You should be using this.IsCancellationRequested to determine whether to stop the operation.
        /// </param>
        public override void Execute( ReportContext context, CancellationToken cancellationToken )
        {
            // Replaces any transaction types the view set, so the ledger only ever holds bill
            // entry transactions.
            _criteria.TransactionTypes = new TransactionType[]
            {
                TransactionType.Sale,
            };
            _data = IrishAccountingService.GetInvoiceLedgerReport( _criteria );
            _employeeNameMap = IrishAccountingService.GetEmployeeNameMapping();
            _employeeDeptMap = IrishAccountingService.GetEmployeeDepartmentMapping();
            _clientLabels = IrishAccountingService.GetClientLabels();

            // Get the journal entries for all control accounts and add them to a single big ass list.
            List<IrishJournalEntrySummaryReportDataRow> rows = new List<IrishJournalEntrySummaryReportDataRow>();
            // Only accounts of type Controller are summed into the account totals.
            AccountSearchCriteria searchCriteria = new AccountSearchCriteria();
            searchCriteria.AccountTypes = new[] { AccountType.Controller };
            // One journal request per control account; with no control accounts the totals
            // dictionary ends up empty.
            foreach ( Account account in AccountingService.FindAccounts(searchCriteria) )
            {
                IrishJournalEntrySummaryReportCriteria journalCriteria = new IrishJournalEntrySummaryReportCriteria();
                journalCriteria.AccountID = account.AccountID;
                // Each journal query uses the same period as the invoice ledger, so totals and
                // invoices cover the same dates.
                journalCriteria.StartDate = _criteria.Period.Min;
                journalCriteria.EndDate = _criteria.Period.Max;

                IrishJournalEntrySummaryReportData journalReportData = IrishAccountingService.GetJournalEntries( journalCriteria );
                rows.AddRange( journalReportData.Rows );
            }
            // Accounts that share a formatted name are merged into one entry. Debits count
            // negative and credits positive: a credit of 100 and a debit of 30 give 70.
            _accountTotals = rows.GroupBy( x => x.FormatterAccountName ).ToDictionary( 
                x => x.First().FormatterAccountName, 
                x => x.Sum( y => y.IsDebit ? -y.Amount : y.Amount ) );
        }

        /// <summary>
        /// Return the report that is showing the data. (This report is the root object in the report viewer.)
        /// </summary>
        /// <value>report to be the root view</value>
        public override object Report
        {
            get { return _report; }
        }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// Gets or sets the accountingService.
        /// </summary>
        /// <value>service for getting accounting data, set by CAB</value>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Gets or sets the irishAccountingService.
        /// </summary>
        /// <value>service for getting irish-specific accounting data, set by CAB</value>
        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }
    }
}
