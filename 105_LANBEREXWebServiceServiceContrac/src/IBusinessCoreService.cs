using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using LANBEREX.BusinessCore.Interface.Configuration;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Security;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.WebService.ServiceContracts.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.BusinessCore;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using LANBEREX.WebService.ServiceContracts.Exceptions;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;

namespace LANBEREX.WebService.ServiceContracts
{
    /// <summary>
    /// The Name and Namespace given here form the wire identity of the contract. They become part
    /// of every SOAP action and message element that clients exchange. Changing either one, or
    /// renaming the interface while the Name stays tied to it, breaks every client built against
    /// the published contract, even though the C# code still compiles.
    /// </summary>
    [ServiceContract(Name = "IBusinessCoreService", Namespace = "http://schemas.vendor.example/services/3.2.9/", SessionMode = SessionMode.Allowed)]
    public interface IBusinessCoreService
    {
        #region Employee

        /// <summary>
        /// Returns all employees matching the search criteria.
        /// </summary>
        /// <param name="criteria">Search criteria</param>
        /// <param name="pageInfo">Paging information</param>
        /// <returns>A list of all employees matching the search criteria.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        PagedList<EmployeeSimpleAggregate> FindEmployeesByCriteria(EmployeeSearchCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// Returns the details for a specified employee.
        /// </summary>
        /// <param name="employeeId">The ID of the employee being retrieved.</param>
        /// <returns>An <see cref="EmployeeAggregate">Employee Aggregate</see> containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(MissingDataFault))]
        EmployeeAggregate GetEmployeeByID(long employeeId);


        /// <summary>
        /// Returns the details for a specified employee.
        /// </summary>
        /// <param name="uniqueId">The ID of the employee being retrieved.</param>
        /// <returns>An <see cref="EmployeeAggregate">Employee Aggregate</see> containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(MissingDataFault))]
        EmployeeAggregate GetEmployeeByUniqueID(Guid uniqueId);

        /// <summary>
        /// Returns the distinct list of Client statuses (without soft deleted)
        /// </summary>
        /// <returns>An array of strings for all available statuses</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(MissingDataFault))]
        string[] GetClientsStatuses();

        /// <summary>
        /// Saves the details for an employee.
        /// </summary>
        /// <param name="employeeData">An <see cref="EmployeeUpdateAggregate">Employee Aggregate</see> containing the employee data to save.</param>
        /// <returns>An <see cref="EmployeeAggregate">Employee Aggregate</see> containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(StaleDataFault))]
        EmployeeAggregate SaveEmployee(EmployeeUpdateAggregate employeeData);

        /// <summary>
        /// Saves the details for an employee.
        /// </summary>
        /// <param name="employeeData">An <see cref="EmployeeUpdateSimpleAggregate">Employee Aggregate</see> containing the employee data to save.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(StaleDataFault))]
        void SaveEmployeeUpdate(EmployeeUpdateSimpleAggregate employeeData);

        /// <summary>
        /// Returns the details for a specified Employee.
        /// </summary>
        /// <param name="userId">The ID of the user being retrieved.</param>
        /// <returns>An <see cref="EmployeeAggregate">Employee Aggregate</see> containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(MissingDataFault))]
        EmployeeAggregate GetEmployeeByUserID(long userId);

        /// <summary>
        /// Returns the details for a specified Employee.
        /// </summary>
        /// <returns>An <see cref="EmployeeAggregate">Employee Aggregate</see> containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(MissingDataFault))]
        EmployeeAggregate GetEmployeeByUserName(string userName);

        /// <summary>
        /// Activates or deactivates a specifed Employee.
        /// </summary>
        /// <param name="employeeId">The ID of the Employee being updated.</param>
        /// <param name="activate">Specifies whether the Employee is to be activated or deactivated.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(MissingDataFault))]
        void ActivateEmployee(long employeeId, bool activate);

        /// <summary>
        /// Deletes a specified Employee.
        /// </summary>
        /// <param name="employeeId">The ID of the Employee being deleted.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        void DeleteEmployee(long employeeId);

        /// <summary>
        /// Creates a new MFA Security Code and emails to the Employee email defined for MFA
        /// </summary>
        /// <param name="userAggregate">An user aggregate.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        string CreateMFACode(UserAggregate userAggregate);

        /// <summary>
        /// Validate an MFA Security Code
        /// </summary>
        /// <param name="userAggregate">An user aggregate.</param>
        /// <param name="code">MFA security code.</param>
        /// <returns>An <see cref="MFACodeVerificationResult">MFA Code Verification Result</see> containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        MFACodeVerificationResult VerifyMFACode(UserAggregate userAggregate, string code);

        /// <summary>
        /// Get the email MFA for the employee
        /// </summary>
        /// <param name="userId">The ID of the user.</param>
        /// <returns>The MFA email address.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        string GetMFAEmailByUserId(long userId);
        #endregion

        #region Client

        /// <summary>
        /// Returns all clients matching the search criteria.
        /// </summary>
        /// <param name="criteria">An <see cref="ClientSearchCriteria">ClientSearchCriteria</see> class containing the search criteria.</param>
        /// <param name="pageInfo">Paging information</param>
        /// <returns>A list of all clients matching the search criteria.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        PagedList<ClientSimpleAggregate> FindClientsByCriteria(ClientSearchCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// Returns the details for a specified Client.
        /// </summary>
        /// <param name="clientId">The ID of the Client being retrieved.</param>
        /// <returns>An <see cref="clientAggregate">Client Aggregate</see> containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        ClientAggregate GetClient(long clientId);

        /// <summary>
        /// Returns whether or not the specified Client is accessible by the current user.
        /// </summary>
        /// <param name="clientId">The ID of the Client being retrieved.</param>
        /// <returns>True if the client is accessible, false otherwise.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        bool ClientIsAccessible(long clientId);

        /// <summary>
        /// Returns the details for a specified Client.
        /// </summary>
        /// <param name="uniqueId">The uniqueId of the client being retrieved.</param>
        /// <returns>An <see cref="clientAggregate">Client Aggregate</see> containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        ClientAggregate GetClientByUniqueID(Guid uniqueId);

        /// <summary>
        /// Returns the details for a specified Entity.
        /// </summary>
        /// <param name="entityId">The ID of the Entity being retrieved.</param>
        /// <returns>An <see cref="clientAggregate">Client Aggregate</see> containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        ClientAggregate GetClientByEntityID(long entityId);

        /// <summary>
        /// Saves the details for a Client
        /// </summary>
        /// <param name="client">A ClientUpdateAggregate class containing the updated client information.</param>
        /// <returns>An <see cref="ClientAggregate">Client Aggregate</see> containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(StaleDataFault))]
        ClientAggregate SaveClient(ClientUpdateAggregate client);

        /// <summary>
        /// Saves the details for multiple Clients
        /// </summary>
        /// <param name="client">List of <see cref="ClientUpdateAggregate">ClientUpdateAggregate</see> class containing the updated client information.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(StaleDataFault))]
        IList<long> SaveClients(IList<ClientUpdateAggregate> client);

        /// <summary>
        /// Saves the details for a Client
        /// </summary>
        /// <param name="clientData">The <see cref="ClientUpdateSimpleAggregate">ClientUpdateSimpleAggregate</see> containing the updated client information.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(StaleDataFault))]
        void SaveClientUpdate(ClientUpdateSimpleAggregate clientData);

        /// <summary>
        /// Deletes a Client
        /// </summary>
        /// <param name="clientId">The ID of the Client being deleted.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(StaleDataFault))]
        void DeleteClient(long clientId);

        /// <summary>
        /// Updates the value of a specific dynamic property on a specific Client.
        /// </summary>
        /// <param name="clientId">The ID of the Client being updated.</param>
        /// <param name="propertyId">The ID of the Property being updated.</param>
        /// <param name="value">The new property value</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        void UpdateClientPropertyValue(long clientId, long propertyId, object value);

        #endregion

        #region Matter

        /// <summary>
        /// Creates a matter base on a supplied matter update aggregate
        /// </summary>
        /// <param name="matter">A <see cref="MatterUpdateAggregate">Matter Update Aggregate</see> containing the data to save.</param>
        /// <returns>The ID of the saved matter.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(StaleDataFault))]
        long SaveMatter(MatterUpdateAggregate matter);

        /// <summary>
        /// Saves or creates the matter base on a supplied matter update aggregate
        /// </summary>
        /// <param name="matterAggregate">The <see cref="MatterUpdateSimpleAggregate">Update Matter Data</see> containing the data to save.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(StaleDataFault))]
        void SaveMatterUpdate(MatterUpdateSimpleAggregate matterAggregate);

        /// <summary>
        /// Saves the matter data for an existing matter base on a supplied matter data update aggregate.
        /// </summary>
        /// <param name="matterAggregate">A <see cref="MatterDataUpdateAggregate">Matter Update Aggregate</see> containing the data to save</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(StaleDataFault))]
        void SaveMatterDataUpdate(MatterDataUpdateAggregate matterAggregate);

        /// <summary>
        /// Deletes a specified matter and all associated detail records.
        /// </summary>
        /// <param name="matterId">The ID of the matter to be deleted.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(StaleDataFault))]
        void DeleteMatter(long matterId);

        /// <summary>
        /// Returns the details for a specified matter.
        /// </summary>
        /// <param name="matterId">The ID of the matter being retrieved.</param>
        /// <returns>An <see cref="MatterAggregate">Matter Aggregate</see> containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        MatterAggregate GetMatterByID(long matterId);

        /// <summary>
        /// Returns whether or not the specified matter is accessible by the current user.
        /// </summary>
        /// <param name="matterId">The ID of the matter being retrieved.</param>
        /// <returns>True if the matter is accessible, false otherwise.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        bool MatterIsAccessible(long matterId);

        /// <summary>
        /// Returns the details for a specified matter.
        /// </summary>
        /// <param name="uniqueId">The Unique ID of the matter being retrieved.</param>
        /// <returns>An <see cref="MatterAggregate">Matter Aggregate</see> containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        MatterAggregate GetMatterByUniqueID(Guid uniqueId);

        /// <summary>
        /// Returns all matters matching the search criteria.
        /// </summary>
        /// <param name="criteria">An object containing the search criteria.</param>
        /// <param name="pageInfo">Paging information</param>
        /// <returns>A paged list of all matters matching the search criteria.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        MatterPagedList FindMattersByCriteriaSet(MatterSearchCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// Returns all matters matching the search criteria.
        /// </summary>
        /// <param name="criteria">An object containing the search criteria.</param>
        /// <returns>A list of computed matter IDs matching the search criteria.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        IList<long> FindMatterIdsByCriteriaSet(MatterIdSearchCriteria criteria);

        /// <summary>
        /// Returns the details for a specified matter.
        /// </summary>
        /// <param name="matterNumber">The matter number of the matter being retrieved.</param>
        /// <returns>An <see cref="MatterAggregate">Matter Aggregate</see> containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        MatterAggregate GetMatterByNumber(string matterNumber);

        /// <summary>
        /// Updates a specific dynamic property on a specific matter.
        /// </summary>
        /// <param name="matterId">The ID of the matter being updated.</param>
        /// <param name="propertyId">The ID of the property being updated.</param>
        /// <param name="value">The new property value</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        void UpdateMatterPropertyValue(long matterId, long propertyId, object value);

        /// <summary>
        /// Updates all dynamic properties on a specific matter.
        /// </summary>
        /// <param name="matterId">The ID of the matter being updated.</param>
        /// <param name="properties">A list of property/value pairs to update. Note dates should be sent through using the ToString(&quot;yyyy-MM-dd&quot;) format.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        void UpdateMatterPropertyValues(long matterId, PropertyValueUpdateAggregate[] properties);

        /// <summary>
        /// Merges matters according to the supplied merge instructions.
        /// </summary>
        /// <param name="instruction">The instructions describing the merge.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(MissingDataFault))]
        void MergeMatters(MatterMergeInstructions instruction);

        #endregion

        #region MatterNotification

        /// <summary>
        /// Creates a new matter notification for a matter.
        /// </summary>
        /// <param name="matterId">The ID of the matter being notified.</param>
        /// <param name="notificationName">A name that helps uniquely identify the new instance of the matter notification.</param>
        /// <param name="message">A message the client can present to the user to explain the notification.</param>
        /// <param name="source">[Optional] A reference to the source of the notification or who raised it if available.</param>
        /// <param name="cause">[Optional] A reference to the cause of the notification.</param>
        /// <returns>An object that models the row that has just been inserted into the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        MatterNotification PostMatterNotification(long matterId, string notificationName, string message, string source, string cause);

        /// <summary>
        /// Dismisses a matter notification for a specified matter.
        /// </summary>
        /// <param name="matterId">The ID of the Matter the notification has been raised for.</param>
        /// <param name="matterNotificationId">[Optional] The value of the MatterNotificationID property.</param>
        /// <param name="notificationName">[Optional] The value of the NotificationName property, used to dismiss all notifications with the same name for a given matter.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        void DismissMatterNotifications(long matterId, long? matterNotificationId, string notificationName);

        /// <summary>
        /// Returns all matter notifications that match the search criteria.
        /// </summary>
        /// <param name="matterId">The ID of the matter to retrieve notifications for.</param>
        /// <param name="criteria">Search criteria for matter notifications.</param>
        /// <returns>A list of notifications.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        MatterNotification[] FindMatterNotifications(long matterId, MatterNotificationSearchCriteria criteria);

        #endregion

        #region Entity

        /// <summary>
        /// Creates or saves an entity to the database using the specified entity data.
        /// </summary>
        /// <param name="entityData">An entity update aggregate containing data for the entity to be inserted or updated.</param>
        /// <returns>Returns the saved entities ID.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(StaleDataFault))]
        long SaveEntity(EntityUpdateAggregate entityData);

        /// <summary>
        /// Creates or saves a list of entities to the database using the specified entity data.
        /// </summary>
        /// <param name="entities">A list of entity update aggregates containing data for the entities to be saved.</param>
        /// <returns>Returns the saved entity IDs.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(StaleDataFault))]
        IList<long> SaveEntities(IList<EntityUpdateAggregate> entities);

        /// <summary>
        /// Merges the specified list of merged entities interactions and associations to the primary entity.
        /// </summary>
        /// <param name="primary">A entity update aggregates containing data for the primary entity.</param>
        /// <param name="mergedIds">A list of entity ids that will be merged into the primary entity.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(StaleDataFault))]
        void MergeEntities(EntityUpdateAggregate primary, IList<long> mergedIds);

        /// <summary>
        /// Deletes an entity from the database using the specified entity id.
        /// </summary>
        /// <param name="entityId">The entity id to be deleted.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(MissingDataFault))]
        void DeleteEntity(long entityId);

        /// <summary>
        /// Returns all entities matching the search criteria.
        /// </summary>
        /// <param name="criteria">An object containing the search criteria.</param>
        /// <param name="pageInfo">Paging information</param>
        /// <returns>A paged list of all entities matching the search criteria.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        PagedList<EntitySimpleAggregate> FindEntity(EntitySearchCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// Returns entity associations for an entity that match the specified entity Id.
        /// </summary>
        /// <returns>A list of detailed entity association data.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        EntityAssociationAggregate[] FindEntityAssociations(long entityId);

        /// <summary>
        /// Returns a Entity item with the specific ID.
        /// </summary>
        /// <param name="entityId">The ID of the Entity being retrieved.</param>
        /// <param name="checkPermissions">Should we check the permissions of the user</param>
        /// <returns>An <see cref="EntityAggregate">Entity Aggregate</see> containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(MissingDataFault))]
        EntityAggregate GetEntityByID(long entityId, bool checkPermissions = true);

        /// <summary>
        /// Returns a list of entities with the specific IDs
        /// </summary>
        /// <param name="entityIds">The list of entity IDs to retrieve</param>
        /// <param name="checkPermissions">Should we check the permissions of the user</param>
        /// <returns>An <see cref="EntityAggregate">Entity Aggregate</see> list containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(MissingDataFault))]
        IList<EntityAggregate> GetEntitiesByID(IList<long> entityIds, bool checkPermissions = true);

        /// <summary>
        /// Returns a Entity item with the specific ID.
        /// </summary>
        /// <param name="userId">The ID of the user associated with a entity being retrieved.</param>
        /// <returns>An <see cref="EntityAggregate">Entity Aggregate</see> containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(MissingDataFault))]
        EntityAggregate GetEntityByUserID(long userId); 
        
        /// <summary>
        /// Returns a Entity item with the specific unique ID.
        /// </summary>
        /// <param name="uniqueId">The uniqueId of the entity being retrieved.</param>
        /// <returns>An <see cref="EntityAggregate">Entity Aggregate</see> containing the details from the database.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(MissingDataFault))]
        EntityAggregate GetEntityByUniqueID(System.Guid uniqueId); 

        #endregion

        #region Properties

        /// <summary>
        /// Returns the list of potential values for a specific property.
        /// </summary>
        /// <param name="propertyId">The ID of the property to retrieve values for.</param>
        /// <returns>An array of valid values for the specified property.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        PropertyValueAggregate[] FindPropertyValues(long propertyId);

        /// <summary>
        /// Returns the details for a property.
        /// </summary>
        /// <param name="propertyId">The ID of the property to retrieve.</param>
        /// <returns>An object containing the property details.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(MissingDataFault))]
        PropertyDataAggregate GetProperty(long propertyId);

        /// <summary>
        /// Returns the details for a property.
        /// </summary>
        /// <param name="propertyName">The name of the property to retrieve.</param>
        /// <returns>An object containing the property details.</returns>
        [OperationContract(Name = "GetPropertyByName")]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [FaultContract(typeof(MissingDataFault))]
        PropertyDataAggregate GetProperty(string propertyName);

        /// <summary>
        /// Returns a list of dynamic properties, optionally limited to a specific property type.
        /// </summary>
        /// <param name="propertyTypeID">[OPTIONAL] The ID of the type of property to filter on.</param>
        /// <returns>A list of properties.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [ServiceKnownType(typeof(MatterProperty))]
        [ServiceKnownType(typeof(SupplierProperty))]
        [ServiceKnownType(typeof(ClientProperty))]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        PropertyDataAggregate[] FindProperties(long? propertyTypeID);

        /// <summary>
        /// Saves or creates a property.
        /// </summary>
        /// <param name="properties">The list of properties to persist.</param>
        /// <returns>An object containing the updated details for the properties.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [ServiceKnownType(typeof(MatterProperty))]
        [ServiceKnownType(typeof(SupplierProperty))]
        [ServiceKnownType(typeof(ClientProperty))]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        PropertyDataAggregate[] SaveProperties(PropertyDataAggregate[] properties);

        /// <summary>
        /// Deletes specified properties.
        /// </summary>
        /// <param name="propertyIds">An array of property ids to delete.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        void DeleteProperties(long[] propertyIds);

        #endregion
        
        #region NumberSequence

        /// <summary>
        /// Generates the next number in a sequence.
        /// </summary>
        /// <param name="sequenceName">The name of the sequence to generate the number from.</param>
        /// <returns>Returns the next number in sequence.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        string GenerateNextNumber(string sequenceName);

        /// <summary>
        /// Returns what the next sequence number will be, but does not update the sequence.
        /// </summary>
        /// <param name="sequenceName">The name of the sequence to generate the next number from.</param>
        /// <returns>Returns the next sequence number.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        string PeekNextNumber(string sequenceName);

        /// <summary>
        /// Returns all the number sequences in the database using the specified name to search by.
        /// </summary>
        /// <param name="sequenceName">The name of the number sequences.</param>
        /// <returns>A list of all the number sequences.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        IList<NumberSequence> FindNumberSequencesByName(string sequenceName);

        /// <summary>
        /// Returns the details for the number sequence with the specified name.
        /// </summary>
        /// <param name="sequenceName">The name of the number sequence.</param>
        /// <returns>The details for the number sequence.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        NumberSequence GetNumberSequenceByName(string sequenceName);

        /// <summary>
        /// Returns the details for the number sequence with the specified ID.
        /// </summary>
        /// <param name="sequenceId">The ID of the number sequence.</param>
        /// <returns>The requested number sequence.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        NumberSequence GetNumberSequenceByID(long sequenceId);

        /// <summary>
        /// Creates a new number sequence or updates and existing sequence.
        /// </summary>
        /// <param name="sequence">The sequence to create or update.</param>
        /// <returns>The details for the created or updated number sequence.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        NumberSequence SaveNumberSequence(NumberSequence sequence);

        /// <summary>
        /// Deletes a number sequence by name.
        /// </summary>
        /// <param name="sequenceName">The name of the sequence to delete.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        void DeleteNumberSequenceByName(string sequenceName);

        #endregion

        #region Tasks

        /// <summary>
        /// Saves new and updated tasks, and deletes tasks.
        /// </summary>
        /// <param name="updated">The tasks to insert or update.</param>
        /// <param name="deleted">The IDs of the tasks to be deleted.</param>
        /// <returns>An updated list complete with IDs of the new tasks and the updated attachment count and required action.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        TaskSimpleAggregate[] SaveTasks(LANBEREX.Infrastructure.Domain.Task[] updated, long[] deleted);

        /// <summary>
        /// Returns all tasks matching the search criteria.
        /// </summary>
        /// <param name="criteria">An object containing the search criteria.</param>
        /// <param name="pageInfo">Paging information</param>
        /// <returns>A paged list of all tasks matching the search criteria.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        PagedList<TaskSimpleAggregate> FindTasks(TaskSearchCriteria criteria, PageInfo pageInfo);

        /// <summary>
        /// Returns a list of Calendar data for a group of tasks
        /// </summary>
        /// <param name="criteria">An object containing the search criteria.</param>
        /// <returns>The calendar summary for the tasks matching the search criteria.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        TaskCalendarData GetTaskCalendarSummary(TaskSearchCriteria criteria);

        #endregion

        #region Associations

        /// <summary>
        /// Returns a list of all Association Types.
        /// </summary>
        /// <returns>An array of Association Type objects.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        AssociationType[] FindAssociationTypes();

        /// <summary>
        /// Saves new and updated associations, and deletes associations.
        /// </summary>
        /// <param name="updated">The associations to insert or update.</param>
        /// <param name="deleted">The IDs of the associations to be deleted.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        void SaveAssociationTypes(AssociationType[] updated, long[] deleted);

        #endregion

        #region Divisions

        /// <summary>
        /// Returns all divisions.
        /// </summary>
        /// <param name="page">Paging information</param>
        /// <returns>An array of Division objects.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        LANBEREX.Infrastructure.Domain.Division[] FindDivisions(PageInfo page);

        /// <summary>
        /// Saves new and updated Divisions.
        /// </summary>
        /// <param name="divisions">The divisions to insert or update.</param>
        /// <returns>An array of Division objects which have been persisted.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        LANBEREX.Infrastructure.Domain.Division[] SaveDivisions(LANBEREX.Infrastructure.Domain.Division[] divisions);

        #endregion

        #region Matter List Report

        /// <summary>
        /// Returns data for a matter list report
        /// </summary>
        /// <param name="criteria">An object containing the selection criteria.</param>
        /// <returns>The report data.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        MatterListReportData GetMatterListReportData(MatterListReportCriteria criteria);

        #endregion

        #region Client List Report

        /// <summary>
        /// Returns data for a client list report
        /// </summary>
        /// <param name="criteria">An object containing the selection criteria.</param>
        /// <returns>The report data.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        ClientReportData GetClientListReportData(ClientListReportCriteria criteria);

        #endregion

        #region DocumentPacket

        /// <summary>
        /// Returns a paged list of document packets.
        /// </summary>
        /// <param name="criteria">Search criteria.</param>
        /// <param name="paging">Paging criteria.</param>
        /// <returns>A paged list of document packets.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        PagedList<DocumentPacketAggregate> FindDocumentPackets(DocumentPacketCriteria criteria, PageInfo paging);

        /// <summary>
        /// Saves a document packet.
        /// </summary>
        /// <param name="packet">The packet to save.</param>
        /// <returns>The unique ID of the new packet.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        long SaveDocumentPacket(DocumentPacket packet);

        /// <summary>
        /// Deletes a document packet.
        /// </summary>
        /// <param name="packetId">The packet ID to delete.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        void DeleteDocumentPacket(long packetId);

        /// <summary>
        /// Deletes a document.
        /// </summary>
        /// <param name="documentId">The document ID to delete.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        void DeleteDocument(long documentId);

        #endregion

        #region Safe Custody

        /// <summary>
        /// Returns a paged list of documents held in safe custody, along with their packets.
        /// </summary>
        /// <param name="criteria">Search criteria.</param>
        /// <param name="paging">Paging details.</param>
        /// <returns>A paged list of safe custody documents.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        PagedList<PaperDocumentSimpleAggregate> FindSafeCustody(SafeCustodySearchCriteria criteria, PageInfo paging);

        /// <summary>
        /// Returns a paged list of clients with money in transit. 
        /// </summary>
        /// <param name="criteria">Search criteria.</param>
        /// <param name="paging">Paging details.</param>
        /// <returns>A paged list of transit money items.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        PagedList<TransitMoneySimpleAggregate> FindTransitMoney(TransitMoneySearchCriteria criteria, PageInfo paging);

        /// <summary>
        /// Returns a safe custody document.
        /// </summary>
        /// <param name="documentId">The full ID of the document to retrieve.</param>
        /// <returns>The safe custody document.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        PaperDocument GetSafeCustody(long documentId);

        /// <summary>
        /// Returns a safe custody packet.
        /// </summary>
        /// <param name="packetId">The packet ID to retrieve.</param>
        /// <returns>The safe custody packet.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        DocumentPacketAggregate GetSafeCustodyPacket(long packetId);

        /// <summary>
        /// Returns audit log entries for a document.
        /// </summary>
        /// <param name="documentId">The ID of the document to return history for.</param>
        /// <returns>A list of audit entries.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        IList<SafeCustodyHistoryAggregate> GetSafeCustodyHistory(long documentId);

        /// <summary>
        /// Returns supplier detail history for a supplier.
        /// </summary>
        /// <param name="supplierId">The ID of the supplier to return history for.</param>
        /// <returns>A list of audit entries.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        IList<SupplierDetailHistory> GetSupplierHistory(long supplierId);

        /// <summary>
        /// Persists changes to a safe custody document, inserting the document if need be,
        /// including its associated packet. If the document has moved to a new packet then the old
        /// packet is marked as completed if it is not already completed.
        /// </summary>
        /// <param name="documentData">The document data to persist.</param>
        /// <returns>The resulting safe custody document.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        PaperDocument SaveSafeCustody(SafeCustodyUpdateAggregate documentData);

        #endregion

        #region Business Core Configuration

        /// <summary>
        /// Retrieves the business core configuration.
        /// </summary>
        /// <returns>The business core configuration.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        BusinessCoreConfig GetBusinessCoreConfig();

        /// <summary>
        /// Creates or updates the business core configuration.
        /// </summary>
        /// <param name="config">The configuration to save.</param>
        /// <returns>The updated business core configuration info.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        BusinessCoreConfig SaveBusinessCoreConfig(BusinessCoreConfig config);

        /// <summary>
        /// Retrieves the safe custody configuration.
        /// </summary>
        /// <returns>The safe custody configuration.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        SafeCustodyConfig GetSafeCustodyConfig();

        /// <summary>
        /// Creates or updates the safe custody configuration.
        /// </summary>
        /// <param name="config">The configuration to save.</param>
        /// <returns>The updated safe custody configuration.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        SafeCustodyConfig SaveSafeCustodyConfig(SafeCustodyConfig config);

        #endregion

        /// <summary>
        /// Returns audit log entries matching the specified criteria.
        /// </summary>
        /// <param name="criteria">The criteria used to filter the audit log entries.</param>
        /// <returns>The matching audit log entries.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(Exception))]
        AuditEntryData FindAuditLogEntries(AuditEntryCriteria criteria);
        #region Events

        /// <summary>
        /// Finds a list of events with the specified criteria.
        /// </summary>
        /// <param name="criteria">The criteria containing the options used to filter the results.</param>
        /// <returns>A list of events is returned, null if not found.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        EventAggregate[] FindEvents(EventCriteria criteria);

        #endregion

        #region UrlButtons

        /// <summary>
        /// Fetches for the Url Buttons Config.
        /// </summary>
        /// <returns>The Url Buttons</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        UrlButtonsConfig GetUrlButtonsConfig();

        #endregion
    }
}
