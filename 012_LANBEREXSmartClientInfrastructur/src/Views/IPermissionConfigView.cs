/*
 * View that loads a BDPrincipalPermission for editing and commits the changes.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Security;


namespace LANBEREX.SmartClient.Infrastructure.Interface.Views
{
    public interface IPermissionConfigView
    {
        void LoadData(BDPrincipalPermission permission);

        void Commit();
    }
}
