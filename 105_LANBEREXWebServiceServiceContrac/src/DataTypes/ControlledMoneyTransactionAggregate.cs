/*
 * Groups one controlled money transaction with its related records for a single serializable
 * reply: the journal entry, payment, payment method, ledger, account, ledger entry, matter summary
 * and transaction labels. Only members marked DataMember are sent.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using System.Collections.Generic;

namespace LANBEREX.WebService.ServiceContracts.DataTypes {
  [DataContract]   
  public class ControlledMoneyTransactionAggregate {
    [DataMember]
    public Transaction Transaction { get; set; }
    
    [DataMember]
    public JournalEntry JournalEntry { get; set;}

    [DataMember]
    public Payment Payment { get; set;}

    [DataMember]
    public PaymentMethod PaymentMethod { get; set;}

    [DataMember]
    public ControlledMoneyLedger Ledger { get;set;}

    [DataMember]
    public Account Account { get; set; }

    [DataMember]
    public LedgerEntry LedgerEntry { get; set; } 

    [DataMember]
    public MatterSimpleAggregate Matter { get; set; }

    [DataMember]
    public IList<Label> TransactionLabels { get; set; }
  }
}
