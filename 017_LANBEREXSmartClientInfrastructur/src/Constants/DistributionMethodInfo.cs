using LANBEREX.Infrastructure.Interface;
using EnumInfo=LANBEREX.Infrastructure.Interface.EnumInfo;

namespace LANBEREX.SmartClient.Infrastructure.Module.Constants
{
    /// <summary>
    /// Helper class for describing the settings of the well-known LANBEREX.SmartClient.Infrastructure.Interface.Constants.DistributionMethods
    /// </summary>
    public class DistributionMethodInfo : EnumInfo
    {
        /// <summary>
        /// Adds nothing to EnumInfo; it exists as a distinct type.
        /// </summary>
        public DistributionMethodInfo() : base()
        {
            
        }
    }
}
