/*
 * Gives one entity's share of an invoice as a decimal ratio. This contract enforces no range on
 * Ratio and no total across splits.
 */
namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
    using System.Runtime.Serialization;

    [DataContract]
    public class InvoiceSplit
    {
        [DataMember]
        public long EntityID
        { 
            get;
            set; 
        }

        [DataMember]
        public decimal Ratio
        { 
            get;
            set; 
        }
    }
}
