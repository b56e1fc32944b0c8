using LANBEREX.SmartClient.Infrastructure.Interface;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;

namespace IxmeVex.Accounting.Ireland.Client.DataTypes
{
    /// <summary>
    /// Search criteria identifying matters with Trust Interest.
    /// </summary>
    public class MatterTrustInterestSearchCriteria : LANBEREX.SmartClient.Infrastructure.Interface.SearchCriteria
    {
        #region Methods

        /// <summary>
        /// Create a service interface search criteria object based on this client search criteria object.
        /// </summary>
        /// <returns></returns>
        public IxmeVex.Accounting.Ireland.Interface.DataTypes.MatterTrustInterestSearchCriteria GetServiceCriteria()
        {
            // Builds a fresh service-side criteria object each call, so the caller gets its own
            // instance.
            var criteria = new IxmeVex.Accounting.Ireland.Interface.DataTypes.MatterTrustInterestSearchCriteria();
            return criteria;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// The Maximum Amount being used to find the Trust Interest.
        /// </summary>
        public decimal AmountMax { get; set; }

        /// <summary>
        /// The Minimum Amount being used to find the Trust Interest.
        /// </summary>
        public decimal AmountMin { get; set; }

        #endregion Properties
    }
}
