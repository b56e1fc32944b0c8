/*
 * Wraps a FormattedAccount as an allocation target. Setting the account through Account or Target
 * copies its AccountID into the inner AllocationTarget, clears the matter, disbursement set and
 * invoice IDs, sets the description to the account name and raises change notices. The
 * parameterless constructor passes null, so the inner IDs stay as a new AllocationTarget has them.
 */
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
	[DataContract]
	public class AccountAllocationTarget : FormattedAllocationTarget
	{
		[DataMember] 
		private FormattedAccount account;

		public AccountAllocationTarget()
			: this(null)
		{
		}

		public AccountAllocationTarget(FormattedAccount inner)
			:base(new AllocationTarget())
		{
			this.AllocationTargetType = AllocationTargetTypes.Account;
			if (inner != null)
			{
				// Assigned through the Account setter, so the inner IDs and Description are filled
				// in here as well.
				Account = inner;
			}
			
		}
		/// <summary>
		/// Gets or sets the target object.
		/// </summary>
		public override object Target
		{
			get { return account; }
			set { Account = (FormattedAccount) value; }
		}

		public FormattedAccount Account
		{
			get { return account; }
			set
			{
				// Assigning the same instance does nothing. A null value skips the inner updates
				// but still clears the field, passes null to base.Target and raises the notices,
				// so the old IDs and Description stay in place.
				if (account != value)
				{
					if (value != null)
					{
						this.Inner.MatterID = null;
						this.Inner.AccountID = value.AccountID;
						this.Inner.DisbursementSetID = null;
						this.Inner.InvoiceID = null;
						this.Description = string.Format("{0}", value.AccountName);
						this.Inner.AllocationTargetType = AllocationTargetTypes.Account;
					}
					account = value;
					base.Target = value;
					NotifyPropertyChanged("AllocationTargetType");
					NotifyPropertyChanged("Description");
					NotifyPropertyChanged("Account");
					NotifyPropertyChanged("AccountDisplayName");
				}
			}
		}

		public override string Description
		{
			get { return base.Description; }
			set
			{
				if (base.Description != value)
				{
					base.Description = value;
					NotifyPropertyChanged("Description");
				}
			}
		}
	}
}
