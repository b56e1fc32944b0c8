using LANBEREX.Infrastructure.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Spatial;
using System.Data.Entity.Validation;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// An invoice line whose totals come from an order of override fields: AdjustedTotal, then
    /// AdjustedUnits times AdjustedUnitPrice, then AdjustedOriginalTotal, then Units times
    /// UnitPrice.
    /// </summary>
    [DataContract]
    public class InvoiceItem : EntityBase
    {
        /// <summary>
        /// Validates the invoice. 
        /// </summary>
        /// <param name="entry">The entry to validate</param>
        /// <returns>A valid result or a list of errors</returns>
        public override DbEntityValidationResult Validate(System.Data.Entity.Infrastructure.DbEntityEntry entry)
        {
            var results = new List<DbValidationError>();

           

            // The error list is always empty, so an invoice item never fails validation.
            return new DbEntityValidationResult(entry, results);
        }       

               
        /// <summary>
        /// Sends the notifications that properties of LineTotal and LineTotalIncTax have changed.
        /// </summary>
        private void SendLineTotalChanged()
        {
            // Both names are raised together because LineTotalIncTax is derived from LineTotal.
            SendPropertyChanged("LineTotal");
            SendPropertyChanged("LineTotalIncTax");
        }

        /// <summary>
        /// Gets the line total for this invoice item.
        /// </summary>
        public virtual decimal LineTotal
        {
            get
            {
                // Priority order: AdjustedTotal wins outright. The adjusted units and price are
                // used only when both are set. Otherwise AdjustedOriginalTotal is used, else Units
                // times UnitPrice, with missing Units taken as 1. For example, with no
                // adjustments, Units 3 and UnitPrice 50 give 150. With AdjustedUnits 2 and
                // AdjustedUnitPrice 40 the total is 80, whatever AdjustedOriginalTotal holds.
                return AdjustedTotal
                    ?? (AdjustedUnits != null && AdjustedUnitPrice != null
                    ? (AdjustedUnits.Value * AdjustedUnitPrice.Value)
                    : (AdjustedOriginalTotal  
                        ?? (Units ?? 1) * UnitPrice));
            }
        }

        /// <summary>
        /// Gets the expression that retrieves the LineTotal value of the <see cref="LANBEREX.Infrastructure.Domain.InvoiceItem"/> instance. 
        /// </summary>
        public static Expression<Func<InvoiceItem, decimal>> LineTotalExpression
        {
            get
            {
                // This must mirror LineTotal exactly so that totals computed in queries match
                // totals computed in memory. Change both together.
                return invoiceItem =>
                    invoiceItem.AdjustedTotal
                    ?? (invoiceItem.AdjustedUnits != null && invoiceItem.AdjustedUnitPrice != null
                    ? (invoiceItem.AdjustedUnits.Value * invoiceItem.AdjustedUnitPrice.Value)
                    : (invoiceItem.AdjustedOriginalTotal
                        ?? (invoiceItem.Units ?? 1) * invoiceItem.UnitPrice));
            }
        }

        /// <summary>
        /// Gets the line total for this invoice item including tax.
        /// </summary>
        public virtual decimal LineTotalIncTax
        {
            get
            {
                // Tax is added as stored. It is not recalculated from the adjusted total.
                return LineTotal + Tax;
            }
        }

        /// <summary>
        /// Gets the line total with no adjustments.
        /// </summary>
        public virtual decimal OriginalLineTotal
        {
            get
            {
                // This ignores the adjusted total, units and price, but an AdjustedOriginalTotal
                // still replaces Units times UnitPrice.
                return AdjustedOriginalTotal
                        ?? (Units ?? 1) * UnitPrice;
            }
        }

        /// <summary>
        /// Gets the expression that retrieves the OriginalLineTotal value with no adjustments of the <see cref="LANBEREX.Infrastructure.Domain.InvoiceItem"/> instance.
        /// </summary>
        public static Expression<Func<InvoiceItem, decimal>> OriginalLineTotalExpression
        {
            get
            {
                // This must stay in step with OriginalLineTotal.
                return invoiceItem =>
                    invoiceItem.AdjustedOriginalTotal 
                        ?? (invoiceItem.Units ?? 1) * invoiceItem.UnitPrice;
            }
        }


        /// <summary>
        /// Gets the expression that retrieves the OriginalHours value with no adjustments of the <see cref="LANBEREX.Infrastructure.Domain.InvoiceItem"/> instance.
        /// </summary>
        public static Expression<Func<InvoiceItem, decimal>> OriginalHoursExpression(int minutesPerUnit)
        {
            // Hours are Units times minutesPerUnit divided by 60, scaled by AdjustedOriginalTotal
            // divided by the base total whenever AdjustedOriginalTotal is set. Missing Units count
            // as 0 hours here, but as 1 in the base total. A zero base total gives a factor of 0,
            // which avoids a divide by zero. For example, Units 6 with 10 minutes per unit,
            // UnitPrice 20 and AdjustedOriginalTotal 60 give 60 × (60/120) / 60 = 0.5 hours.
            return invoiceItem =>
                    (invoiceItem.Units ?? 0) * minutesPerUnit *
                    (invoiceItem.AdjustedOriginalTotal == null?
                        1
                        :   (invoiceItem.Units ?? 1 ) * invoiceItem.UnitPrice == 0?
                            0
                            : invoiceItem.AdjustedOriginalTotal / ((invoiceItem.Units ?? 1) * invoiceItem.UnitPrice) ?? 0) / 60
                        ; 
                }


        /// <summary>
        /// Object constructor
        /// </summary>
        public InvoiceItem()
        {
            Initialise();
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        /// <summary>
        /// This is shared by the constructor and deserialization so that both start with an empty
        /// child set and PaymentStatus 1.
        /// </summary>
        private void Initialise()
        {
            
            InvoiceItems = new ObservableSet<InvoiceItem>();
            PaymentStatus = (short)PaymentStatusType.Unpaid;
        }
        
        /// <summary>
        /// Gets or sets the InvoiceItemID property value.
        /// </summary>
        [DataMember]
        public long InvoiceItemID { get; set; }

        /// <summary>
        /// Gets or sets the InvoiceID property value.
        /// </summary>
        [DataMember]
        public Nullable<long> InvoiceID { get; set; }

        /// <summary>
        /// Gets or sets the ItemType property value.
        /// </summary>
        [DataMember]
        public short ItemType { get; set; }

        /// <summary>
        /// Gets or sets the Title property value.
        /// </summary>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the Summary property value.
        /// </summary>
        [DataMember]
        public string Summary { get; set; }

        /// <summary>
        /// Gets or sets the Units property value.
        /// </summary>
        [DataMember]
        public Nullable<int> Units { get; set; }

        /// <summary>
        /// Gets or sets the UnitPrice property value.
        /// </summary>
        [DataMember]
        public decimal UnitPrice { get; set; }

        /// <summary>
        /// Gets or sets the Tax property value.
        /// </summary>
        [DataMember]
        public decimal Tax { get; set; }

        /// <summary>
        /// Gets or sets the AdjustedTotal property value.
        /// </summary>
        [DataMember]
        public Nullable<decimal> AdjustedTotal { get; set; }

        /// <summary>
        /// Gets or sets the WorkItemEntryID property value.
        /// </summary>
        [DataMember]
        public Nullable<long> WorkItemEntryID { get; set; }

        /// <summary>
        /// Gets or sets the BillingStageID property value.
        /// </summary>
        [DataMember]
        public Nullable<long> BillingStageID { get; set; }

        /// <summary>
        /// Gets or sets the DisbursementID property value.
        /// </summary>
        [DataMember]
        public Nullable<long> DisbursementID { get; set; }

        /// <summary>
        /// Gets or sets the ReferenceDate property value.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> ReferenceDate { get; set; }

        /// <summary>
        /// Gets or sets the OrderIndex property value.
        /// </summary>
        [DataMember]
        public long OrderIndex { get; set; }

        /// <summary>
        /// Gets or sets the TaxCode property value.
        /// </summary>
        [DataMember]
        public long TaxCode { get; set; }

        /// <summary>
        /// Gets or sets the ParentInvoiceItemID property value.
        /// </summary>
        [DataMember]
        public Nullable<long> ParentInvoiceItemID { get; set; }

        /// <summary>
        /// Gets or sets the Timestamp property value.
        /// </summary>
        [DataMember]
        public byte[] Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the CreatedOn property value.
        /// </summary>
        [DataMember]
        public System.DateTime CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets the CreatedBy property value.
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the LastUpdatedOn property value.
        /// </summary>
        [DataMember]
        public System.DateTime LastUpdatedOn { get; set; }

        /// <summary>
        /// Gets or sets the LastUpdatedBy property value.
        /// </summary>
        [DataMember]
        public string LastUpdatedBy { get; set; }

        /// <summary>
        /// Gets or sets the FeeEarnerID property value.
        /// </summary>
        [DataMember]
        public Nullable<long> FeeEarnerID { get; set; }
        /// <summary>
        /// This is the backing field for FeeEarner, so that setting the navigation property keeps
        /// FeeEarnerID in step.
        /// </summary>
        private Employee _employee;
        /// <summary>
        /// Gets or sets the FeeEarner navigation property value.
        /// </summary>
        public virtual Employee FeeEarner
        {
            get
            {
                return _employee;
            }
            set
            {
                // The ID is updated only when a different instance is assigned.
                if (_employee != value)
                {
                    _employee = value;
                    // An employee with an EmployeeID of 0 clears FeeEarnerID instead of storing 0,
                    // so an unsaved employee leaves the foreign key null.
                    FeeEarnerID = value != null && value.EmployeeID != 0 ? value.EmployeeID : null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsGroupHeader property value.
        /// </summary>
        [DataMember]
        public bool IsGroupHeader { get; set; }

        /// <summary>
        /// Gets or sets the AccountID property value.
        /// </summary>
        [DataMember]
        public Nullable<long> AccountID { get; set; }

        /// <summary>
        /// Gets or sets the ReferenceNumber property value.
        /// </summary>
        [DataMember]
        public string ReferenceNumber { get; set; }

        /// <summary>
        /// Gets or sets the AdjustedUnits property value.
        /// </summary>
        [DataMember]
        public Nullable<int> AdjustedUnits { get; set; }

        /// <summary>
        /// Gets or sets the BillAsItemised property value.
        /// </summary>
        [DataMember]
        public bool BillAsItemised { get; set; }

        /// <summary>
        /// Gets or sets the UniqueID property value.
        /// </summary>
        [DataMember]
        public System.Guid UniqueID { get; set; }

        /// <summary>
        /// Gets or sets the SourceInvoiceID property value.
        /// </summary>
        [DataMember]
        public Nullable<long> SourceInvoiceID { get; set; }
		
		/// <summary>
        /// Gets or sets the Matter Supplier Name 
        /// </summary>
		[DataMember]
		public string SupplierName { get; set; }
		
		/// <summary>
        /// Gets or sets the Task Type Name 
        /// </summary>
		[DataMember]
		public string TaskTypeName { get; set; }
        /// <summary>
        /// Gets or sets the AdjustedUnitPrice property value.
        /// </summary>
        [DataMember]
        public Nullable<decimal> AdjustedUnitPrice { get; set; }
		
        /// <summary>
        /// Gets or sets the OriginalBillingAmount 
        /// </summary>
        [DataMember]
        public Nullable<decimal> OriginalBillingAmount { get; set; }

        /// <summary>
        /// Gets or sets the AdjustedOriginalTotal property value.
        /// </summary>
        [DataMember]
        public Nullable<decimal> AdjustedOriginalTotal { get; set; }
		
        /// <summary>
        /// Gets or sets the UTBMSTaskCode 
        /// </summary>
        [DataMember]
        public string UTBMSTaskCode { get; set; }
		
        /// <summary>
        /// Gets or sets the UTBMSActivityCode.
        /// </summary>
        [DataMember]
        public string UTBMSActivityCode { get; set; }
		
        /// <summary>
        /// Gets or sets the UTBMSExpenseCode.
        /// </summary>
        [DataMember]
        public string UTBMSExpenseCode { get; set; }

        /// <summary>
        /// Gets or sets the EmployeeDepartment property value.
        /// </summary>
        [DataMember]
        public string EmployeeDepartment { get; set; }

        /// <summary>
        /// Gets or sets the IsSystem property value.
        /// </summary>
        [DataMember]
        public bool IsSystem { get; set; }

        /// <summary>
        /// Gets or sets the PaymentStatus property value.
        /// </summary>
        [DataMember]
        public short PaymentStatus { get; set; }

        /// <summary>
        /// Gets or sets the ItemAmountPaid property value.
        /// </summary>
        [DataMember]
        public decimal ItemAmountPaid { get; set; }

        /// <summary>
        /// Gets or sets the Disbursement navigation property value.
        /// </summary>
        public virtual Disbursement Disbursement { get; set; }

        /// <summary>
        /// Gets or sets the Invoice navigation property value.
        /// </summary>
        public virtual Invoice Invoice { get; set; }

        /// <summary>
        /// Gets or sets the InvoiceItems property value.
        /// </summary>
        [DataMember]
        public virtual ObservableSet<InvoiceItem> InvoiceItems { get; set; }

        /// <summary>
        /// Gets or sets the ParentInvoiceItem navigation property value.
        /// </summary>
        public virtual InvoiceItem ParentInvoiceItem { get; set; }

        /// <summary>
        /// Gets or sets the SourceInvoice navigation property value.
        /// </summary>
        public virtual Invoice SourceInvoice { get; set; }

        /// <summary>
        /// Gets or sets the WorkItemEntry navigation property value.
        /// </summary>
        public virtual WorkItemEntry WorkItemEntry { get; set; }

        /// <summary>
        /// Gets or sets the BillingStage navigation property value.
        /// </summary>
        public virtual MatterBillingStage BillingStage { get; set; }
    }
}
