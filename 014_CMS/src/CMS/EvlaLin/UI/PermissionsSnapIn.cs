/*
 * Snap-in that opens the access-control editor for a data-driven record. IsSupported stores the
 * list it receives and accepts it when the first entry is present. Invoke reads that stored list,
 * so it must follow a successful IsSupported call. Invoke wraps the first record, loads any
 * existing ACL by its resource name, and runs the ManageACL catalog action with the conflict-check
 * operation set.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.WebService.ServiceContracts;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Ui.MenuCommands;
using CMS.Ui.SnapIn;
using Microsoft.Practices.CompositeUI;
using System.Collections.Generic;
using System.Linq;

namespace CMS.EvlaLin.UI
{
    public class PermissionsSnapIn : CMSMenuCommand, ISnapIn
    {
        private IList<IDataDrivenInfo> ddInfos;

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get { return Module.WorkItem.Services.Get<IActionCatalogService>(); } }

        [ServiceDependency]
        public IProfileService ProfileService { get { return Module.WorkItem.Services.Get<IProfileService>(); } }

        public string Product => "Permissions";

        public string Title => "Permissions...";

        public int Group => 1;

        public int Importance => 1;

        public string IconName => string.Empty;

        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            // The list is stored even when it is rejected, so a later Invoke sees whatever the
            // most recent check received.
            ddInfos = (obj as IList<IDataDrivenInfo>);
            if (ddInfos == null || ddInfos.Count == 0 || ddInfos[0] == null)
            {
                return false;
            }

            return true;
        }

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            msg = string.Empty;

            var protectedDDI = new ProtectedDataDrivenInfo(ddInfos[0]);

            var results = ProfileService.FindResourceACLsByResourceNames(new[] { protectedDDI.ResourceName });
            var result = results.FirstOrDefault();
            // When no ACL matches, ACL is left null and the setter leaves ACLGuid untouched.
            protectedDDI.ACL = result != null ? result.ResourceACLAggregate.ResourceACL : null;

            ActionCatalog.Execute("O:Infrastructure.ManageACL", WorkItem, this, new ACLConfigTarget
            {
                Resource = protectedDDI,
                Operations = typeof(LANBEREX.BusinessCore.Interface.Security.ConflictCheckOperation)
            });

            return true;
        }
    }
}
