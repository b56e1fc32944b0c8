/*
 * Holds six decimal totals: supplies and purchases, each split into subject to GST, free of GST
 * and adjustments. It carries only DataContract, not Serializable.
 */
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class GSTWorksheetReportData
    {
        [DataMember]
        public decimal SuppliesSubjectToGST { get; set; }

        [DataMember]
        public decimal SuppliesFreeOfGST { get; set; }

        [DataMember]
        public decimal SuppliesAdjustments { get; set; }

        [DataMember]
        public decimal PurchasesSubjectToGST { get; set; }

        [DataMember]
        public decimal PurchasesFreeOfGST { get; set; }

        [DataMember]
        public decimal PurchasesAdjustments { get; set; }
    }
}
