/*
 * Collects the criteria for the outstanding invoices report: a division, an optional client and a
 * single "As At" date. OnLoad fills the division list and sets a default date. It does this
 * through the BusinessCoreService and AccountingClientService properties, which CAB sets through
 * ServiceDependency. Once the view passes ValidateChildren, the controller calls GetCriteria,
 * which turns the current control values into an InvoiceLedgerReportCriteria.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    [SmartPart]
    public partial class OutstandingReportParameterView : ReportParameterView
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public OutstandingReportParameterView()
        {
            InitializeComponent();
            // Binds the check box's Checked to the client editor's Enabled, and OnPropertyChanged
            // pushes each tick straight through, so a client can only be picked while the box is
            // ticked.
            clientCheckEdit.DataBindings.Add("Checked", clientButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Load data.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The service and WorkItem lookups below run only at run time, not while the designer
            // hosts the control.
            if (!DesignMode)
            {
                // Create the event handler that asks the user to select a client.
                ClientSelector clientSelector = new ClientSelector(clientButtonEdit);
                WorkItem.Items.Add(clientSelector);

                // new Division[1] adds one null element at the top of the list, giving an empty
                // row whose selection leaves EditValue null and shows the "(Show All Divsions)"
                // text.
                List<Division> newList = new Division[1].Concat(BusinessCoreService.FindDivisions(null).ToList()).ToList();
                divisionBindingSource.DataSource = newList;

                // Set the date to the beginning of the financial year
                DateTime year = DateUtils.FinancialYearStart(AccountingClientService.GetAccountingConfig().FinancialYearStart.Month, DateTime.Today);
                // Only the month of the configured financial year start is passed, together with
                // today's date.
                invoiceDateFromDateEdit.DateTime = year;
            }
        }

        /// <summary>
        /// Construct a criteria object that contains all input the user gave on the parameter view.
        /// </summary>
        /// <returns>populated criteria object</returns>
        public InvoiceLedgerReportCriteria GetCriteria()
        {
            // Period starts and ends on the same date, so the report is computed as at one day.
            // ClientID is set only when the box is ticked and a client is chosen, and the cast
            // expects EditValue to hold a FormattedClient. The "as long?" conversion gives null
            // for the empty division row.
            InvoiceLedgerReportCriteria criteria = 
                new InvoiceLedgerReportCriteria
                {
                    DivisionID = divisionLookUpEdit.EditValue as long?,
                    Period = new Range<DateTime>(invoiceDateFromDateEdit.DateTime, invoiceDateFromDateEdit.DateTime),
                    ClientID = clientCheckEdit.Checked && clientButtonEdit.EditValue != null ?
                      ( (FormattedClient) clientButtonEdit.EditValue ).ClientID : null,
                    ExcludeReversals = false
                };

            return criteria;
        }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingClientService AccountingClientService { get; set; }
    }
}
