/*
 * Backs the permission list view. When the view is attached it loads all registered permissions
 * from the injected registry service, and GetPermissionInfo looks names up in that cached list.
 */
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.Common;
using ServiceDependencyAttribute = Microsoft.Practices.CompositeUI.ServiceDependencyAttribute;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    public class PermissionListViewPresenter : SmartClientPresenter<IPermissionListView>
    {
        #region Private Member Variables

        private IList<PermissionInfo> _allPermissionInfos;

        #endregion

        protected override void OnViewSet()
        {
            base.OnViewSet();

            // Filled when the view is set; GetPermissionInfo throws before this runs, because the
            // list is still null.
            _allPermissionInfos = PermissionsRegistry.FindPermissions();            
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public UIPermissionInfo GetPermissionInfo(string permissionName)
        {
            // Takes the first entry with a matching name; the result is null when none matches or
            // when the match is not a UIPermissionInfo.
            return _allPermissionInfos.FirstOrDefault(pi => pi.PermissionName == permissionName) as UIPermissionInfo;
        }

        [ServiceDependency]
        public IPermissionsRegistryService PermissionsRegistry { get; set; }

    }
}
