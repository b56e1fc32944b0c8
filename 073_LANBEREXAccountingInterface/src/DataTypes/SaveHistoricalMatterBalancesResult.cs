/*
 * Returns the IDs of invoices, disbursement sets and transactions reported when historical matter
 * balances are saved.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace LANBEREX.Accounting.Interface.DataTypes
{
  [DataContract] public class SaveHistoricalMatterBalancesResult
  {
    [DataMember] public IList<long> InvoiceIDs { get; set; }
    [DataMember] public IList<long> DisbursementSetIDs { get; set; }
    [DataMember] public IList<long> TransactionIDs { get; set; }
  }
}
