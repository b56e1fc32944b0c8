/*
 * Wraps a work item entry so that edits to units, duration, rate, tax code, tax and adjustments
 * keep duration, units, rate, tax and totals in step, and refuses status changes once an entry is
 * drafted or billed. The constructor reads the accounting configuration and tax code definitions
 * from the work item and builds the total and tax functions, and OnDecorate then seeds the
 * editable rate from the wrapped entry. Property setters feed CalculateTime, CalculateUnits and
 * CalculateAdjustedTotal, which lead into CalculateTaxAndTotal and CalculateTotal, where the
 * stored Rate, Total and Tax are rewritten. The file also holds a tag wrapper ordered by
 * description and a small rate holder shown by its display name.
 */
using System;
using System.Data.SqlTypes;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.Runtime.Serialization;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using System.Linq;
using System.Linq.Expressions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Accounting.Library.Expressions;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
	[DataContract]
	public class FormattedWorkItemEntry : WorkItemEntryDecorator
	{
		#region Public Constructors

		/// <summary>
		/// Wraps a new empty entry; the null check on workItem in the chained constructor still
		/// applies.
		/// </summary>
		public FormattedWorkItemEntry(WorkItem workItem)
			: this(new WorkItemEntry(), workItem)
		{
		}

		public FormattedWorkItemEntry(WorkItemEntry inner, WorkItem workItem)
			: base(inner)
		{
			this.workItem = workItem;

			if (this.workItem == null)
				throw new ArgumentNullException(nameof(workItem));

			// The configuration is looked up by key in the root work item's items, and
			// construction fails if it is not there.
			config = workItem.RootWorkItem.Items.Get<AccountingConfig>("WorkItemItemNames.AccountingConfig");
			if (config == null)
				throw new InvalidOperationException("Cannot obtain AccountingConfig from WorkItem.");

			// Every entry starts tax-exclusive, so EditRate is the ex-tax rate until
			// IsTaxInclusive is switched on.
			isTaxInclusive = false;

			// Tax code definitions are fetched once per construction and captured by both tax
			// functions below.
			var taxCodeDefinitions = workItem.Services.Get<IAccountingClientService>().FindTaxCodeDefinitions();
			itemExTaxTotalExpr = WorkItemEntryExpressions.ExTaxTotal(config.MinutesPerUnit);
			// From its use in Rate and CalculateTaxAndTotal, itemTaxFunc gives the tax to add to
			// an ex-tax amount, while itemTaxComponentFunc gives the tax contained in a
			// tax-inclusive amount.
			itemTaxFunc = AccountingExpressions.Tax(taxCodeDefinitions, config.CalculateTaxOnTotal);
			itemTaxComponentFunc = AccountingExpressions.TaxComponent(taxCodeDefinitions, config.CalculateTaxOnTotal);
		}

		#endregion

		protected override void OnDecorate(WorkItemEntry inner)
		{
			base.OnDecorate(inner);

			// Reset so that the first CalculateTotal after decorating raises no TotalAmount change
			// notifications.
			hasInitted = false;

			if (IsTaxInclusive)
			{
				// Timed fees express the inclusive rate per hour. For example, Total 100 plus Tax
				// 10 over 10 units is 11 per unit, and with 6 minutes per unit the ratio is 60 / 6
				// = 10, giving an EditRate of 110.
				if (inner.WorkItemTypeID == (short)WorkItemType.TimedFee)
				{
					var taxInclRate = inner.Total + inner.Tax;
					// A missing unit count is treated as one unit, so the whole inclusive amount
					// becomes the rate.
					var totalTaxInclUnits = (decimal)(inner.Units ?? 1);
					var taxInclMinutesRate = taxInclRate / totalTaxInclUnits;
					var ratio = (decimal)(60 / config.MinutesPerUnit);
					editRate = taxInclMinutesRate * ratio;
				}
				else
				{
					// Other types keep the inclusive rate per unit, so 110 over 2 units gives 55.
					var taxInclRate = inner.Total + inner.Tax;
					var totalTaxInclUnits = (decimal)(inner.Units ?? 1);
					editRate = taxInclRate / totalTaxInclUnits;
				}
			}
			else
			{
				editRate = inner.Rate;
			}

			// A rate counts as custom only for an entry that already has a non-zero EntryID and a
			// Rate.
			customRateSet = EntryID != 0 && Rate != null;

			if (inner.Employee != null)
				formattedEmployee = new FormattedEmployee(inner.Employee);

			if (inner.Matter != null)
				formattedMatter = new FormattedMatter(inner.Matter);

			if (inner.BillingStage != null)
				_billingStage = new UIMatterBillingStage(inner.BillingStage);

			// Every type other than a timed fee is billed as itemised.
			if (WorkItemTypeID != (short)WorkItemType.TimedFee)
				BillAsItemised = true;
		}

		protected override void OnEditEnded()
		{
			base.OnEditEnded();
			// Errors recorded by the status setters are cleared once editing ends.
			ClearErrors();
		}

		#region Entry Properties
		#region Overridden

		public virtual FormattedMatter Matter
		{
			get => formattedMatter;
			set
			{
				if (! Equals(formattedMatter, value))
				{
					NotifyPropertyChanging(nameof(Matter));

					formattedMatter = value;
					// The base entry also gets the matching MatterID; a null matter clears both.
					base.Matter = value?.Inner;       //< here we have to assign Infrastructure.Domain.Matter, not FormattedMatter.
					base.MatterID = value?.Inner.MatterID;

					if (formattedMatter != null)
					{
						#region Validate taxfree Matters

						var taxFreeProperty = formattedMatter.GetMatterProperty(MatterPropertyID.MatterTaxFree);
						var isTaxFree = taxFreeProperty?.PropertyValue.BooleanValue ?? false;
						// A tax-free matter takes the default tax-free code, or 1 if none is
						// configured. Otherwise the existing code is kept, falling back to the
						// default taxable code and then 1. Writing to base skips this class's
						// TaxCode setter, so nothing is recalculated here.
						base.TaxCode = (short)(isTaxFree ? (config.DefaultTaxFreeCodeID ?? 1) : (base.TaxCode ?? config.DefaultTaxableCodeID ?? 1));

						#endregion

						var dontBillMatterProperty = formattedMatter.GetMatterProperty(MatterPropertyID.MatterNonBillable);
						// A non-billable matter forces NonBillable through the base setter, so the
						// drafted or billed guard in this class's BillingStatus setter is not
						// consulted.
						if (dontBillMatterProperty?.PropertyValue.BooleanValue == true)
							base.BillingStatus = (short)BillingStatusType.NonBillable;
					}

					NotifyPropertyChanged(nameof(Matter));
				}
			}
		}

		public override short BillingStatus
		{
			get => base.BillingStatus;
			set
			{
				// A refused change records an error and leaves the status as it was. Drafted or
				// billed entries cannot move at all, and no entry can be set to Drafted or Billed
				// here.
				if (value != base.BillingStatus)
				{
					if (base.BillingStatus == (short)BillingStatusType.Drafted || base.BillingStatus == (short)BillingStatusType.Billed)
					{
						SetPropertyError(nameof(WorkItemStatus), "Cannot change the entry when it is already drafted or billed in an invoice.");
						return;
					}

					if (value == (short)BillingStatusType.Drafted || value == (short)BillingStatusType.Billed)
					{
						SetPropertyError(nameof(BillingStatus), "Cannot change the entry to this billing status.");
						return;
					}

					base.BillingStatus = value;
				}
			}
		}

		public override string EmployeeDepartment
		{
			get => base.EmployeeDepartment;
			set
			{
				NotifyPropertyChanging(nameof(EmployeeDepartment));
				base.EmployeeDepartment = value;
				NotifyPropertyChanged(nameof(EmployeeDepartment));
			}
		}
        #endregion

        public override short WorkItemStatus
        {
            get => base.WorkItemStatus;
            set
            {
                if (value != base.WorkItemStatus)
                {
                    // Once the billing status is drafted or billed, the work item status is frozen
                    // and the attempt records an error.
                    if (BillingStatus == (short)BillingStatusType.Drafted || BillingStatus == (short)BillingStatusType.Billed)
                    {
                        SetPropertyError(nameof(WorkItemStatus), "Cannot change the entry when it is already drafted or billed in an invoice.");
                        return;
                    }

                    base.WorkItemStatus = value;
                }
            }
        }

        public override int? Units {
			get => base.Units;
			set
			{
				if (base.Units != value)
				{
					base.Units = value;
					// A new unit count recalculates the duration for timed types and then the
					// totals.
					CalculateTime();
				}
			}
		}

		public override DateTime StartTime
		{
			get => base.StartTime;
			set
			{
				// If No time was specified in the incoming given Date, then Fix this to 9am
				if (value.TimeOfDay == TimeSpan.Zero)
					value = value.AddHours(9);

				// Values are kept inside the SQL Server datetime range, with the upper end pulled
				// back one day.
				if (value < SqlDateTime.MinValue.Value)
					value = SqlDateTime.MinValue.Value;

				if (value >= SqlDateTime.MaxValue.Value)
					value = SqlDateTime.MaxValue.Value.AddDays(-1);

				if (base.StartTime != value)
				{
					base.StartTime = value;
					// Units are worked out again from the stored duration, which then updates the
					// totals.
					CalculateUnits();
				}
			}
		}

		public override TaskType TaskType
		{
			get => base.TaskType;
			set => base.TaskType = value;
		}

		public WorkItemTag WorkItemTag
		{
			get => _tag;
			set
			{
				_tag = value;
				// The tag wrapper and the entry's tag ID are kept together, and no change
				// notifications are raised.
				base.WorkItemTagID = value?.WorkItemTagID;
			}
		}

		public UIMatterBillingStage BillingStage
		{
			get => _billingStage;
			set
			{
				_billingStage = value;
				base.BillingStage = value?.Inner;
				base.BillingStageID = value?.MatterBillingStageID;
			}
		}

		public TimeSpan? Duration
		{
			// Only timed fees and slaved time entries expose a duration; other types read null
			// even when ticks are stored.
			get => WorkItemTypeID == (short)WorkItemType.TimedFee || WorkItemTypeID == (short)WorkItemType.SlavedTimeEntry ?
				   DurationTicks.HasValue ? new TimeSpan(DurationTicks.Value) : null : null;
			set
			{
				// Ticks are stored for any type, then units are rounded from them.
				DurationTicks = value?.Ticks;
				CalculateUnits();
			}
		}

		/// <summary>
		/// Hours come from Units rather than the stored ticks: 5 units at 6 minutes per unit give
		/// 30 / 60 = 0.5. The ticks only decide whether a value is returned.
		/// </summary>
		public double? DurationHours => Duration.HasValue ? ((Units ?? 0) * config.MinutesPerUnit) / 60.0 : null;

	    public override short WorkItemTypeID
		{
			get => base.WorkItemTypeID;
			set
			{
				if (WorkItemTypeID != value)
				{
					base.WorkItemTypeID = value;
					if (WorkItemTypeID == (short)WorkItemType.TimedFee || WorkItemTypeID == (short)WorkItemType.SlavedTimeEntry)
					{
						// Timed entries cannot be tax-inclusive. Turning the flag off recalculates
						// on its own, and CalculateTime then sets the duration from units.
						IsTaxInclusive = false;
						CalculateTime();
					}
					else if (WorkItemTypeID == (short)WorkItemType.ItemisedFee)
					{
						CalculateTaxAndTotal();
					}
					else
					{
						CalculateTaxAndTotal();
					}

					if (WorkItemTypeID != (short)WorkItemType.TimedFee)
						BillAsItemised = true;

					// A billing stage is kept only for itemised and timed fees.
					if (WorkItemTypeID != (short)WorkItemType.ItemisedFee && WorkItemTypeID != (short)WorkItemType.TimedFee)
						BillingStage = null;
				}
			}
		}

		public decimal? Rate
		{
			get => base.Rate;
			set
			{
			    base.Rate = value;
                
			    // When tax-inclusive, the editable rate is the given ex-tax rate plus its tax,
			    // which needs TaxCode to have a value. The recalculation that follows rewrites
			    // base Rate from that editable rate.
			    if(value == null)
                    editRate = null;
				else if (isTaxInclusive)
					editRate = value.Value + itemTaxFunc(TaxCode.Value, value.Value);
				else
					editRate = value;

				CalculateTaxAndTotal();
			}
		}

		public bool IsCustomRateSet => customRateSet;

		/// <summary>
		/// The rate as the user enters it, inclusive or exclusive of tax according to
		/// IsTaxInclusive. Setting it marks the rate as custom.
		/// </summary>
		public virtual decimal? EditRate
		{
		    get => editRate;
			set
			{
				if (editRate != value)
				{
					NotifyPropertyChanging(nameof(EditRate));
					customRateSet = true;
					editRate = value;
					CalculateTaxAndTotal();
					NotifyPropertyChanged(nameof(EditRate));
				}
			}
		}

		public override bool BillAsItemised
		{
			get => base.BillAsItemised; 
			set
			{
				if (base.BillAsItemised != value)
				{
					base.BillAsItemised = value;
				}
			}
		}

		public override int? AdjustedUnits
		{
			get => base.AdjustedUnits;
			set
			{
				if (base.AdjustedUnits != value)
				{
					base.AdjustedUnits = value;
					// The adjusted total is recalculated only once both adjusted units and
					// adjusted rate are set.
					CalculateAdjustedTotal();
				}
			}
		}

		public override decimal? AdjustedRate
		{
			get => base.AdjustedRate;
		    set
			{
				if (base.AdjustedRate != value)
				{
					base.AdjustedRate = value;
					CalculateAdjustedTotal();
				}
			}
		}

		public override decimal? AdjustedTotal
		{
			get => base.AdjustedTotal;
			set
			{
				if (base.AdjustedTotal != value)
				{
					NotifyPropertyChanging(nameof(AdjustedTotal));
					// TotalAmount is announced as well because it returns AdjustedTotal whenever
					// one is present.
					NotifyPropertyChanging(nameof(TotalAmount));

					base.AdjustedTotal = value;
					CalculateTaxAndTotal();

					NotifyPropertyChanged(nameof(AdjustedTotal));
					NotifyPropertyChanged(nameof(TotalAmount));
				}
			}
		}

		public virtual bool IsTaxInclusive
		{
			get => isTaxInclusive;
			set
			{
				if (isTaxInclusive != value)
				{
					NotifyPropertyChanging(nameof(IsTaxInclusive));
					isTaxInclusive = value;
					CalculateTaxAndTotal();
					NotifyPropertyChanged(nameof(IsTaxInclusive));
				}
			}
		}

		public virtual decimal? OriginalTotalAmount
		{
			get
			{
				// Ignores any adjustment and computes the total lazily if none is stored yet.
				if (Total != null)
						return Total;
				
				CalculateTotal();
				return Total;
			}
		}

		public virtual decimal? TotalAmount
		{
			get
			{
				if (Total == null)
					CalculateTotal();
				
				return AdjustedTotal ?? Total;
			}
		}

		/// <summary>
		/// Missing tax counts as zero; a null TotalAmount still gives null.
		/// </summary>
		public virtual decimal? TotalAmountIncTax => TotalAmount + (Tax ?? 0);

		public override long? TaxCode
		{
			get => base.TaxCode;
			set
			{
				if (TaxCode != value)
				{
					base.TaxCode = value;
					// A new tax code drops any manually entered tax so that tax is worked out
					// again.
					customTaxSet = false;
					CalculateTaxAndTotal();
				}
			}
		}

		public virtual string MatterDisplayName => formattedMatter?.DisplayName;

        public virtual string MatterDetails => formattedMatter?.Details;

		public virtual string DisplayName => $"{MatterDisplayName} - {Title}";

        public virtual FormattedEmployee Employee 
		{
			get => this.formattedEmployee;
			set
			{
				this.formattedEmployee = value;
				base.Employee = this.formattedEmployee?.Inner;
			    this.EmployeeID = value == null ? 0 : value.EmployeeID;
			}
		}

		/// <summary>
		/// Null when no employee wrapper is set, otherwise the wrapper's full name.
		/// </summary>
		public virtual string EmployeeName => this.Employee == null ? null : this.formattedEmployee.FullName;

		public virtual string EmployeeInitials => this.Employee == null ? null : this.formattedEmployee.Initials;

		public virtual string WorkItemTypeName => EnumUtils.GetDisplayName((WorkItemType)WorkItemTypeID);

		public virtual string BillingStatusName => EnumUtils.GetDisplayName((BillingStatusType)BillingStatus);

		public override decimal? Tax
		{
			get => base.Tax;
			set
			{
				if (Tax != value)
				{
					var previousTax = this.Tax;
					base.Tax = value;
					// While recalculating, a non-null manual tax stops the tax-exclusive branch
					// from overwriting it. The inclusive branch and the no-tax-code branch still
					// write Tax.
					customTaxSet = value != null;     //< Initially true to stop tax recalculation when Rate/Total changed.
					CalculateTaxAndTotal();
					// Because the outer check already requires a change, this leaves the flag set
					// exactly when the new tax is not null.
					customTaxSet = previousTax != value && value != null;     //< Initially true to stop tax recalculation when Rate/Total changed.
				}
			}
		}
		#endregion

		#region Methods

		private void CalculateTime()
		{
			if (Units.HasValue)
				if ((WorkItemType)WorkItemTypeID == WorkItemType.TimedFee || (WorkItemType)WorkItemTypeID == WorkItemType.SlavedTimeEntry)
					DurationTicks = new TimeSpan(0, config.MinutesPerUnit * Units.Value, 0).Ticks;

			// Slaved time entries carry no total or tax, so recalculation is skipped for them.
			if (WorkItemTypeID != (short)WorkItemType.SlavedTimeEntry)
				CalculateTaxAndTotal();
		}

		private void CalculateUnits()
		{
			if (Duration != null)
				base.Units = (int)Math.Ceiling(Duration.Value.TotalMinutes / config.MinutesPerUnit);

			CalculateTaxAndTotal();
		}

		private void CalculateTaxAndTotal()
		{
			// Nothing is recalculated until an editable rate exists.
			if (editRate == null)
				return;

			if (WorkItemTypeID == (short)WorkItemType.SlavedTimeEntry)
			{
				// Setting Tax to null goes through the Tax setter, which calls back here and stops
				// once both values are already null.
				Total = null;
				Tax = null;
				return;
			}

			if (TaxCode != null)
			{
				if (isTaxInclusive)
				{
					// The inclusive EditRate is split: Rate becomes EditRate minus its tax
					// component, and the inclusive total is split the same way into Total and Tax.
					decimal displayRate = editRate.Value - itemTaxComponentFunc(TaxCode.Value, editRate.Value),
							displayTotal;

					if (WorkItemTypeID == (int)WorkItemType.TimedFee)
						displayTotal = editRate.Value * (base.Units ?? 0) * config.MinutesPerUnit / 60.0M;
					else
						displayTotal = editRate.Value * (base.Units ?? 1);    //< Units are applied with Rate even though they are tax inclusive.

					decimal displayTax = itemTaxComponentFunc(TaxCode.Value, displayTotal);

					base.Rate = displayRate;
					base.Total = displayTotal - displayTax;
					base.Tax = displayTax;

					if(AdjustedTotal != null)       //< Adjusted tax needs to be recalculated.
						base.Tax = itemTaxFunc(TaxCode.Value, AdjustedTotal.Value);
				}
				else
				{
					base.Rate = editRate;
					CalculateTotal();

					// Prevent Tax calculated when customTaxSet is true.
					if (!customTaxSet)
						base.Tax = editRate == null ? null : itemTaxFunc(TaxCode.Value, AdjustedTotal ?? Total.GetValueOrDefault());
				}
			}
			else
			{
				CalculateTotal();
				// Without a tax code, the entry carries no tax.
				base.Tax = 0M;
			}
		}

		private void CalculateTotal()
		{
			decimal? newTotal;

			if (WorkItemTypeID == (short)WorkItemType.SlavedTimeEntry)
			{
				Total = null;
				return;
			}

			if (Units.HasValue && Rate.HasValue)
				newTotal = itemExTaxTotalExpr.Invoke(Inner);
			else
				newTotal = null;

			if (Total != newTotal)
			{
				Total = newTotal;

				// Change notifications are sent only after the first calculation following
				// construction or decoration.
				if (hasInitted)
				{
					NotifyPropertyChanged("TotalAmount");
					NotifyPropertyChanged("TotalAmountIncTax");
				}
			}

			hasInitted = true;
		}

		private void CalculateAdjustedTotal()
		{
			if (AdjustedUnits != null && AdjustedRate != null)
			{
				// Itemised entries multiply rate by units. Otherwise the rate is per hour and is
				// divided by units per hour: 120 at 6 minutes per unit is 120 / 10 = 12 per unit,
				// so 5 units give 60. The result goes through the AdjustedTotal setter, which
				// recalculates tax.
				AdjustedTotal = BillAsItemised ?
					AdjustedRate * AdjustedUnits :
					AdjustedUnits * (AdjustedRate / (60 / config.MinutesPerUnit));
			}
		}

		#endregion

		private void GetAmountAndTax(decimal taxInclAmount, long taxCode, out decimal exTax, out decimal tax)
		{
			// Splits a tax-inclusive amount into its ex-tax part and the tax it contains.
			tax = itemTaxComponentFunc(taxCode, taxInclAmount);
			exTax = taxInclAmount - tax;
		}

        #region Overridden Methods from System.Object

        public override string ToString()
        {
            return string.Format("ID[{0}] StartTime[{1}] Matter[{2}] Narration[{3}] Units[{4}] Rate[{5}] Memo[{6}]",
                base.EntryID, base.StartTime, Matter, Title, base.Units, base.Rate, Description);
        }
        #endregion

        #region Private Instance Field Declarations

        private bool hasInitted = false;
		private bool customTaxSet, customRateSet;

		/// <summary>
		/// Only fields marked DataMember take part in data-contract serialization. The
		/// configuration, work item and calculation functions are set only by the constructor.
		/// </summary>
		[DataMember]
		private bool isTaxInclusive;
		[DataMember]
		private decimal? editRate;
		[DataMember]
		private FormattedEmployee formattedEmployee;

		[DataMember]
		private FormattedMatter formattedMatter;

		private UIMatterBillingStage _billingStage;

		private AccountingConfig config;

		private WorkItem workItem;

		private WorkItemTag _tag;

		/// <summary>
		/// Computes the ex-tax total of the wrapped entry, built from MinutesPerUnit.
		/// </summary>
		private Expression<Func<WorkItemEntry, decimal>> itemExTaxTotalExpr;
		private Func<long, decimal, decimal> itemTaxFunc;
		private Func<long, decimal, decimal> itemTaxComponentFunc;

		#endregion
	}

	[DataContract]
	public class FormattedWorkItemTag : WorkItemTagDecorator, IComparable
	{
		public FormattedWorkItemTag(WorkItemTag inner) : base(inner)
		{
		}

		public FormattedWorkItemTag() : base(new WorkItemTag())
		{
		}

        public int CompareTo(object obj)
        {
            // Anything that is not a FormattedWorkItemTag, including null, compares as equal; tags
            // otherwise sort by Description.
            if (!(obj is FormattedWorkItemTag)) return 0;
            var tag = (FormattedWorkItemTag) obj;
            return Description.CompareTo(tag.Description);
        }
    }

	public class RateInfo
	{
		/// <summary>
		/// Lists and combo boxes show the rate by its display name.
		/// </summary>
		public override string ToString()
		{
			return DisplayName;
		}

		#region Public Properties

		public string DisplayName { get; set; }
		public decimal Amount { get; set; }
		public bool BillAsItemised { get; set; }

		#endregion
	}
}
