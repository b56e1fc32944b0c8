/*
 * Holds a date window for invoice item searches. StartDate and EndTime are nullable, so either can
 * be sent as null.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using System;

namespace LANBEREX.WebService.ServiceContracts.DataTypes {
  [DataContract]
  public class InvoiceItemSearchCriteria {
    [DataMember]
    public DateTime? StartDate { get; set; }
    [DataMember]
    public DateTime? EndTime { get; set; }
  }
}
