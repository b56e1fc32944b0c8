// Stand-in for the accounting application server's business-core service (not in the tree, not rebuilt): the
// employee record of each user the stand-in signs in (the user's name, no other detail), which the business core
// reads at the start. Every other operation ends here with a fault saying the stand-in does not serve it.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using LANBEREX.BusinessCore.Interface.Configuration;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Security;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.WebService.ServiceContracts.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.BusinessCore;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;

namespace ApplicationServer
{
    internal partial class ApplicationServices : IBusinessCoreService
    {
        public EmployeeAggregate GetEmployeeByUserID(long userId)
        {
            string name = sessions.NameOf(userId);
            if (name == null)
            {
                return null;
            }
            return new EmployeeAggregate
            {
                UserID = userId,
                UserName = name,
                Employee = new Employee(),
                Entity = new EntityAggregate { Entity = new Entity { FirstName = name, LastName = "", UserID = userId } }
            };
        }

        PagedList<EmployeeSimpleAggregate> IBusinessCoreService.FindEmployeesByCriteria(EmployeeSearchCriteria criteria, PageInfo pageInfo) { throw Unserved.Call("FindEmployeesByCriteria"); }
        EmployeeAggregate IBusinessCoreService.GetEmployeeByID(long employeeId) { throw Unserved.Call("GetEmployeeByID"); }
        EmployeeAggregate IBusinessCoreService.GetEmployeeByUniqueID(Guid uniqueId) { throw Unserved.Call("GetEmployeeByUniqueID"); }
        string[] IBusinessCoreService.GetClientsStatuses() { throw Unserved.Call("GetClientsStatuses"); }
        EmployeeAggregate IBusinessCoreService.SaveEmployee(EmployeeUpdateAggregate employeeData) { throw Unserved.Call("SaveEmployee"); }
        void IBusinessCoreService.SaveEmployeeUpdate(EmployeeUpdateSimpleAggregate employeeData) { throw Unserved.Call("SaveEmployeeUpdate"); }
        EmployeeAggregate IBusinessCoreService.GetEmployeeByUserName(string userName) { throw Unserved.Call("GetEmployeeByUserName"); }
        void IBusinessCoreService.ActivateEmployee(long employeeId, bool activate) { throw Unserved.Call("ActivateEmployee"); }
        void IBusinessCoreService.DeleteEmployee(long employeeId) { throw Unserved.Call("DeleteEmployee"); }
        string IBusinessCoreService.CreateMFACode(UserAggregate userAggregate) { throw Unserved.Call("CreateMFACode"); }
        MFACodeVerificationResult IBusinessCoreService.VerifyMFACode(UserAggregate userAggregate, string code) { throw Unserved.Call("VerifyMFACode"); }
        string IBusinessCoreService.GetMFAEmailByUserId(long userId) { throw Unserved.Call("GetMFAEmailByUserId"); }
        PagedList<ClientSimpleAggregate> IBusinessCoreService.FindClientsByCriteria(ClientSearchCriteria criteria, PageInfo pageInfo) { throw Unserved.Call("FindClientsByCriteria"); }
        ClientAggregate IBusinessCoreService.GetClient(long clientId) { throw Unserved.Call("GetClient"); }
        bool IBusinessCoreService.ClientIsAccessible(long clientId) { throw Unserved.Call("ClientIsAccessible"); }
        ClientAggregate IBusinessCoreService.GetClientByUniqueID(Guid uniqueId) { throw Unserved.Call("GetClientByUniqueID"); }
        ClientAggregate IBusinessCoreService.GetClientByEntityID(long entityId) { throw Unserved.Call("GetClientByEntityID"); }
        ClientAggregate IBusinessCoreService.SaveClient(ClientUpdateAggregate client) { throw Unserved.Call("SaveClient"); }
        IList<long> IBusinessCoreService.SaveClients(IList<ClientUpdateAggregate> client) { throw Unserved.Call("SaveClients"); }
        void IBusinessCoreService.SaveClientUpdate(ClientUpdateSimpleAggregate clientData) { throw Unserved.Call("SaveClientUpdate"); }
        void IBusinessCoreService.DeleteClient(long clientId) { throw Unserved.Call("DeleteClient"); }
        void IBusinessCoreService.UpdateClientPropertyValue(long clientId, long propertyId, object value) { throw Unserved.Call("UpdateClientPropertyValue"); }
        long IBusinessCoreService.SaveMatter(MatterUpdateAggregate matter) { throw Unserved.Call("SaveMatter"); }
        void IBusinessCoreService.SaveMatterUpdate(MatterUpdateSimpleAggregate matterAggregate) { throw Unserved.Call("SaveMatterUpdate"); }
        void IBusinessCoreService.SaveMatterDataUpdate(MatterDataUpdateAggregate matterAggregate) { throw Unserved.Call("SaveMatterDataUpdate"); }
        void IBusinessCoreService.DeleteMatter(long matterId) { throw Unserved.Call("DeleteMatter"); }
        MatterAggregate IBusinessCoreService.GetMatterByID(long matterId) { throw Unserved.Call("GetMatterByID"); }
        bool IBusinessCoreService.MatterIsAccessible(long matterId) { throw Unserved.Call("MatterIsAccessible"); }
        MatterAggregate IBusinessCoreService.GetMatterByUniqueID(Guid uniqueId) { throw Unserved.Call("GetMatterByUniqueID"); }
        MatterPagedList IBusinessCoreService.FindMattersByCriteriaSet(MatterSearchCriteria criteria, PageInfo pageInfo) { throw Unserved.Call("FindMattersByCriteriaSet"); }
        IList<long> IBusinessCoreService.FindMatterIdsByCriteriaSet(MatterIdSearchCriteria criteria) { throw Unserved.Call("FindMatterIdsByCriteriaSet"); }
        MatterAggregate IBusinessCoreService.GetMatterByNumber(string matterNumber) { throw Unserved.Call("GetMatterByNumber"); }
        void IBusinessCoreService.UpdateMatterPropertyValue(long matterId, long propertyId, object value) { throw Unserved.Call("UpdateMatterPropertyValue"); }
        void IBusinessCoreService.UpdateMatterPropertyValues(long matterId, PropertyValueUpdateAggregate[] properties) { throw Unserved.Call("UpdateMatterPropertyValues"); }
        void IBusinessCoreService.MergeMatters(MatterMergeInstructions instruction) { throw Unserved.Call("MergeMatters"); }
        MatterNotification IBusinessCoreService.PostMatterNotification(long matterId, string notificationName, string message, string source, string cause) { throw Unserved.Call("PostMatterNotification"); }
        void IBusinessCoreService.DismissMatterNotifications(long matterId, long? matterNotificationId, string notificationName) { throw Unserved.Call("DismissMatterNotifications"); }
        MatterNotification[] IBusinessCoreService.FindMatterNotifications(long matterId, MatterNotificationSearchCriteria criteria) { throw Unserved.Call("FindMatterNotifications"); }
        long IBusinessCoreService.SaveEntity(EntityUpdateAggregate entityData) { throw Unserved.Call("SaveEntity"); }
        IList<long> IBusinessCoreService.SaveEntities(IList<EntityUpdateAggregate> entities) { throw Unserved.Call("SaveEntities"); }
        void IBusinessCoreService.MergeEntities(EntityUpdateAggregate primary, IList<long> mergedIds) { throw Unserved.Call("MergeEntities"); }
        void IBusinessCoreService.DeleteEntity(long entityId) { throw Unserved.Call("DeleteEntity"); }
        PagedList<EntitySimpleAggregate> IBusinessCoreService.FindEntity(EntitySearchCriteria criteria, PageInfo pageInfo) { throw Unserved.Call("FindEntity"); }
        EntityAssociationAggregate[] IBusinessCoreService.FindEntityAssociations(long entityId) { throw Unserved.Call("FindEntityAssociations"); }
        EntityAggregate IBusinessCoreService.GetEntityByID(long entityId, bool checkPermissions = true) { throw Unserved.Call("GetEntityByID"); }
        IList<EntityAggregate> IBusinessCoreService.GetEntitiesByID(IList<long> entityIds, bool checkPermissions = true) { throw Unserved.Call("GetEntitiesByID"); }
        EntityAggregate IBusinessCoreService.GetEntityByUserID(long userId) { throw Unserved.Call("GetEntityByUserID"); }
        EntityAggregate IBusinessCoreService.GetEntityByUniqueID(System.Guid uniqueId) { throw Unserved.Call("GetEntityByUniqueID"); }
        PropertyValueAggregate[] IBusinessCoreService.FindPropertyValues(long propertyId) { throw Unserved.Call("FindPropertyValues"); }
        PropertyDataAggregate IBusinessCoreService.GetProperty(long propertyId) { throw Unserved.Call("GetProperty"); }
        PropertyDataAggregate IBusinessCoreService.GetProperty(string propertyName) { throw Unserved.Call("GetProperty"); }
        PropertyDataAggregate[] IBusinessCoreService.FindProperties(long? propertyTypeID) { throw Unserved.Call("FindProperties"); }
        PropertyDataAggregate[] IBusinessCoreService.SaveProperties(PropertyDataAggregate[] properties) { throw Unserved.Call("SaveProperties"); }
        void IBusinessCoreService.DeleteProperties(long[] propertyIds) { throw Unserved.Call("DeleteProperties"); }
        string IBusinessCoreService.GenerateNextNumber(string sequenceName) { throw Unserved.Call("GenerateNextNumber"); }
        string IBusinessCoreService.PeekNextNumber(string sequenceName) { throw Unserved.Call("PeekNextNumber"); }
        IList<NumberSequence> IBusinessCoreService.FindNumberSequencesByName(string sequenceName) { throw Unserved.Call("FindNumberSequencesByName"); }
        NumberSequence IBusinessCoreService.GetNumberSequenceByName(string sequenceName) { throw Unserved.Call("GetNumberSequenceByName"); }
        NumberSequence IBusinessCoreService.GetNumberSequenceByID(long sequenceId) { throw Unserved.Call("GetNumberSequenceByID"); }
        NumberSequence IBusinessCoreService.SaveNumberSequence(NumberSequence sequence) { throw Unserved.Call("SaveNumberSequence"); }
        void IBusinessCoreService.DeleteNumberSequenceByName(string sequenceName) { throw Unserved.Call("DeleteNumberSequenceByName"); }
        TaskSimpleAggregate[] IBusinessCoreService.SaveTasks(LANBEREX.Infrastructure.Domain.Task[] updated, long[] deleted) { throw Unserved.Call("SaveTasks"); }
        PagedList<TaskSimpleAggregate> IBusinessCoreService.FindTasks(TaskSearchCriteria criteria, PageInfo pageInfo) { throw Unserved.Call("FindTasks"); }
        TaskCalendarData IBusinessCoreService.GetTaskCalendarSummary(TaskSearchCriteria criteria) { throw Unserved.Call("GetTaskCalendarSummary"); }
        AssociationType[] IBusinessCoreService.FindAssociationTypes() { throw Unserved.Call("FindAssociationTypes"); }
        void IBusinessCoreService.SaveAssociationTypes(AssociationType[] updated, long[] deleted) { throw Unserved.Call("SaveAssociationTypes"); }
        LANBEREX.Infrastructure.Domain.Division[] IBusinessCoreService.FindDivisions(PageInfo page) { throw Unserved.Call("FindDivisions"); }
        LANBEREX.Infrastructure.Domain.Division[] IBusinessCoreService.SaveDivisions(LANBEREX.Infrastructure.Domain.Division[] divisions) { throw Unserved.Call("SaveDivisions"); }
        MatterListReportData IBusinessCoreService.GetMatterListReportData(MatterListReportCriteria criteria) { throw Unserved.Call("GetMatterListReportData"); }
        ClientReportData IBusinessCoreService.GetClientListReportData(ClientListReportCriteria criteria) { throw Unserved.Call("GetClientListReportData"); }
        PagedList<DocumentPacketAggregate> IBusinessCoreService.FindDocumentPackets(DocumentPacketCriteria criteria, PageInfo paging) { throw Unserved.Call("FindDocumentPackets"); }
        long IBusinessCoreService.SaveDocumentPacket(DocumentPacket packet) { throw Unserved.Call("SaveDocumentPacket"); }
        void IBusinessCoreService.DeleteDocumentPacket(long packetId) { throw Unserved.Call("DeleteDocumentPacket"); }
        void IBusinessCoreService.DeleteDocument(long documentId) { throw Unserved.Call("DeleteDocument"); }
        PagedList<PaperDocumentSimpleAggregate> IBusinessCoreService.FindSafeCustody(SafeCustodySearchCriteria criteria, PageInfo paging) { throw Unserved.Call("FindSafeCustody"); }
        PagedList<TransitMoneySimpleAggregate> IBusinessCoreService.FindTransitMoney(TransitMoneySearchCriteria criteria, PageInfo paging) { throw Unserved.Call("FindTransitMoney"); }
        PaperDocument IBusinessCoreService.GetSafeCustody(long documentId) { throw Unserved.Call("GetSafeCustody"); }
        DocumentPacketAggregate IBusinessCoreService.GetSafeCustodyPacket(long packetId) { throw Unserved.Call("GetSafeCustodyPacket"); }
        IList<SafeCustodyHistoryAggregate> IBusinessCoreService.GetSafeCustodyHistory(long documentId) { throw Unserved.Call("GetSafeCustodyHistory"); }
        IList<SupplierDetailHistory> IBusinessCoreService.GetSupplierHistory(long supplierId) { throw Unserved.Call("GetSupplierHistory"); }
        PaperDocument IBusinessCoreService.SaveSafeCustody(SafeCustodyUpdateAggregate documentData) { throw Unserved.Call("SaveSafeCustody"); }
        BusinessCoreConfig IBusinessCoreService.GetBusinessCoreConfig() { throw Unserved.Call("GetBusinessCoreConfig"); }
        BusinessCoreConfig IBusinessCoreService.SaveBusinessCoreConfig(BusinessCoreConfig config) { throw Unserved.Call("SaveBusinessCoreConfig"); }
        SafeCustodyConfig IBusinessCoreService.GetSafeCustodyConfig() { throw Unserved.Call("GetSafeCustodyConfig"); }
        SafeCustodyConfig IBusinessCoreService.SaveSafeCustodyConfig(SafeCustodyConfig config) { throw Unserved.Call("SaveSafeCustodyConfig"); }
        AuditEntryData IBusinessCoreService.FindAuditLogEntries(AuditEntryCriteria criteria) { throw Unserved.Call("FindAuditLogEntries"); }
        EventAggregate[] IBusinessCoreService.FindEvents(EventCriteria criteria) { throw Unserved.Call("FindEvents"); }
        UrlButtonsConfig IBusinessCoreService.GetUrlButtonsConfig() { throw Unserved.Call("GetUrlButtonsConfig"); }
    }
}
