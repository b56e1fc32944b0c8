/*
 * Models lodgement rights as three flags (create, modify-all and lodge) on top of
 * BDPrincipalPermission, named "P:Accounting.Lodgement" with a new AccountingPermission. Setting
 * any flag to false through its property also clears Unrestricted. The set operations defer to the
 * base class and then combine the three flags, and XML round-trips them as attributes beside the
 * base ones.
 */
using System;
using System.Security;
using System.Security.Permissions;
using LANBEREX.Infrastructure.Security;

namespace LANBEREX.Accounting.Interface.Security
{
    [Serializable]
    public class LodgementPermission : BDPrincipalPermission
    {
        /// <summary>
        /// With false, each setter also clears Unrestricted; with true, Unrestricted stays as the
        /// base constructor left it.
        /// </summary>
        public LodgementPermission(bool unrestricted) : base("P:Accounting.Lodgement", unrestricted, new AccountingPermission()) {
            CanCreate = unrestricted;
            CanModifyAll = unrestricted;
            CanLodge = unrestricted;
        }

        public LodgementPermission() : this(false) { }

        #region properties

        /// <summary>
        /// The stored attribute names are "Create" and "ModifyAll" without the "Can" prefix, while
        /// "CanLodge" keeps it. XML that uses other names loads those flags as false.
        /// </summary>
        private const string CanCreateAttribute = "Create";
        private const string CanModifyAllAttribute = "ModifyAll";
        private const string CanLodgeAttribute = "CanLodge";

        private bool _canCreate;
        private bool _canModifyAll;
        private bool _canLodge;

        public bool CanCreate {
            get => _canCreate;
            set
            {
                _canCreate = value;
                if (!value)
                {
                    Unrestricted = false;
                }
            }
        }

        public bool CanModifyAll
        {
            get => _canModifyAll;
            set
            {
                _canModifyAll = value;
                if (!value)
                {
                    Unrestricted = false;
                }
            }
        }

        public bool CanLodge
        {
            get => _canLodge;
            set
            {
                _canLodge = value;
                if (!value)
                {
                    Unrestricted = false;
                }
            }
        }
        #endregion


        #region overrides

        /// <summary>
        /// Every flag set here must also be set on target. So an instance with only CanLodge is a
        /// subset of one with CanLodge and CanCreate, but not of one with only CanCreate.
        /// </summary>
        public override bool IsSubsetOf(IPermission target)
        {
            if (base.IsSubsetOf(target))
                return true;

            if (!(target is LodgementPermission))
                return false;

            var result = true;
            result &= !_canCreate || ((LodgementPermission)target)._canCreate;
            result &= !_canLodge || ((LodgementPermission)target)._canLodge;
            result &= !_canModifyAll || ((LodgementPermission)target)._canModifyAll;

            return result;
        }

        /// <summary>
        /// ANDs each flag. A null base result is passed back; otherwise a target of another type
        /// throws at the unchecked cast.
        /// </summary>
        public override IPermission Intersect(IPermission target)
        {
            var result = (LodgementPermission)base.Intersect(target);
            if (result == null)
                return null;

            var targetPermission = (LodgementPermission)target;
            result._canCreate = _canCreate && targetPermission._canCreate;
            result._canLodge = _canLodge && targetPermission._canLodge;
            result._canModifyAll = _canModifyAll && targetPermission._canModifyAll;

            return result;
        }

        public override IPermission Union(IPermission target)
        {
            var result = (LodgementPermission)base.Union(target);
            result._canCreate |= _canCreate;
            result._canLodge |= _canLodge;
            result._canModifyAll |= _canModifyAll;
            return result;
        }

        /// <summary>
        /// Missing or unparseable attributes leave the flag false. The fields are set directly,
        /// without touching Unrestricted.
        /// </summary>
        public override void FromXml(SecurityElement e)
        {
            base.FromXml(e);

            bool.TryParse(e.Attribute(CanCreateAttribute), out _canCreate);
            bool.TryParse(e.Attribute(CanLodgeAttribute), out _canLodge);
            bool.TryParse(e.Attribute(CanModifyAllAttribute), out _canModifyAll);
        }

        public override SecurityElement ToXml()
        {
            var result = base.ToXml();

            result.AddAttribute(CanCreateAttribute, _canCreate.ToString());
            result.AddAttribute(CanLodgeAttribute, _canLodge.ToString());
            result.AddAttribute(CanModifyAllAttribute, _canModifyAll.ToString());
            return result;
        }

        #endregion
    }
}
