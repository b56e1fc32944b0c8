/*
 * Data contracts for security template access lists. An aggregate holds the template ACL, a
 * has-permissions flag, its entries, a resource name, a resource ACL and an optional ACL guid. A
 * result pairs a template name with that aggregate. The aggregate implements
 * IAccessControlledResource, so it can be used wherever that interface is accepted.
 */
namespace LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Domain;

    #region class SecurityTemplateACLAggregate
    [DataContract]
    public class SecurityTemplateACLAggregate : IAccessControlledResource
    {
        #region properties

        [DataMember]
        public SecurityTemplateACL                      SecurityTemplateACL     { get; set; }
        /// <summary>
        /// A plain bool sent alongside Entries; nothing in this type derives it from the entry
        /// list.
        /// </summary>
        [DataMember]
        public bool                                     HasPermissions          { get; set; }
        [DataMember]
        public IList<SecurityTemplateACLEntry>          Entries                 { get; set; }
        [DataMember]
        public string                                   ResourceName            { get; set; }
        [DataMember]
        public ResourceACL ACL                                                  { get; set; }
        /// <summary>
        /// Nullable Guid, so an aggregate can be sent without an ACL guid.
        /// </summary>
        [DataMember]
        public Guid?                                    ACLGuid                 { get; set; }

        #endregion
    }
    #endregion

    #region class SecurityTemplateACLResult
    [DataContract]
    public class SecurityTemplateACLResult
    {
        #region properties
        [DataMember]
        public string                       SecurityTemplateName      { get; set; }

        [DataMember]
        public SecurityTemplateACLAggregate                     SecurityTemplateACLAggregate  { get; set; }

        #endregion
    }
    #endregion



    #region class SecurityAttributeEntry
    /// <summary>
    /// No DataContract attribute, unlike the types above, so DataContractSerializer would treat it
    /// as a plain type and include its public read-write Name.
    /// </summary>
    public class SecurityAttributeEntry
    {
        #region properties

        public string                      Name               { get; set; }

        #endregion
    }
    #endregion

}
