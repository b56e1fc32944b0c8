using System;
using System.Collections.Generic;
using System.ServiceModel;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Library.Attributes;
using LANBEREX.Infrastructure.Security;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.Exceptions;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using IxmeVex.Infrastructure.Licensing.Interface;
using Domain = LANBEREX.Infrastructure.Domain;
using DomainConstants = LANBEREX.Infrastructure.Domain.Constants;

namespace LANBEREX.WebService.ServiceContracts
{
    
    /// <summary>
    /// A service interface that allows access to the information stored in the security store.
    /// </summary>

    [ServiceContract(Name = "IProfileService", Namespace = "http://schemas.contracts.example/services/3.2.9/",SessionMode=SessionMode.Allowed)]
    public interface IProfileService
    {

        /// <summary>
        /// Gets all roles
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        LANBEREX.Infrastructure.Domain.Role[] FindRoles();
        /// <summary>
        /// Save changes to the supplied roles.
        /// </summary>
        /// <param name="updated">roles for insert or update</param>
        /// <param name="deleted">IDs of roles to delete</param>
        /// <returns>An array of the saved roles</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        Domain.Role[] SaveRoles(Domain.Role[] updated, long[] deleted);

        /// <summary>
        /// Fetch all the security entities that match the supplied criteria
        /// </summary>
        /// <param name="criteria">The search criteria for the query</param>
        /// <returns>The security entities that meet the criteria</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        IList<SecurityEntityAggregate> FindSecurityEntities(SecurityEntityCriteria criteria);

        /// <summary>
        /// Get a single security entity by SID value
        /// </summary>
        /// <param name="securityGuid">The SID of the entity to find</param>
        /// <returns>The entity, or null if not found</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        SecurityEntityAggregate GetSecurityEntityBySID(Guid securityGuid);

        /// <summary>
        /// Get a single user by unique ID value
        /// </summary>
        /// <param name="uniqueId">Unique ID of the employee's initial record</param>
        /// <returns>The user, or null if not found</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        SecurityEntityAggregate GetUserByUniqueID(Guid uniqueId);

        /// <summary>
        /// Fetch a single security entity that matches the supplied criteria
        /// </summary>
        /// <param name="criteria">The search criteria for the query</param>
        /// <returns>The security entity that meets the criteria (or null)</returns>
        /// <exception cref="ProfileServiceFault.TooManyResultsFault">more than one result found for the supplied criteria</exception>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        SecurityEntityAggregate GetSecurityEntityByCriteria(SecurityEntityCriteria criteria);

        /// <summary>
        /// Persist changes to a supplied array of security entities
        /// </summary>
        /// <param name="updated">Security entities to be added or updated</param>
        /// <param name="deleted">SIDs of security entities to be deleted</param>
        /// <returns>The updated security entities with any changed values, typically new ids.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        [ServiceKnownType(typeof(Domain.User))]
        [ServiceKnownType(typeof(Domain.Group))]
        SecurityEntityAggregate[] SaveSecurityEntities(SecurityEntityUpdateAggregate[] updated, Guid[] deleted);

        /// <summary>
        /// Fetch a single user, including metadata required for display / edit screens.
        /// </summary>
        /// <param name="userId">The user to fetch</param>
        /// <returns>The fetched user</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        [FaultContract(typeof(MissingDataFault))]
        UserAggregate GetUserByID(long userId);

        /// <summary>
        /// Fetch a single user, including metadata required for display / edit screens.
        /// </summary>
        /// <param name="userName">The user name of the user to fetch</param>
        /// <returns>The fetched user</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        [FaultContract(typeof(MissingDataFault))]
        UserAggregate GetUserByUserName(string userName);

        /// <summary>
        /// Check Access to Employee
        /// </summary>
        /// <param name="userId">The userId</param>
        /// <returns>Returns the boolean value if true done if false failed</returns>
        /// <exception cref="MissingDataFault.EmployeeNotFoundMissingDataFault">employee not found fault</exception>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        [FaultContract(typeof(MissingDataFault))]
        bool CheckAccessToEmployee(long userId);

        /// <summary>
        /// Persist changes to a user and its metadata.
        /// </summary>
        /// <param name="user">The user to save</param>
        /// <returns>The saved user</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        UserAggregate SaveUser(UserUpdateAggregate user);

        /// <summary>
        /// Authenticate the user.
        /// </summary>
        /// <param name="userName">user name</param>
        /// <param name="password">password</param>
        /// <returns>A security principal for the user</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        SecurityPrincipalAggregate Authenticate(string userName, string password);

        /// <summary>
        /// Authenticates like Authenticate, with an extra user type string passed alongside the
        /// credentials.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        SecurityPrincipalAggregate AuthenticateWithUserType(string userName, string password, string userType);

        /// <summary>
        /// Authenticate the apiKey
        /// </summary>
        /// <param name="apiKey">Key generated from UpdatePartnerAuthentication</param>
        /// <returns>A security principal for the user</returns>
        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        SecurityPrincipalAggregate AuthenticateWithApiKey(string apiKey);

        /// <summary>
        /// Supply the user context for impersonation - only available to Partners (i.e. Is_Superuser role required).
        /// </summary>
        /// <param name="userId">the user to impersonate</param>
        /// <returns>A security principal for the user</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        SecurityPrincipalAggregate Impersonate(long userId);

        /// <summary>
        /// Change the current users password
        /// </summary>
        /// <param name="newPassword">plain text replacement for current password</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        void ChangePassword(string newPassword);

        /// <summary>
        /// Lists activity details of users currently logged in. No fault contracts are declared, so
        /// a failure here reaches the client as a general fault rather than an AuthenticationFault
        /// or ProfileServiceFault.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        UserActivityInfo[] FindLoggedInUsers();

        /// <summary>
        /// Gets the specified ResourceACL
        /// </summary>
        /// <param name="aclGuid">The ACL id to find</param>
        /// <returns>The found ACL, or null if not found</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        ResourceACLAggregate GetResourceACL(Guid aclGuid);

        /// <summary>
        /// Finds record level security (ACL) records for the specified a resource name(s) (e.g. matter / document etc.).
        /// </summary>
        /// <param name="resourceNames">The resource name pattern(s)</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        ResourceACLResult[] FindResourceACLsByResourceNames(string[] resourceNames);

        /// <summary>
        /// Sets the resource ACL of the specified documents.
        /// </summary>
        /// <param name="docIDs">docIDs - Ids of the documents.</param>
        /// <returns>True/False</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        bool SetDocumentResourceACL(List<int> docIDs);

        /// <summary>
        /// Persists updated ResourceACLs
        /// </summary>
        /// <param name="updated">The updated/inserted ACL Entries</param>
        /// <param name="deleted">IDs of ACL to delete</param>
        /// <returns>The updated ACLs with ResourceACLs</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        ResourceACLAggregate[] SaveResourceACL(ResourceACLAggregate[] updated, Guid[] deleted);

        /// <summary>
        /// Deletes a ResourceACL, optionally including all subordinate ResourceACLs.
        /// </summary>
        /// <param name="deleteGuid">The ID of the ResourceACL to be deleted</param>
        /// <returns>Whether or not the ACL was deleted successfully or not</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        bool DeleteResourceACL(Guid deleteGuid);

        /// <summary>
        /// Deletes a SecurityTemplate, optionally including all subordinate ACLs.
        /// </summary>
        /// <param name="deleteGuid">The ID of the SecurityTemplate to be deleted</param>
        /// <param name="includeInherited">Whether or not inherited ACLs should also be deleted.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        void DeleteResourceACLEntriesFromSecurityTemplate(Guid deleteGuid, bool includeInherited);

        /// <summary>
        /// Gets the specified SecurityTemplateACL
        /// </summary>
        /// <param name="aclGuid">The ACL id to find</param>
        /// <returns>The found ACL, with entries, or null if not found</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        SecurityTemplateACLAggregate GetSecurityTemplateACL(Guid aclGuid);

        /// <summary>
        /// Gets the list of SecurityTemplateACLEntry.
        /// </summary>
        /// <param name="aclEntryIDs">The ACL entry ids to find</param>
        /// <returns>The found ACL entries</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        IList<SecurityTemplateACLEntry> GetSecurityTemplateACLEntries(List<long?> aclEntryIDs);

        /// <summary>
        /// Gets the specified SecurityTemplateACLByName
        /// </summary>
        /// <param name="name">The unique name to find</param>
        /// <returns>The found ACL, or null if not found</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        SecurityTemplateACLAggregate GetSecurityTemplateACLByName(string name);

        /// <summary>
        /// Gets the specified SecurityTemplateACLsByTypes
        /// </summary>
        /// <param name="type">The type to find</param>
        /// <returns>The found ACL, or empty if not found</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        IList<SecurityTemplateACL> GetSecurityTemplateACLsByTypes(string type);

        /// <summary>
        /// Gets all the security template ACLs in the firm, with their entries, filtered by includeDeleted.
        /// </summary>
        /// <param name="includeDeleted">Include deleted templates</param>
        /// <returns>The found ACL, or null if not found</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        IList<SecurityTemplateACLAggregate> GetAllSecurityTemplatesACL(bool includeDeleted);

        /// <summary>
        /// Persists updated SecurityTemplateACLs
        /// </summary>
        /// <param name="updated">The updated/inserted ACL Entries</param>
        /// <returns>The updated ACLs with SecurityTemplateACLs</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        IList<SecurityTemplateACLAggregate> SaveSecurityTemplateACL(IList<SecurityTemplateACLAggregate> updated);

        /// <summary>
        /// Persists updated SecurityTemplateACLEntries
        /// </summary>
        /// <param name="entries">The updated/inserted SecurityTemplateEntries</param>
        /// <returns>The updated SecurityTemplateEntries</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        IList<SecurityTemplateACLEntry> SaveSecurityTemplateACLEntries(IList<SecurityTemplateACLEntry> entries);

        /// <summary>
        /// Deletes a SecurityTemplate, optionally including all subordinate ACLs.
        /// </summary>
        /// <param name="deleteGuid">The ID of the SecurityTemplate to be deleted</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        bool DeleteSecurityTemplateACL(Guid deleteGuid);

        /// <summary>
        /// Determines whether additional user allowed for licensing
        /// </summary>
        /// <exception cref="LicensingFault">Thrown if additional user not allowed</exception>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        [FaultContract(typeof(LicensingFault))]
        void AssertCanAddUser();

        /// <summary>
        /// Logout
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(ProfileServiceFault))]
        void Logout();

        /// <summary>
        /// Logout a spcific users
        /// </summary>
        /// <param name="userIds">The identifier of the user</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(ProfileServiceFault))]
        void LogoutUsers(long[] userIds);

        /// <summary>
        /// Step 1 of the password reset, send an email to the user
        /// with a link to reset the password.
        /// </summary>
        /// <param name="userName">username</param>
        /// <exception cref="MissingDataFault.UserNameIsNotFoundMissingDataFault">user name is not found</exception>
        [OperationContract]
        [FaultContract(typeof(ProfileServiceFault))]
        string InitiatePasswordReset(string userName);

        /// <summary>
        /// Step 2 of the lost password process. Reset password.
        /// </summary>
        /// <param name="token">token</param>
        /// <param name="userName">username</param>
        /// <param name="newPassword">new password</param>
        /// <exception cref="MissingDataFault">can not reset password</exception>
        /// <exception cref="ProfileServiceFault.ResetTokenExpiredFault">the reset token expired</exception>
        /// <exception cref="ProfileServiceFault.ResetTokenInvalidFault">the reset token is invalid</exception> 
        [OperationContract]
        [FaultContract(typeof(MissingDataFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        void ResetPassword(string token, string userName, string newPassword);

        /// <summary>
        /// Step 3 of the lost password process. Returns UserAggregate
        /// </summary>
        /// <param name="token">token</param>
        /// <exception cref="MissingDataFault">can not reset password</exception>
        [OperationContract]
        [FaultContract(typeof(MissingDataFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        UserAggregate GetResetUser(string token);

        /// <summary>
        /// Authenticate the api vendor with key
        /// </summary>
        /// <param name="apiVendorKey">The api Vendor key.</param>
        /// <returns>true or false.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        [FaultContract(typeof(LicensingFault))]
        bool AuthenticateApiVendorWithKey(Guid apiVendorKey);

        /// <summary>
        /// Combines the provided salt with the text and computes its hash.
        /// </summary>
        /// <param name="text">The text to be hashed.</param>
        /// <param name="salt">The salt to be used for hashing.</param>
        /// <returns>The salted hash of the text, base 64 encoded</returns>
        [OperationContract]
        [FaultContract(typeof(MissingDataFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        string ComputeSaltedHash(string text, Guid salt);

        /// <summary>
        /// Enable/Disable MFA globally for the firm.
        /// </summary>
        /// <param name="value">True means enable MFA, false mean disable.</param>
        /// <returns>Returns a bool True/False.</returns>
        [OperationContract]
        [FaultContract(typeof(MissingDataFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        bool ToggleGlobalMFA(bool value);

        /// <summary>
        /// Get other user of similar email id for passed in user record
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        User GetOtherUserOfSameEmailID(long userID, string emailID);

        /// <summary>
        /// Authenticate the user with Login Access token
        /// </summary>
        /// <param name="JWTToken">JWT Token recieved after login</param>
        /// <param name="userTyp">Type of user(I,S)</param>
        /// <param name="AppClientId">Application User ID as available for SPA</param>
        /// <returns>A security principal for the user</returns>
        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ProfileServiceFault))]
        SecurityPrincipalAggregate AuthenticateWithJWTToken(string JWTToken,string userTyp,string AppClientId);
    }
}
