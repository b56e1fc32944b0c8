using LANBEREX.Infrastructure.Interface;
using System;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Infrastructure.Module.Constants
{
    /// <summary>
    /// Extension of the infrastructure-level distribution methods for more fine grained distribution of UI controller activities (ie. documents)
    /// </summary>
    public class DistributionMethods 
    {
        /// <summary>
        /// The value is the full interface constant path rather than this class's namespace, so it
        /// matches values stored under those names. EnumInfo supplies the display text.
        /// </summary>
        [EnumInfo("Do nothing")]
        public const String DoNothing = "LANBEREX.SmartClient.Infrastructure.Interface.Constants.DistributionMethods.DoNothing";

        [EnumInfo("Send to Print")]
        public const string Print = "LANBEREX.SmartClient.Infrastructure.Interface.Constants.DistributionMethods.Print";

        [EnumInfo("Save to PDF")]
        public const String PDF = "LANBEREX.SmartClient.Infrastructure.Interface.Constants.DistributionMethods.PDF";



    }
}
