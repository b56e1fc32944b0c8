/*
 * Models cube access as three flags (division, responsible person and acting person) on top of
 * BDPrincipalPermission, named "P:Accounting.MatterBasedCube". It hides the base Unrestricted with
 * its own property, so switching unrestricted on also turns all three flags on. Clearing any flag
 * switches unrestricted off. The set operations and XML handling defer to the base class and then
 * combine or store each flag in turn.
 */
using System;
using System.Security;
using System.Security.Permissions;
using LANBEREX.Infrastructure.Security;

namespace LANBEREX.Accounting.Interface.Security
{
    public sealed class MatterBasedCubePermission : BDPrincipalPermission
    {
        /// <summary>
        /// With false, each flag setter runs Unrestricted = false. That resolves to this class's
        /// hiding property, which forwards false to the base.
        /// </summary>
        public MatterBasedCubePermission(bool unrestricted) : base("P:Accounting.MatterBasedCube", unrestricted, new AccountingPermission()) {
            HasDivisionAccess = unrestricted;
            HasResponsiblePersonAccess = unrestricted;
            HasActingPersonAccess = unrestricted;
        }

        public MatterBasedCubePermission() : this(false) { }

        #region properties

        private const string HasDivisionAccessAttribute = "Division";
        private const string HasResponsiblePersonAccessAttribute = "ResponsiblePerson";
        private const string HasActingPersonAccessAttribute = "ActingPerson";

        private bool _hasDivisionAccess;
        private bool _hasResponsiblePersonAccess;
        private bool _hasActingPersonAccess;

        /// <summary>
        /// This property is declared with new rather than as an override, so the flag sync only
        /// happens when the object is used through this type. Setting Unrestricted through a
        /// BDPrincipalPermission reference goes straight to the base property and leaves the flags
        /// unchanged. Setting true calls the flag setters with true, and those never write
        /// Unrestricted back, so there is no recursion.
        /// </summary>
        public new bool Unrestricted {
            get => base.Unrestricted;
            set
            {
                base.Unrestricted = value;

                if (value)
                {
                    HasDivisionAccess = true;
                    HasResponsiblePersonAccess = true;
                    HasActingPersonAccess = true;
                }
            }
        }

        /// <summary>
        /// false clears Unrestricted through the hiding property; true leaves it alone.
        /// </summary>
        public bool HasDivisionAccess
        {
            get => _hasDivisionAccess;
            set
            {
                _hasDivisionAccess = value;
                if (!value)
                {
                    Unrestricted = false;
                }
            }
        }

        public bool HasResponsiblePersonAccess 
        {
            get => _hasResponsiblePersonAccess;
            set
            {
                _hasResponsiblePersonAccess = value;
                if (!value)
                {
                    Unrestricted = false;
                }
            }
        }

        public bool HasActingPersonAccess
        {
            get => _hasActingPersonAccess;
            set
            {
                _hasActingPersonAccess = value;
                if (!value)
                {
                    Unrestricted = false;
                }
            }
        }
        #endregion

        #region overrides

        /// <summary>
        /// Each flag set here must be set on target too. With division and acting-person access
        /// here, a target with only division access fails on the acting-person term.
        /// </summary>
        public override bool IsSubsetOf(IPermission target)
        {
            if (base.IsSubsetOf(target))
                return true;

            if (!(target is MatterBasedCubePermission))
                return false;

            var result = true;
            result &= !_hasDivisionAccess || ((MatterBasedCubePermission) target)._hasDivisionAccess;
            result &= !_hasResponsiblePersonAccess || ((MatterBasedCubePermission) target)._hasResponsiblePersonAccess;
            result &= !_hasActingPersonAccess || ((MatterBasedCubePermission) target)._hasActingPersonAccess;

            return result;
        }

        /// <summary>
        /// ANDs each flag once the base result is non-null. The cast of target is unchecked.
        /// </summary>
        public override IPermission Intersect(IPermission target)
        {
            var result = (MatterBasedCubePermission)base.Intersect(target);
            if (result == null)
                return null;

            var targetPermission = (MatterBasedCubePermission)target;
            result._hasDivisionAccess = _hasDivisionAccess && targetPermission._hasDivisionAccess;
            result._hasResponsiblePersonAccess = _hasResponsiblePersonAccess && targetPermission._hasResponsiblePersonAccess;
            result._hasActingPersonAccess = _hasActingPersonAccess && targetPermission._hasActingPersonAccess;

            return result;
        }

        public override IPermission Union(IPermission target)
        {
            var result = (MatterBasedCubePermission)base.Union(target);
            result._hasDivisionAccess |= _hasDivisionAccess;
            result._hasResponsiblePersonAccess |= _hasResponsiblePersonAccess;
            result._hasActingPersonAccess |= _hasActingPersonAccess;
            return result;
        }

        /// <summary>
        /// Reads the "Division", "ResponsiblePerson" and "ActingPerson" attributes straight into
        /// the fields. Missing or invalid values give false, and Unrestricted is not recomputed
        /// from them.
        /// </summary>
        public override void FromXml(SecurityElement e)
        {
            base.FromXml(e);

            bool.TryParse(e.Attribute(HasDivisionAccessAttribute), out _hasDivisionAccess);
            bool.TryParse(e.Attribute(HasResponsiblePersonAccessAttribute), out _hasResponsiblePersonAccess);
            bool.TryParse(e.Attribute(HasActingPersonAccessAttribute), out _hasActingPersonAccess);
        }

        public override SecurityElement ToXml()
        {
            var result = base.ToXml();

            result.AddAttribute(HasDivisionAccessAttribute, _hasDivisionAccess.ToString());
            result.AddAttribute(HasResponsiblePersonAccessAttribute, _hasResponsiblePersonAccess.ToString());
            result.AddAttribute(HasActingPersonAccessAttribute, _hasActingPersonAccess.ToString());
            return result;
        }

        #endregion
    }
}
