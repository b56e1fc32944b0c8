/*
 * Two access-list data contracts. One pairs a domain ResourceACL with its list of entries; the
 * other attaches a resource name to such an aggregate, so a result names the resource it
 * describes.
 */
namespace LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Domain;

    #region class ResourceACLAggregate
    [DataContract]
    public class ResourceACLAggregate
    {
        #region properties

        [DataMember]
        public ResourceACL                     ResourceACL               { get; set; }
        /// <summary>
        /// Entries are a separate list beside the ResourceACL object, so both travel together in
        /// one contract.
        /// </summary>
        [DataMember]
        public IList<ResourceACLEntry>         Entries                   { get; set; }

        #endregion
    }
    #endregion

    #region class ResourceACLResult
    [DataContract]
    public class ResourceACLResult
    {
        #region properties
        [DataMember]
        public string                          ResourceName              { get; set; }
        [DataMember]
        public ResourceACLAggregate            ResourceACLAggregate      { get; set; }

        #endregion
    }
    #endregion
}
