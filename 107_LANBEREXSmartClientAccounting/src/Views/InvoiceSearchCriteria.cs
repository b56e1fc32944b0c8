/*
 * Holds the invoice search filters a view edits and converts them into the web service's invoice
 * search contract. Callers set any mix of the nullable fields, arrays and flags, then call
 * GetServiceCriteria to get a new contract object to pass to the accounting service. The
 * quick-search text comes from the inherited Keyword rather than from a field declared here. Each
 * call builds a fresh contract object, so later edits to this instance do not change a contract
 * that was already built.
 */
using System;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Extends the shared SearchCriteria base, which supplies the Keyword that GetServiceCriteria
    /// sends as QuickSearchText.
    /// </summary>
    public class InvoiceSearchCriteria : SmartClient.Infrastructure.Interface.SearchCriteria
    {
        #region Search Fields

        /// <summary>
        /// An empty string is sent to the service as null, the same as leaving the number unset.
        /// </summary>
        public string InvoiceNumber { get; set; }
        public bool InvoiceNumberEnable { get; set; }

        /// <summary>
        /// To and From become the service's InvoiceMaxDate and InvoiceMinDate; a null bound is
        /// passed on as null.
        /// </summary>
        public DateTime? InvoiceDateTo { get; set; }
        public DateTime? InvoiceDateFrom { get; set; }
        public bool InvoiceDateEnable { get; set; }

        /// <summary>
        /// Sent to the service as SentDateMax and SentDateMin.
        /// </summary>
        public DateTime? SentDateTo { get; set; }
        public DateTime? SentDateFrom { get; set; }
        public bool SentDateEnable { get; set; }

        /// <summary>
        /// Sent to the service as ApprovedDateMax and ApprovedDateMin.
        /// </summary>
        public DateTime? ApprovedDateTo { get; set; }
        public DateTime? ApprovedDateFrom { get; set; }
        public bool ApprovedDateEnable { get; set; }
        

        /// <summary>
        /// Passed to the service unchanged; null leaves that side of the amount range open.
        /// </summary>
        public decimal? AmountMin { get; set; }
        public decimal? AmountMax { get; set; }
        public bool AmountEnable { get; set; }

        /// <summary>
        /// Like InvoiceNumber, an empty keyword is sent as null.
        /// </summary>
        public string MatterKeyword { get; set; }
        public bool MatterKeywordEnable { get; set; }

        public string ClientKeyword { get; set; }
        public bool ClientKeywordEnable { get; set; }

        /// <summary>
        /// Single IDs are copied straight across, and null stays null in the contract.
        /// </summary>
        public long? MatterID { get; set; }
        public long? ClientID { get; set; }

        /// <summary>
        /// The array reference is assigned to the contract, not copied, so changing its elements
        /// after the call also changes the built criteria.
        /// </summary>
        public long[] ClientIDs { get; set; }

        public long? DivisionID { get; set; }
        public bool DivisionIDEnable { get; set; }

        public long? ActingPersonID { get; set; }
        public bool ActingPersonIDEnable { get; set; }

        public long? ResponsiblePersonID { get; set; }

        public long[] AutoBillingScheduleIds { get; set; }

        public bool ResponsiblePersonIDEnable { get; set; }

        public bool HideSent { get; set; }

        public int NumberOfInvoices { get; set; }
        public bool NumberOfInvoicesEnable { get; set; }

        public bool HideApproved { get; set; }

        public bool ShowChildren { get; set; }

        public bool? HasTrustBalance { get; set; }

        public bool CreditController { get; set; }

        /// <summary>
        /// Sent as the contract's InvoiceStatus array; InvoiceSelector sets this to Issued only by
        /// default.
        /// </summary>
        public InvoiceStatusType[] InvoiceStatuses { get; set; }

        public DateTime? LastNoticeSentBefore { get; set; }

        public bool InvoiceLabelIdsEnable { get; set; }
        public long[] InvoiceLabelIds { get; set; }
        public bool MatterLabelIdsEnable { get; set; }
        public long[] MatterLabelIds { get; set; }
        public bool ClientLabelIdsEnable { get; set; }
        public long[] ClientLabelIds { get; set; }

        public long? ClientPartnerID { get; set; }
        public bool ClientPartnerIDEnable { get; set; }

        public long? CreditControllerID { get; set; }

        public bool InstalmentInvoicesOnly { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the service contract version of the search criteria
        /// </summary>
        /// <returns></returns>
        public WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria GetServiceCriteria()
        {
            // Maps each filter one-to-one into the contract. Only the three text fields are
            // normalised: for example MatterKeyword "" becomes null and "Smith" stays "Smith".
            // Nullable values, bools and arrays are passed through as they are.
            return new LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria
            {
                QuickSearchText = this.Keyword,
                InvoiceNumber = string.IsNullOrEmpty(InvoiceNumber) ? null : InvoiceNumber,
                MatterKeyword = string.IsNullOrEmpty(MatterKeyword) ? null : MatterKeyword,
                ClientKeyword = string.IsNullOrEmpty(ClientKeyword) ? null : ClientKeyword,
                ClientID = ClientID,
                MatterID = MatterID,
                ClientIDs = ClientIDs,
                InvoiceMinDate = InvoiceDateFrom,
                InvoiceMaxDate = InvoiceDateTo,
                AmountMin = AmountMin,
                AmountMax = AmountMax,
                SentDateMin = SentDateFrom,
                SentDateMax = SentDateTo,
                DivisionID = DivisionID,
                HideSentInvoice = HideSent,
                HideApprovedInvoice = HideApproved,
                ApprovedDateMin = ApprovedDateFrom,
                ApprovedDateMax = ApprovedDateTo,
                InvoiceStatus = InvoiceStatuses,
                ResponsiblePersonID = this.ResponsiblePersonID,
                AutoBillingScheduleIds = AutoBillingScheduleIds,
                ActingPersonID = this.ActingPersonID,
                ShowChildInvoices = ShowChildren,
                HasTrustBalance = HasTrustBalance,
                InvoiceLabelIds = InvoiceLabelIds,
                ClientPartnerID = ClientPartnerID,
                CreditControllerID = CreditControllerID,
                InstalmentInvoicesOnly = InstalmentInvoicesOnly,
                MatterLabelIds = MatterLabelIds,
                ClientLabelIds = ClientLabelIds,
            };
        }

        #endregion
    }
}
