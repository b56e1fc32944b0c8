/*
 * Gathers the filters a client can send for an invoice search into one data contract: identifiers,
 * keywords, date windows, amount bounds, status and label sets, and display flags. Most filters
 * are nullable or arrays, so a caller sets only the ones it needs and the rest arrive as null. The
 * plain bool flags always carry a value, which is false unless the caller sets it. Single
 * identifiers sit beside array forms for clients and matters.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using System;

namespace LANBEREX.WebService.ServiceContracts.DataTypes {
  [DataContract]
  public class InvoiceSearchCriteria {
    [DataMember]
    public long? JournalID { get; set; }
    [DataMember]
    public string QuickSearchText { get; set; }
    [DataMember]
    public string ClientReference { get; set; }
    [DataMember]
    public string ClientKeyword { get; set; }
    [DataMember]
    public long? ClientID { get; set; }
    /// <summary>
    /// ClientIDs sits beside ClientID so a request can name one client or several. MatterID and
    /// MatterIDs are paired the same way.
    /// </summary>
    [DataMember]
    public long[] ClientIDs { get; set; }
    [DataMember]
    public long[] InvoiceIDs { get; set; }
    [DataMember]
    public string InvoiceNumber { get; set; }
    [DataMember]
    public long? DivisionID { get; set; }
    [DataMember]
    public long? MatterID { get; set; }
    [DataMember]
    public long[] MatterIDs { get; set; }
    [DataMember]
    public long? ResponsiblePersonID { get; set; }
    [DataMember]
    public long? ActingPersonID { get; set; }
    [DataMember]
    public long? TeamMemberID { get; set; }
    [DataMember]
    public long? FeeEarnerID { get; set; }
    [DataMember]
    public string MatterKeyword { get; set; }
    /// <summary>
    /// Each date filter is a Min/Max pair of nullable DateTime values, so either bound can be sent
    /// without the other.
    /// </summary>
    [DataMember]
    public DateTime? InvoiceMinDate { get; set; }
    [DataMember]
    public DateTime? InvoiceMaxDate { get; set; }
    [DataMember]
    public DateTime? SentDateMin { get; set; }
    [DataMember]
    public DateTime? SentDateMax { get; set; }
    [DataMember]
    public DateTime? ApprovedDateMin { get; set; }
    [DataMember]
    public DateTime? ApprovedDateMax { get; set; }
    [DataMember]
    public DateTime? CreatedOnMin { get; set; }
    [DataMember]
    public DateTime? CreatedOnMax { get; set; }
    [DataMember]
    public DateTime? LastUpdatedOnMin { get; set; }
    [DataMember]
    public DateTime? LastUpdatedOnMax { get; set; }
    /// <summary>
    /// As a nullable bool this has three states: true, false, or null when the caller leaves it
    /// unset. The plain bool flags that follow have only two.
    /// </summary>
    [DataMember]
    public bool? HasTrustBalance { get; set; }
    [DataMember]
    public bool HideSentInvoice { get; set; }
    [DataMember]
    public bool HideApprovedInvoice { get; set; }
    [DataMember]
    public bool GetMatterAccountSummary { get; set; }
    /// <summary>
    /// InvoiceStatus is an array, so one request can name several statuses.
    /// </summary>
    [DataMember]
    public InvoiceStatusType[] InvoiceStatus { get; set; }
    [DataMember]
    public DateTime? LastNoticeSentBefore { get; set; }
    [DataMember]
    public bool ShowOnlyDebtorActionable { get; set; }
    [DataMember]
    public bool ShowOnlyChildInvoices { get; set; }
    [DataMember]
    public bool ShowChildInvoices { get; set; }
    [DataMember]
    public bool InstalmentInvoicesOnly { get; set; }
    [DataMember]
    public bool CreditController { get; set; }
    /// <summary>
    /// AmountMin and AmountMax are separate nullable decimals, so one bound can be sent alone.
    /// </summary>
    [DataMember]
    public decimal? AmountMin { get; set; }
    [DataMember]
    public decimal? AmountMax { get; set; }
    [DataMember]
    public long[] InvoiceLabelIds { get; set; }
    [DataMember]
    public long? ClientPartnerID { get; set; }
    [DataMember]
    public long? CreditControllerID { get; set; }
    [DataMember]
    public long[] MatterLabelIds { get; set; }
    [DataMember]
    public long[] ClientLabelIds { get; set; }
    [DataMember]
    public long[] AutoBillingScheduleIds { get; set; }
  }
}
