using LANBEREX.WebService.ServiceContracts.DataTypes;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    /// <summary>
    /// Invoice allocation report criteria
    /// </summary>
    [DataContract]
    public class InvoiceAllocationReportCriteria
    {
        /// <summary>
        /// Matter ID
        /// </summary>
        [DataMember]
        public long MatterID { get; set; }
        
        /// <summary>
        /// Selected invoices
        /// </summary>
        [DataMember]
        public List<InvoiceSummary> Invoices { get; set; }
    }
}
