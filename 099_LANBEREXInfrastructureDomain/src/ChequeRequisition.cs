/*
 * Holds one cheque requisition: the amount and tax, who requested, approved, issued and released
 * it, supplier and other-entity name, address and ID fields, and optional invoice, billing-stage
 * and disbursement-category details. Scalar fields are [DataMember]s and are serialized, but the
 * twelve virtual navigation properties at the end have no [DataMember], so data contract
 * serialization leaves them out. Each foreign-key ID and its navigation property are separate
 * auto-properties, and this class never keeps them in step. Initialise runs on construction and
 * before deserialization but sets nothing.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
	public class ChequeRequisition : EntityBase{

		public ChequeRequisition()
        {
            Initialise();
		}

		#region OnDeserializing

		/// <summary>
		/// DataContractSerializer creates objects without calling a constructor, so this hook is
		/// where Initialise runs for deserialized instances.
		/// </summary>
		[OnDeserializing]
		private  void OnDeserializing(StreamingContext sc) {
			Initialise();
		}

		#endregion

		private void Initialise()
        {
		}

		#region POCO Support
		#region ChequeRequisitionID

		[DataMember]
		public long ChequeRequisitionID {
			get; set;
		}
		#endregion
		#region AccountingMatterID

		/// <summary>
		/// Nullable, so a requisition can exist without an accounting matter; AccountingMatter is
		/// the matching navigation property and is set separately.
		/// </summary>
		[DataMember]
		public long? AccountingMatterID {
			get; set;
		}
		#endregion
		#region RequiredOn

		/// <summary>
		/// RequiredOn and RequestedDate are non-nullable, so if never set they read as
		/// DateTime.MinValue rather than null.
		/// </summary>
		[DataMember]
		public DateTime RequiredOn {
			get; set;
		}
		#endregion
		#region RequisitionType

		[DataMember]
		public short RequisitionType {
			get; set;
		}
		#endregion
		#region Description

		[DataMember]
		public string Description {
			get; set;
		}
		#endregion
		#region Notes

		[DataMember]
		public string Notes {
			get; set;
		}
		#endregion
		#region Amount

		/// <summary>
		/// Amount and Tax are separate decimals; nothing here adds them together or derives Tax
		/// from TaxCode.
		/// </summary>
		[DataMember]
		public decimal Amount {
			get; set;
		}
		#endregion
		#region Tax

		[DataMember]
		public decimal Tax {
			get; set;
		}
		#endregion
		#region TaxCode

		[DataMember]
		public long TaxCode {
			get; set;
		}
		#endregion
		#region TransactionID

		[DataMember]
		public long? TransactionID {
			get; set;
		}
		#endregion
		#region StatusReason

		[DataMember]
		public string StatusReason {
			get; set;
		}
		#endregion
		#region Status

		/// <summary>
		/// Status, RequisitionType and BillingStatus are raw short codes with no enum or range
		/// check in this class.
		/// </summary>
		[DataMember]
		public short Status {
			get; set;
		}
		#endregion
		#region RequesterID

		[DataMember]
		public long RequesterID {
			get; set;
		}
		#endregion
		#region RequestedDate

		[DataMember]
		public DateTime RequestedDate {
			get; set;
		}
		#endregion
		#region ApproverID

		/// <summary>
		/// Approval, issue and release each use a nullable ID plus a nullable date
		/// (ApproverID/ApprovedDate, IssuerID/IssuedOn, ReleasedByID/ReleasedDate); the class does
		/// not require both halves of a pair to be set together.
		/// </summary>
		[DataMember]
		public long? ApproverID {
			get; set;
		}
		#endregion
		#region ApprovedDate

		[DataMember]
		public DateTime? ApprovedDate {
			get; set;
		}
		#endregion
		#region IssuedOn

		[DataMember]
		public DateTime? IssuedOn {
			get; set;
		}
		#endregion
		#region IssuerID

		[DataMember]
		public long? IssuerID {
			get; set;
		}
		#endregion
		#region AccountID

		[DataMember]
		public long? AccountID {
			get; set;
		}
		#endregion
		#region OtherEntityName

		/// <summary>
		/// Other-entity and supplier details are each stored as a name, address and ID; the name
		/// and address strings can be filled in while the ID is null.
		/// </summary>
		[DataMember]
		public string OtherEntityName {
			get; set;
		}
		#endregion
		#region OtherEntityAddress

		[DataMember]
		public string OtherEntityAddress {
			get; set;
		}
		#endregion
		#region OtherEntityID

		[DataMember]
		public long? OtherEntityID {
			get; set;
		}
		#endregion
		#region SupplierID

		[DataMember]
		public long? SupplierID {
			get; set;
		}
		#endregion
		#region SupplierName

		[DataMember]
		public string SupplierName {
			get; set;
		}
		#endregion
		#region SupplierAddress

		[DataMember]
		public string SupplierAddress {
			get; set;
		}
		#endregion
		#region BillingStatus

		[DataMember]
		public short BillingStatus {
			get; set;
		}
		#endregion
		#region Timestamp

		[DataMember]
		public byte[] Timestamp {
			get; set;
		}
		#endregion
		#region CreatedOn

		[DataMember]
		public DateTime CreatedOn {
			get; set;
		}
		#endregion
		#region CreatedBy

		[DataMember]
		public string CreatedBy {
			get; set;
		}
		#endregion
		#region LastUpdatedOn

		[DataMember]
		public DateTime LastUpdatedOn {
			get; set;
		}
		#endregion
		#region LastUpdatedBy

		[DataMember]
		public string LastUpdatedBy {
			get; set;
		}
		#endregion
		#region TargetDivisionID

		[DataMember]
		public long? TargetDivisionID {
			get; set;
		}
		#endregion
		#region UniqueID

		[DataMember]
		public Guid UniqueID {
			get; set;
		}
		#endregion
		#region PaymentID

		[DataMember]
		public long? PaymentID {
			get; set;
		}
		#endregion
		#region StorageID

		[DataMember]
		public string StorageID {
			get; set;
		}
		#endregion
		#region InvoiceNumber

		[DataMember]
		public string InvoiceNumber {
			get; set;
		}
		#endregion
		#region InvoiceDate

		[DataMember]
		public DateTime? InvoiceDate {
			get; set;
		}
		#endregion
		#region DueDate

		[DataMember]
		public DateTime? DueDate {
			get; set;
		}
		#endregion
		#region InvoiceDescription

		[DataMember]
		public string InvoiceDescription {
			get; set;
		}
		#endregion
		#region BillingStageID

		[DataMember]
		public long? BillingStageID {
			get; set;
		}
		#endregion
		#region BillingStageName

		[DataMember]
		public string BillingStageName {
			get; set;
		}
		#endregion
		#region DisbursementCategoryID

		[DataMember]
		public long? DisbursementCategoryID {
			get; set;
		}
		#endregion
		#region DisbursementCategoryName

		[DataMember]
		public string DisbursementCategoryName {
			get; set;
		}
		#endregion
		#region NotifySID

		/// <summary>
		/// NotifySID is the only Guid link besides UniqueID and, because it is nullable, it can be
		/// left unset.
		/// </summary>
		[DataMember]
		public Guid? NotifySID {
			get; set;
		}
		#endregion
		#region TargetDisbursementID

		[DataMember]
		public long? TargetDisbursementID {
			get; set;
		}
		#endregion
		#region Warning

		[DataMember]
		public string Warning {
			get; set;
		}
		#endregion
		#region PreApproval

		/// <summary>
		/// False on a new instance, since Initialise does not set it.
		/// </summary>
		[DataMember]
		public bool PreApproval {
			get; set;
		}
		#endregion
		#region ReleasedByID

		[DataMember]
		public long? ReleasedByID {
			get; set;
		}
		#endregion
		#region ReleasedDate

		[DataMember]
		public DateTime? ReleasedDate {
			get; set;
		}
		#endregion

		/// <summary>
		/// None of the navigation properties from here down is a [DataMember], so data contract
		/// serialization skips them; a deserialized requisition has them null while the matching ID
		/// fields are filled.
		/// </summary>
		public virtual Account Account {
			get; set;
		}

		public virtual AccountingMatter AccountingMatter {
			get; set;
		}

		public virtual Employee Approver {
			get; set;
		}

		public virtual Entity Entity {
			get; set;
		}

		public virtual Supplier Supplier {
			get; set;
		}

		public virtual Employee Issuer {
			get; set;
		}

		public virtual Payment Payment {
			get; set;
		}

		public virtual Employee Requester {
			get; set;
		}

		public virtual Employee ReleasedBy {
			get; set;
		}

		public virtual Division TargetDivision {
			get; set;
		}

		public virtual Disbursement TargetDisbursement {
			get; set;
		}

		public virtual Transaction Transaction {
			get; set;
		}

		#endregion

	}

}
