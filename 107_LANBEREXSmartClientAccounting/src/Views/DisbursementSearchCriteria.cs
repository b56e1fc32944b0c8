using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Facilitates searching for accounting client service.
    /// </summary>
    public class DisbursementSearchCriteria : SearchCriteria
    {
        /// <summary>
        /// Gets or sets the disbursement billing status types.
        /// </summary>
        public BillingStatusType[] BillingStatusType { get; set; }

        /// <summary>
        /// Gets or sets the disbursement payment status types.
        /// </summary>
        public PaymentStatusType[] PaymentStatusType { get; set; }

        /// <summary>
        /// Gets or sets the type of disbursement.
        /// </summary>
        public DisbursementType? DisbursementType { get; set; }

        /// <summary>
        /// Gets or sets the division ID.
        /// </summary>
        public long? DivisionID { get; set; }

        /// <summary>
        /// Gets or sets the matter ID.
        /// </summary>
        public long? MatterID { get; set; }

        /// <summary>
        /// Gets or sets the client ID.
        /// </summary>
        public long? ClientID { get; set; }

        /// <summary>
        /// Gets or sets the target disbursements' supplier ID.
        /// </summary>
        public long? SupplierID { get; set; }

        /// <summary>
        /// Gets or sets the context supplier ID for lookup.
        /// </summary>
        public long? ContextSupplierId { get; set; }

        /// <summary>
        /// Gets or sets the contextal type of disbursement for lookup.
        /// </summary>
        public DisbursementType? ContextType { get; set; }

        /// <summary>
        /// Gets or sets the minimum amount of disbursement.
        /// </summary>
        public decimal? AmountMin { get; set; }

        /// <summary>
        /// Gets or sets the maximum amount of disbursement.
        /// </summary>
        public decimal? AmountMax { get; set; }

        /// <summary>
        /// Gets or sets the min entry date.
        /// </summary>
        public DateTime? MinEntryDate { get; set; }

        /// <summary>
        /// Gets or sets the max entry date.
        /// </summary>
        public DateTime? MaxEntryDate { get; set; }

        /// <summary>
        /// Gets or sets the due date.
        /// </summary>
        public DateTime? DueDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether only show new credit card purchases.
        /// </summary>
        public bool EFTPurchasesOnly { get; set; }

        /// <summary>
        /// Gets the service criteria.
        /// </summary>
        /// <returns></returns>
        public LANBEREX.WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria GetServiceCriteria()
        {
            // Builds the service query from these filters. Where a context value is set, it takes
            // precedence over the matching user filter: ContextType over DisbursementType and
            // ContextSupplierId over SupplierID. A lookup opened for one supplier or type
            // therefore stays within it, whatever the user picked.
            var criteria = new LANBEREX.WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria()
            {
                DivisionID = this.DivisionID,
				BillingStatus = this.BillingStatusType,
				DisbursementType = this.ContextType ?? this.DisbursementType,
				PaymentStatus = this.PaymentStatusType,
				EntryMinDate = this.MinEntryDate,
				EntryMaxDate = this.MaxEntryDate,
				Keywords = this.Keyword,
				SortSpecs = this.SortSpecs,
                SupplierID = this.ContextSupplierId ?? this.SupplierID,
                MatterID = this.MatterID,
                ClientID = this.ClientID,
                AmountMin = this.AmountMin,
                AmountMax = this.AmountMax,
				DueDate = this.DueDate,
                EFTPurchasesOnly = this.EFTPurchasesOnly
            };
            // Null filters are passed through unchanged rather than replaced with defaults. For
            // example, leaving both AmountMin and AmountMax null sends no amount bounds at all.
            // Arrays and SortSpecs are handed over as the same references.
            return criteria;
        }

        /// <summary>
        /// Gets or sets the sort specs.
        /// </summary>
        public IList<SortSpec> SortSpecs { get; set; }
    }
}
