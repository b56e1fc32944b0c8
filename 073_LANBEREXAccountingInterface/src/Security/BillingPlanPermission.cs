/*
 * Tracks four billing plan rights on top of the base principal permission: CanViewTab,
 * CanReadMatter, CanEditMatter and CanEditGlobal. The two constructors fix the starting rights:
 * the unrestricted form grants all four, and the parameterless form grants only CanViewTab and
 * CanReadMatter. Subset, intersection and union defer to the base implementation first and then
 * treat each flag independently. The XML methods persist each flag under its own attribute name.
 */
using System;
using System.Security;
using System.Security.Permissions;

using LANBEREX.Infrastructure.Security;

namespace LANBEREX.Accounting.Interface.Security
{
    [Serializable()]
    public class BillingPlanPermission : BDPrincipalPermission
    {
        /// <summary>
        /// Attribute names for the XML encoding; FromXml looks up each flag by exactly these
        /// strings.
        /// </summary>
        private const string CanViewTabAttribute = "CanViewTab";
        private const string CanReadMatterAttribute = "CanReadMatter";
        private const string CanEditMatterAttribute = "CanEditMatter";
        private const string CanEditGlobalAttribute = "CanEditGlobal";

        private bool _canViewTabAttribute;
        private bool _canReadMatterAttribute;
        private bool _canEditMatterAttribute;
        private bool _canEditGlobalAttribute;

        /// <summary>
        /// Passing true sets all four rights. Passing false leaves them all false, though the
        /// parameterless constructor then grants two of them.
        /// </summary>
        public BillingPlanPermission(bool unrestricted)
            : base("P:Accounting.BillingPlan", unrestricted, new AccountingPermission())
        {
            if (unrestricted)
            {
                this._canViewTabAttribute = this._canEditGlobalAttribute = this._canEditMatterAttribute = this._canReadMatterAttribute = true;
            }
        }

        /// <summary>
        /// this(false) runs first, so afterwards CanViewTab and CanReadMatter are true and both
        /// edit rights are false. A default instance is therefore not empty, which matters for
        /// subset checks against a target that lacks those rights.
        /// </summary>
        public BillingPlanPermission()
            : this(false)
        {
            this._canViewTabAttribute = this._canReadMatterAttribute = true;
        }

        /// <summary>
        /// The setters only store the value and never change Unrestricted.
        /// </summary>
        public bool CanViewTab
        {
            get { return (this._canViewTabAttribute); }
            set { this._canViewTabAttribute = value; }
        }

        public bool CanReadMatter
        {
            get { return (this._canReadMatterAttribute); }
            set { this._canReadMatterAttribute = value; }
        }

        public bool CanEditMatter
        {
            get { return (this._canEditMatterAttribute); }
            set { this._canEditMatterAttribute = value; }
        }

        public bool CanEditGlobal
        {
            get { return (this._canEditGlobalAttribute); }
            set { this._canEditGlobalAttribute = value; }
        }

        /// <summary>
        /// If the base rejects the target, a same-type target must hold every right held here. For
        /// a default instance (view and read) checked against a target with only view, the
        /// CanReadMatter check yields BooleanCheck.False.
        /// </summary>
        public override bool IsSubsetOf(IPermission target)
        {
            if (base.IsSubsetOf(target))
                return true;

            if (!(target is BillingPlanPermission))
                return false;

            int retVal = (int)BooleanCheck.True;

            BillingPlanPermission otherPermission = (BillingPlanPermission)target;
            retVal &= (!this._canViewTabAttribute || otherPermission._canViewTabAttribute) ? (int)BooleanCheck.True : (int)BooleanCheck.False;
            retVal &= (!this._canEditGlobalAttribute || otherPermission._canEditGlobalAttribute) ? (int)BooleanCheck.True : (int)BooleanCheck.False;
            retVal &= (!this._canEditMatterAttribute || otherPermission._canEditMatterAttribute) ? (int)BooleanCheck.True : (int)BooleanCheck.False;
            retVal &= (!this._canReadMatterAttribute || otherPermission._canReadMatterAttribute) ? (int)BooleanCheck.True : (int)BooleanCheck.False;

            return retVal > 0;
        }

        /// <summary>
        /// A null base result is returned unchanged. Otherwise each right is kept only when both
        /// sides grant it: a default instance intersected with an unrestricted one keeps only view
        /// and read.
        /// </summary>
        public override IPermission Intersect(IPermission target)
        {
            BillingPlanPermission retVal = (BillingPlanPermission)base.Intersect(target);

            if (retVal == null)
                return null;

            BillingPlanPermission otherPermission = (BillingPlanPermission)target;

            retVal._canViewTabAttribute = this._canViewTabAttribute && otherPermission._canViewTabAttribute;
            retVal._canEditGlobalAttribute = this._canEditGlobalAttribute && otherPermission._canEditGlobalAttribute;
            retVal._canEditMatterAttribute = this._canEditMatterAttribute && otherPermission._canEditMatterAttribute;
            retVal._canReadMatterAttribute = this._canReadMatterAttribute && otherPermission._canReadMatterAttribute;

            return retVal;
        }

        /// <summary>
        /// This instance's rights are ORed onto the base union result, so a right granted here is
        /// always granted in the result.
        /// </summary>
        public override IPermission Union(IPermission target)
        {
            BillingPlanPermission retVal = (BillingPlanPermission)base.Union(target);

            retVal._canViewTabAttribute = retVal._canViewTabAttribute || this._canViewTabAttribute;
            retVal._canEditGlobalAttribute = retVal._canEditGlobalAttribute || this._canEditGlobalAttribute;
            retVal._canEditMatterAttribute = retVal._canEditMatterAttribute || this._canEditMatterAttribute;
            retVal._canReadMatterAttribute = retVal._canReadMatterAttribute || this._canReadMatterAttribute;

            return retVal;
        }

        /// <summary>
        /// Reconstructs a security object with a specified state from an XML encoding.
        /// </summary>
        /// <param name="e">The XML encoding to use to reconstruct the security object.</param>
        public override void FromXml(SecurityElement e)
        {
            base.FromXml(e);

            // Each missing or malformed attribute sets its flag to false, overriding whatever the
            // constructor granted. A default instance restored from XML without these attributes
            // loses view and read.
            Boolean.TryParse(e.Attribute(CanViewTabAttribute), out this._canViewTabAttribute);
            Boolean.TryParse(e.Attribute(CanEditGlobalAttribute), out this._canEditGlobalAttribute);
            Boolean.TryParse(e.Attribute(CanEditMatterAttribute), out this._canEditMatterAttribute);
            Boolean.TryParse(e.Attribute(CanReadMatterAttribute), out this._canReadMatterAttribute);
        }

        /// <summary>
        /// Creates an XML encoding of the security object and its current state.
        /// </summary>
        public override SecurityElement ToXml()
        {
            // Writes all four flags, so ToXml followed by FromXml restores the same values.
            SecurityElement retVal = base.ToXml();

            retVal.AddAttribute(CanViewTabAttribute, this._canViewTabAttribute.ToString());
            retVal.AddAttribute(CanEditGlobalAttribute, this._canEditGlobalAttribute.ToString());
            retVal.AddAttribute(CanEditMatterAttribute, this._canEditMatterAttribute.ToString());
            retVal.AddAttribute(CanReadMatterAttribute, this._canReadMatterAttribute.ToString());

            return retVal;
        }

    }
}
