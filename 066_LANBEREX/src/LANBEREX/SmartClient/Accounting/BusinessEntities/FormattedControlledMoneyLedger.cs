/*
 * Wraps a controlled money ledger so that its bank account, matter and client details can be
 * shown, edited and distributed as one item. When the inner ledger is decorated and it has a
 * matter, a FormattedMatter and a DistributionOptions are built from it. The matter and client
 * properties read from that FormattedMatter and fall back to null without it. The
 * IDistributableItem members hold the distribution state and the per-item arguments and errors.
 * The passthrough properties read and write the Account object directly, so any edit made through
 * them changes that account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    public class FormattedControlledMoneyLedger : ControlledMoneyLedgerDecorator, IDistributableItem
    {
        /// <summary>
        /// Set only in OnDecorate, and only when the inner ledger has an accounting matter with a
        /// Matter; otherwise it stays null and every matter-based property returns null.
        /// </summary>
        private FormattedMatter formattedMatter;
        /// <summary>
        /// Built at the same time as formattedMatter, so DistributionOptions is null for a ledger
        /// without a matter.
        /// </summary>
        private DistributionOptions _distroOptions;
        private DistributionProcessStatus _distroStatus;
        /// <summary>
        /// Created empty with the object and exposed by reference through DistributionArgs and
        /// Exceptions, so callers fill them in place rather than replacing them.
        /// </summary>
        private Dictionary<string, object> _distributionArgs = new Dictionary<string, object>();
        private List<Exception> _exceptions = new List<Exception>();

        public FormattedControlledMoneyLedger()
                 : this(new ControlledMoneyLedger() { Ledger = new Ledger(), Account = new Account() }) { }

        public FormattedControlledMoneyLedger(ControlledMoneyLedger inner)
                 : base(inner) { }

        protected override void OnDecorate(ControlledMoneyLedger inner)
        {
            base.OnDecorate(inner);

            // Both levels are checked because FormattedMatter is built from the nested Matter; if
            // either is missing, no matter data or distribution options are set up.
            if (inner.AccountingMatter != null && inner.AccountingMatter.Matter != null)
            {
                formattedMatter = new FormattedMatter(inner.AccountingMatter.Matter);
                _distroOptions = new DistributionOptions(this);
            }
        }

        public virtual string ShortDescription
        {
            // Used by ToString, so this text is also what appears wherever the item is shown as a
            // string.
            get { return string.Format("{0} (BSB: {1} Account: {2})", Inner.Account.BankName, Inner.Account.BankBSB, Inner.Account.BankAccountNumber); }
        }

        public override string ToString()
        {
            return ShortDescription;
        }

        public virtual string MatterNumber
        {
            get { return formattedMatter == null ? null : formattedMatter.MatterNumber; }
        }

        public virtual string MatterDetails
        {
            get { return formattedMatter == null ? null : formattedMatter.Details; }
        }

        public virtual string ClientName
        {
            get { return formattedMatter?.ClientName; }
        }

        public virtual string ClientBillingAddress
        {
            get { return formattedMatter?.BillingContact?.BillingAddress; }
        }

        public virtual string ClientBillingEmail
        {
            get
            {
                // A missing matter, contact or email becomes an empty string here and is dropped
                // by the blank filter below.
                var CCEmails = new string[] { formattedMatter?.BillingContact?.PrimaryEmail ?? string.Empty };

                // Picks the emails of associates whose association name is exactly "CMA Statement
                // Recipient"; with no matter the chain yields null and an empty sequence is used
                // instead.
                var statementRecipientEmails = formattedMatter?.MatterAssociates
                    .Where(ma => ma.AssociationName == "CMA Statement Recipient")
                    .Select(ma => ma.Entity.PrimaryEmail) ?? Enumerable.Empty<string>();

                // Union keeps the primary email first and drops exact duplicates, and blank
                // entries are removed before joining. For example, primary "a@x" with recipients
                // "b@x" and "a@x" gives "a@x,b@x".
                return string.Join(",",
                                    CCEmails
                                      .Union(statementRecipientEmails)
                                      .Where(em => !string.IsNullOrWhiteSpace(em))
                                      .ToArray());
            }
        }

        public virtual string DurationUnitName
        {
            get
            {
                // DurationUnit is a nullable short, so a null unit matches none of these cases and
                // the method returns null.
                if (Account.DurationUnit == (short)(DateUnit.Days))
                {
                    return "Days";
                }
                else if (Account.DurationUnit == (short)(DateUnit.Months))
                {
                    return "Months";
                }
                else if (Account.DurationUnit == (short)(DateUnit.Years))
                {
                    return "Years";
                }

                return null;
            }
        }

        #region Calculated Properties

        /// <summary>
        /// These values are not worked out here; they hold whatever a caller assigns and start at
        /// zero.
        /// </summary>
        public virtual decimal InitialInvestment { get; set; }

        public virtual decimal CurrentBalance { get; set; }

        public virtual decimal PeriodBalance { get; set; }

        public virtual decimal OpeningBalance { get; set; }

        #endregion

        #region IDistributableItem Members

        public object Distributable { get; set; }

        public DistributionProcessStatus DistributionProcessStatus
        {
            get
            {
                return _distroStatus;
            }
            // Assigning the current value again changes nothing and raises no change notification.
            set
            {
                if (_distroStatus != value)
                {
                    _distroStatus = value;
                    NotifyPropertyChanged("DistributionProcessStatus");
                }
            }
        }

        public string StatusMessage { get; set; }

        public DistributionOptions DistributionOptions
        {
            get { return _distroOptions; }
        }

        public IDictionary<string, object> DistributionArgs
        {
            get { return _distributionArgs; }
        }

        public IList<Exception> Exceptions
        {
            get { return _exceptions; }
        }
        #endregion

        #region Account Passthroughs

        public string BankBSBCode
        {
            get { return Account.BankBSB; }
            set { Account.BankBSB = value; }
        }

        public string BankAccountNumber
        {
            get { return Account.BankAccountNumber; }
            set { Account.BankAccountNumber = value; }
        }

        public string BankAccountName
        {
            get { return Account.BankAccountName; }
            set { Account.BankAccountName = value; }
        }

        public string Owner
        {
            get { return Account.Owner; }
            set { Account.Owner = value; }
        }

        public string OwnerAddress
        {
            get { return Account.OwnerAddress; }
            set { Account.OwnerAddress = value; }
        }

        public string FinancialInstitution
        {
            get { return Account.BankName; }
            set { Account.BankName = value; }
        }

        public string FinancialInstitutionAddress
        {
            get { return Account.BankAddress; }
            set { Account.BankAddress = value; }
        }

        /// <summary>
        /// Each passthrough below works on Account, so edits through this wrapper change that
        /// account object itself.
        /// </summary>
        public decimal? OriginalAmount
        {
            get { return Account.OriginalAmount; }
            set { Account.OriginalAmount = value; }
        }

        public DateTime? MaturesOn
        {
            get { return Account.MaturesOn; }
            set { Account.MaturesOn = value; }
        }

        public DateTime? DateOpened
        {
            get { return Account.DateOpened; }
            set { Account.DateOpened = value; }
        }

        public DateTime? InterestPayableFrom
        {
            get { return Account.InterestPayableFrom; }
            set { Account.InterestPayableFrom = value; }
        }

        public int? Duration
        {
            get { return Account.Duration; }
            set { Account.Duration = value; }
        }

        public short? DurationUnit
        {
            get { return Account.DurationUnit; }
            set { Account.DurationUnit = value; }
        }

        public string InterestPayablePeriod
        {
            get { return Account.InterestPayablePeriod; }
            set { Account.InterestPayablePeriod = value; }
        }

        public decimal? InterestRate
        {
            get { return Account.InterestRate; }
            set { Account.InterestRate = value; }
        }

        public string ExpiryAction
        {
            get { return Account.ExpiryAction; }
            set { Account.ExpiryAction = value; }
        }

        public string TaxFileNumber
        {
            get { return Account.TaxFileNumber; }
            set { Account.TaxFileNumber = value; }
        }

        public string Beneficiaries
        {
            get { return Account.Beneficiaries; }
            set { Account.Beneficiaries = value; }
        }

        /// <summary>
        /// Description is stored in the account's Notes field.
        /// </summary>
        public string Description
        {
            get { return Account.Notes; }
            set { Account.Notes = value; }
        }
        #endregion
    }
}
