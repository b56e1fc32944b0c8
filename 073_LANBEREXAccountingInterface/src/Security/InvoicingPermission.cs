/*
 * Models invoicing rights as seventeen boolean flags on top of BDPrincipalPermission, named
 * "P:Accounting.Invoicing" with a new AccountingPermission. The unrestricted constructor turns
 * every flag on by assigning the fields directly. Only the CanApprove and CanModifyInstallmentPlan
 * setters clear Unrestricted when set to false; the other fifteen properties just store the value.
 * IsSubsetOf, Intersect and Union defer to the base class before combining the flags one at a
 * time. FromXml and ToXml carry every flag as an XML attribute, so a new flag needs a field, an
 * attribute name, the constructor list and a line in each of these five methods.
 */
using System;
using System.Security;
using System.Security.Permissions;
using LANBEREX.Infrastructure.Security;

namespace LANBEREX.Accounting.Interface.Security
{
    [Serializable]
    public class InvoicingPermission : BDPrincipalPermission
    {
        /// <summary>
        /// With false nothing is assigned here, so every flag keeps its default of false and no
        /// setter runs.
        /// </summary>
        public InvoicingPermission(bool unrestricted) : base("P:Accounting.Invoicing", unrestricted, new AccountingPermission()) {
            if (unrestricted)
            {
                // Every flag is in this list, so an unrestricted instance grants all of them.
                // Any flag added to the class has to be added here too if unrestricted
                // should grant it.
                _canView = _canViewWhenActing = _canViewWhenResponsible = _canDraft = _canIssue = _canCancelIssued =
                    _canWriteOff = _canOverrideInvoiceNumber = _canMarkAsApproved = _canApprove =
                        _canMarkAsApprovedWhenActing = _canMarkAsApprovedWhenResponsible = _canMarkAsSent = _canBackDate = _canModifyNote = _canExportAsNonPdf = _canModifyInstallmentPlan = true;
            }
        }

        /// <summary>
        /// The parameterless constructor gives an instance with every flag off.
        /// </summary>
        public InvoicingPermission() : this(false) { }

        #region properties

        /// <summary>
        /// These strings are the stored XML attribute names, and they do not always match the
        /// properties. The two acting and responsible approval flags drop the "For" suffix their
        /// properties carry, and the non-PDF export flag is stored as "CanExportAsNonPDF". Changing
        /// a string makes existing XML load that flag as false.
        /// </summary>
        private const string CanViewAttribute = "CanView";
        private const string CanViewActingAttribute = "CanViewWhenActing";
        private const string CanViewResponsibleAttribute = "CanViewWhenResponsible";
        private const string CanDraftAttribute = "CanDraft";
        private const string CanIssueAttribute = "CanIssue";
        private const string CanCancelIssuedAttribute = "CanCancelIssued";
        private const string CanWriteOffAttribute = "CanWriteOff";
        private const string CanOverrideInvoiceNumberAttribute = "CanOverrideInvoiceNumber";
        private const string CanMarkAsSentAttribute = "CanMarkAsSent";
        private const string CanMarkAsApprovedAttribute = "CanMarkAsApproved";
        private const string CanMarkAsApprovedWhenActingAttribute = "CanMarkAsApprovedWhenActing";
        private const string CanMarkAsApprovedWhenResponsibleAttribute = "CanMarkAsApprovedWhenResponsible";
        private const string CanBackDateAttribute = "CanBackDate";
        private const string CanModifyNoteAttribute = "CanModifyNote";
        private const string CanExportAsNonPDFAttribute = "CanExportAsNonPDF";
        private const string CanApproveAttribute = "CanApprove";
        private const string CanModifyInstallmentPlanAttribute = "CanModifyInstallmentPlan";

        /// <summary>
        /// The constructor and all the overrides read and write these fields directly, bypassing
        /// the property setters and any effect they have on Unrestricted.
        /// </summary>
        private bool _canView;
        private bool _canViewWhenActing;
        private bool _canViewWhenResponsible;
        private bool _canDraft;
        private bool _canIssue;
        private bool _canCancelIssued;
        private bool _canWriteOff;
        private bool _canOverrideInvoiceNumber;
        private bool _canMarkAsSent;
        private bool _canMarkAsApproved;
        private bool _canMarkAsApprovedWhenActing;
        private bool _canMarkAsApprovedWhenResponsible;
        private bool _canBackDate;
        private bool _canModifyNote;
        private bool _canExportAsNonPdf;
        private bool _canApprove;
        private bool _canModifyInstallmentPlan;
        
        /// <summary>
        /// This is a plain flag: setting it, even to false, leaves Unrestricted unchanged.
        /// CanApprove and CanModifyInstallmentPlan below behave differently.
        /// </summary>
        public bool CanView { 
            get => _canView; 
            set => _canView = value;
        }

        public bool CanViewWhenActing
        {
            get => _canViewWhenActing;
            set => _canViewWhenActing = value;
        }

        public bool CanViewWhenResponsible
        {
            get => _canViewWhenResponsible;
            set => _canViewWhenResponsible = value;
        }

        public bool CanDraft {
            get => _canDraft; 
            set => _canDraft = value;
        }

        public bool CanIssue {
            get => _canIssue; 
            set => _canIssue = value;
        }

        public bool CanCancelIssued { 
            get => _canCancelIssued;  
            set => _canCancelIssued = value;
        }

        public bool CanWriteOff {
            get => _canWriteOff; 
            set => _canWriteOff = value;
        }

        public bool CanOverrideInvoiceNumber
        {
            get => _canOverrideInvoiceNumber;
            set => _canOverrideInvoiceNumber = value;
        }

        public bool CanMarkAsSent {
            get => _canMarkAsSent;
            set => _canMarkAsSent = value;
        }

        public bool CanMarkAsApproved {
            get => _canMarkAsApproved;
            set => _canMarkAsApproved = value;
        }

        /// <summary>
        /// Backed by _canMarkAsApprovedWhenActing and stored under the attribute
        /// "CanMarkAsApprovedWhenActing", without the "For" in the property name.
        /// </summary>
        public bool CanMarkAsApprovedWhenActingFor {
            get => _canMarkAsApprovedWhenActing;
            set => _canMarkAsApprovedWhenActing = value;
        }

        public bool CanMarkAsApprovedWhenResponsibleFor {
            get => _canMarkAsApprovedWhenResponsible;
            set => _canMarkAsApprovedWhenResponsible = value;
        }

        public bool CanBackDate
        {
            get => _canBackDate;
            set => _canBackDate = value;
        }

        public bool CanModifyNote
        {
            get => _canModifyNote;
            set => _canModifyNote = value;
        }

        public bool CanExportAsNonPdf
        {
            get => _canExportAsNonPdf;
            set => _canExportAsNonPdf = value;
        }

        /// <summary>
        /// This is one of only two setters here that clear Unrestricted on false, and turning the
        /// flag on again does not restore it. Setting any of the plain flags above to false leaves
        /// an unrestricted instance still reporting Unrestricted.
        /// </summary>
        public bool CanApprove
        {
            get => _canApprove;
            set
            {
                _canApprove = value;
                if (!value)
                {
                    Unrestricted = false;
                }
            }
        }

        /// <summary>
        /// Follows the same rule as CanApprove: false clears Unrestricted, while true only sets the
        /// flag.
        /// </summary>
        public bool CanModifyInstallmentPlan
        {
            get => _canModifyInstallmentPlan;
            set
            {
                _canModifyInstallmentPlan = value;
                if (!value)
                {
                    Unrestricted = false;
                }
            }
        }

        #endregion


        #region overrides 

        /// <summary>
        /// Returns true at once if the base check passes. Otherwise target must be an
        /// InvoicingPermission, since null or another type gives false, and every flag set here
        /// must also be set there. For example, with only CanView and CanDraft set here, a target
        /// holding CanView, CanDraft and CanIssue passes. A target missing CanDraft fails on !true
        /// || false.
        /// </summary>
        public override bool IsSubsetOf(IPermission target)
        {
            if (base.IsSubsetOf(target))
                return true;

            var targetPermission = target as InvoicingPermission;
            if (targetPermission == null)
                return false;

            var result = true;
            result &= ! _canView || targetPermission._canView;
            result &= !_canViewWhenActing || targetPermission._canViewWhenActing;
            result &= !_canViewWhenResponsible || targetPermission._canViewWhenResponsible;
            result &= !_canDraft || targetPermission._canDraft;
            result &= ! _canIssue || targetPermission._canIssue;
            result &= ! _canCancelIssued || targetPermission._canCancelIssued;
            result &= ! _canWriteOff || targetPermission._canWriteOff;
            result &= !_canMarkAsApproved || targetPermission._canMarkAsApproved;
            result &= !_canMarkAsApprovedWhenActing || targetPermission._canMarkAsApprovedWhenActing;
            result &= !_canMarkAsApprovedWhenResponsible || targetPermission._canMarkAsApprovedWhenResponsible;
            result &= !_canMarkAsSent || targetPermission._canMarkAsSent;
            result &= !_canOverrideInvoiceNumber || targetPermission._canOverrideInvoiceNumber;
            result &= !_canBackDate || targetPermission._canBackDate;
            result &= !_canModifyNote || targetPermission._canModifyNote;
            result &= !_canExportAsNonPdf || targetPermission._canExportAsNonPdf;
            result &= !_canApprove || targetPermission._canApprove;
            result &= !_canModifyInstallmentPlan || targetPermission._canModifyInstallmentPlan;

            return result;
        }

        /// <summary>
        /// Each result flag is the AND of both sides. A null base result is returned as is.
        /// Otherwise both the base result and target are cast without a check, so a target of
        /// another type that gets this far throws InvalidCastException.
        /// </summary>
        public override IPermission Intersect(IPermission target)
        {
            var result = (InvoicingPermission)base.Intersect(target);
            if (result == null)
                return null;
            var targetPermission = (InvoicingPermission)target;

            result._canView = _canView && targetPermission._canView;
            result._canViewWhenActing = _canViewWhenActing && targetPermission._canViewWhenActing;
            result._canViewWhenResponsible =
                _canViewWhenResponsible && targetPermission._canViewWhenResponsible;
            result._canDraft = _canDraft && targetPermission._canDraft;
            result._canIssue = _canIssue && targetPermission._canIssue;
            result._canCancelIssued = _canCancelIssued && targetPermission._canCancelIssued;
            result._canWriteOff = _canWriteOff && targetPermission._canWriteOff;
            result._canOverrideInvoiceNumber = _canOverrideInvoiceNumber && targetPermission._canOverrideInvoiceNumber;
            result._canMarkAsApproved = _canMarkAsApproved && targetPermission._canMarkAsApproved;
            result._canMarkAsApprovedWhenActing =
                _canMarkAsApprovedWhenActing && targetPermission._canMarkAsApprovedWhenActing;
            result._canMarkAsApprovedWhenResponsible =
                _canMarkAsApprovedWhenResponsible && targetPermission._canMarkAsApprovedWhenResponsible;
            result._canMarkAsSent = _canMarkAsSent && targetPermission._canMarkAsSent;
            result._canBackDate = _canBackDate && targetPermission._canBackDate;
            result._canModifyNote = _canModifyNote && targetPermission._canModifyNote;
            result._canExportAsNonPdf = _canExportAsNonPdf && targetPermission._canExportAsNonPdf;
            result._canApprove = _canApprove && targetPermission._canApprove;
            result._canModifyInstallmentPlan = _canModifyInstallmentPlan && targetPermission._canModifyInstallmentPlan;

            return result;
        }

        /// <summary>
        /// Starts from the base union and ORs in each flag of this instance, so a flag set on this
        /// side is always set in the result.
        /// </summary>
        public override IPermission Union(IPermission target)
        {
            var result = (InvoicingPermission)base.Union(target);
            result._canView |= _canView;
            result._canViewWhenActing |= _canViewWhenActing;
            result._canViewWhenResponsible |= _canViewWhenResponsible;
            result._canDraft |= _canDraft;
            result._canIssue |= _canIssue;
            result._canCancelIssued |= _canCancelIssued;
            result._canWriteOff |= _canWriteOff;
            result._canOverrideInvoiceNumber |= _canOverrideInvoiceNumber;
            result._canMarkAsApproved |= _canMarkAsApproved;
            result._canMarkAsApprovedWhenActing |= _canMarkAsApprovedWhenActing;
            result._canMarkAsApprovedWhenResponsible |= _canMarkAsApprovedWhenResponsible;
            result._canMarkAsSent |= _canMarkAsSent;
            result._canBackDate |= _canBackDate;
            result._canModifyNote |= _canModifyNote;
            result._canExportAsNonPdf |= _canExportAsNonPdf;
            result._canApprove |= _canApprove;
            result._canModifyInstallmentPlan |= _canModifyInstallmentPlan;

            return result;
        }

        /// <summary>
        /// Assigns the fields directly, so Unrestricted stays as base.FromXml set it. An absent
        /// attribute makes Attribute return null and TryParse then reports false. Any value other
        /// than true or false, in whatever letter case, also reads as false.
        /// </summary>
        public override void FromXml(SecurityElement e)
        {
            base.FromXml(e);

            bool.TryParse(e.Attribute(CanViewAttribute), out _canView);
            bool.TryParse(e.Attribute(CanViewActingAttribute), out _canViewWhenActing);
            bool.TryParse(e.Attribute(CanViewResponsibleAttribute), out _canViewWhenResponsible);
            bool.TryParse(e.Attribute(CanDraftAttribute), out _canDraft);
            bool.TryParse(e.Attribute(CanIssueAttribute), out _canIssue);
            bool.TryParse(e.Attribute(CanCancelIssuedAttribute), out _canCancelIssued);
            bool.TryParse(e.Attribute(CanWriteOffAttribute), out _canWriteOff);
            bool.TryParse(e.Attribute(CanOverrideInvoiceNumberAttribute), out _canOverrideInvoiceNumber);
            bool.TryParse(e.Attribute(CanMarkAsApprovedAttribute), out _canMarkAsApproved);
            bool.TryParse(e.Attribute(CanMarkAsApprovedWhenActingAttribute), out _canMarkAsApprovedWhenActing);
            bool.TryParse(e.Attribute(CanMarkAsApprovedWhenResponsibleAttribute), out _canMarkAsApprovedWhenResponsible);
            bool.TryParse(e.Attribute(CanMarkAsSentAttribute), out _canMarkAsSent);
            bool.TryParse(e.Attribute(CanBackDateAttribute), out _canBackDate);
            bool.TryParse(e.Attribute(CanModifyNoteAttribute), out _canModifyNote);
            bool.TryParse(e.Attribute(CanExportAsNonPDFAttribute), out _canExportAsNonPdf);
            bool.TryParse(e.Attribute(CanApproveAttribute), out _canApprove);
            bool.TryParse(e.Attribute(CanModifyInstallmentPlanAttribute), out _canModifyInstallmentPlan);
        }

        /// <summary>
        /// Writes all seventeen flags as "True" or "False" after the base attributes. The
        /// AddAttribute order differs from the FromXml order, but FromXml looks each attribute up
        /// by name, so the order does not matter when reading.
        /// </summary>
        public override SecurityElement ToXml()
        {
            var result = base.ToXml();

            result.AddAttribute(CanViewAttribute, _canView.ToString());
            result.AddAttribute(CanViewActingAttribute, _canViewWhenActing.ToString());
            result.AddAttribute(CanViewResponsibleAttribute, _canViewWhenResponsible.ToString());
            result.AddAttribute(CanDraftAttribute, _canDraft.ToString());
            result.AddAttribute(CanIssueAttribute, _canIssue.ToString());
            result.AddAttribute(CanCancelIssuedAttribute, _canCancelIssued.ToString());
            result.AddAttribute(CanWriteOffAttribute, _canWriteOff.ToString());
            result.AddAttribute(CanOverrideInvoiceNumberAttribute, _canOverrideInvoiceNumber.ToString());
            result.AddAttribute(CanMarkAsApprovedAttribute, _canMarkAsApproved.ToString());
            result.AddAttribute(CanMarkAsApprovedWhenActingAttribute, _canMarkAsApprovedWhenActing.ToString());
            result.AddAttribute(CanMarkAsApprovedWhenResponsibleAttribute, _canMarkAsApprovedWhenResponsible.ToString());
            result.AddAttribute(CanMarkAsSentAttribute, _canMarkAsSent.ToString());
            result.AddAttribute(CanBackDateAttribute, _canBackDate.ToString());
            result.AddAttribute(CanModifyNoteAttribute, _canModifyNote.ToString());
            result.AddAttribute(CanApproveAttribute, _canApprove.ToString());
            result.AddAttribute(CanExportAsNonPDFAttribute, _canExportAsNonPdf.ToString());
            result.AddAttribute(CanModifyInstallmentPlanAttribute, _canModifyInstallmentPlan.ToString());

            return result;
        }

        #endregion
    }
}
