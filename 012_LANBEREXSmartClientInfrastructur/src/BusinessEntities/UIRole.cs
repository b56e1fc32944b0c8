using System.ComponentModel;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>A role as the role manager edits it: the role and the permissions it grants.</summary>
    public class UIRole : RoleDecorator
    {
        private readonly BindingList<UIBDPrincipalPermission> permissions = new BindingList<UIBDPrincipalPermission>();

        public UIRole() : this(new Role()) { }

        public UIRole(Role inner) : base(inner) { }

        public BindingList<UIBDPrincipalPermission> Permissions
        {
            get { return permissions; }
        }
    }
}
