/*
 * Serializable client descriptor carrying only a display name; implementing IObjectDescriptor lets
 * it stand wherever that interface is accepted.
 */
namespace LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes
    {
    using System.Runtime.Serialization;
    using LANBEREX.WebService.ServiceContracts.DataTypes;

    #region class ClientDescriptor
    [DataContract]
    public class ClientDescriptor : IObjectDescriptor
    {
        #region properties
        [DataMember]
        public string DisplayName { get; set; }
        #endregion
    }
    #endregion
}
