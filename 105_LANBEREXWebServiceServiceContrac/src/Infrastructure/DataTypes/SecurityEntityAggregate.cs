/*
 * Three data contracts for security entities. A read aggregate holds the entity with its roles by
 * id and name, the groups it belongs to, its members and its entitlements. An update aggregate
 * refers to roles, groups and members by identifier only, and a criteria type filters searches.
 * Both aggregates declare User and Group as known types, because their SecurityEntity member is
 * typed as the ISecurityEntity interface.
 */
using LANBEREX.Infrastructure.Security;

namespace LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Library.DataTypes;
    using LANBEREX.Infrastructure.Security.Constants;

    #region class SecurityEntityAggregate
    /// <summary>
    /// KnownType lets DataContractSerializer write and read a User or Group instance behind the
    /// interface-typed SecurityEntity and Members; other concrete types there are not declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(User))]
    [KnownType(typeof(Group))]
    public class SecurityEntityAggregate
    {
        #region properties

        [DataMember]
        public ISecurityEntity      SecurityEntity          { get; set; }
        /// <summary>
        /// Roles appear twice, as ids and as names, in separate lists; nothing in this type keeps
        /// the two aligned.
        /// </summary>
        [DataMember]
        public IList<long>          RoleIDs                 { get; set; }
        [DataMember]
        public IList<string>        RoleNames               { get; set; }
        [DataMember]
        public IList<Group>         MemberOf                { get; set; }
        [DataMember]
        public IList<ISecurityEntity>      Members          { get; set; }
        [DataMember]
        public PermissionStore      Entitlements            { get; set; }
        #endregion
    }
    #endregion

    #region class SecurityEntityUpdateAggregate
    [DataContract]
    [KnownType(typeof(User))]
    [KnownType(typeof(Group))]
    public class SecurityEntityUpdateAggregate
    {
        #region properties

        [DataMember]
        public ISecurityEntity      SecurityEntity          { get; set; }
        /// <summary>
        /// Roles and groups are referenced by long ids and members by Guid, unlike the read
        /// aggregate, which carries Group objects and ISecurityEntity instances.
        /// </summary>
        [DataMember]
        public long[]               RoleIDs                 { get; set; }
        [DataMember]
        public long[]               MemberOf                { get; set; }
        [DataMember]
        public Guid[]               Members                 { get; set; }
        #endregion
    }
    #endregion

    #region class SecurityEntityCriteria
    [DataContract]
    public class SecurityEntityCriteria
    {
        #region properties

        /// <summary>
        /// Nullable enum, so the criteria can leave the entity type unset.
        /// </summary>
        [DataMember]
        public SecurityEntityType?  EntityType                  { get; set; }
        [DataMember]
        public string               Keywords                    { get; set; }

        /// <summary>
        /// ShowDeleted, ShowInactive and OnlyShowSystemEntities are plain bools, so omitted values
        /// arrive as false.
        /// </summary>
        [DataMember]
        public bool                 ShowDeleted                 { get; set; }

        [DataMember]
        public bool                 ShowInactive                { get; set; }

        [DataMember]
        public bool                 OnlyShowSystemEntities      { get; set; }

        /// <summary>
        /// SecurityGuid and the SecurityGuids array are separate members; nothing in this type
        /// combines them.
        /// </summary>
        [DataMember]
        public Guid?                SecurityGuid                { get; set; }

        [DataMember]
        public Guid[]               SecurityGuids               { get; set; }

        #endregion
    }
    #endregion
}
