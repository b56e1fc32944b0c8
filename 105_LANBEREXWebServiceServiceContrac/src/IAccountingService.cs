/*
 * Defines the accounting side of a WCF service as one contract, covering time entries and timers,
 * rate and task setups, a long block of report queries, invoicing and credit, purchases and
 * disbursements, office and trust receipts and payments, reconciliation, suppliers, controlled
 * money, configuration and approval workflows. Each method marked OperationContract becomes a
 * request-reply message. Its parameters, out parameters and return value are carried by the data
 * contract serializer, and its FaultContract list names the typed faults a client can catch.
 * Maintenance data mostly comes in Find and Save pairs, where the save takes changed items plus a
 * separate list of ids to delete. The using aliases pin each simple type name to one namespace, so
 * every signature below keeps pointing at that type whichever other namespaces are imported.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System;
using System.IO;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Infrastructure.Library.Attributes;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using AccountBudgetSetCriteria = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.AccountBudgetSetCriteria;
using AccountCategory = LANBEREX.Infrastructure.Domain.AccountCategory;
using AccountingEmployeeAggregate = LANBEREX.WebService.ServiceContracts.DataTypes.AccountingEmployeeAggregate;
using AccountingEventDescriptor = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.AccountingEventDescriptor;
using AccountSearchCriteria = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.AccountSearchCriteria;
using ApplyInterestTargetData = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.ApplyInterestTargetData;
using AutoText = LANBEREX.Infrastructure.Domain.AutoText;
using BillingGrade = LANBEREX.Infrastructure.Domain.BillingGrade;
using BillingPlan = LANBEREX.Infrastructure.Domain.BillingPlan;
using ChequeRequisitionAggregate = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.ChequeRequisitionAggregate;
using ChequeRequisitionCriteria = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.ChequeRequisitionCriteria;
using ChequeRequisitionSimpleAggregate = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.ChequeRequisitionSimpleAggregate;
using CostCentre = LANBEREX.Infrastructure.Domain.CostCentre;
using CreditNote = LANBEREX.Infrastructure.Domain.CreditNote;
using DisbursementAggregate = LANBEREX.WebService.ServiceContracts.DataTypes.DisbursementAggregate;
using DisbursementCategory = LANBEREX.Infrastructure.Domain.DisbursementCategory;
using DisbursementSetAggregate = LANBEREX.WebService.ServiceContracts.DataTypes.DisbursementSetAggregate;
using DisbursementSetSummary = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.DisbursementSetSummary;
using DisbursementSplit = LANBEREX.WebService.ServiceContracts.DataTypes.DisbursementSplit;
using DisbursementSearchCriteria = LANBEREX.WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria;
using EmployeeBillingGrade = LANBEREX.Infrastructure.Domain.EmployeeBillingGrade;
using Invoice = LANBEREX.Infrastructure.Domain.Invoice;
using InvoiceItemSummary = LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceItemSummary;
using InvoiceInstalmentPlan = LANBEREX.Infrastructure.Domain.InvoiceInstalmentPlan;
using InvoiceNote = LANBEREX.Infrastructure.Domain.InvoiceNote;
using InvoiceSummary = LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceSummary;
using Label = LANBEREX.Infrastructure.Domain.Label;
using Ledger = LANBEREX.Infrastructure.Domain.Ledger;
using LedgerSummary = LANBEREX.WebService.ServiceContracts.DataTypes.LedgerSummary;
using Matter = LANBEREX.Infrastructure.Domain.Matter;
using MatterAccountSummary = LANBEREX.WebService.ServiceContracts.DataTypes.MatterAccountSummary;
using Account = LANBEREX.Infrastructure.Domain.Account;
using Journal = LANBEREX.Infrastructure.Domain.Journal;
using PagedList = LANBEREX.Infrastructure.Interface.PagedList<LANBEREX.WebService.ServiceContracts.DataTypes.ClientAccountSummary>;
using PageInfo = LANBEREX.Infrastructure.Interface.PageInfo;
using Payment = LANBEREX.WebService.ServiceContracts.DataTypes.PaymentAggregate;
using PaymentMethod = LANBEREX.Infrastructure.Domain.PaymentMethod;
using RateDefinition = LANBEREX.Infrastructure.Domain.RateDefinition;
using RateSet = LANBEREX.Infrastructure.Domain.RateSet;
using Reconciliation = LANBEREX.Infrastructure.Domain.Reconciliation;
using ServiceAccountingMatter = LANBEREX.Infrastructure.Domain.AccountingMatter;
using Supplier = LANBEREX.Infrastructure.Domain.Supplier;
using TaskType = LANBEREX.Infrastructure.Domain.TaskType;
using TaxCodeDefinition = LANBEREX.Infrastructure.Domain.TaxCodeDefinition;
using TimerStatus = LANBEREX.Accounting.Interface.DataTypes.TimerStatus;
using WorkItemEntry = LANBEREX.Infrastructure.Domain.WorkItemEntry;
using WorkItemEntryCalendarData = LANBEREX.WebService.ServiceContracts.DataTypes.WorkItemEntryCalendarData;
using WorkItemEntryList = LANBEREX.WebService.ServiceContracts.DataTypes.WorkItemEntryList;
using WorkItemEntryReportData = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.WorkItemEntryReportData;
using WorkItemEntrySearchCriteria = LANBEREX.WebService.ServiceContracts.DataTypes.WorkItemEntrySearchCriteria;
using ExportReportCriteria = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.ExportReportCriteria;
using DataTypesAccounting = LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using JournalSearchCriteria = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.JournalSearchCriteria;
using JournalAggregate = LANBEREX.WebService.ServiceContracts.DataTypes.JournalAggregate;
using JournalAccountAggregate = LANBEREX.WebService.ServiceContracts.DataTypes.JournalAccountAggregate;
using WorkItemEntriesCommitResult = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.WorkItemEntriesCommitResult;
using AccountingConfig = LANBEREX.Accounting.Interface.Configuration.AccountingConfig;
using GeneralLedgerReportCriteria = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.GeneralLedgerReportCriteria;
using TrustLedgersReportCriteria = LANBEREX.WebService.ServiceContracts.DataTypes.Reports.TrustLedgersReportCriteria;
using TrustLedgersReportData = LANBEREX.WebService.ServiceContracts.DataTypes.TrustLedgersReportData;
using Payment2 = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.PaymentStatusUpdateAggregate;
using TrustOverdrawReportCriteria = LANBEREX.WebService.ServiceContracts.DataTypes.TrustOverdrawReportCriteria;
using TrustOverdrawReportData = LANBEREX.WebService.ServiceContracts.DataTypes.TrustOverdrawReportData;
using ProfitLossStatementReportCriteria = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.ProfitLossStatementReportCriteria;
using ProfitLossStatementDataSet = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.ProfitLossStatementDataSet;
using StagedBillingReportData = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.StagedBillingReportData;
using StagedBillingReportCriteria = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.StagedBillingReportCriteria;
using SFPoReportCriteria = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.SFPoReportCriteria;
using SFPoReportData = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.SFPoReportData;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using LANBEREX.WebService.ServiceContracts.Exceptions;
using StatementReportData = LANBEREX.WebService.ServiceContracts.DataTypes.StatementReportData;
using CashflowReportData = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.CashflowReportData;
using CashflowReportCriteria = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.CashflowReportCriteria;
using TaxReportType = LANBEREX.Accounting.Interface.Constants.TaxReportType;
using CashflowProjectionReportCriteria = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.CashflowProjectionReportCriteria;
using InvestmentControlReportCriteria = LANBEREX.WebService.ServiceContracts.DataTypes.Reports.ControlledMoneyLedgersReportCriteria;
using AccountJournalEntriesAggregate = LANBEREX.WebService.ServiceContracts.DataTypes.AccountJournalEntriesAggregate;
using OfficeSurchargeConfig = LANBEREX.Accounting.Interface.Configuration.OfficeSurchargeConfig;
using DebtorNoticeCriteria = LANBEREX.Accounting.Interface.DataTypes.DebtorNoticeCriteria;
using ApprovalJobAggregate = LANBEREX.Accounting.Interface.DataTypes.ApprovalJobAggregate;
using ReferrerReportCriteria = LANBEREX.Accounting.Interface.DataTypes.ReferrerReportCriteria;
using ReferrerReportData = LANBEREX.Accounting.Interface.DataTypes.ReferrerReportData;
using TransactionReportCriteria = LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports.TransactionReportCriteria;
using ChequeRequisitionUpdateAggregate = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.ChequeRequisitionUpdateAggregate;
using ConsolidatedTaxReportData = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.ConsolidatedTaxReportData;
using CostCentreAnalysisReportCriteria = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.CostCentreAnalysisReportCriteria;
using GSTWorksheetReportData = LANBEREX.WebService.ServiceContracts.DataTypes.GSTWorksheetReportData;
using PrepaymentSchedule = LANBEREX.Accounting.Interface.DataTypes.PrepaymentSchedule;
using DomainTypes = LANBEREX.Infrastructure.Domain;
using ContractTypes = LANBEREX.WebService.ServiceContracts.DataTypes;
using AccountingContractTypes = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using ReportingTypes = LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using ReportTypes = LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using AccountingReportTypes = LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using AccountingDataTypes = LANBEREX.Accounting.Interface.DataTypes;
using DashboardTypes = LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using EventTypes = LANBEREX.Accounting.Interface.AccountingEvents;
using AccountingConstants = LANBEREX.Accounting.Interface.Constants;
using ConfigurationTypes = LANBEREX.Accounting.Interface.Configuration;
using CoreTypes = LANBEREX.BusinessCore.Interface.DataTypes;
using LibraryTypes = LANBEREX.Infrastructure.Library.DataTypes;
using InfrastructureInterfaceTypes = LANBEREX.Infrastructure.Interface.DataTypes;
using InfrastructureContractTypes = LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;

namespace LANBEREX.WebService.ServiceContracts
{
    /// <summary>
    /// SessionMode.Allowed lets the contract run over a sessionful binding without demanding one,
    /// so the interface itself promises no per-client state between calls. The Namespace value
    /// becomes the XML namespace of the contract's messages and WSDL. Changing it changes the wire
    /// contract, and clients built against the old namespace no longer match.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed, Namespace = "http://schemas.vendor.example/services/3.2.0.29/")]
    public interface IAccountingService
    {
        /// <summary>
        /// The three FaultContract attributes put AuthenticationFault, ServiceSecurityFault and
        /// AccountingFault into the WSDL for this operation. A client built from this interface
        /// gets a typed FaultException&lt;T&gt; for those detail types and a plain FaultException
        /// for any other fault. The reply is a bare array even though a PageInfo is sent, unlike
        /// the PagedList replies used by many other finders.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingEventDescriptor[] FindAccountingEvents(AccountingContractTypes.AccountingEventCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// Looks up by a single long id and, being request-reply, the call returns only when the
        /// aggregate or a fault comes back. No MissingDataFault is declared here, unlike
        /// GetInvoiceByID, so a typed client cannot catch that fault from this lookup.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingContractTypes.AccountingEventAggregate GetAccountingEvent(long accountEventId);

        /// <summary>
        /// Declares no FaultContract at all, so a client built from this interface sees any error
        /// from this call only as a plain FaultException or a communication exception. It also
        /// takes no arguments, so nothing in the request narrows the reply.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        AccountingDataTypes.AccountingEventJobData GetAccountingEventJobData();

        /// <summary>
        /// The criteria come from the Accounting.Interface data types through the
        /// AccountingDataTypes alias, while the returned RateDefinition is the domain type pinned
        /// by its own alias. This read carries the OfflineCacheable marker; SaveRateDefinitions
        /// does not.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [OfflineCacheable]
        RateDefinition[] FindRateDefinitions(AccountingDataTypes.RateDefinitionCriteria criteria);

        /// <summary>
        /// Upserts and deletions share one message: changed definitions go in updated and the ids
        /// to drop go in deleted. The reply is a list of long values rather than the saved objects,
        /// so a caller that needs refreshed definitions has to read them again through
        /// FindRateDefinitions.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<long> SaveRateDefinitions(RateDefinition[] updated, long[] deleted);

        /// <summary>
        /// Returns the RateSet domain objects as an IList. FindRateSetAggregate takes the same
        /// RateSetCriteria type but answers with a single RateSetSimpleAggregate, so one criteria
        /// object can drive either reply shape.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<RateSet> FindRateSets(AccountingDataTypes.RateSetCriteria criteria);

        /// <summary>
        /// Answers with one object rather than a list, so a caller that wants the individual sets
        /// should call FindRateSets with the same criteria instead.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingDataTypes.RateSetSimpleAggregate FindRateSetAggregate(AccountingDataTypes.RateSetCriteria criteria);

        /// <summary>
        /// Unlike SaveRateDefinitions, there is no deleted-id array here, so this message cannot
        /// name sets to delete. The sets come back as RateSet objects, which lets the caller
        /// replace its copies with what the reply holds.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<RateSet> SaveRateSets(RateSet[] rateSets);

        /// <summary>
        /// Returns a WorkItemEntryList wrapper and takes no PageInfo. FindPagedWorkItemEntries
        /// accepts the same WorkItemEntrySearchCriteria plus a PageInfo when the result should be
        /// split into pages.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [OfflineCacheable]
        WorkItemEntryList FindWorkItemEntries(WorkItemEntrySearchCriteria criteria);

        /// <summary>
        /// PagedList&lt;WorkItemEntry&gt; resolves to the generic Infrastructure.Interface type by
        /// arity. The file's PagedList alias stands for the closed
        /// PagedList&lt;ClientAccountSummary&gt; and cannot take a type argument, so writing
        /// PagedList&lt;X&gt; picks the generic type.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [OfflineCacheable]
        PagedList<WorkItemEntry> FindPagedWorkItemEntries(WorkItemEntrySearchCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// The bounds are DateTimeOffset, so the caller's UTC offset travels with each value and
        /// the service receives exact instants. The DateTime parameters used by most other
        /// operations carry only their Kind, and a Local DateTime is shifted into the receiving
        /// machine's zone when it is deserialized.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [OfflineCacheable]
        WorkItemEntryCalendarData GetFeeWorkItemCalendarSummary(long employeeId, DateTimeOffset minDateTime, DateTimeOffset maxDateTime);

        /// <summary>
        /// Declares AccountingFault alone, without the AuthenticationFault and ServiceSecurityFault
        /// listed on its neighbours. A client built from this interface therefore receives
        /// authentication or security faults from this call as a plain FaultException rather than a
        /// typed one.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AccountingFault))]
        WorkItemEntryReportData GetWorkItemEntryReport(WorkItemEntrySearchCriteria criteria);

        /// <summary>
        /// The parameter is an array despite its singular name, so several entries travel in one
        /// message and an array comes back. SaveWorkItemEntry2 takes the same array but replies
        /// with a WorkItemEntriesCommitResult and adds the isReallocation switch.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        WorkItemEntry[] SaveWorkItemEntry(WorkItemEntry[] entry);

        /// <summary>
        /// The isReallocation default of false is a C# call-site default. The compiler inserts it
        /// into calls written against this interface, but the value does not appear in the service
        /// metadata, so other clients see an ordinary bool parameter.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        WorkItemEntriesCommitResult SaveWorkItemEntry2(WorkItemEntry[] entry, bool isReallocation = false);

        /// <summary>
        /// Returns void but is still request-reply, because IsOneWay is not set on the
        /// OperationContract. The caller waits for the delete to finish and can receive any of the
        /// declared faults from it.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void DeleteWorkItemEntry(long[] entryIds);

        /// <summary>
        /// Returns TaskType[], while FindWorkItemTaskTypeList takes the same
        /// WorkItemTaskTypeCriteria and returns IList&lt;TaskType&gt;. The two need distinct names
        /// because a contract cannot hold two operations that differ only in return type.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        TaskType[] FindWorkItemTaskTypes(AccountingContractTypes.WorkItemTaskTypeCriteria criteria);

        /// <summary>
        /// Runs the same query as FindWorkItemTaskTypes with a list-shaped reply. On the wire both
        /// collections are written as a repeated sequence of TaskType elements, so the difference
        /// shows only in the CLR type the caller receives.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<TaskType> FindWorkItemTaskTypeList(AccountingContractTypes.WorkItemTaskTypeCriteria criteria);

        /// <summary>
        /// Updated task types and the ids in deletedTaskTypeIds share one message, and the reply
        /// returns TaskType objects rather than ids. Null and empty arrays differ on the wire: the
        /// serializer writes a nil element for null and an empty element for an empty array.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        TaskType[] SaveWorkItemTaskTypes(TaskType[] updatedTaskTypes, long[] deletedTaskTypeIds);

        /// <summary>
        /// Takes both the employee id and the work item entry id, and StopTimer takes the same
        /// pair. StopAllTimers and GetCurrentTimer need only the employee id, so every timer
        /// operation in this contract is addressed by employee.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        TimerStatus StartTimer(long employeeId, long workItemEntryId);

        /// <summary>
        /// Replies with a TimerStatus, as StartTimer does, so the caller gets a status back from
        /// the stop in the same round trip instead of having to call GetCurrentTimer afterwards.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        TimerStatus StopTimer(long employeeId, long workItemEntryId);

        /// <summary>
        /// Needs no work item id, so the message identifies only the employee. The single
        /// TimerStatus reply is the same type that the per-entry stop returns.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        TimerStatus StopAllTimers(long employeeId);

        /// <summary>
        /// Takes only the employee id, like StopAllTimers, and returns the same TimerStatus type as
        /// the start and stop calls, so one status handler can serve all four timer operations.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        TimerStatus GetCurrentTimer(long employeeId);

        /// <summary>
        /// Opens a run of report operations, most of which take one criteria object and return one
        /// report data object. The criteria and data types come from several namespaces; here both
        /// are Accounting.Interface data types reached through the AccountingDataTypes alias.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingDataTypes.AgedBillingReportData GetAgedBillingReport(AccountingDataTypes.AgedBillingReportCriteria criteria);

        /// <summary>
        /// Both types resolve through the AccountingReportTypes alias to the
        /// DataTypes.Accounting.Reports namespace, which is also imported directly. The alias keeps
        /// the signature unambiguous even if another imported namespace declares the same names.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingReportTypes.AgedDebtorsReportData GetAgedDebtorsReport(AccountingReportTypes.AgedDebtorsReportCriteria criteria);

        /// <summary>
        /// Uses the ReportingTypes alias for the Accounting.DataTypes.Reporting namespace. Each
        /// aged report in this group declares the same three faults and no MissingDataFault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ReportingTypes.AgedCreditorsReportData GetAgedCreditorsReport(ReportingTypes.AgedCreditorsReportCriteria criteria);

        /// <summary>
        /// Has the same request-reply shape as the other aged reports. Its criteria sit in
        /// ReportingTypes, while GetEmployeeWIPReport further down uses an AccountingReportTypes
        /// criteria class, so the WIP reports do not share criteria types.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ReportingTypes.AgedWIPReportData GetAgedWIPReport(ReportingTypes.AgedWIPReportCriteria criteria);

        /// <summary>
        /// Closes the aged series. Its criteria class is separate from the
        /// DisbursementsReportCriteria used by GetDisbursementsReport, so a criteria object built
        /// for one of these reports cannot be passed to the other.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ReportingTypes.AgedDisbursementsReportData GetAgedDisbursementsReport(ReportingTypes.AgedDisbursementsReportCriteria criteria);

        /// <summary>
        /// Adds MissingDataFault to the three common faults, so a client can catch
        /// FaultException&lt;MissingDataFault&gt; from this report separately from AccountingFault.
        /// The types come through the DataTypesAccounting alias for the DataTypes.Accounting
        /// namespace.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        DataTypesAccounting.MattersSummaryReportData GetMattersSummaryReport(DataTypesAccounting.MattersReportCriteria criteria);

        /// <summary>
        /// Returns a Stream, so the export is raw bytes rather than a data contract. Whether it
        /// arrives streamed or buffered depends on the binding's transfer mode. Either way the
        /// caller owns the stream and should read and dispose it to release the underlying message.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        Stream GetExportReport(ExportReportCriteria criteria);

        /// <summary>
        /// Takes one criteria object and returns one report, with the three common faults. Unlike
        /// GetMattersSummaryReport, no MissingDataFault is declared, so a typed client cannot catch
        /// that fault from this call.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingReportTypes.EmployeeWIPReportData GetEmployeeWIPReport(AccountingReportTypes.EmployeeWIPReportCriteria criteria);

        /// <summary>
        /// Both types come from Accounting.Interface.DataTypes rather than a ServiceContracts
        /// namespace. Because data contract types define the message schema, a change to those
        /// interface-layer classes also changes this wire contract.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingDataTypes.BudgetsOverviewReportData GetBudgetsOverviewReport(AccountingDataTypes.BudgetsOverviewReportCriteria criteria);

        /// <summary>
        /// The WIPReportCriteria here is a different type from the AgedWIPReportCriteria above,
        /// even though both live in ReportingTypes, so the two WIP reports are configured
        /// separately.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ReportingTypes.WIPReportData GetWIPReport(ReportingTypes.WIPReportCriteria criteria);

        /// <summary>
        /// Takes and returns Accounting.Interface data types, like GetBudgetsOverviewReport, and
        /// declares the same three faults without MissingDataFault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingDataTypes.MissingTimesheetReportData GetMissingTimesheetReport(AccountingDataTypes.MissingTimesheetReportCriteria criteria);

        /// <summary>
        /// The criteria type is TransactionReportCriteria, pinned by alias to
        /// DataTypes.Accounting.Reports, and the reply comes from the same namespace. In this
        /// report block, this operation and GetDisbursementsReport are the two that carry both
        /// MissingDataFault and the OfflineCacheable marker.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        [OfflineCacheable]
        AccountingReportTypes.CashTransactionReportData GetTransactionListReport(TransactionReportCriteria criteria);

        /// <summary>
        /// Declares MissingDataFault alongside the common three. The cashbook analysis operation
        /// that follows uses a differently named criteria type from another namespace, so the two
        /// cashbook reports cannot be driven by the same object.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        AccountingReportTypes.CashbookReportData GetCashbookReport(AccountingReportTypes.CashbookReportCriteria criteria);

        /// <summary>
        /// Both criteria and data come from Accounting.Interface.DataTypes. The criteria name,
        /// CashbookAnalysisCriteria, lacks the ReportCriteria suffix that most report criteria here
        /// carry, which matters when searching for it.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        AccountingDataTypes.CashbookAnalysisReportData GetCashbookAnalysisReport(AccountingDataTypes.CashbookAnalysisCriteria criteria);

        /// <summary>
        /// Mixes namespaces: the criteria come through ReportingTypes, but the reply comes through
        /// AccountingReportTypes. The request and reply classes therefore live in different
        /// contract namespaces.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        [OfflineCacheable]
        AccountingReportTypes.DisbursementsReportData GetDisbursementsReport(ReportingTypes.DisbursementsReportCriteria criteria);

        /// <summary>
        /// Shares TrustLedgersReportCriteria and TrustLedgersReportData with
        /// GetCombinedBalanceLedgerReport, so one criteria object can request either report and the
        /// same client code can consume both replies.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        TrustLedgersReportData GetTrustLedgerReport(TrustLedgersReportCriteria criteria);

        /// <summary>
        /// Has the same signature as GetTrustLedgerReport, so only the operation name tells the two
        /// apart. Calling the wrong one returns a well-typed but different report with no fault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        TrustLedgersReportData GetCombinedBalanceLedgerReport(TrustLedgersReportCriteria criteria);

        /// <summary>
        /// Paired with GetTrustOverdrawReportCombinedBalance in the same way the trust ledger
        /// report is paired with its combined-balance variant: identical criteria and reply types,
        /// different operation.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        TrustOverdrawReportData GetTrustOverdrawReport(TrustOverdrawReportCriteria criteria);

        /// <summary>
        /// Uses the same types as GetTrustOverdrawReport, so a client switches between the two
        /// reports by changing only the operation it calls.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        TrustOverdrawReportData GetTrustOverdrawReportCombinedBalance(TrustOverdrawReportCriteria criteria);

        /// <summary>
        /// Criteria and data come from Accounting.Interface.DataTypes. Like most reports here, the
        /// reply is one data contract object sent in one message, so its size grows with the report
        /// rather than being split into pages.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingDataTypes.TopClientsReportData GetTopClientsReport(AccountingDataTypes.TopClientsReportCriteria criteria);

        /// <summary>
        /// Uses InvoiceReportCriteria from DataTypes.Accounting.Reports. It is separate from
        /// FindInvoicesByCriteria, which takes InvoiceSearchCriteria and returns pages of
        /// InvoiceSummary.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingReportTypes.InvoiceReportData GetInvoiceListReport(AccountingReportTypes.InvoiceReportCriteria criteria);

        /// <summary>
        /// Its types come through ReportingTypes. The ledger report and the invoice list report
        /// above use unrelated criteria classes from different namespaces.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ReportingTypes.InvoiceLedgerReportData GetInvoiceLedgerReport(ReportingTypes.InvoiceLedgerReportCriteria criteria);

        /// <summary>
        /// Its criteria type is the same class that the InvestmentControlReportCriteria alias
        /// points to. The investment control report below therefore accepts exactly this criteria
        /// object.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ReportTypes.ControlledMoneyLedgersReportData GetControlledMoneyLedgersReport(ReportTypes.ControlledMoneyLedgersReportCriteria criteria);

        /// <summary>
        /// The parameter type InvestmentControlReportCriteria is an alias for
        /// DataTypes.Reports.ControlledMoneyLedgersReportCriteria, so this parameter is not a
        /// separate criteria class. Only the reply type,
        /// ReportingTypes.InvestmentControlReportData, differs from the controlled money ledgers
        /// report.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ReportingTypes.InvestmentControlReportData GetInvestmentControlReportData(InvestmentControlReportCriteria criteria);

        /// <summary>
        /// First of four tax operations that take the same ContractTypes.GSTReportingCriteria. One
        /// criteria object can therefore request the worksheet, the supply and acquisition lists,
        /// and the consolidated tax report in turn.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        GSTWorksheetReportData GetGSTWorksheetReport(ContractTypes.GSTReportingCriteria criteria);

        /// <summary>
        /// Shares GSTReportingCriteria with the worksheet. The reply comes through ReportTypes as
        /// GSTSupplyListData, a name without the ReportData suffix the worksheet uses.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ReportTypes.GSTSupplyListData GetGSTSupplyListReport(ContractTypes.GSTReportingCriteria criteria);

        /// <summary>
        /// Takes the same criteria and declares the same faults as the supply list operation. The
        /// reply is GSTAcquisitionListData from ReportTypes.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ReportTypes.GSTAcquisitionListData GetGSTAcquisitionListReport(ContractTypes.GSTReportingCriteria criteria);

        /// <summary>
        /// Last of the four GSTReportingCriteria operations. ConsolidatedTaxReportData is pinned by
        /// alias to the Accounting.DataTypes.Reporting namespace.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ConsolidatedTaxReportData GetConsolidatedTaxReport(ContractTypes.GSTReportingCriteria criteria);

        /// <summary>
        /// Begins the fee earner and timesheet reports, which take and return Accounting.Interface
        /// data types and declare the three common faults.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingDataTypes.TimesheetSummaryReportData GetTimesheetSummaryReport(AccountingDataTypes.TimesheetSummaryReportCriteria criteria);

        /// <summary>
        /// FeeEarnerSummaryReportCriteria is its own class, distinct from the WIP review, fee
        /// review and profile criteria below, so each fee earner report is configured separately.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingDataTypes.FeeEarnerSummaryReportData GetFeeEarnerSummaryReport(AccountingDataTypes.FeeEarnerSummaryReportCriteria criteria);

        /// <summary>
        /// This operation and GetFeeEarnerFeeReviewReport have parallel names and shapes but
        /// separate criteria and data types. A criteria object built for one cannot be passed to
        /// the other.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingDataTypes.FeeEarnerWIPReviewReportData GetFeeEarnerWIPReviewReport(AccountingDataTypes.FeeEarnerWIPReviewReportCriteria criteria);

        /// <summary>
        /// Parallel to the WIP review operation and differs from it only in its types and name. It
        /// declares the same three faults.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingDataTypes.FeeEarnerFeeReviewReportData GetFeeEarnerFeeReviewReport(AccountingDataTypes.FeeEarnerFeeReviewReportCriteria criteria);

        /// <summary>
        /// Completes the fee earner set with the same three faults. The profile criteria is yet
        /// another separate class.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingDataTypes.FeeEarnerProfileReportData GetFeeEarnerProfileReport(AccountingDataTypes.FeeEarnerProfileReportCriteria criteria);

        /// <summary>
        /// Replies with a DataSet-suffixed type rather than a ReportData type. Both it and the
        /// criteria are pinned by alias to Accounting.DataTypes.Reporting.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ProfitLossStatementDataSet GetProfitLossStatementReport(ProfitLossStatementReportCriteria criteria);

        /// <summary>
        /// SFPoReportCriteria is also the parameter type of GetBalanceSheetReport, so the same
        /// criteria object can request either report. The replies differ: SFPoReportData here, and
        /// BalanceSheetReportData from Accounting.Interface there.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        SFPoReportData GetSFPoReport(SFPoReportCriteria criteria);

        /// <summary>
        /// Takes the SFPoReportCriteria type rather than a balance-sheet criteria class. A change
        /// to that criteria class therefore changes the request format of both this operation and
        /// GetSFPoReport.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingDataTypes.BalanceSheetReportData GetBalanceSheetReport(SFPoReportCriteria criteria);

        /// <summary>
        /// The operation name says summary, while the types are ExpenseReportCriteria and
        /// ExpensesReportData. Both come through ReportingTypes.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ReportingTypes.ExpensesReportData GetExpenseSummaryReport(ReportingTypes.ExpenseReportCriteria criteria);

        /// <summary>
        /// CashflowReportData is also the reply of GetCashflowProjectionReport while the criteria
        /// classes differ, so one consumer can handle both replies but the requests are built
        /// separately.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        CashflowReportData GetCashflowReport(CashflowReportCriteria criteria);

        /// <summary>
        /// Uses CashflowProjectionReportCriteria yet answers with the same CashflowReportData as
        /// GetCashflowReport.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        CashflowReportData GetCashflowProjectionReport(CashflowProjectionReportCriteria criteria);

        /// <summary>
        /// The last report in this block to declare AccountingFault. The report and dashboard
        /// operations that follow, up to FindInvoiceableMatters, list only AuthenticationFault and
        /// ServiceSecurityFault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ReportingTypes.MatterProfitabilityReportData GetMatterProfitabilityReport(ReportingTypes.MatterProfitabilityReportCriteria criteria);

        /// <summary>
        /// Declares only AuthenticationFault and ServiceSecurityFault, so an AccountingFault raised
        /// by this call reaches a client built from this interface as a plain FaultException. Its
        /// criteria class is also the parameter of GetDashboardPeriodWBCData.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        AccountingDataTypes.FeeEarnerWIPBillingCollectionReportData GetFeeEarnerWIPBillingCollectionReport(AccountingDataTypes.FeeEarnerWIPBillingCollectionReportCriteria criteria);

        /// <summary>
        /// Criteria and data come from Accounting.DataTypes via AccountingContractTypes rather than
        /// from the Reporting namespace. Like its neighbours, it declares only the authentication
        /// and service security faults.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        AccountingContractTypes.ClientProfileReportData GetClientProfileReportData(AccountingContractTypes.ClientProfileReportCriteria criteria);

        /// <summary>
        /// Takes and returns Accounting.Interface types and, like the other late reports, declares
        /// no AccountingFault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        AccountingDataTypes.MatterCategoryPerformanceReportData GetMatterCategoryPerformanceReport(AccountingDataTypes.MatterCategoryPerformanceReportCriteria criteria);

        /// <summary>
        /// The operation name and the types are worded differently: the request is
        /// MattersOpenedReportCriteria and the reply MattersOpenedReportData, both through
        /// ReportTypes.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        ReportTypes.MattersOpenedReportData GetNewMatterOpenedReportData(ReportTypes.MattersOpenedReportCriteria criteria);

        /// <summary>
        /// ReferrerReportCriteria and ReferrerReportData are pinned by alias to
        /// Accounting.Interface.DataTypes, so the service contract exposes those interface-layer
        /// classes directly on the wire.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        ReferrerReportData GetReferrerReport(ReferrerReportCriteria criteria);

        /// <summary>
        /// The criteria alias points to Accounting.DataTypes.Reporting, while the reply is
        /// ReportingTypes.CostCentreAnalysisDataSet, a DataSet-suffixed type like the profit and
        /// loss reply.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        ReportingTypes.CostCentreAnalysisDataSet GetCostCentreAnalysisReport(CostCentreAnalysisReportCriteria criteria);

        /// <summary>
        /// Takes no arguments and returns a bare int, so the reply is a single number with nothing
        /// identifying what it measures. This contract does not fix the range of that number.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        int GetDataAnalysisProgress();

        /// <summary>
        /// Two criteria objects travel together: a MatterSearchCriteria from the BusinessCore
        /// interface types and a StagedBillingReportCriteria. The operation name says Stage while
        /// the types say Staged, which matters when searching.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        StagedBillingReportData GetStageBillingReport(CoreTypes.MatterSearchCriteria criteria, StagedBillingReportCriteria stageCriteria);

        /// <summary>
        /// Takes and returns Accounting.Interface types and, like its neighbours, declares only the
        /// authentication and service security faults.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        AccountingDataTypes.ObjectPermissionReportData GetObjectPermissionReportData(AccountingDataTypes.ObjectPermissionReportCriteria criteria);

        /// <summary>
        /// Starts the dashboard operations, whose types come from
        /// Accounting.Interface.DataTypes.Dashboard through the DashboardTypes alias and which
        /// declare no AccountingFault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        DashboardTypes.DashboardBillingSnapshotData GetDashboardBillingSnapshotData(DashboardTypes.DashboardBillingSnapshotCriteria criteria);

        /// <summary>
        /// Reuses FeeEarnerWIPBillingCollectionReportCriteria from the report above instead of a
        /// dashboard criteria type. A criteria object built for that report can therefore feed this
        /// dashboard call unchanged.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        DashboardTypes.DashboardPeriodWBCData GetDashboardPeriodWBCData(AccountingDataTypes.FeeEarnerWIPBillingCollectionReportCriteria criteria);

        /// <summary>
        /// Returns the generic DashboardChartData that GetDashboardStagedBillingData also returns,
        /// so client chart code can share one reply type even though the two criteria classes
        /// differ.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        DashboardTypes.DashboardChartData GetDashboardFeesPieChartData(DashboardTypes.FeesPieChartCriteria criteria);

        /// <summary>
        /// Has its own DashboardFeeAnalysisData reply rather than the shared chart type, and its
        /// own criteria class.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        DashboardTypes.DashboardFeeAnalysisData GetDashboardFeesAnalysisData(DashboardTypes.DashboardFeeAnalysisCriteria criteria);

        /// <summary>
        /// Answers with DashboardChartData, like the fees pie chart, and is driven by
        /// DashboardStagedBillingCriteria.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        DashboardTypes.DashboardChartData GetDashboardStagedBillingData(DashboardTypes.DashboardStagedBillingCriteria criteria);

        /// <summary>
        /// The only dashboard operation without parameters, so the request carries nothing to
        /// narrow the snapshot.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        DashboardTypes.DashboardFirmSnapshotData GetDashboardFirmSnapshotData();

        /// <summary>
        /// Combines a BusinessCore MatterSearchCriteria with an InvoiceItemSearchCriteria and
        /// paging, and replies with pages of MatterAccountSummary. The false default for
        /// autoBillingSchedule applies only to C# callers of this interface, because default values
        /// do not appear in service metadata.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        PagedList<MatterAccountSummary> FindInvoiceableMatters(CoreTypes.MatterSearchCriteria matterCriteria, ContractTypes.InvoiceItemSearchCriteria itemCriteria, PageInfo pageInfo, bool autoBillingSchedule = false);

        /// <summary>
        /// The one-argument overload keeps the plain operation name. WCF needs a unique name per
        /// operation, so the richer overload below is published under another name and both can be
        /// called over the wire.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        ContractTypes.InvoiceAggregate MakePrototypeInvoice(long matterId);

        /// <summary>
        /// Name publishes this overload as MakePrototypeInvoice2, because a contract cannot expose
        /// two operations called MakePrototypeInvoice. C# callers still write MakePrototypeInvoice
        /// and pick the overload by their arguments. The null default for invoiceTemplate and the
        /// false default for autoBillingSchedule are supplied at the C# call site.
        /// </summary>
        [OperationContract(Name = "MakePrototypeInvoice2")]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        ContractTypes.InvoiceAggregate MakePrototypeInvoice(long matterId, AccountingContractTypes.PrototypeInvoiceCriteria criteria, Guid? invoiceTemplate = null, bool autoBillingSchedule = false);

        /// <summary>
        /// Takes a matter id, a list of child matter ids and the same PrototypeInvoiceCriteria as
        /// MakePrototypeInvoice2, and returns one InvoiceAggregate.
        /// MakePrototypeCompositeInvoiceFromExisting builds the same reply type from child invoice
        /// ids instead.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        ContractTypes.InvoiceAggregate MakePrototypeCompositeInvoice(long matterId, IList<long> childMatterIds, AccountingContractTypes.PrototypeInvoiceCriteria criteria);

        /// <summary>
        /// Starts from existing invoice ids rather than matter ids and takes no
        /// PrototypeInvoiceCriteria, so nothing in the request can adjust the prototype options.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        ContractTypes.InvoiceAggregate MakePrototypeCompositeInvoiceFromExisting(long matterId, IList<long> childInvoiceIds);

        /// <summary>
        /// One invoice id plus a list of InvoiceSplit values yields a list of InvoiceAggregate
        /// prototypes. SaveSplitInvoices takes the same kind of invoice id with InvoiceUpdate
        /// items.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        IList<ContractTypes.InvoiceAggregate> MakePrototypeSplitInvoices(long invoiceId, IList<AccountingContractTypes.InvoiceSplit> splits);

        /// <summary>
        /// Both request and reply are lists, InvoiceUpdate going in and SaveInvoiceResult coming
        /// out. The invoiceId parameter matches the one given to MakePrototypeSplitInvoices.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        IList<AccountingContractTypes.SaveInvoiceResult> SaveSplitInvoices(long invoiceId, IList<AccountingContractTypes.InvoiceUpdate> invoices);

        /// <summary>
        /// The Invoice domain object and its SaleLineItem list from the accounting events namespace
        /// travel together, so header and lines reach the service in one message. The reply is a
        /// SaveInvoiceResult rather than the saved invoice.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        AccountingContractTypes.SaveInvoiceResult SaveInvoice(Invoice invoice, IList<EventTypes.SaleLineItem> invoiceItems);

        /// <summary>
        /// Amount and tax are separate decimals, sent with a tax code id, so the message carries
        /// both figures rather than one to be split. Decimals are serialized exactly: an amount of
        /// 110.00 with tax of 10.00 arrives without rounding.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        ContractTypes.TransactionAggregate IssueCreditNoteToMatter(DateTime entryDate, long matterId, string description, decimal amount, long taxCodeId, decimal tax);

        /// <summary>
        /// Identifies the invoice both by id and by number and returns only a long, unlike
        /// IssueCreditNoteToMatter, which returns a TransactionAggregate. No MissingDataFault is
        /// declared here.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        long CreateCreditNote(DateTime issueDate, long invoiceID, string invoiceNumber, string description, decimal amount, decimal tax);

        /// <summary>
        /// divisionId is nullable, so the request can carry null for the division. The allocations
        /// go as an AllocationTarget array, and storageId is a plain string sent as given.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        ContractTypes.TransactionAggregate RecordDebitNoteFromSupplier(DateTime entryDate, long supplierId, long journalId, long? divisionId, string description, AccountingDataTypes.AllocationTarget[] allocations, string storageId);

        /// <summary>
        /// The fromCreditFunds switch and the decimal applyAmount also appear in
        /// ApplyCreditsToDisbursement, which differs by addressing a disbursement and sending no
        /// memo.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        long ApplyCreditsToInvoice(DateTime entryDate, long invoiceID, bool fromCreditFunds, decimal applyAmount, string memo);

        /// <summary>
        /// Works on a disbursement set id and, unlike the credit operations around it, has no
        /// fromCreditFunds switch. It replies with a full TransactionAggregate.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        ContractTypes.TransactionAggregate ApplyDebitsToPurchase(DateTime entryDate, long disbursementSetId, decimal applyAmount, string memo);

        /// <summary>
        /// Has the same shape as ApplyCreditsToInvoice but targets a single disbursement id and
        /// sends no memo.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        long ApplyCreditsToDisbursement(DateTime entryDate, long disbursementId, bool fromCreditFunds, decimal applyAmount);

        /// <summary>
        /// A batch of invoice ids goes in one request-reply call. A fault ends the whole call, and
        /// the void reply carries no per-invoice outcome.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        void FinaliseInvoices(long[] invoiceIDs);

        /// <summary>
        /// InvoiceStatusType is an enum, and the data contract serializer writes enums by member
        /// name. Casting an integer that matches no defined member (or, for a flags enum, no
        /// combination of members) to this type fails during serialization instead of reaching the
        /// service.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        void UpdateInvoiceStatus(long invoiceID, AccountingConstants.InvoiceStatusType invoiceStatusType);

        /// <summary>
        /// Returns long?, so a null reply is allowed by the contract. Callers should check HasValue
        /// before reading Value, because reading Value on null throws InvalidOperationException.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        long? CancelInvoice(DateTime entryDate, long invoiceId, string memo);

        /// <summary>
        /// The invoice id comes first and the date second, the reverse of CancelInvoice. Because
        /// the types differ, the compiler rejects a call with the two swapped.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        ContractTypes.TransactionAggregate WriteOffInvoice(long invoiceId, DateTime date, decimal amount, string reason);

        /// <summary>
        /// date is a nullable DateTime, so the message can carry null in place of a date. The ids
        /// go as one array, and the void reply signals success only by the absence of a fault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        void MarkInvoiceSent(long[] invoiceIds, DateTime? date);

        /// <summary>
        /// Has the same signature as MarkInvoiceSent, so the two differ only by operation name on
        /// the wire.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        void MarkInvoiceApproved(long[] invoiceIds, DateTime? date);

        /// <summary>
        /// notes is an IEnumerable&lt;InvoiceNote&gt;. On the client the sequence is enumerated
        /// when the request is serialized, so a lazy query passed here runs at send time.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        void ModifyInvoiceNote(long invoiceId, IEnumerable<InvoiceNote> notes);

        /// <summary>
        /// Returns IEnumerable&lt;InvoiceNote&gt;. The serializer enumerates whatever sequence
        /// comes back while writing the reply, which happens after the operation method itself has
        /// returned.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        IEnumerable<InvoiceNote> FindInvoiceNotesForInvoiceId(long invoiceID);

        /// <summary>
        /// Batch form of the single-invoice lookup. The Dictionary is serialized as key and value
        /// pairs, each holding a List&lt;InvoiceNote&gt;. A requested id may be missing from the
        /// keys, and the indexer throws KeyNotFoundException for a missing key, so TryGetValue is
        /// the safer read.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        Dictionary<long, List<InvoiceNote>> FindInvoiceNotesForInvoiceIds(long[] invoiceIds);

        /// <summary>
        /// Sends the full label id array for one invoice in one message. The void reply carries
        /// nothing beyond success or fault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        void ModifyInvoiceLabels(long invoiceId, long[] labelIds);

        /// <summary>
        /// Returns a concrete List of InvoiceLabel, qualified through the DomainTypes namespace
        /// alias. The batch form below returns the same lists grouped under long keys.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        List<DomainTypes.InvoiceLabel> FindInvoiceLabelsForInvoiceId(long invoiceId);

        /// <summary>
        /// Batch counterpart to FindInvoiceLabelsForInvoiceId. It has the same caveat as the note
        /// lookup: a requested id may be absent from the keys.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        Dictionary<long, List<DomainTypes.InvoiceLabel>> FindInvoiceLabelsForInvoiceIds(long[] invoiceIds);

        /// <summary>
        /// Returns InvoiceAllocation domain objects as an IList and declares MissingDataFault with
        /// the common three, so a typed client can tell a missing-data fault apart from an
        /// accounting one.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        IList<DomainTypes.InvoiceAllocation> GetInvoiceAllocations(long invoiceId);

        /// <summary>
        /// One of the OfflineCacheable invoice reads. GetInvoiceByNumber returns the same
        /// InvoiceAggregate type, looked up by a string instead of the long id.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        [OfflineCacheable]
        ContractTypes.InvoiceAggregate GetInvoiceByID(long invoiceId);

        /// <summary>
        /// Returns the Ledger domain type directly, while GetLedgerSummary further down returns the
        /// LedgerSummary contract type for a ledger id.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        [OfflineCacheable]
        Ledger GetLedgerByID(long ledgerId);

        /// <summary>
        /// Like GetExportReport, the reply is a raw Stream, so the caller owns it and must dispose
        /// it. The document bytes are not a data contract and carry no type information of their
        /// own.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        Stream GetInvoiceDocument(long invoiceId);

        /// <summary>
        /// The contract sends the string exactly as passed, with no trimming or case change. A null
        /// reference is also representable in the message as a nil element.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        [OfflineCacheable]
        ContractTypes.InvoiceAggregate GetInvoiceByNumber(string invoiceNumber);

        /// <summary>
        /// Returns a PagedList but takes no PageInfo, so the request offers no way to choose a
        /// page. FindInvoicesByCriteria accepts both criteria and a PageInfo.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        [OfflineCacheable]
        PagedList<InvoiceSummary> FindInvoicesByMatter(long matterId);

        /// <summary>
        /// The paged invoice search. It lacks the OfflineCacheable marker that FindInvoicesByMatter
        /// carries.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        PagedList<InvoiceSummary> FindInvoicesByCriteria(ContractTypes.InvoiceSearchCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// Returns a concrete List of CreditNote domain objects and takes no PageInfo, so the whole
        /// match set comes back in one reply.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        List<CreditNote> FindCreditNotesByCriteria(ContractTypes.CreditNoteSearchCriteria serviceCriteria);

        /// <summary>
        /// Takes an array of work item entry ids and returns a flat List. Unlike the invoice note
        /// and label batch lookups, the reply is not grouped by the ids sent.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        List<InvoiceItemSummary> FindInvoiceItemsByWorkItemEntryID(long[] workItemEntryIDs);

        /// <summary>
        /// The reply type PagedList&lt;ClientAccountSummary&gt; is the same closed type the file's
        /// PagedList alias names. It combines ClientSearchCriteria with StatementCriteria and
        /// paging.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        PagedList<ContractTypes.ClientAccountSummary> FindClientStatements(ContractTypes.ClientSearchCriteria criteria, ContractTypes.StatementCriteria accountingCriteria, PageInfo pageInfo);

        /// <summary>
        /// clientId, matterId and billingEntityId are all nullable, so the request can carry any
        /// combination of them; this contract does not say which combinations are accepted.
        /// StatementCriteria is the same type that FindClientStatements takes.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        StatementReportData GetStatementReport(long? clientId, long? matterId, long? billingEntityId, ContractTypes.StatementCriteria criteria);

        /// <summary>
        /// Has no OperationContract attribute, so WCF leaves it out of the service description and
        /// it is not callable as a service operation. Code that holds an implementing object can
        /// still call it as an ordinary method.
        /// </summary>
        void AutoBillGeneration(Guid scheduleJobId = default(Guid));

        /// <summary>
        /// Takes an entry date and a ledger entry id and returns a long.
        /// UnlinkDisbursementAllocation has the identical signature, so only the operation name
        /// decides which kind of allocation is addressed.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        long UnlinkInvoiceAllocation(DateTime entryDate, long ledgerEntryId);

        /// <summary>
        /// Has the same parameters and reply as UnlinkInvoiceAllocation. Passing a ledger entry id
        /// to the wrong one of the pair is not caught by the types.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        long UnlinkDisbursementAllocation(DateTime entryDate, long ledgerEntryId);

        /// <summary>
        /// Upserts go as DebtorPlanData objects and deletions as a list of long ids. The reply
        /// returns DebtorPlanData rather than ids, giving the caller the plans back after the save.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        IList<AccountingDataTypes.DebtorPlanData> SaveDebtorPlans(IList<AccountingDataTypes.DebtorPlanData> toUpdate, IList<long> toDelete);

        /// <summary>
        /// Takes no criteria, so nothing in the request narrows the reply. It returns the same
        /// DebtorPlanData type that SaveDebtorPlans accepts, so results can be edited and sent
        /// straight back.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<AccountingDataTypes.DebtorPlanData> FindDebtorPlans();

        /// <summary>
        /// A list of ids goes in and a list of ids comes out, so the reply carries no detail on
        /// each invoice.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<long> InvoicesSubjectToApprovalStreamStep(IList<long> invoiceIds);

        /// <summary>
        /// DebtorNoticeCriteria is pinned by alias to Accounting.Interface.DataTypes. The reply is
        /// paged, and MissingDataFault is declared.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        PagedList<AccountingDataTypes.DebtorNotice> FindDebtorNotices(DebtorNoticeCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// Each optional value travels with its own bool. The message can therefore tell "set to
        /// null" (flag true, value null) apart from "not set" (flag false, any value); for example,
        /// setDebtorPlanId true with debtorPlanId null differs from setDebtorPlanId false.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        void UpdateInvoiceDebtorPlan(IList<long> invoiceIds, bool setDebtorPlanId, long? debtorPlanId, bool setStageDays, int? stageDays, bool setLastSentOn, DateTime? lastSentOn);

        /// <summary>
        /// Returns nothing directly. result and errors are out parameters, which WCF carries back
        /// in the reply message, so a caller reads both after the call and should check errors even
        /// when result is filled.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        void GetInvoiceLedes1998b(IList<long> invoiceIds, out string result, out IList<string> errors);

        /// <summary>
        /// Has the same out-parameter shape as GetInvoiceLedes1998b. The two differ only by the
        /// suffix on the operation name, so a caller switches variant by choosing the operation.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        void GetInvoiceLedes1998bi(IList<long> invoiceIds, out string result, out IList<string> errors);

        /// <summary>
        /// Takes upserts as BillingPlanData and deletions as long ids. The find side,
        /// FindBillingPlans, returns the BillingPlan domain type, which is a different declared
        /// type from the one this save takes.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        IList<AccountingDataTypes.BillingPlanData> SaveBillingPlans(IList<AccountingDataTypes.BillingPlanData> toUpdate, IList<long> toDelete);

        /// <summary>
        /// Takes no criteria and returns the BillingPlan domain type. GetBillingPlanById fetches
        /// one of these by long id.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<BillingPlan> FindBillingPlans();

        /// <summary>
        /// A single-plan read with no MissingDataFault declared, so a client built from this
        /// interface cannot catch a typed missing-data fault here.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        BillingPlan GetBillingPlanById(long billingPlanId);

        /// <summary>
        /// Returns MatterBillingStage domain objects, while UpdateMatterBillingPlan takes and
        /// returns MatterBillingStageData. The read and write sides use different types for the
        /// stages of one matter.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<DomainTypes.MatterBillingStage> GetMatterBillingPlan(long matterId);

        /// <summary>
        /// Sends the matter id with its stage list and gets a stage list back in the same Data
        /// type, which lets the caller replace what it sent with what the reply holds.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<AccountingDataTypes.MatterBillingStageData> UpdateMatterBillingPlan(long matterId, IList<AccountingDataTypes.MatterBillingStageData> billingStages);

        /// <summary>
        /// CostingsCriteria narrows the read. The reply is the Costing domain type that
        /// SaveCostings accepts.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<DomainTypes.Costing> FindCostings(AccountingDataTypes.CostingsCriteria criteria);

        /// <summary>
        /// Takes Costing objects to update and ids to delete, and replies with a list of long
        /// values rather than the objects, as SaveRateDefinitions does.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<long> SaveCostings(IList<DomainTypes.Costing> toUpdate, IList<long> toDelete);

        /// <summary>
        /// The criteria type comes from the accounting events namespace through EventTypes and is
        /// the same class ApplyInterest takes. A caller can page through targets with one criteria
        /// object and then pass that object to ApplyInterest.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        PagedList<ApplyInterestTargetData> FindApplyInterestTargets(EventTypes.ApplyInterestTargetCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// InterestEntryCriteria is shared with DeleteInterestEntries, so a criteria object used to
        /// list entries can be passed unchanged to the delete. The reply is a concrete List with no
        /// paging.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        List<DomainTypes.InterestEntry> FindInterestEntries(AccountingDataTypes.InterestEntryCriteria criteria);

        /// <summary>
        /// Takes criteria rather than a list of ids, so the request names no specific entries. The
        /// void reply reports nothing beyond success or fault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void DeleteInterestEntries(AccountingDataTypes.InterestEntryCriteria criteria);

        /// <summary>
        /// Takes the same ApplyInterestTargetCriteria as FindApplyInterestTargets but no PageInfo,
        /// so the request is not limited to one page of targets. The reply is an
        /// ApplyInterestResult from the events namespace.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        EventTypes.ApplyInterestResult ApplyInterest(EventTypes.ApplyInterestTargetCriteria criteria);

        /// <summary>
        /// Returns an array of InterestRateBand and carries the OfflineCacheable marker.
        /// SaveInterestRateBands below takes updated bands and deleted ids.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [OfflineCacheable]
        DomainTypes.InterestRateBand[] FindInterestRateBands(AccountingDataTypes.InterestRateBandCriteria criteria);

        /// <summary>
        /// This writes data, so it is not marked OfflineCacheable and every save is sent to the
        /// service.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void SaveInterestRateBands(DomainTypes.InterestRateBand[] updatedInterestRates, long[] deletedInterestRates);

        /// <summary>
        /// Both thresholds are nullable doubles, so either can be sent as null. They are binary
        /// floating-point values, unlike the decimal amounts used elsewhere, so a value such as 0.1
        /// is not held exactly.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        List<DomainTypes.Models.BudgetWarningMatter> FindBudgetWarningMatters(double? disbursementEstimateWarnThreshold, double? FeeEstimateWarnThreshold);

        /// <summary>
        /// Returns WorkItemTagAggregate objects from Accounting.Interface, whereas
        /// CreateOrUpdateWorkItemTag and DeleteWorkItemTag work with the WorkItemTag domain type.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        List<AccountingDataTypes.WorkItemTagAggregate> FindWorkItemTags(AccountingDataTypes.WorkItemTagCriteria criteria);

        /// <summary>
        /// One operation covers both create and update. The tag comes back in the reply, so the
        /// caller can replace its local copy with the returned object.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        DomainTypes.WorkItemTag CreateOrUpdateWorkItemTag(DomainTypes.WorkItemTag workItemTag);

        /// <summary>
        /// Takes the whole WorkItemTag object rather than an id, so the full tag is serialized into
        /// the request.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void DeleteWorkItemTag(DomainTypes.WorkItemTag workItemTag);

        /// <summary>
        /// Returns an array of AccountSummary for a GeneralLedgerReportCriteria. The same
        /// AccountSummary type is what GetAccount returns for a single account.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.AccountSummary[] GetGeneralLedgerSummary(GeneralLedgerReportCriteria criteria);

        /// <summary>
        /// type is a nullable JournalType that defaults to null, so a C# call of FindJournals()
        /// sends a null type. Other clients see an ordinary nullable enum parameter.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        JournalAggregate[] FindJournals(AccountingConstants.JournalType? type = null);

        /// <summary>
        /// Gives the same JournalAggregate[] reply as FindJournals but is driven by
        /// JournalSearchCriteria, which is pinned by alias to Accounting.DataTypes.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        JournalAggregate[] FindJournalsByCriteria(JournalSearchCriteria criteria);

        /// <summary>
        /// Returns a single JournalAggregate by long id. No MissingDataFault is declared.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        JournalAggregate GetJournal(long journalId);

        /// <summary>
        /// Returns the AccountSummary contract type, while FindAccounts returns the Account domain
        /// type, so a single read and a search give different shapes.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.AccountSummary GetAccount(long accountId);

        /// <summary>
        /// Takes no parameters and returns a List of ClientLabel domain objects.
        /// GetActiveMatterLabels returns MatterLabel objects the same way, and FindLabels returns
        /// the general Label type.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        List<DomainTypes.ClientLabel> GetActiveClientLabels();

        /// <summary>
        /// Matter counterpart to GetActiveClientLabels, with no parameters and a List reply.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        List<DomainTypes.MatterLabel> GetActiveMatterLabels();

        /// <summary>
        /// Changed accounts and deleted ids travel together and the reply is void. Unlike
        /// SaveAccountCategory, nothing comes back from which to refresh local copies.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void SaveAccounts(Account[] changed, long[] deleted);

        /// <summary>
        /// Sends the Journal domain object with its JournalAccountAggregate array in one message
        /// and replies with a long.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        long SaveJournal(Journal journal, JournalAccountAggregate[] journalAccounts);

        /// <summary>
        /// force is a required positional bool with no default, so every caller states it
        /// explicitly.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void DeleteJournal(long journalId, bool force);

        /// <summary>
        /// AccountSearchCriteria is pinned by alias to Accounting.DataTypes. The reply is the
        /// Account domain type.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        Account[] FindAccounts(AccountSearchCriteria criteria);

        /// <summary>
        /// Takes the transaction id, an entry date and a memo, and replies with a
        /// DomainTypes.Transaction object rather than the TransactionAggregate that SaveTransaction
        /// and SaveInterMatterTransfer return.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        DomainTypes.Transaction ReverseTransaction(long transactionId, DateTime entryDate, string memo);

        /// <summary>
        /// Takes only the id and returns void. Compared with ReverseTransaction, the request
        /// carries no date or memo.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void DeleteTransaction(long transactionId);

        /// <summary>
        /// The whole transfer travels as one LedgerTransferAggregate, and the reply is a
        /// TransactionAggregate.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.TransactionAggregate SaveInterMatterTransfer(ContractTypes.LedgerTransferAggregate aggregate);

        /// <summary>
        /// Declares MissingDataFault, so a typed client can tell a missing-data fault apart from
        /// other accounting faults.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        ContractTypes.TransactionAggregate GetTransactionDetails(long transactionId);

        /// <summary>
        /// Addressed by journal id and cash account id, the same pair FindDepositSlips takes. It
        /// answers with an AccountJournalEntriesAggregate, the type FindJournalEntries also
        /// returns.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountJournalEntriesAggregate FindUnprocessedDeposits(long journalId, long cashAccountId);

        /// <summary>
        /// TransactionCriteria with paging returns a JournalTransactionsAggregate. The same
        /// criteria type drives FindJournalEntries and ExportTransactions.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.JournalTransactionsAggregate FindTransactions(AccountingDataTypes.TransactionCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// The TransactionMarkedAs enum comes from the dashboard data types namespace, and one
        /// value applies to the whole id array. As with other enums, an undefined value fails
        /// serialization on the client.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void MarkPrescribedTransactionsAs(long[] transactionIDs, DashboardTypes.TransactionMarkedAs markedAs);

        /// <summary>
        /// Adds an account id in front of TransactionCriteria and PageInfo, and answers with the
        /// same aggregate type as FindUnprocessedDeposits.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountJournalEntriesAggregate FindJournalEntries(long accountId, AccountingDataTypes.TransactionCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// Thirteen parameters describe the transaction. entryDate and originalDate are adjacent
        /// DateTimes, and description, memo and otherEntityName are adjacent strings, so a
        /// positional call that swaps any of them compiles cleanly; named arguments avoid that.
        /// divisionId and otherEntityId are nullable, and transactionType and taxReportType are
        /// enums.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.TransactionAggregate SaveTransaction(long journalId, long? divisionId, DateTime entryDate, DateTime originalDate, decimal amount, AccountingConstants.TransactionType transactionType, TaxReportType taxReportType, string description, string memo, string otherEntityName, long? otherEntityId, AccountingDataTypes.PaymentData paymentInfo, AccountingDataTypes.JournalEntryData[] journalEntries);

        /// <summary>
        /// Sends one clearsOn value with a memo. The serializer writes a DateTime with its Kind, so
        /// a Local value is converted to the receiving side's local time when it is read.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void UpdateTransactionClearanceDate(long transactionId, DateTime clearsOn, string memo);

        /// <summary>
        /// transactionId is nullable, so the request can be sent with no id at all. The reply rows
        /// are AuditEntryDataRow from the infrastructure contract types.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        InfrastructureContractTypes.AuditEntryDataRow[] GetAuditEntriesForTransactionHistory(long? transactionId);

        /// <summary>
        /// Sends an Entity domain object and a separate otherEntityName string together, so the
        /// name travels independently of whatever the Entity object holds.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void UpdateTransactionOtherEntity(long transactionId, DomainTypes.Entity otherEntity, string otherEntityName, string description);

        /// <summary>
        /// Declares TransactionExportException as a fault detail in addition to the common three,
        /// so a client built from this interface can catch
        /// FaultException&lt;TransactionExportException&gt;. accountingMethod is a free string,
        /// while aggregateBy is the TransactionGroupings enum.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(TransactionExportException))]
        ContractTypes.TransactionSimpleAggregate[] ExportTransactions(AccountingDataTypes.TransactionCriteria criteria, string accountingMethod, AccountingConstants.TransactionGroupings aggregateBy);

        /// <summary>
        /// Takes no criteria. The reply is the AccountCategory domain type pinned by alias, the
        /// same type SaveAccountCategory takes and returns.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountCategory[] FindAccountCategories();

        /// <summary>
        /// Returns the saved categories as an array, so the caller can refresh its list from the
        /// reply rather than calling FindAccountCategories again.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountCategory[] SaveAccountCategory(AccountCategory[] updated, long[] deleted);

        /// <summary>
        /// AccountBudgetCriteria is reached through AccountingContractTypes, while the set search
        /// below uses the AccountBudgetSetCriteria alias to the same namespace. Both return an
        /// IList of domain types.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<DomainTypes.AccountBudget> FindAccountBudgetsByCriteria(AccountingContractTypes.AccountBudgetCriteria _criteria);

        /// <summary>
        /// Reads budget sets. SaveAccountBudgetSet saves one set at a time and returns it.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<DomainTypes.AccountBudgetSet> FindAccountBudgetSetsByCriteria(AccountBudgetSetCriteria _criteria);

        /// <summary>
        /// Saves a single AccountBudgetSet and returns it. This operation has no id list for
        /// deletions.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        DomainTypes.AccountBudgetSet SaveAccountBudgetSet(DomainTypes.AccountBudgetSet budgetSet);

        /// <summary>
        /// The budgets go as one AccountBudgetAggregate with a void reply, so the saved budgets
        /// have to be read back through FindAccountBudgetsByCriteria if the caller needs them.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void SaveAccountBudgets(AccountingContractTypes.AccountBudgetAggregate budgets);

        /// <summary>
        /// CostCentreCriteria is an Accounting.Interface type, while CostCentre is the domain type
        /// pinned by alias. SaveCostCentre returns the same CostCentre list shape.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<CostCentre> FindCostCentres(AccountingDataTypes.CostCentreCriteria criteria);

        /// <summary>
        /// Updated centres go as an IList and deleted ids as a long array, mixing collection kinds
        /// in one signature. The reply lists CostCentre objects.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<CostCentre> SaveCostCentre(IList<CostCentre> updated, long[] deleted);

        /// <summary>
        /// A general label search returning the Label domain type. The client and matter label
        /// reads above return their own label types instead.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<Label> FindLabels(AccountingDataTypes.LabelCriteria criteria);

        /// <summary>
        /// Follows the updated-list plus deleted-id-array pattern and replies with Label objects.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<Label> SaveLabels(IList<Label> updated, long[] deleted);

        /// <summary>
        /// Returns AutoText domain objects filtered by AutoTextCriteria. SaveAutoText follows the
        /// same update and delete pattern as SaveLabels.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<AutoText> FindAutoText(AccountingDataTypes.AutoTextCriteria criteria);

        /// <summary>
        /// Updated AutoText items and deleted ids go in one message, and the AutoText list comes
        /// back.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<AutoText> SaveAutoText(IList<AutoText> updated, long[] deleted);

        /// <summary>
        /// A single transaction id yields a list of strings, so one transaction can map to several
        /// matter numbers. The batch form below instead holds one string per transaction.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<string> GetMatterNumbersByTransaction(long transactionID);

        /// <summary>
        /// A Dictionary&lt;long, string&gt; holds one string per key, whereas
        /// GetMatterNumbersByTransaction returns a list for a single id. A requested id may also be
        /// absent from the keys.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        Dictionary<long, string> GetMatterNumbersForTransactions(IList<long> txnIds);

        /// <summary>
        /// Lacks OperationContract, so despite its fault and serializer attributes WCF does not
        /// publish it as an operation. It is not part of the service description.
        /// </summary>
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        Dictionary<long, string> GetClientNameForTransactions(IList<long> txnIds);

        /// <summary>
        /// transactionType is a raw short here, not the TransactionType enum that SaveTransaction
        /// takes, so callers pass the numeric value themselves. sequenceName is a free string.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        bool IsDuplicateNumber(string number, short transactionType, long journalId, string sequenceName);

        /// <summary>
        /// Returns the LedgerSummary contract type, while GetLedgerByID returns the Ledger domain
        /// object for a ledger id.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        LedgerSummary GetLedgerSummary(long ledgerId);

        /// <summary>
        /// LedgerEntryCriteria goes in and LedgerEntriesAggregate comes out, both contract types,
        /// with no separate paging parameter.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.LedgerEntriesAggregate FindLedgerEntries(ContractTypes.LedgerEntryCriteria criteria);

        /// <summary>
        /// Uses its own LedgerEntriesWithAllocationsCriteria and returns an array of simple
        /// aggregates, rather than the single aggregate FindLedgerEntries returns.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.LedgerEntrySimpleAggregate[] FindLedgerEntriesAndRelatedAllocations(ContractTypes.LedgerEntriesWithAllocationsCriteria criteria);

        /// <summary>
        /// The DisbursementSet header and its Disbursement array go together in one message with
        /// division and journal ids, and the reply is a long. prepayments is an optional List of
        /// PrepaymentSchedule; a C# caller that omits it sends null.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        long SavePurchase(long divisionId, long journalId, DomainTypes.DisbursementSet disbursementSet, DomainTypes.Disbursement[] disbursements, List<PrepaymentSchedule> prepayments = null);

        /// <summary>
        /// Addressed by disbursement set id with an entry date and memo, and replies with a long.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        long CancelPurchase(DateTime entryDate, long disbursementSetId, string memo);

        /// <summary>
        /// Returns a bool plus an out errorMessage. Both come back in the same reply, so the caller
        /// gets the answer and its message from one round trip.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        bool IsTaxCodeInUse(long TaxCodeDefinitionID, out string errorMessage);

        /// <summary>
        /// Returns void and takes a reason string. WriteOffDisbursement takes the same three
        /// parameters but replies with a long.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void CancelDisbursement(DateTime entryDate, long disbursementId, string reason);

        /// <summary>
        /// Has the same parameters as CancelDisbursement and differs in name and in returning a
        /// long.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        long WriteOffDisbursement(DateTime entryDate, long disbursementId, string reason);

        /// <summary>
        /// DisbursementSearchCriteria drives both this purchase search and
        /// FindDisbursementsByCriteria, but the replies differ: pages of DisbursementSetSummary
        /// here and pages of DisbursementAggregate there.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        PagedList<DisbursementSetSummary> FindPurchasesByCriteria(DisbursementSearchCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// Reads one disbursement set by long id as a DisbursementSetAggregate.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        DisbursementSetAggregate GetPurchaseByID(long disbursementSetId);

        /// <summary>
        /// Takes eleven parameters. description and memo are adjacent strings, so naming the
        /// arguments keeps them from being swapped without a compiler error.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.TransactionAggregate SavePurchasePayment(long divisionId, long officeJournalId, long cashAccountId, string referenceNumber, DateTime entryDate, decimal amount, long supplierId, string description, string memo, AccountingDataTypes.PaymentData paymentInfo, AccountingDataTypes.AllocationTarget[] allocations);

        /// <summary>
        /// Takes the same criteria as FindPurchasesByCriteria and replies with pages of
        /// DisbursementAggregate.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        PagedList<DisbursementAggregate> FindDisbursementsByCriteria(DisbursementSearchCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// Reads one disbursement as a DisbursementAggregate, the same type the paged search
        /// returns.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        DisbursementAggregate GetDisbursementByID(long disbursementId);

        /// <summary>
        /// The Obsolete attribute only makes the C# compiler warn at call sites compiled against
        /// this interface. OperationContract still publishes the method, so existing clients can
        /// keep calling it while new code uses UpdateDisbursementUsingAggregate.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [Obsolete("Please use UpdateDisbursementUsingAggregate(UpdateDisbursementAggregate aggregate) instead.")]
        long UpdateDisbursement(long disbursementId, long matterId, string description, long billingTaxCode);

        /// <summary>
        /// This is the replacement named in UpdateDisbursement's Obsolete message. It takes one
        /// UpdateDisbursementAggregate from the contract data types instead of four separate values
        /// and replies with the same long.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        long UpdateDisbursementUsingAggregate(ContractTypes.UpdateDisbursementAggregate aggregate);

        /// <summary>
        /// Takes a disbursement id with a list of DisbursementSplit values and returns void, so the
        /// resulting pieces are not returned by this call.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void SplitDisbursement(long disbursementId, IList<DisbursementSplit> splits);

        /// <summary>
        /// Marked Obsolete in favour of SaveDisbursementAnticipatedDisbursement, which takes a
        /// Disbursement object instead of these ten parameters. disbursementId is nullable, so the
        /// request can carry no id.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [Obsolete("Please use SaveDisbursementAnticipatedDisbursement(Disbursement disbursement) instead.")]
        AccountingContractTypes.SaveDisbursementResult SaveAnticipatedDisbursement(long? disbursementId, string referenceNumber, DateTime entryDate, long supplierId, long matterId, string description, decimal amount, long taxCode, long billingTaxCode, decimal tax);

        /// <summary>
        /// Takes the Disbursement domain object whole and returns the same SaveDisbursementResult
        /// as the obsolete form, so callers can move over without changing how they read the
        /// result.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingContractTypes.SaveDisbursementResult SaveDisbursementAnticipatedDisbursement(DomainTypes.Disbursement disbursement);

        /// <summary>
        /// Takes only the id, with no date or reason, unlike CancelDisbursement.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void CancelAnticipatedDisbursement(long disbursementId);

        /// <summary>
        /// Filtered by DisbursementCategorySearchCriteria. SaveDisbursementCategories accepts these
        /// objects and replies with ids.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<DisbursementCategory> FindDisbursementCategories(ContractTypes.DisbursementCategorySearchCriteria criteria);

        /// <summary>
        /// Takes upserts and delete ids as two lists and replies with long ids, the same pattern
        /// SaveBillingGrades follows.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<long> SaveDisbursementCategories(IList<DisbursementCategory> toUpdate, IList<long> toDelete);

        /// <summary>
        /// BillingGradeSearchCriteria comes from the contract types, and the reply is the
        /// BillingGrade domain type.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<BillingGrade> FindBillingGrades(ContractTypes.BillingGradeSearchCriteria criteria);

        /// <summary>
        /// Has the same update, delete and id-reply shape as SaveDisbursementCategories.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<long> SaveBillingGrades(IList<BillingGrade> toUpdate, IList<long> toDelete);

        /// <summary>
        /// Declares MissingDataFault, unlike FindBillingGrades. The criteria come from
        /// Accounting.DataTypes.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        IList<EmployeeBillingGrade> FindEmployeeBillingGrades(AccountingContractTypes.EmployeeBillingGradeSearchCriteria criteria);

        /// <summary>
        /// The name is singular but the input is a list. Updated grades and a deleted-id array go
        /// in, and grade objects come back.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<EmployeeBillingGrade> SaveEmployeeBillingGrade(IList<EmployeeBillingGrade> updated, long[] deleted);

        /// <summary>
        /// Takes fifteen parameters. entryDate and originalDate are adjacent DateTimes and
        /// otherParty and otherEntityAddress are adjacent strings, so positional mistakes among
        /// same-typed neighbours compile without error. SaveOfficeReceiptWithAttachments carries
        /// the receipt as one ReceiptUpdate object instead.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.TransactionAggregate SaveOfficeReceipt(long divisionId, long officeJournalId, long cashAccountId, string referenceNumber, DateTime entryDate, DateTime originalDate, decimal amount, string otherParty, string otherEntityAddress, long? otherEntityId, string description, string memo, long? unallocatedEntryId, AccountingDataTypes.PaymentData paymentInfo, AccountingDataTypes.AllocationTarget[] allocations);

        /// <summary>
        /// Wraps the receipt in a ReceiptUpdate, the same type SaveTrustReceiptWithAttachments
        /// takes, and replies with a TransactionAggregate.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.TransactionAggregate SaveOfficeReceiptWithAttachments(AccountingDataTypes.ReceiptUpdate update);

        /// <summary>
        /// Replies with a bare long, whereas SaveTrustPayment returns a TransactionAggregate. Its
        /// nullable entry id is named adjustmentEntryId, while the office receipt uses
        /// unallocatedEntryId.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        long SaveOfficePayment(long divisionId, long journalId, long cashAccountId, string referenceNumber, DateTime entryDate, decimal amount, string otherParty, string otherEntityAddress, long? entityId, string description, string memo, long? adjustmentEntryId, AccountingDataTypes.PaymentData paymentInfo, AccountingDataTypes.AllocationTarget[] allocations);

        /// <summary>
        /// Takes a PaymentUpdate, the type SaveTrustPaymentWithAttachments also takes, and replies
        /// with a long like SaveOfficePayment.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        long SaveOfficePaymentWithAttachments(AccountingDataTypes.PaymentUpdate args);

        /// <summary>
        /// Listed by journal and cash account. The reply is an array of simple aggregates, and
        /// GetDepositSlip reads one slip in full.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.DepositSlipSimpleAggregate[] FindDepositSlips(long journalId, long cashAccountId);

        /// <summary>
        /// Returns the full DepositSlipAggregate for one id, the same type SaveDepositSlip returns.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.DepositSlipAggregate GetDepositSlip(long depositSlipID);

        /// <summary>
        /// Takes the cheque payment ids as a long array with a reference, date and memo, and
        /// returns the slip as a DepositSlipAggregate.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.DepositSlipAggregate SaveDepositSlip(long journalId, long cashAccountId, string reference, DateTime depositDate, string memo, long[] chequePaymentIds);

        /// <summary>
        /// Both date bounds are nullable and two bools control hiding. Setting both flags to true
        /// is representable in the message; what that yields is not fixed by the contract.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.TransitEntriesAggregate FindMatterTransitEntries(long matterId, DateTime? minDateTime, DateTime? maxDateTime, bool hidePaidEntries, bool hideUnpaidEntries);

        /// <summary>
        /// A void check addressed by matter id. Because the reply has no value, a failing check can
        /// reach the caller only as a fault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void FireTimeEntryCreationRestrictionCheck(long matterId);

        /// <summary>
        /// Takes the whole Matter domain object rather than an id, unlike the time-entry check
        /// above, so the full matter is serialized into the request.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void FireTransactionPostingRestrictionCheck(Matter matter);

        /// <summary>
        /// Takes fifteen parameters, including a BillingStatusType enum that the office payment
        /// lacks. otherParty and otherEntityAddress are adjacent strings, so named arguments keep
        /// them apart.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.TransactionAggregate SaveTrustPayment(long divisionId, long trustJournalId, long accountId, string referenceNumber, DateTime entryDate, decimal amount, string otherParty, string otherEntityAddress, long? entityId, string description, string memo, long? unallocatedEntryId, AccountingDataTypes.PaymentData paymentInfo, AccountingConstants.BillingStatusType billingStatus, AccountingDataTypes.AllocationTarget[] allocations);

        /// <summary>
        /// Trust counterpart of SaveOfficePaymentWithAttachments. It takes the same PaymentUpdate
        /// but replies with a TransactionAggregate instead of a long.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.TransactionAggregate SaveTrustPaymentWithAttachments(AccountingDataTypes.PaymentUpdate update);

        /// <summary>
        /// Mirrors SaveOfficeReceipt with fifteen parameters, but its nullable entry id is named
        /// adjustmentEntryId and its allocation array is named targets.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.TransactionAggregate SaveTrustReceipt(long divisionId, long trustJournalId, long accountId, string referenceNumber, DateTime entryDate, DateTime originalDate, decimal amount, string otherParty, string otherEntityAddress, long? otherEntityId, string description, string memo, long? adjustmentEntryId, AccountingDataTypes.PaymentData paymentInfo, AccountingDataTypes.AllocationTarget[] targets);

        /// <summary>
        /// Takes the trust receipt as one ReceiptUpdate, the same input type as the office receipt
        /// variant.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.TransactionAggregate SaveTrustReceiptWithAttachments(AccountingDataTypes.ReceiptUpdate update);

        /// <summary>
        /// Returns void but hands back two TransactionAggregate values through out parameters. WCF
        /// serializes both into the reply, so one round trip yields both results.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void RecordTrustOfficeTransfer(DateTime transferDate, AccountingDataTypes.TransferTarget target, out ContractTypes.TransactionAggregate trustTransaction, out ContractTypes.TransactionAggregate officeTransaction);

        /// <summary>
        /// Returns the same two out transactions as RecordTrustOfficeTransfer plus a Guid return
        /// value, all three carried in one reply.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        Guid RecordTrustOfficeInterestTransfer(DateTime transferDate, AccountingDataTypes.TransferTarget target, out ContractTypes.TransactionAggregate trustTransaction, out ContractTypes.TransactionAggregate officeTransaction);

        /// <summary>
        /// Takes two PaymentEventData inputs and produces two out aggregates, each pair ordered
        /// trust first and office second, all within one call.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void SaveTrustPaymentForDisbursement(DateTime entryDate, string description, string memo, EventTypes.PaymentEventData trustPaymentEventData, EventTypes.PaymentEventData officePaymentEventData, out ContractTypes.TransactionAggregate trustTxAggregate, out ContractTypes.TransactionAggregate officeTxAggregate);

        /// <summary>
        /// Returns an array of PaymentAggregate, the type the file also aliases as Payment, with no
        /// paging.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.PaymentAggregate[] FindPayments(AccountingContractTypes.PaymentSearchCriteria criteria);

        /// <summary>
        /// Paged by PageInfo and scoped by account id. SavePaymentSlip builds a slip from payment
        /// status updates.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        PagedList<AccountingContractTypes.PaymentSlipAggregate> FindPaymentSlips(long accountId, PageInfo pageinfo);

        /// <summary>
        /// Takes an array of PaymentStatusUpdateAggregate, the type the file aliases as Payment2
        /// and also passes to UpdatePaymentStatus, so the same update objects can feed either call.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingContractTypes.PaymentSlipAggregate SavePaymentSlip(long accountId, DateTime preparationDate, string memo, AccountingContractTypes.PaymentStatusUpdateAggregate[] chequePayments);

        /// <summary>
        /// Takes status updates and returns PaymentAggregate objects, so the reply gives the
        /// payments back in the full aggregate shape.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.PaymentAggregate[] UpdatePaymentStatus(AccountingContractTypes.PaymentStatusUpdateAggregate[] payments);

        /// <summary>
        /// Returns a PagedList but has no PageInfo parameter, so any paging input has to sit inside
        /// ChequeRequisitionCriteria.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        PagedList<ChequeRequisitionSimpleAggregate> FindChequeRequisition(ChequeRequisitionCriteria criteria);

        /// <summary>
        /// The input is the update aggregate, and the reply is the full ChequeRequisitionAggregate,
        /// the type GetChequeRequisitions also returns.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ChequeRequisitionAggregate SaveChequeRequisition(ChequeRequisitionUpdateAggregate chequeRequisition);

        /// <summary>
        /// One of three void notification calls addressed by matter id. The reply only signals
        /// completion or fault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void NotifyMatterApproachingEstimate(long matterId);

        /// <summary>
        /// Has the same signature as the other two notification calls.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void NotifyMatterApproachingFeeEstimate(long matterId);

        /// <summary>
        /// The third member of the notification trio. The three differ only by operation name.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void NotifyMatterApproachingDisbursementEstimate(long matterId);

        /// <summary>
        /// The parameter name is singular but the value is a list of ids. The reply is a list of
        /// aggregates with no key mapping them back to the input ids.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<ChequeRequisitionAggregate> GetChequeRequisitions(IList<long> chequeRequisitionId);

        /// <summary>
        /// Looks up by payment id rather than requisition id and returns one aggregate.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ChequeRequisitionAggregate GetChequeRequisitionByPaymentId(long paymentId);

        /// <summary>
        /// Declares no FaultContract, so any error reaches a client built from this interface as an
        /// untyped FaultException. matterID is nullable, so the question can be asked with no
        /// matter.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        bool IsMatterPaymentRequestPermitted(long? matterID);

        /// <summary>
        /// A paged search using LodgementCriteria and LodgementAggregate from Accounting.Interface.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        PagedList<AccountingDataTypes.LodgementAggregate> FindLodgements(AccountingDataTypes.LodgementCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// Takes a LodgementUpdate and returns a long, while the reads return LodgementAggregate,
        /// so the write and read shapes differ.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        long SaveLodgement(AccountingDataTypes.LodgementUpdate update);

        /// <summary>
        /// Deletes a list of ids in one void call, which either completes or faults as a whole.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void DeleteLodgement(IList<long> ids);

        /// <summary>
        /// Returns aggregates for a list of ids, with no paging and no key tying each aggregate to
        /// its input id.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<AccountingDataTypes.LodgementAggregate> GetLodgements(IList<long> lodgementIds);

        /// <summary>
        /// Returns an array of the Reconciliation domain type pinned by alias.
        /// GetReconciliationDetails returns a contract ReconciliationAggregate for one id.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        Reconciliation[] FindReconciliations(AccountingContractTypes.ReconciliationCriteria criteria);

        /// <summary>
        /// Returns the same ReconciliationAggregate type as FindUnreconciledJournalEntries and
        /// ReconcileJournalEntries, so one client model serves all three.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.ReconciliationAggregate GetReconciliationDetails(long reconciliationId);

        /// <summary>
        /// Addressed by journal, account and reconcile date. The date is a DateTime carried with
        /// its Kind.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.ReconciliationAggregate FindUnreconciledJournalEntries(long journalId, long accountId, DateTime reconcileDate);

        /// <summary>
        /// Sends the ids to match, the adjustment entries and the ids to unmatch in one request,
        /// with the bank balance as an exact decimal. journalEntryIDs and journalEntriesUnmatch are
        /// both long arrays, so swapping them positionally is not caught by the compiler.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.ReconciliationAggregate ReconcileJournalEntries(long journalId, long cashAccountId, DateTime reconcileDate, decimal bankBalance, long[] journalEntryIDs, ContractTypes.ReconciliationAdjustment[] adjustmentEntries, long[] journalEntriesUnmatch);

        /// <summary>
        /// Links a storage id string to a reconciliation and returns void. The string is sent as
        /// given.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void FileReconciliationReport(long reconciliationID, string storageId);

        /// <summary>
        /// Takes only the reconciliation id and returns nothing, so any changed state has to be
        /// read back with another call.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void UndoReconciliation(long reconciliationId);

        /// <summary>
        /// Reads the UnallocatedEntry domain object by its long id.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        DomainTypes.UnallocatedEntry GetUnallocatedEntry(long unallocatedEntryId);

        /// <summary>
        /// isMatched defaults to false at C# call sites, so a call of SetJournalEntryIsMatched(ids)
        /// sends false; a caller who wants true has to pass it.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void SetJournalEntryIsMatched(long[] journalEntryIds, bool isMatched = false);

        /// <summary>
        /// Sends the Supplier domain object and returns a SupplierAggregate, the type GetSupplier
        /// and FindSuppliersByCriteria also return.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.SupplierAggregate SaveSupplier(Supplier supplier);

        /// <summary>
        /// A separate void call for SupplierDetailHistory, so SaveSupplier's signature does not
        /// carry this history.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void SaveSupplierHistory(DomainTypes.SupplierDetailHistory supplierHistory);

        /// <summary>
        /// A void delete by id, so a refusal can reach the caller only as a fault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void DeleteSupplier(long supplierId);

        /// <summary>
        /// Both date bounds are nullable DateTimes, so either can be sent as null. The reply is an
        /// array of LedgerEntry domain objects.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        DomainTypes.LedgerEntry[] FindSupplierLedgerEntries(long supplierId, DateTime? minEntryDate, DateTime? maxEntryDate);

        /// <summary>
        /// A paged, OfflineCacheable search returning pages of SupplierAggregate.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [OfflineCacheable]
        PagedList<ContractTypes.SupplierAggregate> FindSuppliersByCriteria(ContractTypes.SupplierSearchCriteria criteria, PageInfo pageinfo);

        /// <summary>
        /// Returns a single SupplierAggregate by id. No MissingDataFault is declared.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [OfflineCacheable]
        ContractTypes.SupplierAggregate GetSupplier(long supplierId);

        /// <summary>
        /// The reply is the domain AccountingMatter under the alias ServiceAccountingMatter.
        /// SaveAccountingMatter takes the same type and returns a long.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        [OfflineCacheable]
        ServiceAccountingMatter GetAccountingMatter(long matterId);

        /// <summary>
        /// Replies with a long rather than the saved matter, so the caller reads it back through
        /// GetAccountingMatter when it needs it.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        long SaveAccountingMatter(ServiceAccountingMatter accountingMatter);

        /// <summary>
        /// recalculate defaults to false for C# callers. Other clients see a plain bool.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        [OfflineCacheable]
        MatterAccountSummary GetMatterAccountSummary(long matterId, bool recalculate = false);

        /// <summary>
        /// interestedItems is an array of SummaryAmountType enum values, and each value must be a
        /// defined member to serialize. recalculate has the same call-site default of false.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        [OfflineCacheable]
        PagedList<MatterAccountSummary> FindMatterAccountSummaries(CoreTypes.MatterSearchCriteria criteria, ContractTypes.SummaryAmountType[] interestedItems, PageInfo pageInfo, bool recalculate = false);

        /// <summary>
        /// Extends FindMatterAccountSummaries with MatterAccountingCriteria and optional sortSpecs.
        /// sortSpecs defaults to null, so a C# call that omits it sends null rather than an empty
        /// list.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        [OfflineCacheable]
        PagedList<MatterAccountSummary> FindMatterAccountSummariesWithCriteria(CoreTypes.MatterSearchCriteria criteria, AccountingContractTypes.MatterAccountingCriteria accountingCriteria, ContractTypes.SummaryAmountType[] interestedItems, PageInfo pageInfo, bool recalculate = false, IList<InfrastructureInterfaceTypes.SortSpec> sortSpecs = null);

        /// <summary>
        /// Returns AccountingEmployeeAggregate from the contract data types, the type
        /// SaveAccountingEmployees accepts in bulk.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        AccountingEmployeeAggregate GetAccountingEmployee(long employeeId);

        /// <summary>
        /// Saves budgets for one employee id as a list of EmployeeBudgetAggregate, while
        /// SaveAccountingEmployees takes whole employee aggregates.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        void SaveAccountingEmployee(long employeeId, IList<ContractTypes.EmployeeBudgetAggregate> budgets);

        /// <summary>
        /// The batch form, taking AccountingEmployeeAggregate objects and returning void.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        void SaveAccountingEmployees(IList<AccountingEmployeeAggregate> updates);

        /// <summary>
        /// period is a Range&lt;DateTime&gt; from the infrastructure library types, and the bool
        /// asks for holiday or leave adjustment. The reply is a list of RelevantBudget from the
        /// accounting constants namespace.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        IList<AccountingConstants.RelevantBudget> FindFeeEarnerBudgets(long employeeId, LibraryTypes.Range<DateTime> period, AccountingConstants.FeeEarnerBudgetType budgetType, bool adjustForHolidaysOrLeave);

        /// <summary>
        /// Returns an array of ledgers for one matter. The criteria form below pages across
        /// matters.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        [OfflineCacheable]
        ContractTypes.ControlledMoneyLedgerAggregate[] FindControlledMoneyLedgers(long matterId);

        /// <summary>
        /// Combines matter search and accounting criteria with paging. It takes no interestedItems,
        /// unlike the matter account summary searches that use the same criteria pair.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        [OfflineCacheable]
        PagedList<ContractTypes.ControlledMoneyLedgerAggregate> FindControlledMoneyLedgersWithCriteria(CoreTypes.MatterSearchCriteria criteria, AccountingContractTypes.MatterAccountingCriteria accountingCriteria, PageInfo pageInfo);

        /// <summary>
        /// Declares MissingDataFault, which GetControlledMoneyLedgerByAccount does not, so only
        /// this lookup lets a typed client catch that fault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        ContractTypes.ControlledMoneyLedgerAggregate GetControlledMoneyLedger(long controlledMoneyLedgerId);

        /// <summary>
        /// Reads the same aggregate type, looked up by account id instead of ledger id.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.ControlledMoneyLedgerAggregate GetControlledMoneyLedgerByAccount(long accountId);

        /// <summary>
        /// The update data comes from Accounting.Interface, while the reply is the contract
        /// aggregate the reads return.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        ContractTypes.ControlledMoneyLedgerAggregate SaveControlledMoneyLedger(AccountingDataTypes.ControlledMoneyLedgerUpdateData data);

        /// <summary>
        /// Returns a ControlledMoneyTransactionAggregate, a separate type from the
        /// TransactionAggregate used for ordinary transactions.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        ContractTypes.ControlledMoneyTransactionAggregate GetControlledMoneyTransaction(long transactionId);

        /// <summary>
        /// The date bounds are nullable, and the reply wraps the ledger's transactions in one
        /// aggregate.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        ContractTypes.ControlledMoneyLedgerTransactionsAggregate FindControlledMoneyTransactions(long controlledMoneyLedgerId, DateTime? minEntryDate, DateTime? maxEntryDate);

        /// <summary>
        /// Takes fourteen parameters, including the adjacent strings otherEntity,
        /// otherEntityAddress, description, memo and authorisedBy, so named arguments keep them in
        /// place. trustCashAccountId is nullable, and labelIds travels as an array.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        long SaveControlledMoneyTransaction(long controlledMoneyLedgerId, AccountingConstants.ControlledMoneyTransactionType transactionType, DateTime entryDate, string referenceNumber, decimal amount, string otherEntity, string otherEntityAddress, string description, string memo, string authorisedBy, AccountingDataTypes.PaymentData paymentInfo, long? trustCashAccountId, long[] labelIds, string storageId);

        /// <summary>
        /// Sends the full label id array for one transaction, in the same way ModifyInvoiceLabels
        /// does for invoices.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        void UpdateTransactionLabels(long transactionID, long[] labelIDs);

        /// <summary>
        /// Returns the AccountingConfig that SaveAccountingConfig accepts and returns, so a read,
        /// edit and save round trip uses one type.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [OfflineCacheable]
        AccountingConfig GetAccountingConfig();

        /// <summary>
        /// Returns the config in the reply, so the caller can take the returned object as the
        /// current state.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingConfig SaveAccountingConfig(AccountingConfig accountingConfig);

        /// <summary>
        /// Has the same read and save pairing as the accounting config, with OfficeSurchargeConfig
        /// pinned by alias to Accounting.Interface.Configuration.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [OfflineCacheable]
        OfficeSurchargeConfig GetOfficeSurchargeConfig();

        /// <summary>
        /// The save side of the surcharge config, which returns the object.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        OfficeSurchargeConfig SaveOfficeSurchargeConfig(OfficeSurchargeConfig officeSurchargeConfig);

        /// <summary>
        /// No save operation in this contract takes PublicHolidayConfig, so this type is read-only
        /// here.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ConfigurationTypes.PublicHolidayConfig GetPublicHolidayConfig();

        /// <summary>
        /// Takes no parameters and returns void, so the caller learns only success or fault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void EnsureDuplicatesAreAllowedInNumberSequences();

        /// <summary>
        /// Takes updated definitions and deleted ids and returns the array. IsTaxCodeInUse takes a
        /// tax code definition id and can be called beforehand.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        TaxCodeDefinition[] SaveTaxCodeDefinition(TaxCodeDefinition[] updated, long[] deleted);

        /// <summary>
        /// Takes no criteria and returns an array of TaxCodeDefinition.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        TaxCodeDefinition[] FindTaxCodeDefinitions();

        /// <summary>
        /// Takes no criteria. The reply is the FeeScale domain array that SaveFeeScale works on one
        /// scale at a time.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        DomainTypes.FeeScale[] FindFeeScales();

        /// <summary>
        /// Saves one scale and returns it. Deletions go through DeleteFeeScale by id.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        DomainTypes.FeeScale SaveFeeScale(DomainTypes.FeeScale scale);

        /// <summary>
        /// A void delete by id. Failure reaches the caller only as a fault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void DeleteFeeScale(long feeScaleId);

        /// <summary>
        /// Declares DivideByZeroException as a fault detail type, so a client built from this
        /// interface can catch FaultException&lt;DivideByZeroException&gt; from this call alongside
        /// the three common faults.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(DivideByZeroException))]
        void TestException();

        /// <summary>
        /// Declares only the three common faults and takes no parameters, so the call either
        /// completes or faults.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void TestAccountingException();

        /// <summary>
        /// Returns AccountingDivisionAggregate objects. SaveAccountingDivisions returns the same
        /// type while taking the AccountingDivision domain type as input.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [OfflineCacheable]
        ContractTypes.AccountingDivisionAggregate[] FindAccountingDivisions();

        /// <summary>
        /// Input and reply types differ: domain objects go in and aggregates come out.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ContractTypes.AccountingDivisionAggregate[] SaveAccountingDivisions(DomainTypes.AccountingDivision[] accountingDivision);

        /// <summary>
        /// Returns an IList of PaymentMethod, while SavePaymentMethods uses arrays for both input
        /// and reply.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [OfflineCacheable]
        IList<PaymentMethod> FindPaymentMethods();

        /// <summary>
        /// Updated methods and deleted ids go in, and saved methods come out as an array.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        PaymentMethod[] SavePaymentMethods(PaymentMethod[] updated, long[] deleted);

        /// <summary>
        /// Returns a single CountryData object rather than a list.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        AccountingDataTypes.CountryData FindCountries();

        /// <summary>
        /// Sends sales and purchase AccountingEvent arrays with two decimal balances for one matter
        /// and one as-of DateTime. It replies with a SaveHistoricalMatterBalancesResult.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        AccountingDataTypes.SaveHistoricalMatterBalancesResult SaveHistoricalMatterBalances(long matterId, DateTime balanceAsOfDate, DomainTypes.AccountingEvent[] salesEvents, DomainTypes.AccountingEvent[] purchaseEvents, decimal unappliedCredits, decimal trustLedgerBalance);

        /// <summary>
        /// Has two DateTime parameters, entryDate and balanceDate, in separate positions. The
        /// purchase itself is a PurchaseEventData from the events namespace, and the reply is a
        /// long.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        long SaveHistoricalPurchase(DateTime entryDate, string description, EventTypes.PurchaseEventData purchaseData, decimal balance, DateTime balanceDate);

        /// <summary>
        /// All the ledger data travels in one HistoricalLedgerData object, and the reply is void.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        void SaveHistoricalLedgerEntries(AccountingDataTypes.HistoricalLedgerData historicalLedgerData);

        /// <summary>
        /// This deletes the plan, so like SaveInterestRateBands it is not marked
        /// OfflineCacheable.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        bool DeleteInvoiceInstalmentPlan(long invoiceId);

        /// <summary>
        /// Declares BusinessCoreFault instead of AccountingFault, so an accounting fault raised
        /// here reaches a client built from this interface untyped. name defaults to null for C#
        /// callers.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        void SendWarningNotification(long matterID, string name = null);

        /// <summary>
        /// Returns the InvoiceInstalmentPlan domain object for one invoice id, the type
        /// SaveInvoiceInstalmentPlan takes.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        [OfflineCacheable]
        InvoiceInstalmentPlan FindInvoiceInstalmentPlan(long invoiceId);

        /// <summary>
        /// Returns a bool rather than the saved plan, as DeleteInvoiceInstalmentPlan does. The
        /// parameter is named invoice, but its type is the plan.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        [FaultContract(typeof(MissingDataFault))]
        bool SaveInvoiceInstalmentPlan(InvoiceInstalmentPlan invoice);

        /// <summary>
        /// Filtered by DiscountSearchCriteria. SaveDiscounts takes these objects.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<DomainTypes.Discount> FindDiscounts(ContractTypes.DiscountSearchCriteria criteria);

        /// <summary>
        /// Takes upserts and delete ids and replies with ids, like SaveCostings.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<long> SaveDiscounts(IList<DomainTypes.Discount> toUpdate, IList<long> toDelete);

        /// <summary>
        /// Takes no parameters and returns a List of AutoBillingSchedule.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        List<DomainTypes.AutoBillingSchedule> GetAutoBillingSchedules();

        /// <summary>
        /// Deleted schedules are identified by a string array, not the long ids the other save
        /// operations use, so the deletion keys are strings here.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void SaveAutoBillingSchedules(List<DomainTypes.AutoBillingSchedule> autoBillingSchedules, string[] deletedSchedules);

        /// <summary>
        /// subjectType is a free string and approvable an ApprovableAggregate. The reply is a long.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        long StartApprovalJob(string subjectType, AccountingDataTypes.ApprovableAggregate approvable);

        /// <summary>
        /// Looks a job up by ApprovalJobCriteria rather than by the long that StartApprovalJob
        /// returns.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        ApprovalJobAggregate GetApprovalJob(AccountingDataTypes.ApprovalJobCriteria approvalJobCriteria);

        /// <summary>
        /// Returns a paged list of ApprovalTaskAggregate.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        PagedList<AccountingDataTypes.ApprovalTaskAggregate> FindApprovalTasks(AccountingDataTypes.ApprovalTaskCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// Takes one ApprovalJobUpdateAggregate and returns void, so the updated job has to be read
        /// back through GetApprovalJob.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void UpdateApprovalJob(AccountingDataTypes.ApprovalJobUpdateAggregate data);

        /// <summary>
        /// Takes the same free-form subjectType string as StartApprovalJob, plus a subject id and
        /// an ApprovalAssigneeType enum, and returns an Employee domain object.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        DomainTypes.Employee GetAssignee(string subjectType, long subjectId, AccountingConstants.ApprovalAssigneeType assigneeType);

        /// <summary>
        /// A criteria search returning ApprovalStreamAggregate objects.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<AccountingDataTypes.ApprovalStreamAggregate> FindApprovalStreams(AccountingDataTypes.ApprovalStreamCriteria criteria);

        /// <summary>
        /// Steps are listed by a long named flowId, the same name DeleteApprovalStream uses for its
        /// id.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        IList<AccountingDataTypes.ApprovalStepAggregate> FindApprovalSteps(long flowId);

        /// <summary>
        /// The stream and its step list travel together in one message, and the reply is a long.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        long SaveApprovalStream(DomainTypes.ApprovalStream flow, IList<DomainTypes.ApprovalStep> steps);

        /// <summary>
        /// A void delete by flowId. Failure reaches the caller only as a fault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        void DeleteApprovalStream(long flowId);

        /// <summary>
        /// Takes a value named approvalJobId, not a stream or flow id, and returns the
        /// ApprovalStream domain object.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(AccountingFault))]
        DomainTypes.ApprovalStream FindApprovalStream(long approvalJobId);

        /// <summary>
        /// Declares no FaultContract, like IsMatterPaymentRequestPermitted, so a client built from
        /// this interface sees any error here as an untyped fault. The bool reply is the whole
        /// answer.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        bool WorkItemEntryPostingIsPermitted(long matterID);
    }
}
