/*
 * Describes one target that an amount is allocated to. It has optional links to a matter, invoice,
 * disbursement, billing stage, account, cost centre or supplier, plus the applied amount, optional
 * tax and discount figures, and a target type. AllocationTargetTypeInfo exposes the target type
 * enum as a short for enum metadata.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Library.DataTypes;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
    public class AllocationTarget
    {
		[DataMember]
		public long? MatterID { get; set; }

		[DataMember]
        public long? InvoiceID { get; set; }

		[DataMember]
		public long? DisbursementSetID { get; set; }

		[DataMember]
		public long? DisbursementID { get; set; }

		[DataMember]
		public long? BillingStageID { get; set; }

		[DataMember]
		public long? DisbursementCategoryID { get; set; }

		[DataMember]
		public long? AccountID { get; set; }

		[DataMember]
		public long? CostCentreID { get; set; }

		[DataMember]
		public long? SupplierID { get; set; }

		[DataMember]
		public InvoiceItemType? InvoiceItemType { get; set; }

		[DataMember]
		public string Description { get; set; }

		/// <summary>
		/// AmountApplied is the only amount here that is not nullable. Tax and Discount are
		/// nullable, so an unset value can be told apart from zero.
		/// </summary>
		[DataMember]
		public decimal AmountApplied { get; set; }

		[DataMember]
		public decimal? Tax { get; set; }

		[DataMember]
		public long? TaxCode { get; set; }

		[DataMember]
		public long? BillingTaxCode { get; set; }

		[DataMember]
		public decimal? Discount { get; set; }

		[DataMember]
		public string ReferenceNumber { get; set; }

		[DataMember]
		public AllocationTargetTypes AllocationTargetType { get; set; }

		[DataMember]
        public bool ProtectedTrust { get; set; }

		[DataMember]
		public long? DivisionID { get; set; }

		[DataMember]
		public string StorageID { get; set; }

		// the controlled money ledger a target is on; 107's bank transaction import reads it from the
		// allocations of a posting, as the bank feed's targets (which held it alone) carry it
		[DataMember]
		public long? ControlledMoneyLedgerID { get; set; }

        /// <summary>
        /// Compares references only, so two targets with identical field values are unequal unless
        /// they are the same instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj == this;
        }
    }

	public class AllocationTargetTypeInfo : Infrastructure.Interface.EnumInfo
	{
		/// <summary>
		/// Hides the base Value with new rather than overriding it, so code holding an EnumInfo
		/// reference still reads the base property.
		/// </summary>
		public new short Value
		{
			get { return (short)((AllocationTargetTypes)InternalValue); }
		}
	}
}
