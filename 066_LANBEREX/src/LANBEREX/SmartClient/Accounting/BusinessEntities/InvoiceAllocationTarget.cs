/*
 * Wraps an invoice as an allocation target, mirroring the selected invoice's IDs and type onto the
 * wrapped AllocationTarget (Inner). The Invoice setter does most of the work: it points Inner at
 * the invoice and its matter and seeds EditAmount from the invoice balance. The constructor copies
 * only the InvoiceID, so Invoice and InvoiceBalance stay null until Invoice or Target is assigned.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{

    [DataContract]
    public class InvoiceAllocationTarget : FormattedAllocationTarget
    {
        [DataMember]
        private FormattedInvoice invoice;

        #region public InvoiceAllocationTarget()
        public InvoiceAllocationTarget()
            : this(null)
        {
        }
        #endregion

        #region public InvoiceAllocationTarget(FormattedInvoice Invoice)
        public InvoiceAllocationTarget(FormattedInvoice inner)
            : base(new LANBEREX.Accounting.Interface.DataTypes.AllocationTarget())
        {
            this.AllocationTargetType = LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypes.Invoice;


            if (inner != null)
            {
                this.Inner.InvoiceID = inner.InvoiceID;
            }
        }
        #endregion

        public override object Target
        {
            get { return this.Invoice; }
            // Assigning an object that is not a FormattedInvoice throws InvalidCastException.
            set { this.Invoice = (FormattedInvoice)value; }
        }

        [DataMember]
        public long? InvoiceID
        {
            get { return this.Inner.InvoiceID; }
            set { this.Inner.InvoiceID = value; }
        }

        /// <summary>
        /// This auto-property is separate from Inner.MatterID; the Invoice setter writes
        /// Inner.MatterID, not this value.
        /// </summary>
        [DataMember]
        public long? MatterID { get; set; }

        public FormattedInvoice Invoice
        {
            get
            {
                return this.invoice;
            }
            set
            {
                if (this.invoice != value)
                {
                    // Assigning null clears only the held invoice; Inner's IDs and type are left
                    // as they were.
                    if (value != null)
                    {
                        this.Inner.DisbursementSetID = null;
                        this.Inner.InvoiceID = value.InvoiceID;
                        this.Inner.MatterID = value.MatterID;
                        this.Inner.AllocationTargetType = LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypes.Invoice;

                        // An amount already entered is kept, and only an empty EditAmount takes
                        // the balance; for example, a balance of 150.00 becomes the edit amount
                        // when none was set.
                        if (!this.EditAmount.HasValue)
                            this.EditAmount = value.Balance;
                    }

                    this.invoice = value;
                    this.NotifyPropertyChanged("Invoice");
                    this.NotifyPropertyChanged("InvoiceBalance");
                }
            }
        }

        public virtual decimal? InvoiceBalance
        {
            get
            {
                if (this.Invoice == null)
                    return null;
                else
                    return this.Invoice.Balance;
            }
        }
    }
}
