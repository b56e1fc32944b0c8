/*
 * Extends the inherited work item names with URI-style constants for the business core screens.
 * Plain names identify a single work item, while names ending in {0} are composite format
 * templates that yield one name per item.
 */
namespace LANBEREX.SmartClient.BusinessCore.Constants
{
    public class WorkItemNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.WorkItemNames
    {
        #region Manage Matters

        public const string ManageMatters = "workitem://BusinessCore/ManageMattersWorkItem";


        public const string EditMatter = "workitem://BusinessCore/EditMatter/{0}";

        #endregion

        #region Manage Internal Entities

        public const string ManageEntities = "workitem://BusinessCore/ManageEntitiesWorkItem";

        public const string EditEntity = "workitem://BusinessCore/EditEntity/{0}";

        #endregion

        public const string ManageEmployees = "workitem://BusinessCore/ManageEmployees";

        public const string EditEmployee = "workitem://BusinessCore/EditEmployee/{0}";

        public const string ManageClients = "workitem://BusinessCore/ManageClients";

        public const string EditClient = "workitem://BusinessCore/EditClient/{0}";

        public const string ManageSafeCustodies = "workitem://BusinessCore/ManageSafeCustodies";

        public const string SafeCustodyHistory = "workitem://BusinessCore/SafeCustodyHistory/{0}";

        public const string ManageSecurityTemplates = "workitem://BusinessCore/ManageSecurityTemplates";

        public const string BulkPermissions = "workitem://BusinessCore/BulkPermissions";
    }
}
