/*
 * Wraps a matter as an allocation target for matter credits or matter trust, keeping the wrapped
 * AllocationTarget (Inner) pointed at the selected matter. Assigning Matter, whether directly,
 * through Target or through the constructor, updates Inner's matter ID and type and raises
 * notifications for the dependent display properties. The balance properties read the matter's
 * account summary and return values only when the matter is a SummarisedFormattedMatter. AccountID
 * is held locally, not on Inner, and selects which cleared trust account amount
 * AccountClearedTrustBalance returns.
 */
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System.Runtime.Serialization;
using MatterDecorator = LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.MatterDecorator;
using InnerAT = LANBEREX.Accounting.Interface.DataTypes.AllocationTarget;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.DataTypes;


namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    [DataContract]
    public class MatterAllocationTarget : FormattedAllocationTarget
    {
        [DataMember]
        private FormattedMatter matter;

        #region public MatterAllocationTarget()
        public MatterAllocationTarget() : this(null) { }
        #endregion

        #region public MatterAllocationTarget(FormattedMatter matter)

        /// <summary>
        /// The allocation type defaults to MatterCredits.
        /// </summary>
        public MatterAllocationTarget(FormattedMatter target) : this(target, LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypes.MatterCredits)
        {
        }

        public MatterAllocationTarget(FormattedMatter target, LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypes allocationType) : base(new LANBEREX.Accounting.Interface.DataTypes.AllocationTarget())
        {
            this.AllocationTargetType = allocationType;
            // With a null target the Matter setter does nothing, because the field is already
            // null; with a matter it may still replace Inner's type, as described at the setter.
            this.Target = target;
        }
        #endregion


        public override object Target
        {
            get { return this.Matter; }
            // Assigning an object that is not a FormattedMatter throws InvalidCastException.
            set { this.Matter = (FormattedMatter)value; }
        }
		public virtual FormattedMatter Matter
		{
			get
			{
				return this.matter;
			}
			set
			{
				if (this.matter != value)
				{
					this.matter = value;
                    // Clearing the matter also clears Inner.MatterID.
                    this.Inner.MatterID = value == null ? null : value.MatterID;

                    // MatterTrust and MatterCredits are kept as chosen; any other type on Inner,
                    // such as Invoice, is replaced by MatterCredits once a matter is assigned.
                    if (value != null && Inner.AllocationTargetType != LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypes.MatterTrust && Inner.AllocationTargetType != LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypes.MatterCredits)
					    Inner.AllocationTargetType = LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypes.MatterCredits;

                    base.Target = value;
					this.NotifyPropertyChanged("Matter");
                    this.NotifyPropertyChanged("MatterDetails");
                    this.NotifyPropertyChanged("MatterTrustBalance");
                    // The exposed details property is MatterDetails.
                    this.NotifyPropertyChanged("MatterOfficeBalance");
				}
			}
		}

		[DataMember]
		public long? MatterID
		{
			get { return this.Inner.MatterID; }
			private set { this.Inner.MatterID = value; }
		}

        public string MatterDetails
        {
			get
			{
                // The matter is cast to MatterDecorator to read Details, and the result is null
                // when no matter is held.
                return this.matter == null ? null : ((MatterDecorator)this.matter).Details;
			}
		}

        public virtual decimal? MatterOfficeBalance
        {
            get
            {
                // A matter of any other type yields null here rather than zero.
                if (this.Matter != null && this.Matter is SummarisedFormattedMatter)
                    return ((SummarisedFormattedMatter)this.Matter).MatterAccountSummary.OfficeBalance;
                else
                    return null;
            }
        }

        public virtual decimal? MatterTrustBalance
        {
            get
            {
                if (this.Matter != null && this.Matter is SummarisedFormattedMatter)
                    return ((SummarisedFormattedMatter)this.Matter).MatterAccountSummary.TrustBalance;
                else
                    return null;
            }
        }


        long? _accountID;
        /// <summary>
        /// The ID of an account to transfer money to/from.
        /// </summary>
        public virtual long? AccountID
        {
            get { return _accountID; }
            set
            {
                if (_accountID != value)
                {
                    _accountID = value;
                    // This raises TrustAccountAmount and AccountClearedTrustBalance, the latter
                    // being the property that depends on AccountID.
                    this.NotifyPropertyChanged("TrustAccountAmount");
                    this.NotifyPropertyChanged("AccountClearedTrustBalance");
                }
            }
        }

        /// <summary>
        /// Gets the balance of the given account that has cleared funds
        /// </summary>
        public virtual decimal AccountClearedTrustBalance
        {
            get
            {
                // Each missing piece yields zero: no AccountID, no cleared amounts, or no entry
                // for the account. With AccountID 5 and an entry for 5 whose Total is 120, the
                // result is 120; AccountID 6 with no entry gives 0.
                if (!AccountID.HasValue)
                    return decimal.Zero;

                if (ClearedAccountAmounts == null)
                    return decimal.Zero;

                if (ClearedAccountAmounts.ContainsKey(AccountID.Value))
                {
                    return ClearedAccountAmounts[AccountID.Value].Total;
                }

                return decimal.Zero;
            }
        }

        /// <summary>
        /// The value is null unless the matter is a SummarisedFormattedMatter, in which case it is
        /// the summary's ClearedTrustAccountAmounts keyed by account ID.
        /// </summary>
        private System.Collections.Generic.IDictionary<long, Amount> ClearedAccountAmounts
        {
            get
            {
                if (Matter != null && Matter is SummarisedFormattedMatter)
                {
                    return ((SummarisedFormattedMatter)this.Matter).MatterAccountSummary.ClearedTrustAccountAmounts;
                }

                return null;
            }
        }

    }
}
