/*
 * Filters transactions for a search. It can match one or several journal IDs, transaction IDs or
 * journal entry IDs, an account, and entry-date and amount bounds. It also filters on transaction
 * types, reference, description, payment reference and invoice number, and on reconciliation,
 * reversal, match and prescribed state, cost centres and divisions. Transactions can be skipped
 * and sort specs applied.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;
namespace LANBEREX.Accounting.Interface.DataTypes
{
  [DataContract] public class TransactionCriteria
  {
    [DataMember] public long? JournalID { get; set; }
    [DataMember] public long[] JournalIDs { get; set; }
    [DataMember] public long? AccountID { get; set; }
    /// <summary>
    /// The two bounds are unnamed as lower and upper, and nothing here orders them, so either may
    /// hold the earlier date.
    /// </summary>
    [DataMember] public DateTime? EntryDateBound1 { get; set; }
    [DataMember] public DateTime? EntryDateBound2 { get; set; }
    [DataMember] public decimal? AmountBound1 { get; set; }
    [DataMember] public decimal? AmountBound2 { get; set; }
    [DataMember] public TransactionType[] TransactionTypes { get; set; }
    [DataMember] public long? TransactionID { get; set; }
    [DataMember] public long[] TransactionIDs { get; set; }
    [DataMember] public string ReferenceNumber { get; set; }
    [DataMember] public long? ReconciliationID { get; set; }
    /// <summary>
    /// IsReversal and the other bool? filters can be left null besides true or false, unlike the
    /// plain bool flags such as ShowReversals.
    /// </summary>
    [DataMember] public bool? IsReversal { get; set; }
    [DataMember] public IList<long> SkipTransactions { get; set; }
    [DataMember] public IList<SortSpec> SortSpecs { get; set; }
    [DataMember] public Range<DateTime?>? EnteredPeriod { get; set; }
    [DataMember] public string OtherEntityName { get; set; }
    [DataMember] public bool ShowReversals { get; set; }
    [DataMember] public bool AbsoluteValue { get; set; }
    [DataMember] public string Description { get; set; }
    [DataMember] public string PaymentReference { get; set; }
    [DataMember] public string InvoiceNumber { get; set; }
    [DataMember] public bool? IsReconciled { get; set; }
    [DataMember] public long[] JournalEntryIDs { get; set; }
    [DataMember] public bool? IsMatched { get; set; }
    [DataMember] public bool? IsPrescribed { get; set; }
    /// <summary>
    /// Elements of CostCentres and Divisions are nullable, so an array may contain null entries
    /// alongside IDs.
    /// </summary>
    [DataMember] public long?[] CostCentres { get; set; }
    [DataMember] public long?[] Divisions { get; set; }
  }
}
