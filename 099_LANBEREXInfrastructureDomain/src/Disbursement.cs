/*
 * Holds one disbursement record. It has an outstanding Balance, entity validation, and sets of
 * invoice items, ledger entries, cheque requisitions and purchase prepayments. Balance returns a
 * stored override when one is set; otherwise it sums the ledger entries, with debits counted as
 * positive and credits as negative. Validate adds errors only for added or modified rows, when
 * DisbursementType or TaxCode is 0. The constructor and the deserialization hook both run
 * Initialise, so the sets exist before Balance or any caller reads them.
 */
namespace LANBEREX.Infrastructure.Domain
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Data.Entity;
	using System.Data.Entity.Spatial;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Data.Entity.Validation;
	using System.Data.Entity.Infrastructure;
	using System.Transactions;
	using System.Collections.Generic;
	using LANBEREX.Accounting.Interface.Exceptions;
	using LANBEREX.Infrastructure.Interface;
    

	


    /// <summary>
    /// Summary description for Disbursement.
    /// </summary>
    [DataContractAttribute]
    public class Disbursement : EntityBase, IFiresValidationEvent
    {


		/// <summary>
		/// Backing field for InvoiceItems; it is not a data member, so its contents are not
		/// serialized.
		/// </summary>
		private ObservableSet<InvoiceItem> _invoiceItems;
		/// <summary>
		/// Backing field for LedgerEntries, which Balance sums when no override is stored; it is
		/// not serialized.
		/// </summary>
		private ObservableSet<LedgerEntry> _ledgerEntries;

        #region Balance
        /// <summary>
        /// The private field is serialized even though the Balance property is NotMapped, so an
        /// explicit balance survives serialization without being persisted by the entity mapping.
        /// </summary>
        [DataMemberAttribute]
        private decimal? balance;

        /// <summary>
        /// Amount outstanding on the disbursement
        /// </summary>
        [NotMapped]
        public decimal? Balance {
            // An explicit value wins. Only when the field is null is the balance derived from the
            // ledger entries.
            get {
                if (balance != null) {
                    return balance;
                }
                else {
                    // Returns null, rather than 0, when there are no entries, so a caller can tell
                    // an unposted disbursement from one with a zero balance. LedgerEntries must
                    // not be null here.
                    if (LedgerEntries.Count == 0) {
                        return null;
                    }
                    else {
                        // Debits add and credits subtract. For example, a debit of 100 and a
                        // credit of 30 give 70, and a lone credit of 50 gives -50.
                        return LedgerEntries.Sum (le => (le.IsDebit ? 1 : -1) * le.Amount);
                    }

                }
            }
            set {
                // Comparing decimal? values treats null and 0 as different, so moving between them
                // still raises the events. Assigning null returns the property to the computed
                // ledger sum.
                if (balance != value) {
                    // The changing notice goes out before the field changes and the changed notice
                    // after, so listeners see the old value and then the new one.
                    SendPropertyChanging ("Balance");
                    balance = value;
                    SendPropertyChanged ("Balance");
                }
            }
        }
        #endregion // Balance



        #region Validation
        /// <summary>
        /// Returns a result with no errors for any entry not in the Added or Modified state, so a
        /// deleted or unchanged disbursement passes validation.
        /// </summary>
        public override DbEntityValidationResult Validate (DbEntityEntry entry)
        {
            List<DbValidationError> validationErrors = new List<System.Data.Entity.Validation.DbValidationError> ();
            //for Adds and Updates
            if (entry.State == EntityState.Added ||
                entry.State == EntityState.Modified) {
                // A DisbursementType of 0 is treated as not chosen. The error is reported against
                // the property name, with the text from the accounting error code.
                if (DisbursementType == 0) {
                    validationErrors.Add (new System.Data.Entity.Validation.DbValidationError ("DisbursementType",  AccountingErrorCode.InvalidDisbursementType.GetDescription ()));
                }

                // A TaxCode of 0 is treated as missing; BillingTaxCode is not checked here.
                if (TaxCode == 0) {
                    validationErrors.Add (new System.Data.Entity.Validation.DbValidationError ("TaxCode",  AccountingErrorCode.TaxCodeNotSpecified.GetDescription ()));
                }

            }
            // Both checks run before this return, so a disbursement missing both values reports
            // two errors in one result.
            return new DbEntityValidationResult (entry, validationErrors);
        }
        #endregion // Validation 
		#region Construction

		/// <summary>
		/// Constructs a Disbursement object
		/// </summary>
		public Disbursement() {
			// Creates the sets so that Balance and callers can read LedgerEntries.Count and
			// similar members on a new object.
			Initialise();
		}

		#region [ Deserialisation ] 

        /// <summary>
        /// The data-contract serializer skips constructors. None of the sets is a data member, so
        /// after deserialization they are the empty ones made by Initialise.
        /// </summary>
        [OnDeserializing]
		private void OnDeserializing(StreamingContext sc) {
			Initialise();
		}
		#endregion // Deserialisation
		/// <summary>
		/// InvoiceItems and LedgerEntries are set through their properties, which store the new
		/// sets in the private backing fields.
		/// </summary>
		private void Initialise() {
			InvoiceItems = new ObservableSet<InvoiceItem>();
			LedgerEntries = new ObservableSet<LedgerEntry>();
			ChequeRequisitions = new ObservableSet<ChequeRequisition>();
			PurchasePrepayments = new ObservableSet<PurchasePrepayment>();
		}

		#endregion // Construction

		#region [ Properties ]

			#region DisbursementID	
			/// <summary>
			/// DisbursementID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long DisbursementID { get; set; }
			#endregion // DisbursementID

			#region DisbursementSetID	
			/// <summary>
			/// DisbursementSetID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? DisbursementSetID { get; set; }
			#endregion // DisbursementSetID

			#region MatterID	
			/// <summary>
			/// MatterID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? MatterID { get; set; }
			#endregion // MatterID

			#region DisbursementType	
			/// <summary>
			/// DisbursementType Summary
			/// </summary>
			[DataMemberAttribute()]
			public short DisbursementType { get; set; }
			#endregion // DisbursementType

			#region Description	
			/// <summary>
			/// Description Summary
			/// </summary>
			[DataMemberAttribute()]
			public String Description { get; set; }
			#endregion // Description

			#region Units	
			/// <summary>
			/// Units Summary
			/// </summary>
			[DataMemberAttribute()]
			public int? Units { get; set; }
			#endregion // Units

			#region Amount	
			/// <summary>
			/// Amount Summary
			/// </summary>
			[DataMemberAttribute()]
			public Decimal Amount { get; set; }
			#endregion // Amount

			#region Tax	
			/// <summary>
			/// Tax Summary
			/// </summary>
			[DataMemberAttribute()]
			public Decimal? Tax { get; set; }
			#endregion // Tax

			#region TaxCode	
			/// <summary>
			/// TaxCode Summary
			/// </summary>
			[DataMemberAttribute()]
			public long TaxCode { get; set; }
			#endregion // TaxCode

			#region BillingStatus	
			/// <summary>
			/// BillingStatus Summary
			/// </summary>
			[DataMemberAttribute()]
			public short BillingStatus { get; set; }
			#endregion // BillingStatus

			#region Timestamp	
			/// <summary>
			/// Timestamp Summary
			/// </summary>
			[DataMemberAttribute()]
			public Byte[] Timestamp { get; set; }
			#endregion // Timestamp

			#region CreatedOn	
			/// <summary>
			/// CreatedOn Summary
			/// </summary>
			[DataMemberAttribute()]
			public DateTime CreatedOn { get; set; }
			#endregion // CreatedOn

			#region CreatedBy	
			/// <summary>
			/// CreatedBy Summary
			/// </summary>
			[DataMemberAttribute()]
			public String CreatedBy { get; set; }
			#endregion // CreatedBy

			#region LastUpdatedOn	
			/// <summary>
			/// LastUpdatedOn Summary
			/// </summary>
			[DataMemberAttribute()]
			public DateTime LastUpdatedOn { get; set; }
			#endregion // LastUpdatedOn

			#region LastUpdatedBy	
			/// <summary>
			/// LastUpdatedBy Summary
			/// </summary>
			[DataMemberAttribute()]
			public String LastUpdatedBy { get; set; }
			#endregion // LastUpdatedBy

			#region AccountID	
			/// <summary>
			/// AccountID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? AccountID { get; set; }
			#endregion // AccountID

			#region EntryDate	
			/// <summary>
			/// EntryDate Summary
			/// </summary>
			[DataMemberAttribute()]
			public DateTime EntryDate { get; set; }
			#endregion // EntryDate

			#region SupplierID	
			/// <summary>
			/// SupplierID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? SupplierID { get; set; }
			#endregion // SupplierID

			#region ReferenceNumber	
			/// <summary>
			/// ReferenceNumber Summary
			/// </summary>
			[DataMemberAttribute()]
			public String ReferenceNumber { get; set; }
			#endregion // ReferenceNumber

			#region BillingTaxCode	
			/// <summary>
			/// BillingTaxCode Summary
			/// </summary>
			[DataMemberAttribute()]
			public long BillingTaxCode { get; set; }
			#endregion // BillingTaxCode

			#region CostCentreID	
			/// <summary>
			/// CostCentreID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? CostCentreID { get; set; }
			#endregion // CostCentreID

			#region UniqueID	
			/// <summary>
			/// UniqueID Summary
			/// </summary>
			[DataMemberAttribute()]
			public Guid UniqueID { get; set; }
			#endregion // UniqueID

			#region UTBMSExpenseCode	
			/// <summary>
			/// UTBMSExpenseCode Summary
			/// </summary>
			[DataMemberAttribute()]
			public String UTBMSExpenseCode { get; set; }
			#endregion // UTBMSExpenseCode

			#region DisbursementCategoryID	
			/// <summary>
			/// DisbursementCategoryID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? DisbursementCategoryID { get; set; }
			#endregion // DisbursementCategoryID

			#region BillingStageID	
			/// <summary>
			/// BillingStageID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? BillingStageID { get; set; }
			#endregion // BillingStageID

			#region IsPostingIncTax	
			/// <summary>
			/// IsPostingIncTax Summary
			/// </summary>
			[DataMemberAttribute()]
			public bool IsPostingIncTax { get; set; }
			#endregion // IsPostingIncTax

			#region DivisionID	
			/// <summary>
			/// DivisionID Summary
			/// </summary>
			[DataMemberAttribute()]
			public long? DivisionID { get; set; }
			#endregion // DivisionID

			#region StorageID	
			/// <summary>
			/// StorageID Summary
			/// </summary>
			[DataMemberAttribute()]
			public String StorageID { get; set; }
			#endregion // StorageID

		#region Complex Properties

			#region Account	
   			
     		/// <summary>
     		/// Reference to the account record; AccountID is the matching optional id column.
     		/// </summary>
     		public virtual Account  Account { get; set; }

			#endregion// Complex
			#region CostCentre	
   			
     		public virtual CostCentre  CostCentre { get; set; }

			#endregion// Complex
			#region Category	
   			
     		/// <summary>
     		/// Exposed as Category, while the id column is named DisbursementCategoryID.
     		/// </summary>
     		public virtual DisbursementCategory  Category { get; set; }

			#endregion// Complex
			#region DisbursementSet	
   			
     		public virtual DisbursementSet  DisbursementSet { get; set; }

			#endregion// Complex
			#region BillingStage	
   			
     		/// <summary>
     		/// Exposed as BillingStage, typed MatterBillingStage, while the id column is
     		/// BillingStageID.
     		/// </summary>
     		public virtual MatterBillingStage  BillingStage { get; set; }

			#endregion// Complex
			#region InvoiceItems	
   			
			/// <summary>
			/// The setter only stores the set and raises no change notice, unlike Balance.
			/// </summary>
			public virtual ObservableSet<InvoiceItem> InvoiceItems 
			{
				get { return _invoiceItems; }
				set
				{  
					_invoiceItems = value;
                   
				}
			}
            #endregion // InvoiceItems
			#region LedgerEntries	
			/// <summary>
			/// Replacing this set changes what Balance returns whenever no explicit balance is
			/// stored.
			/// </summary>
			public virtual ObservableSet<LedgerEntry> LedgerEntries 
			{
				get { return _ledgerEntries; }
				set
				{  
					_ledgerEntries = value;
                   
				}
			}
			#endregion // LedgerEntries
			#region ChequeRequisitions	
   			
			/// <summary>
			/// Created empty by Initialise and not serialized.
			/// </summary>
			public virtual ObservableSet<ChequeRequisition>  ChequeRequisitions { get; set; }
			#endregion // Collections
			#region Matter	
   			
     		/// <summary>
     		/// Reference to the matter; MatterID is optional, so a disbursement may have no matter.
     		/// </summary>
     		public virtual Matter  Matter { get; set; }

			#endregion// Complex
			#region Supplier	
   			
     		public virtual Supplier  Supplier { get; set; }

			#endregion// Complex
			#region PurchasePrepayments	
   			
			/// <summary>
			/// Created empty by Initialise, so a new or deserialized disbursement starts with no
			/// prepayments.
			/// </summary>
			public virtual ObservableSet<PurchasePrepayment>  PurchasePrepayments { get; set; }
			#endregion // Collections


		#endregion // Complex Properties

		#endregion // Properties


	}//Disbursement
} // LANBEREX.Infrastructure.Domain
