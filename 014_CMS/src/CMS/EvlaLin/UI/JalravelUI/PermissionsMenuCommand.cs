/*
 * Opens the access control editor for an entity or an employee that is selected in the CMS UI,
 * then saves the edited permissions. OnClick works out the CMS id and name from the kind of
 * sender, maps the id to a EvlaLin id through the integration service, and loads that entity.
 * ShowPermissions fills in defaults, runs the ManageACL action, and copies the result back to the
 * entity before saving. Failures are returned to the caller as message strings, not thrown, and an
 * empty string means success.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using Microsoft.Practices.CompositeUI;
using System;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Ui.Forms.Entity;
using LANBEREX.BusinessCore.Interface.Security;
using DevExpress.XtraTreeList.Nodes;

namespace CMS.EvlaLin.UI.JalravelUI
{
    public class PermissionsMenuCommand : IPermissionsMenuCommand
    {
        #region DepencyServices

        private WorkItem _workItem;
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return _workItem; }
            set { _workItem = value; }
        }

        /// <summary>
        /// Method to call when the permissions button is clicked
        /// </summary>
        /// <param name="sender">The object that was clicked</param>
        /// <param name="e">The event args for the click</param>
        /// <returns>An Error Message</returns>
        public string OnClick(object sender, EventArgs e)
        {
            // Returns string.Empty on success, or otherwise a message that the caller can display.
            long? evlaLinId = null;
            string name;
            int cmsid;
            if (sender is EntityContextControl)
            {
                IDataDrivenEntityInfoDescriptor entity = ((EntityContextControl)sender).SelectedEntity;
                name = entity.Name;
                cmsid = entity.ID;
                // CMS entities are looked up under the "Entity" mapping kind, and tree nodes
                // tagged with a UserInfo are looked up under the "Employee" kind.
                evlaLinId = IntegrationService.GetEvlaLinID("Entity", entity.ID);
                if (evlaLinId == null)
                {
                    return string.Format("Entity for Client '{0}' ({1}) was not found in EvlaLin mapping table, no permissions can be added.", name, cmsid);
                }
            }
            else if (sender is TreeListNode)
            {
                UserInfo user = ((TreeListNode)sender).Tag as UserInfo;
                name = user.Name;
                cmsid = user.ID;
                evlaLinId = IntegrationService.GetEvlaLinID("Employee", cmsid);
                if (evlaLinId == null)
                {
                    return string.Format("Entity for Client '{0}' ({1}) was not found in EvlaLin mapping table, no permissions can be added.", name, cmsid);
                }
            }
            else
            {
                // Any other sender type is reported by its type name, and nothing is opened.
                return "Permissions does not handle the type (" + sender.GetType().Name + ")";
            }
            // The mapped id can still point to no EvlaLin entity, and that case gets its own
            // message.
            EntityAggregate entityAggregate = BusinessCoreService.GetEntityByID(evlaLinId.Value, false);
            if (entityAggregate == null)
            {
                return string.Format("Entity for '{0}' ({1}) was not found in EvlaLin.", name, cmsid);
            }
            ShowPermissions(entityAggregate);
            return string.Empty;
        }

        private void ShowPermissions(EntityAggregate entityAggregate)
        {
            if (string.IsNullOrEmpty(entityAggregate.ResourceName))
            {
                // Gives the ACL editor a resource name when the aggregate has none, built from the
                // entity id, for example "Scan 42".
                entityAggregate.ResourceName = string.Format("Scan {0}", entityAggregate.Entity.EntityID);
            }
            if (entityAggregate.ACLGuid == null)
            {
                // Uses the entity's ACL GUID only when the aggregate has none of its own.
                if (entityAggregate.Entity.ACLGuid != null)
                {
                    entityAggregate.ACLGuid = entityAggregate.Entity.ACLGuid.Value;
                }
            }
            // The aggregate is passed as the resource, and the operations that can be granted come
            // from the MatterOperations type.
            ActionCatalog.Execute("O:Infrastructure.ManageACL", WorkItem, this,
                (new LANBEREX.SmartClient.Infrastructure.Interface.Views.ACLConfigTarget
                {
                    Resource = entityAggregate,
                    Operations = typeof(MatterOperations)
                }));
            // This runs after the action returns, so the ACLGuid and ACL held by the aggregate at
            // that point are copied onto the entity and saved.
            entityAggregate.Entity.ACLGuid = entityAggregate.ACLGuid;
            entityAggregate.Entity.ACL = entityAggregate.ACL;
            BusinessCoreService.SaveEntity(
                new EntityUpdateAggregate
                {
                    Entity = entityAggregate.Entity
                });
        }

        /// <summary>
        /// This and the service properties below resolve their service from Module.WorkItem on
        /// every access, not from the injected WorkItem property.
        /// </summary>
        private LANBEREX.WebService.ServiceContracts.IBusinessCoreService BusinessCoreService
        {
            get { return Module.WorkItem.Services.Get<LANBEREX.WebService.ServiceContracts.IBusinessCoreService>(); }
        }

        private IxmeVex.Jalravel.Interface.Services.IIntegrationService IntegrationService
        {
            get { return Module.WorkItem.Services.Get<IxmeVex.Jalravel.Interface.Services.IIntegrationService>(); }
        }

        private IActionCatalogService ActionCatalog
        {
            get { return Module.WorkItem.Services.Get<IActionCatalogService>(); }
        }

        #endregion
    }
}
