/*
 * Read-only view of an InvoiceSummary for invoice lists that passes through the invoice's fields
 * and turns missing paid, balance and retained amounts into 0. Matter data comes from a
 * FormattedMatter assigned after construction, and the properties derived from it stay null until
 * then.
 */
using System;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    public class FormattedInvoiceSummary
    {
        private FormattedMatter _matter;
        private InvoiceSummary inner;

        public FormattedInvoiceSummary(InvoiceSummary inner)
        {
            this.inner = inner;
        }

        public long InvoiceID
        {
            get
            {
                return inner.Invoice.InvoiceID;
            }
        }

        /// <summary>
        /// Not filled in by the constructor; callers assign it so that DivisionID and
        /// MatterDescription can be derived.
        /// </summary>
        public FormattedMatter Matter
        {
            get { return _matter; }
            set { _matter = value; }
        }
        
        public virtual string InvoiceNumber
        {
            get { return inner.Invoice.InvoiceNumber; }
        }

        public virtual DateTime InvoiceDate
        {
            get { return inner.Invoice.InvoiceDate; }
        }

        public virtual DateTime? DueDate
        {
            get { return inner.Invoice.DueDate; }
        }

        public virtual DateTime? SentDate
        {
            get { return inner.Invoice.SentDate; }
        }

        public virtual long? DivisionID
        {
            get
            {
                if (_matter != null)
                {
                    return _matter.DivisionID;
                }
                return null;
            }
        }

        public virtual string MatterDescription
        {
            get
            {
                if (_matter != null)
                {
                    // Example: matter number M1 with details "Sale" is shown as "M1: Sale".
                    return _matter.MatterNumber + ": " + _matter.Details;
                }
                return null;
            }
        }

        public virtual decimal AmountPaid
        {
            get { return inner.Invoice.AmountPaid ?? 0; }
        }

        /// <summary>
        /// This is the invoice's full TotalAmount, not reduced by AmountPaid; Balance is read
        /// separately from the invoice.
        /// </summary>
        public virtual decimal AmountPayable
        {
            get { return inner.Invoice.TotalAmount; }
        }

        public virtual long MatterID
        {
            get { return inner.Invoice.MatterID; }
        }

        public virtual decimal Balance
        {
            get { return inner.Invoice.Balance ?? 0; }
        }

        public virtual decimal RetainedAmount
        {
            get { return inner.Invoice.RetainedAmount ?? 0; }
        }
    }



}
