/*
 * Pairs a permission with its display info. PermissionName is read from the permission, and
 * DisplayName and Description from the info, each time they are accessed. Neither part may be null
 * when those properties are read, because they are dereferenced directly.
 */
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>A permission as the security screens list it: the permission with its registered name and description.</summary>
    public class UIBDPrincipalPermission
    {
        public UIBDPrincipalPermission(BDPrincipalPermission inner, UIPermissionInfo info)
        {
            Inner = inner;
            Info = info;
        }

        public BDPrincipalPermission Inner { get; private set; }

        public UIPermissionInfo Info { get; private set; }

        public string PermissionName
        {
            get { return Inner.PermissionName; }
        }

        public string DisplayName
        {
            get { return Info.DisplayName; }
        }

        public string Description
        {
            get { return Info.Description; }
        }
    }
}
