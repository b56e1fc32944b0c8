using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Security;
using System.Security.Principal;
using System.Threading;
using LANBEREX.Infrastructure;
using System.Security.Permissions;
using System.Linq;


namespace LANBEREX.Infrastructure.Security
{
    /// <summary>
    /// Custom PrincipalPermission class, supports multiple levels keyed by the PermissionName property.
    /// Serialisable
    /// </summary>
    /// A permission entitles its holder to perform a securable action in a given operation. 
    /// It specifies the entitlement, as well as the access that is being sought.

    /// In addition, instances of this class also contain a Parent property that references another instance of this class. 
    /// Therefore any class that inherits from this class automatically supports parenting. 
    /// As each BDPrincipalPermission instance is demanded, the check will be made for all parents all the way up to the root.
    [Serializable]
    public class BDPrincipalPermission : IPermission, ISecurityEncodable, IUnrestrictedPermission, ICloneable, IDisposable
    {
        protected const string SecurityElementRootTag = "IPrincipal";
        protected const string SecurityElementNameAttribute = "Name";
        protected const string SecurityElementRootUnrestrictedAttribute = "Unrestricted";

        private string _permissionName;
        private bool _unrestricted;
        private BDPrincipalPermission _parent;

        public BDPrincipalPermission(string permissionName)
            : this(permissionName, true) { }

        public BDPrincipalPermission(string permissionName, bool unrestricted)
            : this(permissionName, unrestricted, null) { }
        public BDPrincipalPermission(string permissionName, BDPrincipalPermission parent)
            : this(permissionName, true, parent) { }

        public BDPrincipalPermission(string permissionName, bool unrestricted, BDPrincipalPermission parent)
        {
            if (string.IsNullOrEmpty(permissionName))
                throw new ArgumentNullException("Permission name cannot be null or empty.", "permissionName");

            _unrestricted = unrestricted;
            _permissionName = permissionName;
            _parent = parent;
        }

        /// <summary>
        /// All of the Permission types implement the IDisposable interface. 
        /// It is recommended that code should wrap usage of permission classes within using statements, 
        /// to ensure that they are disposed even in the event of an exception. 
        /// This is especially important if the Demand, Assert, and Deny methods are used. 
        /// These methods modify the thread security stack, and it becomes more complicated to undo these changes; 
        /// a using statement simplifies this process.
        /// Once a permission has been disposed, it cannot be used again because its state has been lost.
        /// However, it is not an error if Dispose() is called multiple times.
        /// Once the Dispose method is called, the permission is no longer in its original state, 
        /// so new calls to the permission demand can have unexpected results.
        /// https://msdn.microsoft.com/en-us/library/b86k9cb5(v=vs.110).aspx
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;

            // Once permissions have been the target of an Assert or to a stack borne deny, the principal will hold on to their reference.
            var principal = Thread.CurrentPrincipal as BDPrincipal;
            if (principal != null)
            {
                principal.RevertAssert(this);
                principal.RevertDeny(this);
            }
        }
        ~BDPrincipalPermission()
        {
            Dispose();
            GC.SuppressFinalize(this);
        }
        private bool _disposed;


        public BDPrincipalPermission Parent
        {
            get { return _parent; }
            protected set { _parent = value; }
        }

        public string PermissionName
        {
            get { return _permissionName; }
        }


        public IPermission Copy()
        {
            return (IPermission)Clone();
        }

        /// <summary>
        /// Uses the thread principal, so this throws a SecurityException when that principal is not
        /// a BDPrincipal.
        /// </summary>
        public void Demand()
        {
            Demand(GetPrincipal());
        }

        public virtual IPermission Intersect(IPermission target)
        {
            if (target == null)
                return null;
            if (target.GetType() != GetType())
                throw new ArgumentException("Target must be of the same type as this permission.", "target");
            
            var other = (BDPrincipalPermission)target;
            // Only unrestricted versus restricted is compared; two restricted permissions
            // intersect to null.
            if (other._unrestricted)
                return (IPermission)Clone();
            if (_unrestricted)
                return (IPermission)other.Clone();
            return null;
        }

        /// <summary>
        /// Determines whether the current permission is a subset of the specified permission. 
        /// </summary>
        /// <param name="target">A permission that is to be tested for the subset relationship. This permission must be of the same type as the current permission or null.</param>
        /// <returns>
        /// Returns false if the target is null. 
        /// If the current permission is unrestricted, returns whether the target is unrestricted.
        /// Otherwise returns true if the target is a BDPrincipalPermission.
        /// </returns>
        /// <exception cref="System.ArgumentException">target</exception>
        public virtual bool IsSubsetOf(IPermission target)
        {
            // If the target is null return false
            if (target == null)
                return false;

            // A target with a different permission name throws rather than returning false, so
            // callers must filter by name first.
            if (target.GetType() != GetType() || _permissionName != ((BDPrincipalPermission)target)._permissionName)
                throw new ArgumentException("Target must be of the same type as this permission.", "target");

            var targetBDPermission = ((BDPrincipalPermission)target);
            if (Unrestricted)
                return targetBDPermission.Unrestricted;

            // Reached only when this permission is restricted, so a restricted permission is a
            // subset of any same-named target.
            return target.GetType() == typeof(BDPrincipalPermission) && _permissionName == targetBDPermission._permissionName && !_unrestricted;
        }

        public virtual IPermission Union(IPermission target)
        {
            // If the target is null return a copy of the current permission
            if (target == null)
                return Copy();
      
            if (target.GetType() != GetType() || _permissionName != ((BDPrincipalPermission)target)._permissionName)
                throw new ArgumentException("Target must be of the same type as this permission.", "target");

            var other = (BDPrincipalPermission)target;
            BDPrincipalPermission union = (BDPrincipalPermission)Clone();
            // The union is unrestricted if either side is; the parent comes from this instance
            // only.
            union._unrestricted = _unrestricted || other._unrestricted;
            return union;
        }
		

		public void Demand(BDPrincipal principal)
		{
			// The message reads principal.Identity, so a null principal throws a
			// NullReferenceException here instead of a SecurityException.
			if(!IsGranted(principal))
				throw new System.Security.SecurityException(
					string.Format("{0} is not authorised to carry out this operation. It requires the permission: {1}",
					principal.Identity == null ? "Unknown" : principal.Identity.Name, ToString( )));
		}

        public void Assert()
        {
            GetPrincipal().Assert(this);
        }

        public void Deny()
        {
            GetPrincipal().Deny(this);
        }

        public void PermitOnly()
        {
            GetPrincipal().PermitOnly(this);
        }

        // Check if the current principal is granted this permission
        public bool IsGranted()
        {
            var currentPrincipal = BDPrincipal.GetCurrent();
            return currentPrincipal != null && IsGranted(currentPrincipal);
        }
        // Check if the principal passed is granted this permission
        public virtual bool IsGranted(BDPrincipal principal)
        {
			// If the principal passed is null return false
            if (principal == null)
                return false;

			// If the Identity of the current principal is not null then set the username to the name of the Identity.
            var userName = string.Empty;
            // The admin check uses the identity of the principal passed in.
            var identity = principal.Identity as BDIdentity;
            if (identity != null && identity.User != null)
                userName = identity.User.UserName;
            

			/*
				If the current principal is the SystemPrincipal or if the username is 'admin'
		        grant permission as the BDPrincipal does not have an 'AllPermissions' permission in its PermissionStore
			*/
            if (principal == BDPrincipal.SystemPrincipal || string.Compare(userName, BDIdentity.DefaultAdminUserName, true) == 0)
                return true;

            // Check for explicit Denies of the principal
            foreach (var d in principal.Denies.Where(pp => pp.PermissionName == _permissionName))
                if (IsSubsetOf(d))
                    return false;

			// Is the parent permission granted to the principal?
            if (_parent != null && _parent.IsGranted(principal))
                return true;

            // A PermitOnly for another name refuses everything except grants made above through
            // the system principal, the admin name or a granted parent.
            if(principal.OnlyPermitted != null)
            {
                if(principal.OnlyPermitted.PermissionName !=  _permissionName)
                {
                    return false;
                }
                
                // A matching PermitOnly that is not a superset refuses; otherwise the entitlement
                // and assertion checks decide.
                if(!IsSubsetOf(principal.OnlyPermitted))
                {
                    return false;
                }
            }

            // Check the BDPrincipalPermission instances in the principal's entitlements
            // and in the asserts collection with the same permission name
            foreach (var a in principal.Entitlements.Where((IPermission e) => e is BDPrincipalPermission)
                                                    .Cast<BDPrincipalPermission>()
                                                    .Union(principal.Assertions)
                                                    .Where(pp => pp.PermissionName == _permissionName))
                if (IsSubsetOf(a))
                    return true;

            return false;
        }

        public virtual void FromXml(SecurityElement e)
        {
            // bool.Parse throws when the Unrestricted attribute is missing or not "True" or
            // "False".
            _unrestricted = bool.Parse(e.Attribute(SecurityElementRootUnrestrictedAttribute));
            _permissionName = e.Attribute(SecurityElementNameAttribute);
            // Do we have a parent
            if (e.Children != null && e.Children.Count == 1)
            {
                var perm = (SecurityElement)e.Children[0];
                string permissionName = perm.Attribute(SecurityElementNameAttribute);
                var type = Type.GetType(perm.Attribute("Class"));
                IPermission p;
                // Tries a parameterless constructor first, then one taking the permission name.
                ConstructorInfo ci = type.GetConstructor(Type.EmptyTypes);
                if (ci != null)
                    p = (BDPrincipalPermission)ci.Invoke(null);
                else
                {
                    ci = type.GetConstructor(new Type[] { typeof(string) });
                    if (ci == null)
                        throw new SecurityException("Failed to deserialise permission '" + _permissionName + "'");

                    p = (BDPrincipalPermission)ci.Invoke(new object[] { permissionName });
                }

                // Recursion rebuilds the whole parent chain up to the root.
                p.FromXml(perm);
                _parent = (BDPrincipalPermission)p;
            }
        }

        public virtual SecurityElement ToXml()
        {
            var e = new SecurityElement(SecurityElementRootTag);
            e.AddAttribute(SecurityElementNameAttribute, PermissionName);
            e.AddAttribute(SecurityElementRootUnrestrictedAttribute, _unrestricted.ToString());

            if (_parent != null)
                e.AddChild(_parent.ToXml());

            // Double quotes in the type name are swapped for single quotes before it is written as
            // an attribute value.
            e.AddAttribute("Class", GetType().AssemblyQualifiedName.Replace('"', '\''));
            e.AddAttribute("Version", "1");
            return e;
        }

        public virtual bool IsUnrestricted()
        {
            return _unrestricted;
        }

        protected bool Unrestricted
        {
            get { return _unrestricted; }
            set { _unrestricted = value; }
        }

        public virtual object Clone()
        {
            // Shallow copy: the clone shares the same Parent instance.
            return MemberwiseClone();
        }

        public override string ToString()
        {
            return PermissionName;
        }


        private BDPrincipal GetPrincipal()
        {
            BDPrincipal principal = Thread.CurrentPrincipal as BDPrincipal;
            if (principal == null)
                throw new SecurityException("Unauthorised Access: thread Principal is not of type BDPrincipal");
            return principal;
        }
    }
}
