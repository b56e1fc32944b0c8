/*
 * Carries an invoice entity together with its sale line items, so one message can update both. The
 * line items are typed as IList of SaleLineItem, and the list can be null or empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
    [DataContract]
    public class InvoiceUpdate
    {
        [DataMember]
        public Invoice Invoice
        {
            get;
            set;
        }

        [DataMember]
        public IList<SaleLineItem> LineItems
        {
            get;
            set;
        }
    }
}
