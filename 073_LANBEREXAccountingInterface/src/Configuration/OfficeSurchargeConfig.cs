/*
 * Configuration for an office surcharge: narration text, rate and optional tax code, with defaults
 * set in the constructor.
 */
namespace LANBEREX.Accounting.Interface.Configuration
{
    using System.Runtime.Serialization;

    using LANBEREX.Infrastructure.Interface.Configuration;

    [DataContract]
    public class OfficeSurchargeConfig : BaseConfig
    {
        [DataMember]
        public string OfficeSurchargeNarration { get; set; }
        [DataMember]
        public double OfficeSurchargePercentage { get; set; }
        [DataMember]
        public long? OfficeSurchargeTaxCode { get; set; }
        public OfficeSurchargeConfig()
        {
            // The rate is a fraction: 0.04 matches the 4 percent stated in the narration.
            OfficeSurchargePercentage = 0.04;
            OfficeSurchargeNarration =
                "Charge for telephone calls (local, STD and mobile), facsimile, printing, postage and photocopying" +
                "(4 percent of gross fees)";
            // Null means no tax code is set for the surcharge.
            OfficeSurchargeTaxCode = null;
        }
    }
}
