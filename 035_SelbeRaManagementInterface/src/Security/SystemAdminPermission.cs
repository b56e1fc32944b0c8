/*
 * Defines a serializable system administration permission that adds a ViewCurrentUsers flag to the
 * base principal permission. Subset, intersection and union checks combine the flag like set
 * membership after the base logic runs, and the XML conversion stores it as an attribute next to
 * the base data.
 */
using System;
using System.Security;

using LANBEREX.Infrastructure.Security;

using SelbeRa.Management.Interface.Constants;

namespace SelbeRa.Management.Interface.Security
{
	[Serializable]
	public sealed class SystemAdminPermission : BDPrincipalPermission
	{
        private const string ViewCurrentUsersAttribute = "ViewCurrentUsers";
        private Boolean _viewCurrentUsers;

        /// <summary>
        /// Passes the administration key and an all-permission principal permission to the base,
        /// and an unrestricted instance also starts with the flag set.
        /// </summary>
        public SystemAdminPermission(Boolean unrestricted) : base(PermissionNames.SystemAdministration, unrestricted, 
			new BDPrincipalPermission("P:Infrastructure.Security.AllPermission"))
		{
            _viewCurrentUsers = unrestricted;
        }

        public SystemAdminPermission() : this(false)
        {
        }

        public Boolean ViewCurrentUsers
        {
            get { return _viewCurrentUsers; }
            set { _viewCurrentUsers = value; }
        }

		public override Boolean IsSubsetOf(System.Security.IPermission target)
		{
			if (true == base.IsSubsetOf(target))
			{
				return true;
			}
			else
			{
				if (false == (target is SystemAdminPermission lTarget))
				{
					return false;
				}
				// Once the base check fails, containment rests on the flag: a set flag here needs
				// a set flag on the target, so true against false gives false.
				return (!_viewCurrentUsers || lTarget._viewCurrentUsers);
            }
		}

		public override System.Security.IPermission Intersect(System.Security.IPermission target)
		{
			SystemAdminPermission lResult = (SystemAdminPermission)base.Intersect(target);

			if (lResult == null)
			{
				return null;
			}

            SystemAdminPermission lTarget = (SystemAdminPermission)target;

            // The result keeps the flag only when both sides have it.
            lResult._viewCurrentUsers = (_viewCurrentUsers && lTarget._viewCurrentUsers);
            return lResult;
		}

		public override System.Security.IPermission Union(System.Security.IPermission target)
		{
			SystemAdminPermission lResult = (SystemAdminPermission)base.Union(target);

            // The result gains the flag if either side has it.
            lResult._viewCurrentUsers |= _viewCurrentUsers;
			return lResult;
		}

		public override void FromXml(System.Security.SecurityElement e)
		{
			base.FromXml(e);

			// A missing or unparsable attribute leaves the flag false, because TryParse writes
			// false on failure.
			Boolean.TryParse(e.Attribute(ViewCurrentUsersAttribute), out _viewCurrentUsers);
		}

		public override System.Security.SecurityElement ToXml()
		{
			SecurityElement lElement = base.ToXml();

			lElement.AddAttribute(ViewCurrentUsersAttribute, _viewCurrentUsers.ToString());
			return lElement;
		}
	}
}
