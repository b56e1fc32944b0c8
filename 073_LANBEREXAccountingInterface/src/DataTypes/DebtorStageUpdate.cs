#region Using Directives

using System;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// Describes an update to one invoice record. It is designed to be used for batch updates to invoice records.
    /// </summary>
    [DataContract]
    public class DebtorStageUpdate
    {
        /// <summary>
        /// Gets or sets the invoice ID.
        /// </summary>
        [DataMember]
        public long InvoiceID { get; set; }

        /// <summary>
        /// Gets or sets the debtor stage ID.
        /// </summary>
        [DataMember]
        public Int32 DebtorStageID { get; set; }
    }
}
