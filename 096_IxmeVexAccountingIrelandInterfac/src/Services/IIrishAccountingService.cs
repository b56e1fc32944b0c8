/*
 * Declares the WCF contract for the Irish accounting service. Report operations each take a
 * criteria object and return a report data object, and parameterless lookups return dictionaries
 * keyed by long. A final group covers matter interest and fetching single records by id. Callers
 * build a criteria value, send it and read the reply, with no call order imposed by the contract.
 * Some operations declare no fault, many declare AuthenticationFault, and the interest group adds
 * ServiceSecurityFault and AccountingFault. CalculateMatterTrustInterestPayable returns a list of
 * the same element type that ApplyInterest takes.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using IxmeVex.Accounting.Ireland.Client.Reports;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using System.ServiceModel;
using LANBEREX.Infrastructure.Security;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using MatterAccountSummary = LANBEREX.WebService.ServiceContracts.DataTypes.MatterAccountSummary;
  
namespace IxmeVex.Accounting.Ireland.Interface.Services
{
    /// <summary>
    /// SessionMode.Allowed lets the contract run over bindings with or without sessions, so callers
    /// cannot count on a session between calls unless the binding supplies one.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IIrishAccountingService
    {
        /// <summary>
        /// Gets the invoice allocation report data
        /// </summary>
        /// <param name="criteria"></param>
        /// <returns></returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        InvoiceAllocationBreakdownReportData GetInvoiceAllocationReport(InvoiceAllocationReportCriteria criteria);

        /// <summary>
        /// Gets the journal summary data.
        /// </summary>
        /// <param name="criteria"></param>
        /// <returns></returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        IrishJournalEntrySummaryReportData GetJournalEntries(
            IrishJournalEntrySummaryReportCriteria criteria);

        /// <summary>
        /// Takes no criteria, so the whole mapping comes back in one reply, keyed by long with
        /// string values.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        Dictionary<long, string> GetClientLabels();

        /// <summary>
        /// Get the list of invoices for the aged receivables report.
        /// </summary>
        /// <param name="criteria"></param>
        /// <returns></returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        List<long> GetOutstandingInvoiceIDs(AgedDebtorsReportCriteria criteria);

        /// <summary>
        /// Each long key maps to a list of long ids, so one key can stand for several invoices or
        /// none.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        Dictionary<long, List<long>> GetCompositeInvoiceIds();

        /// <summary>
        /// The reply nests a map per key from InvoiceItemType to an array of Amount, so one item
        /// type can carry several amounts.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        Dictionary<long, IDictionary<InvoiceItemType, Amount[]>> GetInvoiceBreakdowns(
            InvoiceReportCriteria criteria);

        /// <summary>
        /// Uses the same DisbursementsReportCriteria type as the invoiced and general disbursement
        /// reports, so one criteria value can feed all three.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        SupplierCreditorPaidReportData GetSupplierCreditorPaidReport(
            DisbursementsReportCriteria disbCriteria);

        /// <summary>
        /// IrishMattersReportCriteria is shared with the three matters summary operations below.
        /// The declared AuthenticationFault lets clients catch it as a typed FaultException.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        SystemVerificationReportData GetSystemVerificationReportData(IrishMattersReportCriteria criteria);

        /// <summary>
        /// This is the invoiced counterpart of the paid supplier report above, with the same
        /// criteria type and parameter name.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        SupplierCreditorInvoicedReportData GetSupplierCreditorInvoicedReport(DisbursementsReportCriteria disbCriteria);

        /// <summary>
        /// Parameterless lookup returning a long-keyed string map for the whole data set.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        Dictionary<long, string> GetDisbursementSupplierReferences();

        /// <summary>
        /// Shares its key type with the department mapping below, and both come back as whole maps
        /// in one call.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        Dictionary<long, string> GetEmployeeNameMapping();

        /// <summary>
        /// Parameterless, so any narrowing to a subset is left to the caller.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        Dictionary<long, string> GetEmployeeDepartmentMapping();
        
        /// <summary>
        /// Takes the Irish criteria subclass, which carries Department, GroupByAdvanced and
        /// ClientLabel. The outstanding invoice report takes the base criteria type instead.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        IrishInvoiceLedgerReportData GetInvoiceLedgerReport(IrishInvoiceLedgerReportCriteria criteria);

        /// <summary>
        /// Takes FeesReceivedReportCriteria, the same type as GetFeesReceivedReport, so one
        /// criteria value serves both fee reports.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        FeesInvoicedWrittenOffReportData GetFeesInvoicedWrittenOffReport(FeesReceivedReportCriteria criteria);

        /// <summary>
        /// Takes DraftInvoiceReportCriteria and returns the draft invoice report data.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        DraftInvoiceReportData GetDraftInvoicesReport(DraftInvoiceReportCriteria criteria);

        /// <summary>
        /// Returns the header-plus-rows reply type defined in this module's data types.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        TimeNoMovementReportData GetTimeNoMovementReport(TimeNoMovementReportCriteria criteria);

        /// <summary>
        /// Returns the invoiced-against-recorded data for the given criteria.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        FeesInvoicedTimeRecordedReportData GetFeesInvoicedTimeRecordedReport(
            FeesInvoicedTimeRecordedReportCriteria criteria);

        /// <summary>
        /// NewMattersOpenedReportCritera also drives GetMattersClosedReport, so opened and closed
        /// reports filter by the same fields.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        NewMattersOpenedReportData GetNewMattersOpenedReport(NewMattersOpenedReportCritera criteria);

        /// <summary>
        /// Reuses the opened-matters criteria type.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        MattersClosedReportData GetMattersClosedReport(NewMattersOpenedReportCritera criteria);

        /// <summary>
        /// WCF takes element names in the message from parameter names, so crtieria is part of the
        /// wire contract. Renaming it would break clients built against it.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        FeesReceivedReportData GetFeesReceivedReport(FeesReceivedReportCriteria crtieria);

        /// <summary>
        /// Takes its own profitability criteria type.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        FeeEarnerProfitabilityReportData GetFeeEarnerProfitabilityReport(
            FeeEarnerProfitabilityReportCriteria criteria);

        /// <summary>
        /// Generates the Outsource GST report
        /// </summary>
        /// <param name="criteria"></param>
        /// <returns></returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        OutsourceConsolidatedTaxReportData GetConsolidatedTaxReport(
            OutsourceGSTReportingCriteria criteria);

        /// <summary>
        /// Returns DisbursementsReportDataEx from the shared disbursement criteria.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        DisbursementsReportDataEx GetDisbursementsReport(DisbursementsReportCriteria criteria);

        /// <summary>
        /// Gets the invoice dates.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        Dictionary<string, System.DateTime> GetInvoiceDates();

        /// <summary>
        /// Gets the unbilled disbursements.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        Dictionary<long, UnbilledDisbursements> GetUnbilledDisbursements(
            System.DateTime? queryStart, System.DateTime? queryEnd);

        /// <summary>
        /// Gets the last matter work item dates.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        Dictionary<long, System.DateTime> GetLastMatterWorkItemDates();

        /// <summary>
        /// Gets the last matter office ledger dates.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        Dictionary<long, System.Nullable<System.DateTime>> GetLastMatterOfficeLedgerDates();

        #region Matters Summary

        /// <summary>
        /// Client Matter Summary report
        /// </summary>
        /// <param name="criteria"></param>
        /// <returns></returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        MattersSummaryReportData GetMattersSummaryReport(IrishMattersReportCriteria criteria);

        /// <summary>
        /// Shares IrishMattersReportCriteria with the basic summary and returns the detailed
        /// summary type.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        DetailedMatterSummaryReportData GetAdvancedMattersSummaryReport(
            IrishMattersReportCriteria criteria);

        /// <summary>
        /// Unlike the other summaries, it returns a list, one HighVolumeMatterSummaryReportData per
        /// entry, from the same criteria type.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        List<HighVolumeMatterSummaryReportData> GetHighVolumeMatterListingReport(
            IrishMattersReportCriteria criteria);

        #endregion

        #region Invoice Summary

        /// <summary>
        /// Takes InvoiceReportCriteria, the same type GetInvoiceBreakdowns uses, so both can run
        /// from one criteria value.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        DetailedInvoiceListReportData GetAdvancedInvoiceListReport(InvoiceReportCriteria criteria);

        #endregion

        #region Listings/Ledgers/Summaries

        /// <summary>
        /// Takes the base InvoiceLedgerReportCriteria rather than the Irish subclass used by
        /// GetInvoiceLedgerReport.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        OutstandingInvoicesReportData GetOutstandingInvoiceReport(InvoiceLedgerReportCriteria criteria);

        /// <summary>
        /// Returns aged creditors data for the given criteria and declares AuthenticationFault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        AgedCreditorsReportData GetAgedCreditorsReport(AgedCreditorsReportCriteria criteria);

        /// <summary>
        /// The office, client and controlled monies control operations take and return identical
        /// types. The caller picks among them by operation, not by a criteria field.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        ControlReportData GetOfficeControlReportData(ControlReportCriteria criteria);

        /// <summary>
        /// Same signature as the office and controlled monies variants.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        ControlReportData GetClientControlReportData(ControlReportCriteria criteria);

        /// <summary>
        /// Third of the control operations sharing ControlReportCriteria and ControlReportData.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        ControlReportData GetControlledMoniesControlReportData(ControlReportCriteria criteria);

        /// <summary>
        /// Returns combined ledger data for the criteria given.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        CombinedMatterLedgerData GetCombinedMatterLedger(CombinedMatterLedgerCriteria criteria);

        /// <summary>
        /// Takes no arguments and returns the module configuration object.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        IrelandAccountingConfig GetModuleConfig();

        /// <summary>
        /// Takes PIFeesAnalysisReportCriteria and returns the PI fees analysis data.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        PIFeesAnalysisReportData GetPIFeesAnalysisReport(PIFeesAnalysisReportCriteria criteria);

        /// <summary>
        /// Generates the Third Party Return
        /// </summary>
        /// <param name="criteria"></param>
        /// <returns></returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        ThirdPartyReturnReportData GetThirdPartyReturnReport(ThirdPartyReturnReportCriteria criteria);

        /// <summary>
        /// Summary of work done on matter
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="matterLabel"></param>
        /// <returns>The file name of the csv file (contains the path to the file on the server).</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        string ExportBusylampWIP(System.DateTime from, System.DateTime to, string matterLabel, long? matterId);
        
        #endregion

        #region AI Interest

        /// <summary>
        /// Every operation in this interest group declares three fault types, so clients can catch
        /// authentication, security and accounting faults separately.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        List<MatterAndDivisionID> GetInterestApplicableMatters();

        /// <summary>
        /// WCF returns the out ledgerEntries in the reply alongside the result list. The null
        /// defaults for trustLedgerID and interestRates apply only to callers compiled against this
        /// interface; the values still travel in the message.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        List<InterestCalculated> CalculateMatterTrustInterestPayable(
            long matterID, out List<LedgerEntry> ledgerEntries,
            System.DateTime from, System.DateTime to, long? trustLedgerID = null, InterestRateBand[] interestRates = null);

        /// <summary>
        /// Both dates default to null for callers using this interface directly, leaving the range
        /// open at either end.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        List<WorkItemEntry> GetCostRecoveryWorkItemEntries(
            long matterId, System.DateTime? fromDate = null, System.DateTime? toDate = null);

        /// <summary>
        /// The MatterAccountSummary alias in the using block picks the
        /// WebService.ServiceContracts.DataTypes type over any same-named import. Paging is driven
        /// by PageInfo.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        PagedList<MatterAccountSummary> FindMatterAccountSummaries(
               MatterSearchCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// Handles the transaction.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void HandleTransaction(Transaction transaction);

        /// <summary>
        /// Takes a list of the type CalculateMatterTrustInterestPayable returns, a separate decimal
        /// total, and six int ids in a row. Swapped ints compile silently, so argument order must
        /// be kept.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void ApplyInterest(List<InterestCalculated> interestCalculated, decimal interestCalculatedAmount, long matterId,
            int officeBankAccountID, int clientBankAccountId, int bankChargesAccountID, int officeJournalID,
            int trustJournalID, System.DateTime from, System.DateTime to);

        /// <summary>
        /// Fetches one matter by its long id.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        Matter GetMatterById(long matterId);

        /// <summary>
        /// Client is fully qualified because, inside this namespace, a bare Client would resolve to
        /// the IxmeVex.Accounting.Ireland.Client namespace before any using directive.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        LANBEREX.Infrastructure.Domain.Client GetClientById(long clientId);

        /// <summary>
        /// Gets the employee.
        /// </summary>
        /// <param name="userId">The employee id.</param>
        /// <returns></returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        Employee GetEmployee(long userId);

        /// <summary>
        /// Fetches one entity by its long id, with the same three declared faults.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        Entity GetEntityById(long entityId);

        /// <summary>
        /// Takes no matter id, unlike the other interest operations, and returns nothing, so
        /// callers learn of failure only through a fault or other exception.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void ApplyGlobalDefaultInterestAccrued(bool trustInterestApplicable);
        #endregion

    }
}
