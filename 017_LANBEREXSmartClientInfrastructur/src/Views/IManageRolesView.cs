/*
 * Declares a view contract with a single method that receives a list of UIRole objects to show.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    public interface IManageRolesView
    {
        void OnUpdateData(IList<UIRole> roles);
    }
}
