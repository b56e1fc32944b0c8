/*
 * Extends the base invoice ledger criteria with department, advanced grouping and client label
 * strings, each marked DataMember so it serializes with the inherited criteria.
 */
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    [DataContract]
    public class IrishInvoiceLedgerReportCriteria : LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.InvoiceLedgerReportCriteria
    {
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string GroupByAdvanced { get; set; }
        [DataMember]
        public string ClientLabel { get; set; }
    }
}
