/*
 * Base presenter for statement printing. It builds one client statement report for each division
 * that has invoices and merges them into a single report. The statement criteria are kept in
 * WorkItem state under a fixed key: SetContextMode writes them, and PrepareStatement and
 * GetStatementReport read them back, so the criteria must be set before a statement is prepared.
 * PrepareStatement fetches the statement data for one client and passes it to GetStatementReport.
 * That method groups matters and invoices by division, adds a payment block for each division, and
 * sets the email recipient from the billing contact, falling back to the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class PrintStatementPresenterBase<TView> : BaseAccountingPresenter<TView>
    {

        /// <summary>
        /// Only the statement part of the converted criteria is kept; the client search criteria
        /// are discarded.
        /// </summary>
        public virtual void SetContextMode(PrintStatementSearchCriteria criteria)
        {
            ClientSearchCriteria clientCriteria;
            StatementCriteria contextCriteria;
            criteria.GetServiceCriteria(out clientCriteria, out contextCriteria);
            ContextCriteria = contextCriteria;
        }

        /// <summary>
        /// Stored in WorkItem state rather than a field, so every presenter sharing the work item
        /// reads and writes the same criteria.
        /// </summary>
        public StatementCriteria ContextCriteria
        {
            get
            {
                return (StatementCriteria)WorkItem.State["item://LANBEREX.SmartClient.Accounting/IssueStatementWorkItem/ContextCriteria"];
            }
            set
            {
                WorkItem.State["item://LANBEREX.SmartClient.Accounting/IssueStatementWorkItem/ContextCriteria"] = value;
            }
        }

        [ServiceDependency]
        public IAccountingClientService AccountingClientService { get; set; }

        /// <summary>
        /// The criteria are read before locking. The lock on the statement object makes two
        /// preparations of the same statement run one after the other.
        /// </summary>
        public XtraReport PrepareStatement(UIClientAccountSummary statement, string templateId = null)
        {
            var criteria = ContextCriteria;

            lock (statement)
            {
                var statementData = AccountingService.GetStatementReport(statement.Client.ClientID, criteria.MatterID, criteria.BillingEntityID, criteria);
                var clientFullName = statement.FullName;

                return GetStatementReport(statementData, clientFullName, templateId);
            }

        }

        protected XtraReport GetStatementReport(StatementReportData statementData, string clientFullName, string templateId = null)
        {

            XtraReport report = null;

            // Maps each division ID to its matter summaries; ToDictionary throws if two divisions
            // share an ID.
            var divisionMatters = statementData.Divisions.ToDictionary(dv => dv.Division.DivisionID, dv => dv
                .MatterAccountSummaries.Select(ms => new UIMatterAccountSummary(ms, new FormattedMatter(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Matter>(ms.Matter)))).ToList());

            var divisionInvoices = statementData.Divisions.ToDictionary(
                dv => dv.Division.DivisionID,
                dv => dv.Invoices.Select(ivs => EntityTranslatorService.Translate<FormattedInvoiceSummary>(ivs)).ToList());


            var reports = new List<StatementReport>();
            foreach (var divisionMatter in statementData.Divisions)
            {
                var divisionId = divisionMatter.Division.DivisionID;
                // Only divisions with at least one invoice get a report. For example, with
                // division A holding 2 invoices and division B none, one statement report is
                // produced.
                if (divisionInvoices.ContainsKey(divisionMatter.Division.DivisionID) && divisionInvoices[divisionMatter.Division.DivisionID].Count() != 0)
                {
                    divisionId = divisionMatter.Division.DivisionID;
                    // Division config from the accounting config, or null when the division is not
                    // listed there.
                    var divisionConfig = AccountingClientService.GetAccountingConfig().Divisions.FirstOrDefault(dv => dv.DivisionID == divisionId);
                    var context = new ReportContext();
                    context.State[ReportContext.DivisionID] = divisionId;
                    // The first invoice's ID stands for the division in the report context.
                    var invoiceId = divisionInvoices[divisionId].Select(iv => iv.InvoiceID).FirstOrDefault();
                    if (invoiceId != null)
                    {
                        context.State[ReportContext.InvoiceID] = invoiceId;
                    }

                    // The due date is the earliest invoice due date, using the invoice date when
                    // no due date is set. For example, one invoice due on day 10 and another with
                    // no due date dated day 5 give day 5. Total and balance are sums over the
                    // division's invoices.
                    context.State[ReportContext.PaymentSignatureReportData] = new PaymentSignatureReportData()
                    {
                        DivisionConfig = divisionConfig,
                        DueDate = divisionInvoices[divisionId].Min(iv => iv.DueDate ?? iv.InvoiceDate),
                        IssuedDate = DateTime.Now,
                        Name = clientFullName,
                        TotalAmount = divisionInvoices[divisionId].Sum(s => s.AmountPayable),
                        Balance = divisionInvoices[divisionId].Sum(s => s.Balance)
                    };

                    // The template ID is passed as the report variation, choosing which layout the
                    // registry creates.
                    context.Variation = templateId;
                    var statementReport = ReportRegistryService.CreateReport<StatementReport>("report://LANBEREX.SmartClient.Accounting/ClientStatement", context);

                    // Uses the statement's client, or the client of its matter when the statement
                    // is for a matter.
                    var client = statementData.Client ?? statementData.Matter.Client;

                    statementReport.MatterSummariesReport.Visible = ContextCriteria.IncludeMatterSummaries;
                    // Matter summaries are limited to matters that have at least one invoice in
                    // this division.
                    statementReport.SetClientStatementData(new UIStatementReportData()
                    {
                        Criteria = ContextCriteria,
                        Matter = statementData.Matter == null ? null : new FormattedMatter(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Matter>(statementData.Matter)),
                        Client = client == null ? null : new FormattedClient(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Client>(client)),
                        BillingContact = statementData.BillingContact == null ? null : new FormattedEntity(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Entity>(statementData.BillingContact)),
                        Invoices = divisionInvoices[divisionId].ToList(),
                        MatterSummaries = divisionMatters[divisionId].Where(ma => divisionInvoices[divisionId].Any(ivs => ivs.MatterID == ma.MatterID)).ToList()
                    });

                    reports.Add(statementReport);
                }
            }

            // Every division's report is merged into one document titled "Account Statement".
            report = (XtraReport)PrintingService.MergeReport("Account Statement", reports.ToArray());

            var invoiceClient = statementData.Client ?? statementData.Matter.Client;
            var clientEntity = invoiceClient == null ? null : new FormattedClient(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Client>(invoiceClient));
            // Falls back to the client's entity when the statement has no billing contact.
            var billingContact = (statementData.BillingContact == null
                ? null
                : new FormattedEntity(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Entity>(statementData.BillingContact))) ?? clientEntity.Entity;

            // The email recipient is set only when the contact has a non-blank primary email.
            if (billingContact != null && !string.IsNullOrWhiteSpace(billingContact.PrimaryEmail))
                report.ExportOptions.Email.RecipientAddress = billingContact.PrimaryEmail;

            return report;
        }
    }
}
