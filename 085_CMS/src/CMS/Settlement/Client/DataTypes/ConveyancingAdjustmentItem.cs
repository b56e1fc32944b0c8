/*
 * Wraps one data-driven adjustment record of a conveyancing purchase and exposes its stored
 * attributes as typed properties, read and written by attribute name through the wrapped record.
 * Many setters write the value and then call a change handler, which usually reruns Calculate.
 * Calculate works out who pays and hands the item to its adjustment option's DoCalc to fill in the
 * results. Several methods can re-enter one another: Calculate, the PayableBy setter and the
 * pay-period start/end pair. Instance flags stop those loops. The owning purchase supplies the
 * adjustment date, GST setting, cheque list and a fallback mortgage count, and VerifySchema checks
 * at startup that the data model has every expected attribute.
 */
using System;
using System.Linq;
using System.Reflection;
using CMS.Business.DataDriven;
using CMS.Business;
using CMS.Settlement.Shared.Constants;
using CMS.Business.Util;

namespace CMS.Settlement.Client.DataTypes
{
    public class ConveyancingAdjustmentItem
    {
        /// <summary>
        /// Set while the matching pay-period handler runs. Start and end rewrite each other, so the
        /// second handler sees its flag and returns instead of looping.
        /// </summary>
        private bool payPeriodStartChanging;
        private bool payPeriodEndChanging;
        /// <summary>
        /// True while Calculate runs. Setters called from inside Calculate or DoCalc fire handlers
        /// that call Calculate again, and this flag turns those nested calls into no-ops.
        /// </summary>
        private bool calculating;
        /// <summary>
        /// Set only by Calculate and never stored in the wrapped record, so a DeepCopy starts with
        /// it false until Calculate runs on the copy.
        /// </summary>
        internal bool VendorPaid;

        /// <summary>
        /// Holds every persisted value of the item. Each data-backed property casts this to
        /// IDataDrivenInfo and indexes it by attribute name, so the names must match the model
        /// checked by VerifySchema.
        /// </summary>
        private IDataDrivenOneToManyInfo _inner;
        /// <summary>
        /// Only stored here and passed on to the instance built by DeepCopy.
        /// </summary>
        private IDataDrivenOneToManyMgmtSession _mgmtSession;
        /// <summary>
        /// Owning purchase, read for AdjustmentDate, GSTApplies, SettlementCheques and the fallback
        /// mortgage count, and asked to create or delete this item's cheque.
        /// </summary>
        private ConveyancingPurchase _parent;

        public ConveyancingPurchase Purchase
        {
            get
            {
                return _parent;
            }
        }

        /// <summary>
        /// Passes the wrapped record through EntityUtil.DeepCopy but reuses the same parent and
        /// session. The auto-properties (tier totals, water and rent results) and VendorPaid are
        /// not part of the record, so the copy starts with default values for them.
        /// </summary>
        public ConveyancingAdjustmentItem DeepCopy()
        {
            return new ConveyancingAdjustmentItem(EntityUtil.DeepCopy<IDataDrivenOneToManyInfo>(_inner), _parent, _mgmtSession);
        }

        public override string ToString()
        {
            // Amount never yields null here because its getter maps a missing value to 0. The text
            // depends on the option's ToString, which is also the value the Type setter stores.
            return string.Format("Item - {0}:{1:c2}", this.Type.ToString(), this.Amount);
        }

        /// <summary>
        /// Derives VendorPaid and PayableBy from the payment status, then lets the item's
        /// adjustment option compute its figures from this item. It is reached from Commit and from
        /// most setters.
        /// </summary>
        public void Calculate()
        {
            // Re-entry guard: setting PayableBy below, or any triggering setter used inside
            // DoCalc, calls back into Calculate, and without this return the recursion would not
            // end.
            if (calculating)
                return;

            calculating = true;

            try
            {
                // The Type getter substitutes a GeneralOption when no name is stored, so this is
                // null only if the lookup by stored name gives null.
                if (Type == null)
                    return;

                // A status of Paid or AdjustedAsPaid makes the item vendor-paid. So does a
                // PayableBy that is already Purchaser, which means once PayableBy becomes
                // Purchaser it stays Purchaser on later runs even if the status changes back. For
                // example, status Owing with PayableBy Vendor gives false, and PayableBy is
                // rewritten to Vendor.
                VendorPaid = OwingorPaid == PaymentStatusTypes.Paid
                    || OwingorPaid == PaymentStatusTypes.AdjustedAsPaid
                    || PayableBy == PayableByType.Purchaser;

                // This setter fires OnPayableByChanged and so Calculate, which returns at once
                // because the calculating flag is set.
                PayableBy = VendorPaid
                    ? PayableByType.Purchaser
                    : PayableByType.Vendor;

                // Runs last so the option sees the updated VendorPaid and PayableBy. Its writes to
                // triggering setters cannot restart the calculation while the flag is set.
                Type.DoCalc(this);
            }
            finally
            {
                // Cleared in finally so an exception from DoCalc, or the early return on a null
                // Type, does not leave later Calculate calls disabled.
                calculating = false;
            }
        }

        /// <summary>
        /// Virtual hook that, as written, only recalculates. The cheque toggle also calls it after
        /// changing the purchase's cheques.
        /// </summary>
        public virtual void Commit()
        {
            Calculate();
        }

        public ConveyancingAdjustmentItem(IDataDrivenOneToManyInfo inner, ConveyancingPurchase parent, IDataDrivenOneToManyMgmtSession mgmtSession)
        {
            _inner = inner;
            _parent = parent;
            _mgmtSession = mgmtSession;
        }
        public IDataDrivenOneToManyInfo Target
        {
            get { return _inner; }
        }

        /// <summary>
        /// Results written by the option's DoCalc. They live only on this object, not in the
        /// wrapped record, so they are not persisted through it.
        /// </summary>
        public decimal TierOneTotal { get; set; }
        public decimal TierTwoTotal { get; set; }
        public decimal TierThreeTotal { get; set; }
        public decimal TierFourTotal { get; set; }
        public decimal TierFiveTotal { get; set; }
        public decimal WaterSubtotal { get; set; }
        public int WaterDaysToAdjFirstPeriod { get; set; }
        public int WaterDaysToAdj { get; set; }
        public int WaterDaysToAdjSecondPeriod { get; set; }
        public decimal WaterExtraUsage { get; set; }
        public decimal WaterExtraSubtotal { get; set; }
        public decimal WaterFinalTotal { get; set; }
        public decimal WaterFirstPeriodCharge { get; set; }
        public decimal WaterSecondPeriodCharge { get; set; }
        public decimal WaterDaysInPeriod { get; set; }
        public decimal AverageDailyUsage { get; set; }
        public decimal WaterSecondPeriodDaysInPeriod { get; set; }
        public decimal VendorRentAdjustment { get; set; }
        public decimal PurchaserRentAdjustment { get; set; }

        /// <summary>
        /// Each explicit cast from the stored object throws InvalidCastException if the record
        /// holds a value of another boxed type.
        /// </summary>
        public Guid? ChequeID
        {
            get { return (Guid?)((IDataDrivenInfo)_inner)["ChequeID"].Value; }
            set { ((IDataDrivenInfo)_inner)["ChequeID"].Value = value; }
        }

        public decimal? CoveredDays
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Covered Days"].Value; }
            set { ((IDataDrivenInfo)_inner)["Covered Days"].Value = value; }
        }

        public decimal? PurchaserPaysAmount
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Purchaser Pays Amount"].Value; }
            set { ((IDataDrivenInfo)_inner)["Purchaser Pays Amount"].Value = value; }
        }

        public decimal? VendorPaysAmount
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Vendor Pays Amount"].Value; }
            set { ((IDataDrivenInfo)_inner)["Vendor Pays Amount"].Value = value; }
        }

        public string Name
        {
            get { return (string)((IDataDrivenInfo)_inner)["Name"].Value; }
            set { ((IDataDrivenInfo)_inner)["Name"].Value = value; }
        }

        /// <summary>
        /// Unboxing to a non-nullable int throws if the record has no ID value, so this needs a
        /// stored ID.
        /// </summary>
        public int ID
        {
            get { return (int)((IDataDrivenInfo)_inner)["ID"].Value; }
            set { ((IDataDrivenInfo)_inner)["ID"].Value = value; }
        }

        public int? FKID
        {
            get { return (int?)((IDataDrivenInfo)_inner)["FKID"].Value; }
            set { ((IDataDrivenInfo)_inner)["FKID"].Value = value; }
        }

        public string Class
        {
            get { return (string)((IDataDrivenInfo)_inner)["Class"].Value; }
            set { ((IDataDrivenInfo)_inner)["Class"].Value = value; }
        }

        /// <summary>
        /// Setting PayableBy here triggers Calculate, so a type change recalculates with the new
        /// option's default payer. Assigning Class first means the option's class is already stored
        /// when that calculation runs.
        /// </summary>
        private void OnTypeChanged()
        {
            Class = Type.Class;
            PayableBy = Type.PayableBy;
        }

        public ASettlementAdjustmentOption Type
        {
            get
            {
                // The stored value is the option's string form. A null name gives a fresh
                // GeneralOption on each read, so callers never get a null Type from a missing
                // name.
                string typeName = (string)((IDataDrivenInfo)_inner)["Type"].Value;
                if (typeName != null)
                    return SettlementAdjustmentArray.GetItem(typeName);
                return new GeneralOption();
            }
            set
            {
                ((IDataDrivenInfo)_inner)["Type"].Value = value.ToString();
                // Runs after the write because OnTypeChanged reads Type back from the record to
                // get the new option's Class and PayableBy.
                OnTypeChanged();
            }
        }

        /// <summary>
        /// This handler and the many others like it only rerun Calculate, which does nothing while
        /// a calculation is already in progress.
        /// </summary>
        private void OnPayableByChanged()
        {
            Calculate();
        }

        /// <summary>
        /// Calculate rewrites this field from VendorPaid, so a value set here lasts only if it
        /// agrees with the payment status, except that Purchaser always survives.
        /// </summary>
        public string PayableBy
        {
            get { return (string)((IDataDrivenInfo)_inner)["Payable By"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Payable By"].Value = value;
                OnPayableByChanged();
            }
        }

        public string PayableTo
        {
            get { return (string)((IDataDrivenInfo)_inner)["Payable To"].Value; }
            set { ((IDataDrivenInfo)_inner)["Payable To"].Value = value; }
        }

        public string PayableFor
        {
            get { return (string)((IDataDrivenInfo)_inner)["Payable For"].Value; }
            set { ((IDataDrivenInfo)_inner)["Payable For"].Value = value; }
        }

        /// <summary>
        /// Seeds Balance from Amount only when Balance is unset or zero, so a balance edited
        /// separately is kept. The Balance setter already recalculates, so Calculate may run twice
        /// here.
        /// </summary>
        private void OnAmountChanged()
        {
            // Example: Balance null and Amount 500 gives Balance 500. Balance 300 and Amount 500
            // leaves Balance at 300.
            if (!Balance.HasValue || Balance.Value == 0m)
                Balance = Amount;

            // Lifted decimal addition: ArearsInterest null makes AmountOutstanding null, while
            // Amount 500 and ArearsInterest 20 give 520.
            AmountOutstanding = Amount + ArearsInterest;
            Calculate();
        }

        public decimal? Amount
        {
            // A missing amount reads as 0, so arithmetic with Amount is null only through the
            // other operand.
            get
            {
                decimal? amount = (decimal?)((IDataDrivenInfo)_inner)["Amount"].Value;
                if (amount == null)
                    return 0m;
                return amount;
            }
            set
            {
                ((IDataDrivenInfo)_inner)["Amount"].Value = value;
                OnAmountChanged();
            }
        }

        public DateTime AdjustmentDate
        {
            // Reads through to the purchase on each access, and calls Value on its adjustment
            // date.
            get { return _parent.AdjustmentDate.Value; }
        }

        public bool GSTApplies
        {
            get { return _parent.GSTApplies; }
        }

        /// <summary>
        /// Calculate compares this against the PaymentStatusTypes values. The setter does not
        /// recalculate, so a status change affects VendorPaid only at the next Calculate or Commit.
        /// </summary>
        public string OwingorPaid
        {
            get { return (string)((IDataDrivenInfo)_inner)["Owing or Paid"].Value; }
            set { ((IDataDrivenInfo)_inner)["Owing or Paid"].Value = value; }
        }

        private void OnManualAdjustmentChanged()
        {
            Calculate();
        }

        public decimal? ManualAdjustment
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Manual Adjustment"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Manual Adjustment"].Value = value;
                OnManualAdjustmentChanged();
            }
        }

        private void OnPayPeriodChanged()
        {
            Calculate();
        }

        public string PayPeriod
        {
            get { return (string)((IDataDrivenInfo)_inner)["Pay Period"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Pay Period"].Value = value;
                OnPayPeriodChanged();
            }
        }

        public DateTime? DatePaid
        {
            get { return (DateTime?)((IDataDrivenInfo)_inner)["Date Paid"].Value; }
            set { ((IDataDrivenInfo)_inner)["Date Paid"].Value = value; }
        }

        /// <summary>
        /// Derives the period end from a new start by the PayPeriod length, then recalculates. The
        /// end setter fires OnPayPeriodEndChanged, which writes the start back while this handler's
        /// flag makes that nested start handler return.
        /// </summary>
        private void OnPayPeriodStartChanged()
        {
            if (payPeriodStartChanging)
                return;

            try
            {
                payPeriodStartChanging = true;

                if (PayPeriodStart.HasValue)
                {
                    // Exact, case-sensitive string matches. Month-based periods end the day before
                    // the same date N months or years later; fortnightly adds 13 days and weekly
                    // 6. Example: Monthly with start 15 Jan gives end 14 Feb, and the end handler
                    // then writes back 14 Feb + 1 day − 1 month = 15 Jan.
                    if (PayPeriod == "Monthly")
                        PayPeriodEnd = PayPeriodStart.Value.AddMonths(1).AddDays(-1);
                    else if (PayPeriod == "Quarterly")
                        PayPeriodEnd = PayPeriodStart.Value.AddMonths(3).AddDays(-1);
                    else if (PayPeriod == "Biannually")
                        PayPeriodEnd = PayPeriodStart.Value.AddMonths(6).AddDays(-1);
                    else if (PayPeriod == "Annually")
                        PayPeriodEnd = PayPeriodStart.Value.AddYears(1).AddDays(-1);
                    else if (PayPeriod == "Fortnightly")
                        PayPeriodEnd = PayPeriodStart.Value.AddDays(13);
                    else if (PayPeriod == "Weekly")
                        PayPeriodEnd = PayPeriodStart.Value.AddDays(6);
                    else if (PayPeriod == "Bimonthly")
                        PayPeriodEnd = PayPeriodStart.Value.AddMonths(2).AddDays(-1);
                    else if (PayPeriod == "Triannually")
                        PayPeriodEnd = PayPeriodStart.Value.AddMonths(4).AddDays(-1);
                    else
                        PayPeriodEnd = PayPeriodStart > PayPeriodEnd ? PayPeriodStart : PayPeriodEnd;
                }

                // Runs even when the start was cleared, so results follow the removed date.
                Calculate();
            }
            finally
            {
                payPeriodStartChanging = false;
            }
        }

        public DateTime? PayPeriodStart
        {
            get
            {
                object value = ((IDataDrivenInfo)_inner)["Pay Period Start"].Value;
                // A non-date value, or a date at or below DateTimeUtil.MIN_VALUE, reads as unset
                // (null).
                if (!(value is DateTime) || ((DateTime)value).Date <= DateTimeUtil.MIN_VALUE)
                    return null;
                return (DateTime)value;
            }
            set
            {
                ((IDataDrivenInfo)_inner)["Pay Period Start"].Value = value;
                OnPayPeriodStartChanged();
            }
        }

        /// <summary>
        /// Mirror of the start handler: derives the start from a new end. Its write to
        /// PayPeriodStart fires the start handler, which recomputes the end while this flag makes
        /// the nested end handler return.
        /// </summary>
        private void OnPayPeriodEndChanged()
        {
            if (payPeriodEndChanging)
                return;

            try
            {
                payPeriodEndChanging = true;

                if (PayPeriodEnd.HasValue)
                {
                    // Example: Quarterly with end 31 Mar gives start 31 Mar + 1 day = 1 Apr, then
                    // − 3 months = 1 Jan. For an unknown PayPeriod the start is pulled to the day
                    // before the end only when it lies after the end.
                    if (PayPeriod == "Monthly")
                        PayPeriodStart = PayPeriodEnd.Value.AddDays(1).AddMonths(-1);
                    else if (PayPeriod == "Quarterly")
                        PayPeriodStart = PayPeriodEnd.Value.AddDays(1).AddMonths(-3);
                    else if (PayPeriod == "Annually")
                        PayPeriodStart = PayPeriodEnd.Value.AddDays(1).AddYears(-1);
                    else if (PayPeriod == "Biannually")
                        PayPeriodStart = PayPeriodEnd.Value.AddDays(1).AddMonths(-6);
                    else if (PayPeriod == "Fortnightly")
                        PayPeriodStart = PayPeriodEnd.Value.AddDays(-13);
                    else if (PayPeriod == "Weekly")
                        PayPeriodStart = PayPeriodEnd.Value.AddDays(-6);
                    else if (PayPeriod == "Bimonthly")
                        PayPeriodStart = PayPeriodEnd.Value.AddDays(1).AddMonths(-2);
                    else if (PayPeriod == "Triannually")
                        PayPeriodStart = PayPeriodEnd.Value.AddDays(1).AddMonths(-4);
                    else
                        PayPeriodStart = PayPeriodStart > PayPeriodEnd ? PayPeriodEnd.Value.AddDays(-1) : PayPeriodStart;
                }

                // Recalculates after both dates are settled.
                Calculate();
            }
            finally
            {
                payPeriodEndChanging = false;
            }
        }

        public DateTime? PayPeriodEnd
        {
            get
            {
                object value = ((IDataDrivenInfo)_inner)["Pay Period End"].Value;
                if (!(value is DateTime) || ((DateTime)value).Date <= DateTimeUtil.MIN_VALUE)
                    return null;
                return (DateTime)value;
            }
            set
            {
                ((IDataDrivenInfo)_inner)["Pay Period End"].Value = value;
                OnPayPeriodEndChanged();
            }
        }

        private void OnBalanceChanged()
        {
            Calculate();
        }

        public decimal? Balance
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Balance"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Balance"].Value = value;
                OnBalanceChanged();
            }
        }

        /// <summary>
        /// Maintained as Amount plus ArearsInterest by both of those setters. Writing it directly
        /// does not recalculate.
        /// </summary>
        public decimal? AmountOutstanding
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Amount Outstanding"].Value; }
            set { ((IDataDrivenInfo)_inner)["Amount Outstanding"].Value = value; }
        }

        /// <summary>
        /// Updates only the outstanding total and does not call Calculate, unlike the amount
        /// handler.
        /// </summary>
        private void OnArearsInterestChanged()
        {
            AmountOutstanding = Amount + ArearsInterest;
        }

        public decimal? ArearsInterest
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Arears/Interest"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Arears/Interest"].Value = value;
                OnArearsInterestChanged();
            }
        }

        public bool? GSTApplicable
        {
            get { return (bool?)((IDataDrivenInfo)_inner)["GST Applicable"].Value; }
            set { ((IDataDrivenInfo)_inner)["GST Applicable"].Value = value; }
        }

        /// <summary>
        /// Called only when the requested value differs from the current one. If a matching cheque
        /// exists it is deleted, and otherwise the purchase creates one. Then Commit recalculates.
        /// </summary>
        private void OnCreateChequeChanged()
        {
            if (CreateCheque)
                _parent.DeleteCheque(this);
            else
                _parent.CreateCheque(this);

            Commit();
        }

        public bool CreateCheque
        {
            get
            {
                // True only when a non-empty ChequeID matches the ChequeID of one of the
                // purchase's settlement cheques. An ID with no matching cheque reads as false.
                if (ChequeID.HasValue && ChequeID.Value != Guid.Empty)
                    return _parent.SettlementCheques.Select(sq => sq.ChequeID).ToArray().Contains(ChequeID);
                return false;
            }
            set
            {
                // The getter is re-evaluated here, so setting the current state again has no
                // effect.
                if (value != CreateCheque)
                    OnCreateChequeChanged();
            }
        }

        private void OnUseUnitEntitlementChanged()
        {
            Calculate();
        }

        public bool? UseUnitEntitlement
        {
            get { return (bool?)((IDataDrivenInfo)_inner)["Use Unit Entitlement"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Use Unit Entitlement"].Value = value;
                OnUseUnitEntitlementChanged();
            }
        }

        private void OnUnitEntitlementUnitsChanged()
        {
            Calculate();
        }

        public int? UnitEntitlementUnits
        {
            get
            {
                int? units = (int?)((IDataDrivenInfo)_inner)["Units"].Value;
                // Negative stored counts read as null, the same as a missing value.
                if (units.HasValue && units.Value >= 0)
                    return units;
                return null;
            }
            set
            {
                ((IDataDrivenInfo)_inner)["Units"].Value = value;
                OnUnitEntitlementUnitsChanged();
            }
        }

        private void OnUnitEntitlementLotsChanged()
        {
            Calculate();
        }

        public int? UnitEntitlementLots
        {
            get
            {
                int? lots = (int?)((IDataDrivenInfo)_inner)["Lots"].Value;
                if (lots.HasValue && lots.Value >= 0)
                    return lots;
                return null;
            }
            set
            {
                ((IDataDrivenInfo)_inner)["Lots"].Value = value;
                OnUnitEntitlementLotsChanged();
            }
        }

        /// <summary>
        /// Days are read back as null when missing or negative. The setter does not recalculate.
        /// </summary>
        public int? PurchaserAllowsDays
        {
            get
            {
                int? days = (int?)((IDataDrivenInfo)_inner)["Purchaser Allows Days"].Value;
                if (days.HasValue && days.Value >= 0)
                    return days;
                return null;
            }
            set { ((IDataDrivenInfo)_inner)["Purchaser Allows Days"].Value = value; }
        }

        public int? VendorAllowsDays
        {
            get
            {
                int? days = (int?)((IDataDrivenInfo)_inner)["Vendor Allows Days"].Value;
                if (days.HasValue && days.Value >= 0)
                    return days;
                return null;
            }
            set { ((IDataDrivenInfo)_inner)["Vendor Allows Days"].Value = value; }
        }

        private void OnLastReadingDateChanged()
        {
            Calculate();
        }

        public DateTime? LastReadingDate
        {
            get
            {
                object value = ((IDataDrivenInfo)_inner)["Last Reading Date"].Value;
                if (!(value is DateTime) || ((DateTime)value).Date <= DateTimeUtil.MIN_VALUE)
                    return null;
                return (DateTime)value;
            }
            set
            {
                ((IDataDrivenInfo)_inner)["Last Reading Date"].Value = value;
                OnLastReadingDateChanged();
            }
        }

        private void OnLastReadingValueChanged()
        {
            Calculate();
        }

        public decimal? LastReadingValue
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Last Reading Value"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Last Reading Value"].Value = value;
                OnLastReadingValueChanged();
            }
        }

        private void OnMeterReadingDateChanged()
        {
            Calculate();
        }

        public DateTime? MeterReadingDate
        {
            get
            {
                object value = ((IDataDrivenInfo)_inner)["Meter Reading Date"].Value;
                if (!(value is DateTime) || ((DateTime)value).Date <= DateTimeUtil.MIN_VALUE)
                    return null;
                return (DateTime)value;
            }
            set
            {
                ((IDataDrivenInfo)_inner)["Meter Reading Date"].Value = value;
                OnMeterReadingDateChanged();
            }
        }

        private void OnMeterReadingValueChanged()
        {
            Calculate();
        }

        public decimal? MeterReadingValue
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Meter Reading Value"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Meter Reading Value"].Value = value;
                OnMeterReadingValueChanged();
            }
        }

        private void OnPricePerKiloLitreChanged()
        {
            Calculate();
        }

        public decimal? PricePerKiloLitre
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Price Per Kilo-Litre"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Price Per Kilo-Litre"].Value = value;
                OnPricePerKiloLitreChanged();
            }
        }

        private void OnSecondPeriodPricePerKiloLitreChanged()
        {
            Calculate();
        }

        public decimal? SecondPeriodPricePerKiloLitre
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["SecondPeriodPricePerKiloLitre"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["SecondPeriodPricePerKiloLitre"].Value = value;
                OnSecondPeriodPricePerKiloLitreChanged();
            }
        }

        private void OnSecondPeriodStartDateChanged()
        {
            Calculate();
        }

        public DateTime? SecondPeriodStartDate
        {
            get
            {
                object value = ((IDataDrivenInfo)_inner)["SecondPeriodStartDate"].Value;
                if (!(value is DateTime) || ((DateTime)value).Date <= DateTimeUtil.MIN_VALUE)
                    return null;
                return (DateTime)value;
            }
            set
            {
                ((IDataDrivenInfo)_inner)["SecondPeriodStartDate"].Value = value;
                OnSecondPeriodStartDateChanged();
            }
        }

        private void OnSecondPeriodCheckboxChanged()
        {
            Calculate();
        }

        public bool SecondPeriodCheckbox
        {
            get
            {
                object value = ((IDataDrivenInfo)_inner)["SecondPeriodCheckbox"].Value;
                // Any non-bool stored value, including null, reads as false.
                if (!(value is bool))
                    return false;
                return (bool)value;
            }
            set
            {
                ((IDataDrivenInfo)_inner)["SecondPeriodCheckbox"].Value = value;
                OnSecondPeriodCheckboxChanged();
            }
        }

        /// <summary>
        /// Plain stored value with no change handler, so writing it does not trigger Calculate.
        /// </summary>
        public decimal? VendorWaterUsage
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Vendor Water Usage"].Value; }
            set { ((IDataDrivenInfo)_inner)["Vendor Water Usage"].Value = value; }
        }

        private void OnTierOneKLChanged()
        {
            Calculate();
        }

        public decimal? TierOneKL
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Tier One KL"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Tier One KL"].Value = value;
                OnTierOneKLChanged();
            }
        }

        private void OnTierTwoKLChanged()
        {
            Calculate();
        }

        public decimal? TierTwoKL
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Tier Two KL"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Tier Two KL"].Value = value;
                OnTierTwoKLChanged();
            }
        }

        private void OnTierThreeKLChanged()
        {
            Calculate();
        }

        public decimal? TierThreeKL
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Tier Three KL"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Tier Three KL"].Value = value;
                OnTierThreeKLChanged();
            }
        }

        private void OnTierFourKLChanged()
        {
            Calculate();
        }

        public decimal? TierFourKL
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Tier Four KL"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Tier Four KL"].Value = value;
                OnTierFourKLChanged();
            }
        }

        private void OnTierFiveKLChanged()
        {
            Calculate();
        }

        public decimal? TierFiveKL
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Tier Five KL"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Tier Five KL"].Value = value;
                OnTierFiveKLChanged();
            }
        }

        private void OnTierOnePriceChanged()
        {
            Calculate();
        }

        public decimal? TierOnePrice
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Tier One Price"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Tier One Price"].Value = value;
                OnTierOnePriceChanged();
            }
        }

        private void OnTierTwoPriceChanged()
        {
            Calculate();
        }

        public decimal? TierTwoPrice
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Tier Two Price"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Tier Two Price"].Value = value;
                OnTierTwoPriceChanged();
            }
        }

        private void OnTierThreePriceChanged()
        {
            Calculate();
        }

        public decimal? TierThreePrice
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Tier Three Price"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Tier Three Price"].Value = value;
                OnTierThreePriceChanged();
            }
        }

        private void OnTierFourPriceChanged()
        {
            Calculate();
        }

        public decimal? TierFourPrice
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Tier Four Price"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Tier Four Price"].Value = value;
                OnTierFourPriceChanged();
            }
        }

        private void OnTierFivePriceChanged()
        {
            Calculate();
        }

        public decimal? TierFivePrice
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Tier Five Price"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Tier Five Price"].Value = value;
                OnTierFivePriceChanged();
            }
        }

        /// <summary>
        /// These start and end dates have no change handler, unlike SimpleWaterRate, so changing
        /// them needs a later Calculate or Commit to take effect.
        /// </summary>
        public DateTime? SimpleWaterStartDate
        {
            get
            {
                object value = ((IDataDrivenInfo)_inner)["Simple Water Start Date"].Value;
                if (!(value is DateTime) || ((DateTime)value).Date <= DateTimeUtil.MIN_VALUE)
                    return null;
                return (DateTime)value;
            }
            set { ((IDataDrivenInfo)_inner)["Simple Water Start Date"].Value = value; }
        }

        public DateTime? SimpleWaterEndDate
        {
            get
            {
                object value = ((IDataDrivenInfo)_inner)["Simple Water End Date"].Value;
                if (!(value is DateTime) || ((DateTime)value).Date <= DateTimeUtil.MIN_VALUE)
                    return null;
                return (DateTime)value;
            }
            set { ((IDataDrivenInfo)_inner)["Simple Water End Date"].Value = value; }
        }

        private void OnSimpleWaterRateChanged()
        {
            Calculate();
        }

        public decimal? SimpleWaterRate
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Simple Water Rate"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Simple Water Rate"].Value = value;
                OnSimpleWaterRateChanged();
            }
        }

        private void OnMortgagestobeDischargedChanged()
        {
            Calculate();
        }

        public int? MortgagestobeDischarged
        {
            get
            {
                object value = ((IDataDrivenInfo)_inner)["Mortgages to be Discharged"].Value;
                // A stored int above -1 takes priority. A missing value, a non-int value or a
                // negative value falls back to the purchase's count.
                if (value is int && (int)value > -1)
                    return (int)value;

                // Any exception while reading the purchase's count gives null instead of
                // propagating.
                try
                {
                    return _parent.MortgagestobeDischarged.Value;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                ((IDataDrivenInfo)_inner)["Mortgages to be Discharged"].Value = value;
                OnMortgagestobeDischargedChanged();
            }
        }

        private void OnPriceperMortgagetobeDischargedChanged()
        {
            Calculate();
        }

        public decimal? PriceperMortgagetobeDischarged
        {
            get
            {
                decimal? price = (decimal?)((IDataDrivenInfo)_inner)["Price per Mortgage to be Discharged"].Value;
                // A missing price or the stored -1 both read as 0, so callers can multiply without
                // a null check. Other negative values are returned as stored.
                if (!price.HasValue || price.Value == -1m)
                    return 0m;
                return price;
            }
            set
            {
                ((IDataDrivenInfo)_inner)["Price per Mortgage to be Discharged"].Value = value;
                OnPriceperMortgagetobeDischargedChanged();
            }
        }

        private void OnRentPerDayChanged()
        {
            Calculate();
        }

        public decimal? RentPerDay
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Rent Per Day"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Rent Per Day"].Value = value;
                OnRentPerDayChanged();
            }
        }

        private void OnRentPeriodStartChanged()
        {
            Calculate();
        }

        public DateTime? RentPeriodStart
        {
            get
            {
                object value = ((IDataDrivenInfo)_inner)["Rent Period Start"].Value;
                if (!(value is DateTime) || ((DateTime)value).Date <= DateTimeUtil.MIN_VALUE)
                    return null;
                return (DateTime)value;
            }
            set
            {
                ((IDataDrivenInfo)_inner)["Rent Period Start"].Value = value;
                OnRentPeriodStartChanged();
            }
        }

        public string Description
        {
            get
            {
                string description = (string)((IDataDrivenInfo)_inner)["Description"].Value;
                // A missing description reads as an empty string, never null.
                if (description == null)
                    return "";
                return description;
            }
            set { ((IDataDrivenInfo)_inner)["Description"].Value = value; }
        }

        private void OnRentPeriodEndChanged()
        {
            Calculate();
        }

        public DateTime? RentPeriodEnd
        {
            get
            {
                object value = ((IDataDrivenInfo)_inner)["Rent Period End"].Value;
                if (!(value is DateTime) || ((DateTime)value).Date <= DateTimeUtil.MIN_VALUE)
                    return null;
                return (DateTime)value;
            }
            set
            {
                ((IDataDrivenInfo)_inner)["Rent Period End"].Value = value;
                OnRentPeriodEndChanged();
            }
        }

        private void OnRentPayableChanged()
        {
            Calculate();
        }

        public decimal? RentPayable
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Rent Payable"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Rent Payable"].Value = value;
                OnRentPayableChanged();
            }
        }

        private void OnRentPeriodChanged()
        {
            Calculate();
        }

        public string RentPeriod
        {
            get
            {
                string rentPeriod = (string)((IDataDrivenInfo)_inner)["Rent Period"].Value;
                // A missing rent period reads as "Weekly". The stored value stays null until a
                // value is set.
                if (rentPeriod == null)
                    return "Weekly";
                return rentPeriod;
            }
            set
            {
                ((IDataDrivenInfo)_inner)["Rent Period"].Value = value;
                OnRentPeriodChanged();
            }
        }

        private void OnInterestPerAnnumChanged()
        {
            Calculate();
        }

        public decimal? InterestPerAnnum
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Interest Per Annum"].Value; }
            set
            {
                ((IDataDrivenInfo)_inner)["Interest Per Annum"].Value = value;
                OnInterestPerAnnumChanged();
            }
        }

        private void OnInterestPeriodStartChanged()
        {
            Calculate();
        }

        public DateTime? InterestPeriodStart
        {
            get
            {
                object value = ((IDataDrivenInfo)_inner)["Interest Period Start"].Value;
                if (!(value is DateTime) || ((DateTime)value).Date <= DateTimeUtil.MIN_VALUE)
                    return null;
                return (DateTime)value;
            }
            set
            {
                ((IDataDrivenInfo)_inner)["Interest Period Start"].Value = value;
                OnInterestPeriodStartChanged();
            }
        }

        private void OnInterestPeriodEndChanged()
        {
            Calculate();
        }

        public DateTime? InterestPeriodEnd
        {
            get
            {
                object value = ((IDataDrivenInfo)_inner)["Interest Period End"].Value;
                if (!(value is DateTime) || ((DateTime)value).Date <= DateTimeUtil.MIN_VALUE)
                    return null;
                return (DateTime)value;
            }
            set
            {
                ((IDataDrivenInfo)_inner)["Interest Period End"].Value = value;
                OnInterestPeriodEndChanged();
            }
        }

        public decimal? InterestPayable
        {
            get { return (decimal?)((IDataDrivenInfo)_inner)["Interest Payable"].Value; }
            set { ((IDataDrivenInfo)_inner)["Interest Payable"].Value = value; }
        }

        /// <summary>
        /// Fails fast with ApplicationException when the "ConveyancingAdjustmentItem" model is
        /// absent from DDMdlCache or lacks any expected attribute.
        /// </summary>
        public static void VerifySchema()
        {
            IDataDrivenModel model = DDMdlCache.Instance.GetModelById("ConveyancingAdjustmentItem");
            if (model == null)
                throw new ApplicationException(string.Format("Model '{0}' is missing", "ConveyancingAdjustmentItem"));

            // Reads every public static field of ConveyancingAdjustmentItemAttributeNames as an
            // attribute name. A name counts as present if the model has it either as written or
            // with all spaces removed, so "Pay Period Start" is also satisfied by
            // "PayPeriodStart".
            string[] missing = typeof(ConveyancingAdjustmentItemAttributeNames)
                .GetFields(BindingFlags.Static | BindingFlags.Public)
                .Where(fi => EntityUtil.GetAttribute((string)fi.GetValue(null), model, false) == null
                    && EntityUtil.GetAttribute(((string)fi.GetValue(null)).Replace(" ", ""), model, false) == null)
                .Select(fi => (string)fi.GetValue(null))
                .ToArray();

            // All missing names are reported together, comma-separated, in one exception.
            if (missing.Length != 0)
                throw new ApplicationException(string.Format("The following attributes are missing from model {0}: {1}", "ConveyancingAdjustmentItem", string.Join(", ", missing)));
        }
    }
}
