/*
 * Principal-based permission types built on BDPrincipalPermission, each constructed with a name
 * string, an unrestricted flag and a nested BDPrincipalPermission. The matter and safe-custody
 * types add Boolean capability flags and override the set operations so the flags follow the base
 * result: IsSubsetOf requires every flag set here to be set on the target, Intersect ANDs the
 * flags and Union ORs them. FromXml and ToXml store each flag as a named attribute beside whatever
 * the base writes, so the two methods must stay in step.
 */
using System;
using System.Linq;
using System.Security;
using System.Security.Permissions;
using LANBEREX.Infrastructure.Security;

namespace LANBEREX.BusinessCore.Interface.Security
{
    [Serializable()]  
    public class ManagementPermission : BDPrincipalPermission
    {
        /// <summary>
        /// Always passes true as the unrestricted argument and adds no flags or overrides, so it
        /// inherits the set operations and XML form unchanged.
        /// </summary>
        public ManagementPermission()
            : base("P:BusinessCore.ManagementPermission", true, new BDPrincipalPermission("P:Infrastructure.Security.AllPermission"))
        {
        }
    }

    [Serializable()]
    public sealed class MatterManagementPermission : BDPrincipalPermission
    {

        /// <summary>
        /// XML key shared by FromXml and ToXml. Renaming it means existing elements no longer
        /// restore the flag, which then loads as false.
        /// </summary>
        private const String CanChangeDivisionAttribute = "CanChangeDivision";
        private Boolean _canChangeDivision;
        /// <summary>
        /// 
        /// </summary>
        /// <param name="unrestricted"></param>
        public MatterManagementPermission(Boolean unrestricted)
            : base("P:MatterManagement", unrestricted, new BDPrincipalPermission("P:Infrastructure.Security.AllPermission"))
        {
            // An unrestricted permission also grants division changes. The parameterless
            // constructor passes false, so a default instance starts without that grant.
            this._canChangeDivision = unrestricted;
        }
        public MatterManagementPermission()
            : this(false)
        {

        }
        public Boolean CanChangeDivision
        {
            get
            {
                return _canChangeDivision;
            }
            set
            {
                _canChangeDivision = value;
            }
        }

        /// <summary>
        /// The base check comes first, and if it reports a subset the flag is not compared.
        /// Otherwise any target that is not a MatterManagementPermission, null included, gives
        /// false. The flag then acts as an implication: this true and target false gives false,
        /// while this false gives true whatever the target holds.
        /// </summary>
        public override Boolean IsSubsetOf(IPermission target)
        {
            if (base.IsSubsetOf(target))
            {
                return true;
            }
            if (!(target is MatterManagementPermission))
            {
                return false;
            }
            return (
                (!this._canChangeDivision || ((MatterManagementPermission)target)._canChangeDivision)
                );
        }
        public override IPermission Intersect(IPermission target)
        {
            // A null base result is passed straight back. A non-null one must be a
            // MatterManagementPermission, or this cast throws InvalidCastException.
            MatterManagementPermission localAttachment = (MatterManagementPermission)base.Intersect(target);
            if (localAttachment == null)
            {
                return null;
            }

            // Reached only after a non-null base result. Any target type other than
            // MatterManagementPermission throws on this cast.
            MatterManagementPermission matterManagementPermission = (MatterManagementPermission)target;

            // The result may change division only if both sides may; for example, true and false
            // gives false.
            localAttachment._canChangeDivision = this._canChangeDivision && matterManagementPermission._canChangeDivision;
            return localAttachment;
        }

        public override IPermission Union(IPermission target)
        {
            // base.Union must return a MatterManagementPermission here, because its flag is read
            // without a null test. Its flag is ORed with this instance's flag, so result false and
            // this true gives true.
            MatterManagementPermission localAttachment = (MatterManagementPermission)base.Union(target);
            localAttachment._canChangeDivision = localAttachment._canChangeDivision || this._canChangeDivision;
            return localAttachment;
        }

        public override void FromXml(SecurityElement e)
        {
            base.FromXml(e);
            // SecurityElement.Attribute returns null for a missing key, and TryParse then stores
            // false. It also stores false for text other than true or false in any letter case, so
            // the field never keeps its previous value.
            Boolean.TryParse(e.Attribute(CanChangeDivisionAttribute), out _canChangeDivision);
        }
        public override SecurityElement ToXml()
        {
            SecurityElement element = base.ToXml();
            // Boolean.ToString writes True or False, which TryParse in FromXml reads back, so the
            // flag survives a round trip.
            element.AddAttribute(CanChangeDivisionAttribute, _canChangeDivision.ToString());
            return element;
        }
    }
    
    /// <summary>
    /// <remarks>
    /// This class stores the permission for SafeCustodyPermission. It contains flags that describe the rights of the 
    /// principal to view and use the related module. The permission will be granted to the AllPermission user unless denied.
    /// </remarks>
    /// </summary>
    [Serializable()]
    public sealed class SafeCustodyPermission : BDPrincipalPermission 
    {
        /// <summary>
        /// XML keys for the six flags. The check-out key is CanCheckOutDispatch rather than the
        /// property name, and stored elements restore a flag only under the same key.
        /// </summary>
        private const String CanEditAttribute = "CanEdit";
        private const String CanCheckOutAttribute = "CanCheckOutDispatch";
        private const String CanDeleteAttribute = "CanDelete";
        private const String CanChangeCheckOutByAttribute = "CanChangeCheckOutBy";
        private const String CanChangeCheckOutOnAttribute = "CanChangeCheckOutOn";
        private const String CanManageConfigAttribute = "CanManageConfig";

        private Boolean _canEdit;
        private Boolean _canCheckOut;
        private Boolean _canDelete;
        private Boolean _canChangeCheckOutOn;
        private Boolean _canChangeCheckOutBy;
        private Boolean _canManageConfig;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="unrestricted"></param>
        public SafeCustodyPermission(Boolean unrestricted)
            : base("P:SafeCustody", unrestricted, new BDPrincipalPermission("P:Infrastructure.Security.AllPermission"))
        {
            // Unrestricted turns on all six flags. The parameterless constructor passes false,
            // which leaves every flag off until it is set through its property.
            this._canEdit = unrestricted;
            this._canCheckOut = unrestricted;
            this._canDelete = unrestricted;
            this._canChangeCheckOutOn = unrestricted;
            this._canChangeCheckOutBy = unrestricted;
            this._canManageConfig = unrestricted;
        }
        public SafeCustodyPermission()
            : this(false)
        {

        }

        public Boolean CanEdit
        {
            get { return this._canEdit; }
            set { this._canEdit = value; }
        }
        public Boolean CanCheckOut
        {
            get { return this._canCheckOut; }
            set { this._canCheckOut = value; }
        }
        public Boolean CanDelete
        {
            get { return this._canDelete; }
            set { this._canDelete = value; }
        }
        public Boolean CanChangeCheckOutOn
        {
            get { return this._canChangeCheckOutOn; }
            set { this._canChangeCheckOutOn = value; }
        }
        public Boolean CanChangeCheckOutBy
        {
            get { return this._canChangeCheckOutBy; }
            set { this._canChangeCheckOutBy = value; }
        }
        public Boolean CanManageConfig
        {
            get { return this._canManageConfig; }
            set { this._canManageConfig = value; }
        }

        /// <summary>
        /// After the base check, a SafeCustodyPermission target must hold every flag this instance
        /// holds. For example, this with CanEdit and CanDelete against a target with only CanEdit
        /// gives false, while a target with extra flags still gives true.
        /// </summary>
        public override bool IsSubsetOf(IPermission target)
        {
            // check the base 
            if (base.IsSubsetOf(target))
                return true;


            // A target of any other type, null included, cannot be compared flag by flag and gives
            // false.
            if (!(target is SafeCustodyPermission))
                return false;

            return ((!this._canEdit || ((SafeCustodyPermission)target)._canEdit) &&
                         (!this._canCheckOut || ((SafeCustodyPermission)target)._canCheckOut) &&
                         (!this._canDelete || ((SafeCustodyPermission)target)._canDelete) &&
                         (!this._canChangeCheckOutOn || ((SafeCustodyPermission)target)._canChangeCheckOutOn) &&
                         (!this._canChangeCheckOutBy || ((SafeCustodyPermission)target)._canChangeCheckOutBy) &&
                         (!this._canManageConfig || ((SafeCustodyPermission)target)._canManageConfig)) 
                ;
        }
        // INTERSECT
        public override IPermission Intersect(IPermission target)
        {
            // A null base result is returned as is. Otherwise both the base result and target must
            // be SafeCustodyPermission instances for the casts to succeed.
            SafeCustodyPermission securityPermission = (SafeCustodyPermission)base.Intersect(target);
            if (securityPermission == null)
                return null;

            SafeCustodyPermission that = (SafeCustodyPermission)target;

            // Each flag survives only where both sides hold it.
            securityPermission._canEdit = this._canEdit && that._canEdit;
            securityPermission._canCheckOut = this._canCheckOut && that._canCheckOut;
            securityPermission._canDelete = this._canDelete && that._canDelete;
            securityPermission._canChangeCheckOutOn = this._canChangeCheckOutOn && that._canChangeCheckOutOn;
            securityPermission._canChangeCheckOutBy = this._canChangeCheckOutBy && that._canChangeCheckOutBy;
            securityPermission._canManageConfig = this._canManageConfig && that._canManageConfig;

            return securityPermission;
        }

        public override IPermission Union(IPermission target)
        {
            // base.Union must return a SafeCustodyPermission, since the result is used without a
            // null test. Each flag on it is then ORed with this instance's flag.
            SafeCustodyPermission securityPermission = (SafeCustodyPermission)base.Union(target);
            securityPermission._canEdit = securityPermission._canEdit || this._canEdit;
            securityPermission._canCheckOut = securityPermission._canCheckOut || this._canCheckOut;
            securityPermission._canDelete = securityPermission._canDelete || this._canDelete;
            securityPermission._canChangeCheckOutOn = securityPermission._canChangeCheckOutOn || this._canChangeCheckOutOn;
            securityPermission._canChangeCheckOutBy = securityPermission._canChangeCheckOutBy || this._canChangeCheckOutBy;
            securityPermission._canManageConfig = securityPermission._canManageConfig || this._canManageConfig;
            return securityPermission;
        }

        public override void FromXml(SecurityElement e)
        {
            base.FromXml(e);
            // Each attribute is parsed on its own. A missing or unparseable key sets only that
            // flag to false, so an element lacking a key loads with that flag off.
            Boolean.TryParse(e.Attribute(CanEditAttribute), out _canEdit);
            Boolean.TryParse(e.Attribute(CanCheckOutAttribute), out _canCheckOut);
            Boolean.TryParse(e.Attribute(CanDeleteAttribute), out _canDelete);
            Boolean.TryParse(e.Attribute(CanChangeCheckOutOnAttribute), out _canChangeCheckOutOn);
            Boolean.TryParse(e.Attribute(CanChangeCheckOutByAttribute), out _canChangeCheckOutBy);
            Boolean.TryParse(e.Attribute(CanManageConfigAttribute), out _canManageConfig);
        }

        public override SecurityElement ToXml()
        {
            SecurityElement element = base.ToXml();

            // Writes all six keys on every call, as True or False, under the same names FromXml
            // reads.
            element.AddAttribute(CanEditAttribute, _canEdit.ToString());
            element.AddAttribute(CanCheckOutAttribute, _canCheckOut.ToString());
            element.AddAttribute(CanDeleteAttribute, _canDelete.ToString());
            element.AddAttribute(CanChangeCheckOutOnAttribute, _canChangeCheckOutOn.ToString());
            element.AddAttribute(CanChangeCheckOutByAttribute, _canChangeCheckOutBy.ToString());
            element.AddAttribute(CanManageConfigAttribute, _canManageConfig.ToString());

            return element;
        }
    }
}
