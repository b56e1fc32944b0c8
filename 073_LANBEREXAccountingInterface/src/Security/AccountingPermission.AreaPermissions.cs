/*
 * Defines accounting permission types, each a set of boolean rights layered on
 * BDPrincipalPermission under a fixed permission name. Every type follows one pattern: a private
 * field and an XML attribute name per right; IsSubsetOf, Union and Intersect that let the base
 * decide first and then combine the rights flag by flag; and ToXml and FromXml that write or read
 * one True/False attribute per right on the base element. The types differ in whether clearing a
 * right resets Unrestricted, whether the set operations go through the setters or the fields, and
 * how a target of another type is treated. PostingPermission alone mirrors setter changes to a
 * parent of its own name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Permissions;
using LANBEREX.Accounting.Interface.Resources;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Security;

namespace LANBEREX.Accounting.Interface.Security
{
    /// <summary>
    /// Right set for posting, reversal, deposit and reconciliation work, combined flag by flag on
    /// top of the base principal permission.
    /// </summary>
    [Serializable]
    public class PostingPermission : BDPrincipalPermission
    {
        private bool _viewTransactions;
        /// <summary>
        /// Public, like PostReversalTransactionsAttribute, while the other attribute names here are
        /// private.
        /// </summary>
        public const string ViewTransactionsAttribute = "ViewTransactions";

        /// <summary>
        /// Each flag has a matching XML attribute name; renaming one breaks reading of stored
        /// permissions.
        /// </summary>
        private bool _postPriorLastReconciledDate;
        private const string PostPriorLastReconciledDateAttribute = "PostPriorLastReconciledDate";

        private bool _postReversalTransactions;
        public const string PostReversalTransactionsAttribute = "PostReversalTransactions";

        private bool _prepareDeposit;
        private const string PrepareDepositAttribute = "PrepareDeposit";

        private bool _bankReconciliation;
        private const string BankReconciliationAttribute = "BankReconciliation";

        private bool _modifyTransactionDate;
        private const string ModifyTransactionDateAttribute = "ModifyTransactionDate";

        private bool _crossJournalPosting;
        private const string CrossJournalPostingAttribute = "CrossJournalPosting";

        /// <summary>
        /// Starts with every right cleared.
        /// </summary>
        public PostingPermission() : this(false) { }

        /// <summary>
        /// Uses the fixed name "P:Accounting.PostingPermission", which the setters check on Parent
        /// before pushing a change upward.
        /// </summary>
        public PostingPermission(bool unrestricted)
            : base("P:Accounting.PostingPermission", false, new AccountingPermission())
        {
            // Assigning through the setters means a false value also clears Unrestricted and
            // reaches the parent.
            ViewTransactions = unrestricted;
            // The base was given false above, whatever the argument, and these setters only ever
            // clear Unrestricted. So true here grants every right but leaves Unrestricted as the
            // base set it.
            PostPriorLastReconciledDate = unrestricted;
            PostReversalTransactions = unrestricted;
            ModifyTransactionDate = unrestricted;
            PrepareDeposit = unrestricted;
            BankReconciliation = unrestricted;
            CrossJournalPosting = unrestricted;
        }

        /// <summary>
        /// Takes the caller's name, with every right cleared.
        /// </summary>
        public PostingPermission(string permissionName)
            : this(permissionName, false)
        {
        }

        /// <summary>
        /// The parent passed to the base is a fresh default PostingPermission, so setter changes
        /// here also flow into that parent.
        /// </summary>
        public PostingPermission(string permissionName, bool unrestricted)
            : base(permissionName, unrestricted, new PostingPermission())
        {
            // Unlike the bool constructor, this one also passes the argument on to the base.
            ViewTransactions = unrestricted;
            PostPriorLastReconciledDate = unrestricted;
            PostReversalTransactions = unrestricted;
            ModifyTransactionDate = unrestricted;
            PrepareDeposit = unrestricted;
            BankReconciliation = unrestricted;
            CrossJournalPosting = unrestricted;
        }

        public bool ViewTransactions
        {
            get { return _viewTransactions; }
            set
            {
                _viewTransactions = value;
                // Clearing any single right drops the unrestricted state, so a partial grant is
                // never reported as full access.
                if (!value) Unrestricted = false;

                // Only a parent carrying the posting name is cast and updated; any other parent
                // keeps its own flags.
                if (Parent != null && Parent.PermissionName == "P:Accounting.PostingPermission")
                    ((PostingPermission)Parent).ViewTransactions = value;
            }
        }

        public bool PostPriorLastReconciledDate
        {
            get { return _postPriorLastReconciledDate; }
            set
            {
                _postPriorLastReconciledDate = value;
                if (!value) Unrestricted = false;

                // The parent's own setter repeats this step, so a change keeps climbing for as
                // long as each level's parent carries the posting name.
                if (Parent != null && Parent.PermissionName == "P:Accounting.PostingPermission")
                    ((PostingPermission)Parent).PostPriorLastReconciledDate = value;
            }
        }

        public bool PostReversalTransactions
        {
            get { return _postReversalTransactions; }
            set
            {
                _postReversalTransactions = value;
                if (!value) Unrestricted = false;

                if (Parent != null && Parent.PermissionName == "P:Accounting.PostingPermission")
                    ((PostingPermission)Parent).PostReversalTransactions = value;
            }
        }

        public bool PrepareDeposit
        {
            get { return _prepareDeposit; }
            set
            {
                _prepareDeposit = value;
                if (!value) Unrestricted = false;

                if (Parent != null && Parent.PermissionName == "P:Accounting.PostingPermission")
                    ((PostingPermission)Parent).PrepareDeposit = value;
            }
        }

        public bool CrossJournalPosting
        {
            get { return _crossJournalPosting; }
            set
            {
                _crossJournalPosting = value;
                if (!value) Unrestricted = false;

                if (Parent != null && Parent.PermissionName == "P:Accounting.PostingPermission")
                    ((PostingPermission)Parent).CrossJournalPosting = value;
            }
        }

        public bool BankReconciliation
        {
            get { return _bankReconciliation; }
            set
            {
                _bankReconciliation = value;
                if (!value) Unrestricted = false;

                if (Parent != null && Parent.PermissionName == "P:Accounting.PostingPermission")
                    ((PostingPermission)Parent).BankReconciliation = value;
            }
        }

        public bool ModifyTransactionDate
        {
            get { return _modifyTransactionDate; }
            set
            {
                _modifyTransactionDate = value;
                if (!value) Unrestricted = false;

                if (Parent != null && Parent.PermissionName == "P:Accounting.PostingPermission")
                    ((PostingPermission)Parent).ModifyTransactionDate = value;
            }
        }

        /// <summary>
        /// Returns true when every right held here is also held by the target; a null target is
        /// never a superset.
        /// </summary>
        public override bool IsSubsetOf(IPermission target)
        {
            // Tested before the base call, so the base never sees null. Example: holding only
            // PrepareDeposit is a subset of a target holding PrepareDeposit and
            // BankReconciliation, but not of one holding only BankReconciliation.
            if (target == null)
                return false;

            // The base check decides first, so the flags below are compared only when it fails.
            if (base.IsSubsetOf(target)) return true;

            // Any target that is not a PostingPermission throws InvalidCastException here, not
            // false.
            var pp = (PostingPermission)target;

            // ViewTransactions takes no part in this comparison, Union, Intersect or the XML
            // attributes.
            return
                (pp._postPriorLastReconciledDate || !_postPriorLastReconciledDate) &&
                (pp._postReversalTransactions || !_postReversalTransactions) &&
                (pp._prepareDeposit || !_prepareDeposit) &&
                (pp._bankReconciliation || !_bankReconciliation) &&
                (pp._crossJournalPosting || !_crossJournalPosting) &&
                (pp._modifyTransactionDate || !_modifyTransactionDate)
            ;
        }

        /// <summary>
        /// Example: PrepareDeposit only here and BankReconciliation only in the target gives a
        /// result holding both, provided the base returns a PostingPermission.
        /// </summary>
        public override IPermission Union(IPermission target)
        {
            // The base result is cast, so it must be a PostingPermission for the flag merge below.
            var u = (PostingPermission)base.Union(target);

            // Each right is OR-ed: held in either operand gives held in the result.
            u.PostPriorLastReconciledDate |= _postPriorLastReconciledDate;
            // Each compound assignment runs the setter. So a right that is false on both sides
            // also clears u's Unrestricted, and it is pushed to u's parent when that parent
            // carries the posting name.
            u.PostReversalTransactions |= _postReversalTransactions;
            u.PrepareDeposit |= _prepareDeposit;
            u.BankReconciliation |= _bankReconciliation;
            u.CrossJournalPosting |= _crossJournalPosting;
            u.ModifyTransactionDate |= _modifyTransactionDate;

            return u;
        }

        /// <summary>
        /// Returns null for a null target; otherwise AND-s each right when the base gives no
        /// result.
        /// </summary>
        public override IPermission Intersect(IPermission target)
        {
            if (target == null)
                return null;

            // A non-null base result of another type throws InvalidCastException at this cast.
            PostingPermission inter = (PostingPermission)base.Intersect(target);

            // Flags are combined only when the base intersection is null; a non-null base result
            // is returned as it stands.
            if (inter == null)
            {
                if (inter == null)
                    inter = new PostingPermission();

                // Only a non-null target gets here; one that is not a PostingPermission throws
                // InvalidCastException.
                var p = (PostingPermission)target;

                // These go through the setters, so any right that ends false also clears inter's
                // Unrestricted. Example: this holding PrepareDeposit and BankReconciliation,
                // against a target holding only BankReconciliation, leaves just
                // BankReconciliation.
                inter.PostPriorLastReconciledDate = _postPriorLastReconciledDate && p._postPriorLastReconciledDate;
                inter.PostReversalTransactions = _postReversalTransactions && p._postReversalTransactions;
                inter.PrepareDeposit = _prepareDeposit && p._prepareDeposit;
                inter.BankReconciliation = _bankReconciliation && p._bankReconciliation;
                inter.CrossJournalPosting = _crossJournalPosting && p._crossJournalPosting;
                inter.ModifyTransactionDate = _modifyTransactionDate && p._modifyTransactionDate;
            }

            // The result is either the base's own result, untouched, or the flag-combined new
            // permission. The new one always carries the default posting name, whatever names the
            // operands had.
            return inter;
        }

        /// <summary>
        /// A missing or unparsable attribute leaves the flag false, since TryParse writes false on
        /// failure.
        /// </summary>
        public override void FromXml(SecurityElement e)
        {
            base.FromXml(e);

            // Writes the fields directly, so Unrestricted and the parent are not touched while
            // loading.
            bool.TryParse(e.Attribute(PostPriorLastReconciledDateAttribute), out _postPriorLastReconciledDate);
            bool.TryParse(e.Attribute(PostReversalTransactionsAttribute), out _postReversalTransactions);
            bool.TryParse(e.Attribute(PrepareDepositAttribute), out _prepareDeposit);
            bool.TryParse(e.Attribute(BankReconciliationAttribute), out _bankReconciliation);
            bool.TryParse(e.Attribute(CrossJournalPostingAttribute), out _crossJournalPosting);
            bool.TryParse(e.Attribute(ModifyTransactionDateAttribute), out _modifyTransactionDate);
        }

        public override SecurityElement ToXml()
        {
            // The six rights are added beside whatever attributes the base wrote, under the same
            // names FromXml reads.
            SecurityElement e = base.ToXml();

            // Values are written as "True"/"False", which bool.TryParse reads back.
            e.AddAttribute(PostPriorLastReconciledDateAttribute, _postPriorLastReconciledDate.ToString());
            e.AddAttribute(PostReversalTransactionsAttribute, _postReversalTransactions.ToString());
            e.AddAttribute(PrepareDepositAttribute, _prepareDeposit.ToString());
            e.AddAttribute(BankReconciliationAttribute, _bankReconciliation.ToString());
            e.AddAttribute(CrossJournalPostingAttribute, _crossJournalPosting.ToString());
            e.AddAttribute(ModifyTransactionDateAttribute, _modifyTransactionDate.ToString());

            return e;
        }

        /// <summary>
        /// For example, a default-named permission holding only View and Prepare Deposit gives
        /// "P:Accounting.PostingPermission View, Prepare Deposit".
        /// </summary>
        public override string ToString()
        {
            // Only granted rights are listed; with none, the text is the permission name and a
            // trailing space.
            return string.Format(
                "{0} {1}",
                PermissionName,
                string.Join(
                    ", ",
                    new string[] {
                        ViewTransactions ? "View" : null,
                        PostPriorLastReconciledDate ? "Post Prior to Last Reconciled Date" : null,
                        PostReversalTransactions ? "Post Reversal Transactions" : null,
                        PrepareDeposit ? "Prepare Deposit" : null,
                        BankReconciliation ? "Bank Reconciliation" : null,
                        CrossJournalPosting ? "Cross-Journal Posting" : null,
                        ModifyTransactionDate ? "Modify Transaction Date" : null
                    }.Where(s => s != null).ToArray()
                )
            );
        }
    }

    /// <summary>
    /// Rights for viewing and changing security templates.
    /// </summary>
    [Serializable]
    public class SecurityTemplatePermission : BDPrincipalPermission
    {
        /// <summary>
        /// Starts with both rights cleared.
        /// </summary>
        public SecurityTemplatePermission() : this(false) { }

        public SecurityTemplatePermission(bool unrestricted)
            : base("P:Accounting.SecurityTemplate", unrestricted, new AccountingPermission())
        {
            // The fields are set directly, so Unrestricted stays as it was passed to the base.
            // PostingPermission and TrustAccountingPermission differ: their setters clear it on
            // false.
            _canView = _canModifyAll = unrestricted;
        }

        private bool _canView;
        private const string CanViewAttribute = "CanView";

        private bool _canModifyAll;
        /// <summary>
        /// The stored attribute is "ModifyAll", not the property name; FromXml and ToXml both use
        /// this constant.
        /// </summary>
        private const string CanModifyAllAttribute = "ModifyAll";

        public bool CanView
        {
            get { return _canView; }
            // Unlike CanModifyAll, clearing CanView leaves Unrestricted as it is.
            set { _canView = value; }
        }

        public bool CanModifyAll
        {
            get { return _canModifyAll; }
            set
            {
                _canModifyAll = value;
                if (!value)
                    Unrestricted = false;
            }
        }

        public override bool IsSubsetOf(IPermission target)
        {
            // No null check comes first here. If the base returns false for null, the type test
            // below then gives false.
            if (base.IsSubsetOf(target))
                return true;

            // A target of another type is never a superset, unlike PostingPermission, which casts
            // and throws.
            if (!(target is SecurityTemplatePermission))
                return false;

            // Example: CanView alone here is a subset of a target with CanView and CanModifyAll,
            // while CanModifyAll here is not covered by a target with only CanView.
            return
                (!_canView || ((SecurityTemplatePermission)target)._canView) &&
                (!_canModifyAll || ((SecurityTemplatePermission)target)._canModifyAll);
        }

        public override IPermission Intersect(IPermission target)
        {
            // Unlike PostingPermission, a null base result is returned as null rather than built
            // from the flags.
            var i = (SecurityTemplatePermission)base.Intersect(target);

            if (i == null)
                return null;

            // Cast after the null check; assumes the base returns non-null only for a matching
            // type.
            var s = (SecurityTemplatePermission)target;

            // Fields are written directly, so the result's Unrestricted is left as the base
            // produced it.
            i._canView = _canView && s._canView;
            i._canModifyAll = _canModifyAll && s._canModifyAll;

            return i;
        }

        public override IPermission Union(IPermission target)
        {
            // The base result must be a SecurityTemplatePermission or this cast throws. The rights
            // are then OR-ed into it field by field, without touching Unrestricted.
            var u = (SecurityTemplatePermission)base.Union(target);

            u._canView |= _canView;
            u._canModifyAll |= _canModifyAll;

            return u;
        }

        public override void FromXml(SecurityElement e)
        {
            base.FromXml(e);

            bool.TryParse(e.Attribute(CanViewAttribute), out _canView);
            bool.TryParse(e.Attribute(CanModifyAllAttribute), out _canModifyAll);
        }

        public override SecurityElement ToXml()
        {
            var e = base.ToXml();

            e.AddAttribute(CanViewAttribute, _canView.ToString());
            e.AddAttribute(CanModifyAllAttribute, _canModifyAll.ToString());

            return e;
        }
    }

    /// <summary>
    /// Right to edit supplier bank details.
    /// </summary>
    [Serializable]
    public class SuppliersPermission : BDPrincipalPermission
    {
        public SuppliersPermission(bool unrestricted)
            : base("P:Accounting.Suppliers", unrestricted, new AccountingPermission())
        {
            // With false, the flag keeps its field default of false; the parameterless constructor
            // below sets it afterwards.
            if (unrestricted)
                _canEditBankDetailsAttribute = true;
        }

        /// <summary>
        /// The default constructor grants bank detail editing even though it passes unrestricted
        /// false.
        /// </summary>
        public SuppliersPermission() : this(false)
        {
            // Runs after this(false) has finished, so it overrides the false left by that chain.
            _canEditBankDetailsAttribute = true;
        }

        private bool _canEditBankDetailsAttribute;
        private const string CanEditBankDetailsAttribute = "CanEditBankDetails";

        public bool CanEditBankDetails
        {
            get { return _canEditBankDetailsAttribute; }
            // Clearing this flag does not reset Unrestricted.
            set { _canEditBankDetailsAttribute = value; }
        }

        public override bool IsSubsetOf(IPermission target)
        {
            if (base.IsSubsetOf(target))
                return true;

            // Null or another type gives false, once the base has not already returned true.
            if (!(target is SuppliersPermission))
                return false;

            return
                (!_canEditBankDetailsAttribute || ((SuppliersPermission)target)._canEditBankDetailsAttribute);
        }

        public override IPermission Intersect(IPermission target)
        {
            var i = (SuppliersPermission)base.Intersect(target);

            if (i == null)
                return null;

            var s = (SuppliersPermission)target;

            // Example: true here and false in the target leaves the result without bank detail
            // editing.
            i._canEditBankDetailsAttribute = _canEditBankDetailsAttribute && s._canEditBankDetailsAttribute;

            return i;
        }

        public override IPermission Union(IPermission target)
        {
            var u = (SuppliersPermission)base.Union(target);

            // OR-ed on the field, so Unrestricted on the result is left as the base made it.
            u._canEditBankDetailsAttribute |= _canEditBankDetailsAttribute;

            return u;
        }

        public override void FromXml(SecurityElement e)
        {
            base.FromXml(e);

            // A missing attribute reads as false, overriding the true that the parameterless
            // constructor set.
            bool.TryParse(e.Attribute(CanEditBankDetailsAttribute), out _canEditBankDetailsAttribute);
        }

        public override SecurityElement ToXml()
        {
            var e = base.ToXml();
            e.AddAttribute(CanEditBankDetailsAttribute, _canEditBankDetailsAttribute.ToString());
            return e;
        }
    }

    /// <summary>
    /// Trust-fund rights; every setter clears Unrestricted when a right is removed.
    /// </summary>
    [Serializable]
    public class TrustAccountingPermission : BDPrincipalPermission
    {
        public TrustAccountingPermission() : this(false) { }

        public TrustAccountingPermission(bool unrestricted)
            : base("P:Accounting.TrustAccounting", unrestricted, new AccountingPermission())
        {
            // These run after the base was given the same flag. True leaves Unrestricted as the
            // base set it, and false clears it again through the setters.
            RetainFunds = unrestricted;
            DrawProtected = unrestricted;
            AdjustProtected = unrestricted;
            RecordMatterOverdraw = unrestricted;
        }

        private bool _retainFunds;
        private const string RetainFundsAttribute = "RetainFunds";

        private bool _drawProtected;
        private const string DrawProtectedAttribute = "DrawProtected";

        private bool _adjustProtected;
        private const string AdjustProtectedAttribute = "AdjustProtected";

        private bool _recordMatterOverdraw;
        private const string RecordMatterOverdrawAttribute = "RecordMatterOverdraw";

        /// <summary>
        /// Setting a right back to true never restores Unrestricted, even when all four rights end
        /// up true.
        /// </summary>
        public bool RetainFunds
        {
            get { return _retainFunds; }
            set
            {
                _retainFunds = value;
                if (!value) Unrestricted = false;
            }
        }

        public bool DrawProtected
        {
            get { return _drawProtected; }
            set
            {
                _drawProtected = value;
                if (!value) Unrestricted = false;
            }
        }

        public bool AdjustProtected
        {
            get { return _adjustProtected; }
            set
            {
                _adjustProtected = value;
                if (!value) Unrestricted = false;
            }
        }

        public bool RecordMatterOverdraw
        {
            get { return _recordMatterOverdraw; }
            set
            {
                _recordMatterOverdraw = value;
                if (!value) Unrestricted = false;
            }
        }

        public override bool IsSubsetOf(IPermission target)
        {
            if (base.IsSubsetOf(target))
                return true;

            // Null or another type gives false here rather than throwing.
            if (!(target is TrustAccountingPermission))
                return false;

            // Example: holding RetainFunds and DrawProtected is a subset of a target holding all
            // four rights, but not of one lacking DrawProtected.
            return
                (!_retainFunds || ((TrustAccountingPermission)target)._retainFunds) &&
                (!_drawProtected || ((TrustAccountingPermission)target)._drawProtected) &&
                (!_adjustProtected || ((TrustAccountingPermission)target)._adjustProtected) &&
                (!_recordMatterOverdraw || ((TrustAccountingPermission)target)._recordMatterOverdraw);
        }

        public override IPermission Intersect(IPermission target)
        {
            var i = (TrustAccountingPermission)base.Intersect(target);

            if (i == null)
                return null;

            var s = (TrustAccountingPermission)target;

            // Fields are written directly, bypassing the setters, so unlike
            // PostingPermission.Intersect a right ending false does not clear the result's
            // Unrestricted.
            i._retainFunds = _retainFunds && s._retainFunds;
            i._drawProtected = _drawProtected && s._drawProtected;
            i._adjustProtected = _adjustProtected && s._adjustProtected;
            i._recordMatterOverdraw = _recordMatterOverdraw && s._recordMatterOverdraw;

            return i;
        }

        public override IPermission Union(IPermission target)
        {
            var u = (TrustAccountingPermission)base.Union(target);

            // A direct field OR, with the same effect on Unrestricted as in Intersect.
            u._retainFunds |= _retainFunds;
            u._drawProtected |= _drawProtected;
            u._adjustProtected |= _adjustProtected;
            u._recordMatterOverdraw |= _recordMatterOverdraw;

            return u;
        }

        public override void FromXml(SecurityElement e)
        {
            base.FromXml(e);

            // The fields are written straight from the attributes, so loading never resets
            // Unrestricted.
            bool.TryParse(e.Attribute(RetainFundsAttribute), out _retainFunds);
            bool.TryParse(e.Attribute(DrawProtectedAttribute), out _drawProtected);
            bool.TryParse(e.Attribute(AdjustProtectedAttribute), out _adjustProtected);
            bool.TryParse(e.Attribute(RecordMatterOverdrawAttribute), out _recordMatterOverdraw);
        }

        public override SecurityElement ToXml()
        {
            var e = base.ToXml();

            e.AddAttribute(RetainFundsAttribute, _retainFunds.ToString());
            e.AddAttribute(DrawProtectedAttribute, _drawProtected.ToString());
            e.AddAttribute(AdjustProtectedAttribute, _adjustProtected.ToString());
            e.AddAttribute(RecordMatterOverdrawAttribute, _recordMatterOverdraw.ToString());

            return e;
        }

        public override string ToString()
        {
            // Uses a fixed label rather than PermissionName and joins with "; ". Example: holding
            // RetainFunds and RecordMatterOverdraw gives "Trust Accounting Permission: Retain
            // Trust Funds; Record Matter Overdraw".
            List<string> strArr = new List<string>();
            if (RetainFunds)
                strArr.Add("Retain Trust Funds");
            if (DrawProtected)
                strArr.Add("Draw Protected Trust Funds");
            if (AdjustProtected)
                strArr.Add("Adjust Protected Trust Funds");
            if (RecordMatterOverdraw)
                strArr.Add("Record Matter Overdraw");

            // With no rights held, the text ends after the colon.
            return $"Trust Accounting Permission: {string.Join("; ", strArr.ToArray())}";
        }
    }

    /// <summary>
    /// Rights over time and work entries; the setters never touch Unrestricted, and instances
    /// always start restricted.
    /// </summary>
    [Serializable]
    public sealed class WorkItemEntryPermission : BDPrincipalPermission
    {
        /// <summary>
        /// No constructor takes a flag, so all six rights start false as field defaults.
        /// </summary>
        public WorkItemEntryPermission() : base("P:Accounting.WorkItemEntry", false, new AccountingPermission()) { }

        private bool _manageOthersEntries;
        public bool ManageOthersEntries
        {
            get { return _manageOthersEntries; }
            set { _manageOthersEntries = value; }
        }
        private const string ManageOthersEntriesAttribute = "ManageOthersEntries";

        private bool _setCustomBillingRate;
        public bool SetCustomBillingRate
        {
            get { return _setCustomBillingRate; }
            set { _setCustomBillingRate = value; }
        }
        /// <summary>
        /// The attribute text is plural while the property is singular; stored XML depends on the
        /// attribute text.
        /// </summary>
        private const string SetCustomBillingRatesAttribute = "SetCustomBillingRates";

        private bool _allowWriteOffEntries;
        public bool AllowWriteOffEntries
        {
            get { return _allowWriteOffEntries; }
            set { _allowWriteOffEntries = value; }
        }
        private const string AllowWriteOffEntriesAttribute = "AllowWriteOffEntries";

        private bool _setCustomTaxAmount;
        public bool SetCustomTaxAmount
        {
            get { return _setCustomTaxAmount; }
            set { _setCustomTaxAmount = value; }
        }
        private const string SetCustomTaxAmountAttribute = "SetCustomTaxAmount";

        private bool _changeTaxCode;
        public bool ChangeTaxCode
        {
            get { return _changeTaxCode; }
            set { _changeTaxCode = value; }
        }
        private const string ChangeTaxCodeAttribute = "ChangeTaxCode";

        private bool _loadFromBackup;
        public bool LoadFromBackup
        {
            get { return _loadFromBackup; }
            set { _loadFromBackup = value; }
        }
        private const string LoadFromBackupAttribute = "LoadFromBackup";

        public override bool IsSubsetOf(IPermission target)
        {
            if (base.IsSubsetOf(target))
                return true;

            // Null or another type gives false instead of throwing.
            if (!(target is WorkItemEntryPermission))
                return false;

            var t = (WorkItemEntryPermission)target;

            // Example: holding ManageOthersEntries and ChangeTaxCode is a subset of a target
            // holding those two plus LoadFromBackup, but not of one holding only ChangeTaxCode.
            return
                (!_manageOthersEntries || t._manageOthersEntries) &&
                (!_setCustomBillingRate || t._setCustomBillingRate) &&
                (!_allowWriteOffEntries || t._allowWriteOffEntries) &&
                (!_setCustomTaxAmount || t._setCustomTaxAmount) &&
                (!_changeTaxCode || t._changeTaxCode) &&
                (!_loadFromBackup || t._loadFromBackup);
        }

        public override IPermission Intersect(IPermission target)
        {
            // As in the other non-posting types, a null base result is returned as null and no
            // flags are combined.
            var i = (WorkItemEntryPermission)base.Intersect(target);

            if (i == null)
                return null;

            var t = (WorkItemEntryPermission)target;

            // Example: LoadFromBackup true here and false in the target ends false on the result.
            i._manageOthersEntries = _manageOthersEntries && t._manageOthersEntries;
            i._setCustomBillingRate = _setCustomBillingRate && t._setCustomBillingRate;
            i._allowWriteOffEntries = _allowWriteOffEntries && t._allowWriteOffEntries;
            i._setCustomTaxAmount = _setCustomTaxAmount && t._setCustomTaxAmount;
            i._changeTaxCode = _changeTaxCode && t._changeTaxCode;
            i._loadFromBackup = _loadFromBackup && t._loadFromBackup;

            return i;
        }

        public override IPermission Union(IPermission target)
        {
            // The base result is cast without a type test, so it has to be a
            // WorkItemEntryPermission.
            var u = (WorkItemEntryPermission)base.Union(target);

            u._manageOthersEntries |= _manageOthersEntries;
            u._setCustomBillingRate |= _setCustomBillingRate;
            u._allowWriteOffEntries |= _allowWriteOffEntries;
            u._setCustomTaxAmount |= _setCustomTaxAmount;
            u._changeTaxCode |= _changeTaxCode;
            u._loadFromBackup |= _loadFromBackup;

            return u;
        }

        public override void FromXml(SecurityElement e)
        {
            base.FromXml(e);

            // Each attribute read here matches one that ToXml writes, so a round trip keeps all
            // six rights.
            bool.TryParse(e.Attribute(ManageOthersEntriesAttribute), out _manageOthersEntries);
            bool.TryParse(e.Attribute(SetCustomBillingRatesAttribute), out _setCustomBillingRate);
            bool.TryParse(e.Attribute(AllowWriteOffEntriesAttribute), out _allowWriteOffEntries);
            bool.TryParse(e.Attribute(SetCustomTaxAmountAttribute), out _setCustomTaxAmount);
            bool.TryParse(e.Attribute(ChangeTaxCodeAttribute), out _changeTaxCode);
            bool.TryParse(e.Attribute(LoadFromBackupAttribute), out _loadFromBackup);
        }

        public override SecurityElement ToXml()
        {
            var e = base.ToXml();
            
            e.AddAttribute(ManageOthersEntriesAttribute, _manageOthersEntries.ToString());
            e.AddAttribute(SetCustomBillingRatesAttribute, _setCustomBillingRate.ToString());
            e.AddAttribute(AllowWriteOffEntriesAttribute, _allowWriteOffEntries.ToString());
            e.AddAttribute(SetCustomTaxAmountAttribute, _setCustomTaxAmount.ToString());
            e.AddAttribute(ChangeTaxCodeAttribute, _changeTaxCode.ToString());
            e.AddAttribute(LoadFromBackupAttribute, _loadFromBackup.ToString());
            
            return e;
        }
    }
}
