using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    /// <summary>
    /// 权限列表界面。
    /// </summary>
    public interface IPermissionListView
    {
        /// <summary>
        /// 数据被更新，界面更新。
        /// </summary>
        void OnUpdateData(IList<UIBDPrincipalPermission> permissions);

        /// <summary>
        /// 选中的权限。
        /// </summary>
        IList<UIBDPrincipalPermission> SelectedPermissions { get; }
    }
}
