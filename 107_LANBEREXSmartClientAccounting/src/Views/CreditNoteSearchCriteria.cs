/*
 * Holds the filter values of a credit-note search view and turns them into the web-service
 * CreditNoteSearchCriteria through GetServiceCriteria. Most filters pair nullable values with a
 * bool Enable flag. The conversion copies values only and reads no Enable flag, so a disabled
 * filter is still sent if its values are set.
 */
using System;
using LANBEREX.SmartClient.Infrastructure.Interface;
namespace LANBEREX.SmartClient.Accounting.Views
{
    public class CreditNoteSearchCriteria : SearchCriteria
    {
        /// <summary>
        /// Nullable ids, dates and amounts use null for "not set", and GetServiceCriteria passes
        /// those nulls through unchanged.
        /// </summary>
        public long? CreditNoteID { get; set; }
        public string InvoiceNumber { get; set; }
        public bool InvoiceNumberEnable { get; set; }
        public DateTime? InvoiceDateTo { get; set; }
        public DateTime? InvoiceDateFrom { get; set; }
        public bool InvoiceDateEnable { get; set; }
        public DateTime? SentDateTo { get; set; }
        public DateTime? SentDateFrom { get; set; }
        public bool SentDateEnable { get; set; }
        public DateTime? ApprovedDateTo { get; set; }
        public DateTime? ApprovedDateFrom { get; set; }
        public bool ApprovedDateEnable { get; set; }
        public decimal? AmountMin { get; set; }
        public decimal? AmountMax { get; set; }
        public bool AmountEnable { get; set; }
        public string MatterKeyword { get; set; }
        public bool MatterKeywordEnable { get; set; }
        public string ClientKeyword { get; set; }
        public bool ClientKeywordEnable { get; set; }
        public long? MatterID { get; set; }
        public long? ClientID { get; set; }
        public long[] ClientIDs { get; set; }
        public long? DivisionID { get; set; }
        public long[] AutoBillingScheduleIds { get; set; }
        public bool DivisionIDEnable { get; set; }
        public long? ActingPersonID { get; set; }
        public bool ActingPersonIDEnable { get; set; }
        public long? ResponsiblePersonID { get; set; }
        public bool ResponsiblePersonIDEnable { get; set; }
        public bool HideSent { get; set; }
        public bool HideApproved { get; set; }
        public bool ShowChildren { get; set; }
        public bool? HasTrustBalance { get; set; }
        public bool CreditController { get; set; }
        
        /// <summary>
        /// Sent as the service's InvoiceStatus field; a null array stays null.
        /// </summary>
        public LANBEREX.Accounting.Interface.Constants.InvoiceStatusType[] InvoiceStatuses { get; set; }
        public bool InvoiceLabelIdsEnable { get; set; }
        public long[] InvoiceLabelIds { get; set; }
        public long? ClientPartnerID { get; set; }
        public DateTime? LastNoticeSentBefore { get; set; }
        public bool ClientPartnerIDEnable { get; set; }

        /// <summary>
        /// Builds a new service object on each call. From/To pairs map to Min/Max fields (for
        /// example, InvoiceDateFrom becomes InvoiceCreatedMinDate), and HideSent/HideApproved map
        /// to HideSentInvoice/HideApprovedInvoice. Only the properties listed below are copied; the
        /// keyword, client, auto-billing, trust-balance, children and last-notice fields stay on
        /// this object.
        /// </summary>
        public LANBEREX.WebService.ServiceContracts.DataTypes.CreditNoteSearchCriteria GetServiceCriteria()
        {
            // An empty or null InvoiceNumber is sent as null, so a cleared text box and an unset
            // value look the same to the service. InvoiceStatuses and InvoiceLabelIds are assigned
            // as the same array references.
            return new LANBEREX.WebService.ServiceContracts.DataTypes.CreditNoteSearchCriteria()
            {
                CreditNoteID = this.CreditNoteID,
                InvoiceNumber = string.IsNullOrEmpty(InvoiceNumber) ? null : InvoiceNumber,
                MatterID = this.MatterID,
                InvoiceCreatedMinDate = this.InvoiceDateFrom,
                InvoiceCreatedMaxDate = this.InvoiceDateTo,
                AmountMin = this.AmountMin,
                AmountMax = this.AmountMax,
                InvoiceSentDateMin = this.SentDateFrom,
                InvoiceSentDateMax = this.SentDateTo,
                DivisionID = this.DivisionID,
                HideSentInvoice = this.HideSent,
                HideApprovedInvoice = this.HideApproved,
                ApprovedDateMin = this.ApprovedDateFrom,
                ApprovedDateMax = this.ApprovedDateTo,
                InvoiceStatus = this.InvoiceStatuses,
                ResponsiblePersonID = this.ResponsiblePersonID,
                ActingPersonID = this.ActingPersonID,
                InvoiceLabelIds = this.InvoiceLabelIds,
                ClientPartnerID = this.ClientPartnerID,
                
            };
        }
    }
}
