using LANBEREX.Infrastructure.Interface.DataTypes;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    /// <summary>
    /// Matter trust interest search Criteria
    /// </summary>
    [DataContract]
    public class MatterTrustInterestSearchCriteria
    {
    }
}
