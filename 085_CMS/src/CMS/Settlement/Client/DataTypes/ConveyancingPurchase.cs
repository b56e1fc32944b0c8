/*
 * Exposes one data-driven case record, whose attributes are looked up by name, as typed properties
 * of a conveyancing purchase, and derives its settlement figures from its adjustment items and
 * settlement cheques. Most setters write straight through to the record and raise ValueChanged;
 * six decimal figures are also cached in private nullable fields. Commit commits every adjustment
 * item, then sums them into the purchaser and vendor amounts, the amount due, the cheque total,
 * the shortfall, GST and the total sale price. Setting the price, the GST or margin flag or the
 * adjustment date, or creating or deleting a cheque for an adjustment item, runs Commit so those
 * figures follow. The two child lists are built on first use over one-to-many collections held in
 * the record.
 */
namespace CMS.Settlement.Client.DataTypes {
  using System;
  using System.Linq;

  using CMS.Business.Case;
  using CMS.Business.DataDriven;
  using CMS.Business.DataDriven.Case;
  using CMS.Business.Util;


  /// Represents the conveyancing for a purchase.
  public class ConveyancingPurchase {
    /// Fired when the settlement value changes.
    public event EventHandler ValueChanged;

    /// Commits dataset to model
    public virtual void Commit() {
      // Returns at once while a Commit is already running, so any call to Commit reached during
      // the recalculation (for instance from a ValueChanged handler raised by the setters below)
      // does not start a second, nested pass.
      if (comitting) return;
      // With no adjustment items nothing is recalculated: the stored amounts, cheque total,
      // shortfall, GST and total sale price all keep their earlier values.
      if (AdjustmentItems.Count == 0) return;

      // The flag is cleared in a finally block, so an exception part way through does not leave
      // it set.
      this.comitting = true;
      try {
      // Each item commits first, so its own purchaser and vendor amounts are current before they
      // are summed below.
      foreach (var ai in this.AdjustmentItems) {
        ai.Commit();
      }

      // Enumerable.Sum over decimal? skips null entries and returns 0 when every entry is null, so
      // these two totals are never null after a Commit.
      this.PurchaserPaysAmount = this.AdjustmentItems.Sum(ai => ai.PurchaserPaysAmount);
      this.VendorPaysAmount = this.AdjustmentItems.Sum(ai => ai.VendorPaysAmount);
      // Nullable arithmetic: a null price or deposit makes the amount due null. Example: price
      // 500000, deposit 50000, purchaser pays 1200, vendor pays 300 gives 500000 - 50000 + 1200 -
      // 300 = 450900.
      this.AmountDueonSettlement = PriceexGST - DepositPaid + PurchaserPaysAmount - VendorPaysAmount;
      // Cheques flagged ExcludeFromTotal are left out, and cheques with a null amount add nothing,
      // because Sum skips nulls.
      this.SettlementChequeTotal = this.SettlementCheques.Where(sc => !sc.ExcludeFromTotal).Sum(sc => sc.Amount);
      // With 450900 due and cheques totalling 400000 the shortfall is 50900; it goes negative when
      // the cheques exceed the amount due, and is null when the amount due is null.
      this.ChequeShortfall = AmountDueonSettlement - SettlementChequeTotal;

      // Must run last, because the GST base uses the AmountDueonSettlement just written above.
      this.DoGSTCalc();
      } finally {
        this.comitting = false;
      }
    }

    /// <summary>
    /// Computes GSTonPrice only when GSTApplies is true; otherwise the stored GST is left untouched
    /// and only the total is reset to the bare price.
    /// </summary>
    private void DoGSTCalc() {
      if (GSTApplies) {
        decimal gst = 0;
        // Amounts of items whose type is marked ExcludeFromGST are added to the GST base; a null
        // Amount on such an item makes .Value throw InvalidOperationException.
        foreach (var ai in this.AdjustmentItems.Where(ai => ai.Type.ExcludeFromGST)) {
          gst += ai.Amount.Value;
        }

        // The rate is 7% when MarginPercentage is set and 10% otherwise, and the result is rounded
        // to cents with midpoints away from zero. Example: deposit 50000 + due 450900 + excluded
        // items 100 = 501000, giving 50100.00 (or 35070.00 at 7%). A null deposit or amount due
        // makes the product a null decimal?, which Convert.ToDecimal(object) turns into 0, so GST
        // becomes 0.00 rather than null.
        GSTonPrice = Math.Round(Convert.ToDecimal(((DepositPaid + AmountDueonSettlement + gst) * (MarginPercentage ? 0.07m : 0.1m))), 2, MidpointRounding.AwayFromZero);
      }

      // When GST does not apply the total is the price alone; otherwise a null GST gives a null
      // total.
      TotalSalePrice = (GSTApplies ? GSTonPrice : 0) + PriceexGST;
    }

    /// Force ADJUSTMENT ITEMS to be refreshed
    public void SetAdjustmentItemsAsDirty() {
      this._inner["Adjustment Items"].IsDirty = true;
    }

    /// Force SETTLEMENT CHEQUES to be refreshed
    public void SetChequesAsDirty() {
      this._inner["Settlement Cheques"].IsDirty = true;
    }

    /// Create a new Settlement Cheque based on the given Conveyancing Adjustment Item settings.  This function will
    /// create, populate and persist a new Settlement Cheque.
    /// 
    /// The Settlement Cheque will be 100% complete ready for binding to a UI except for the Settlement Cheque's parent
    /// 
    /// \param item        The Conveyancing Adjustment Item
    public void CreateCheque(ConveyancingAdjustmentItem item) {
      // The AddNew/EndNew pair brackets the setup: the new cheque's index is captured so that
      // EndNew can finish adding exactly this cheque once its fields are filled.
      var sc = this.SettlementCheques.AddNew();
      var i = this.SettlementCheques.IndexOf(sc);
      // True only when both amounts are present and the purchaser pays less than the vendor, e.g.
      // 100 against 250 excludes the cheque from the total; if either amount is null the cheque is
      // counted.
      sc.ExcludeFromTotal = ((item.PurchaserPaysAmount ?? 0) < (item.VendorPaysAmount ?? 0)) && (item.PurchaserPaysAmount != null && item.VendorPaysAmount != null);
      sc.PayableTo = item.PayableTo;
      // A null or empty PayableBy falls back to "Client".
      sc.PayableFrom = String.IsNullOrEmpty(item.PayableBy) ? "Client" : item.PayableBy;
      sc.Description = item.Type.ChequeDescription;
      // The outstanding amount is rounded to cents (12.345 becomes 12.35); a null outstanding
      // amount leaves the cheque amount null, which the cheque total then ignores.
      sc.Amount = item.AmountOutstanding.HasValue ? Math.Round(item.AmountOutstanding.Value, 2, MidpointRounding.AwayFromZero) : null;
      sc.ExcludeFromTotal = ((item.PurchaserPaysAmount ?? 0) < (item.VendorPaysAmount ?? 0)) && (item.PurchaserPaysAmount != null && item.VendorPaysAmount != null);
      Guid? chequeID = item.ChequeID;
      // The item's existing cheque ID is reused so the item and cheque stay linked; only a missing
      // or empty ID gets a fresh Guid, which is written back to the item so DeleteCheque(item) can
      // find this cheque later.
      if (!item.ChequeID.HasValue || item.ChequeID.Value == Guid.Empty) {
        chequeID = Guid.NewGuid();
        item.ChequeID = chequeID;
      }
      sc.ChequeID = chequeID;
      this.SettlementCheques.EndNew(i);
      SetChequesAsDirty();
      // Recalculates the cheque total and shortfall with the new cheque in place, as long as there
      // is at least one adjustment item.
      Commit();
    }

    /// Delete the Settlement Cheque thatmathes the given Conveyancing Adjustment Item.
    /// 
    /// \param Item        The Conveyancing Adjustment Item
    public void DeleteCheque(ConveyancingAdjustmentItem Item) {
      // Takes the first cheque whose ChequeID equals the item's; because both sides are Guid?, an
      // item with a null ID matches a cheque whose ID is also null.
      var chq = this.SettlementCheques.FirstOrDefault((sc) => {
        return sc.ChequeID == Item.ChequeID;
      });

      if (chq != null) {
        this.SettlementCheques.Remove(chq);
        // Resetting the item's link to Guid.Empty means a later CreateCheque for this item assigns
        // it a new ID.
        Item.ChequeID = Guid.Empty;
        SetChequesAsDirty();
      }

      // Commit runs whether or not a matching cheque was found.
      Commit();
    }

    /// <summary>
    /// Removes the first cheque tagged with the given system value; rather than calling Commit, it
    /// recomputes only the cheque total and shortfall here, leaving the adjustment sums, amount due
    /// and GST as they were. Nothing changes if no cheque carries that value.
    /// </summary>
    public void DeleteCheque(int systemValue) {
      var chq = this.SettlementCheques.FirstOrDefault((sc) => {
        return sc.SystemCheque == systemValue;
      });

      if (chq != null) {
        SettlementCheques.Remove(chq);
        SetChequesAsDirty();

        SettlementChequeTotal = SettlementCheques.Where(sc => !sc.ExcludeFromTotal).Sum(sc => sc.Amount);
        ChequeShortfall = AmountDueonSettlement - SettlementChequeTotal;
      }
    }

    /// <summary>
    /// Adds a system cheque from caller-supplied values with an always-new ID; no Commit runs, so
    /// the cheque total and shortfall are not updated until the next Commit or DeleteCheque(int).
    /// </summary>
    public void CreateCheque(decimal debtorBalance, string desc, bool exclude, int systemValue, string payableFrom, string payableTo) {
      var sc = this.SettlementCheques.AddNew();
      var i = this.SettlementCheques.IndexOf(sc);
      sc.PayableFrom = payableFrom;
      sc.Description = desc;
      sc.Amount = debtorBalance;
      sc.ExcludeFromTotal = exclude;
      sc.PayableTo = payableTo;
      sc.ChequeID = Guid.NewGuid();
      sc.SystemCheque = systemValue;
      this.SettlementCheques.EndNew(i);
      SetChequesAsDirty();
    }

    /// <summary>
    /// Only stores the record and session; no attribute is read until a property is first used.
    /// </summary>
    public ConveyancingPurchase(
      IDataDrivenOneToManyMgmtSession mgmtSession,
      IDataDrivenCaseInfo inner) {
      this._inner = inner;
      this._mgmtSession = mgmtSession;
    }

    public IDataDrivenCaseInfo Target {
      get {
        return this._inner;
      }
    }

    /// Lists all the Conveyancing Adjustment Items that are owned by the Conveyancing Purchase
    public ConveyancingAdjustmentItemList AdjustmentItems {
      // On first access, an absent collection in the record is replaced by an empty
      // OneToManyCollection with INVALID_ID, and the wrapper built over it is cached; replacing
      // the attribute's value afterwards is not seen by the cached list.
      get {
        if ((this._AdjustmentItemsList == null)) {
          if ((this._inner["Adjustment Items"].Value == null)) {
            this._inner["Adjustment Items"].Value = new OneToManyCollection(InfoBase.INVALID_ID);
          }
          this._AdjustmentItemsList = new ConveyancingAdjustmentItemList(((OneToManyCollection)(this._inner["Adjustment Items"].Value)), this, this._mgmtSession);
        }
        return this._AdjustmentItemsList;
      }
    }

    /// Lists all the Conveyancing Settlement Cheques that are owned by the Conveyancing Purchase
    public ConveyancingSettlementChequeList SettlementCheques {
      get {
        if ((this._SettlementChequesList == null)) {
          if ((this._inner["Settlement Cheques"].Value == null)) {
            this._inner["Settlement Cheques"].Value = new OneToManyCollection(InfoBase.INVALID_ID);
          }
          this._SettlementChequesList = new ConveyancingSettlementChequeList(((OneToManyCollection)(this._inner["Settlement Cheques"].Value)), this, this._mgmtSession);
        }
        return this._SettlementChequesList;
      }
    }

    /// <summary>
    /// Cache for the record value: the getter reads the record only while this is null, so a stored
    /// null is read again on each get, while a non-null value stays cached even if the record is
    /// changed by other means. The same pattern applies to the five decimal caches below and to
    /// adjustmentDate.
    /// </summary>
    private decimal? purchaserPaysAmount;

    /// Gets the Purchaser Pays Amount associated with the Conveyancing Purchase
    public decimal? PurchaserPaysAmount {
      get {
        if (!this.purchaserPaysAmount.HasValue) {
          this.purchaserPaysAmount = ((decimal?)(this._inner["Purchaser Pays Amount"].Value));
        }
        return this.purchaserPaysAmount;
      }
      set {
        this.purchaserPaysAmount = value;
        this._inner["Purchaser Pays Amount"].Value = this.purchaserPaysAmount;

        ValueChanged?.Invoke(this, null);
      }
    }

    private decimal? vendorPaysAmount;

    /// Gets the Vendor Pays Amount associated with the Conveyancing Purchase
    public decimal? VendorPaysAmount {
      get {
        if (!this.vendorPaysAmount.HasValue) {
          this.vendorPaysAmount = ((decimal?)(this._inner["Vendor Pays Amount"].Value));
        }
        return this.vendorPaysAmount;
      }
      set {
        this.vendorPaysAmount = value;
        this._inner["Vendor Pays Amount"].Value = this.vendorPaysAmount;

        ValueChanged?.Invoke(this, null);
      }
    }

    private decimal? amountDueonSettlement;

    /// Gets the Amount Due on Settlement associated with the Conveyancing Purchase
    public decimal? AmountDueonSettlement {
      get {
        if (!this.amountDueonSettlement.HasValue) {
          this.amountDueonSettlement = ((decimal?)(this._inner["Amount Due on Settlement"].Value));
        }
        return this.amountDueonSettlement;
      }
      set {
        this.amountDueonSettlement = value;
        this._inner["Amount Due on Settlement"].Value = this.amountDueonSettlement;

        ValueChanged?.Invoke(this, null);
      }
    }

    private decimal? chequeShortfall;

    /// Gets the Cheque Shortfall associated with the Conveyancing Purchase
    public decimal? ChequeShortfall {
      get {
        if (!this.chequeShortfall.HasValue) {
          this.chequeShortfall = ((decimal?)(this._inner["Cheque Shortfall"].Value));
        }
        return this.chequeShortfall;
      }
      set {
        this.chequeShortfall = value;
        this._inner["Cheque Shortfall"].Value = this.chequeShortfall;

        ValueChanged?.Invoke(this, null);
      }
    }

    /// <summary>
    /// Commit never computes this figure; it changes only through its own setter.
    /// </summary>
    private decimal? debtorBalance;

    /// Gets the Debtor Balance associated with the Conveyancing Purchase
    public decimal? DebtorBalance {
      get {
        if (!this.debtorBalance.HasValue) {
          this.debtorBalance = ((decimal?)(this._inner["Debtor Balance"].Value));
        }
        return this.debtorBalance;
      }
      set {
        this.debtorBalance = value;
        this._inner["Debtor Balance"].Value = this.debtorBalance;

        ValueChanged?.Invoke(this, null);
      }
    }

    /// <summary>
    /// Written by Commit and by DeleteCheque(int) as the sum of the counted cheques.
    /// </summary>
    private decimal? settlementChequeTotal;

    /// Gets the Cheque Total associated with the Conveyancing Purchase
    public decimal? SettlementChequeTotal {
      get {
        if (!this.settlementChequeTotal.HasValue) {
          this.settlementChequeTotal = ((decimal?)(this._inner["Settlement Cheque Total"].Value));
        }
        return this.settlementChequeTotal;
      }
      set {
        this.settlementChequeTotal = value;
        this._inner["Settlement Cheque Total"].Value = this.settlementChequeTotal;

        ValueChanged?.Invoke(this, null);
      }
    }

    private DateTime? adjustmentDate;

    /// Gets the Adjustment Date associated with the Conveyancing Purchase
    public DateTime? AdjustmentDate {
      get {
        if (!this.adjustmentDate.HasValue) {
          object val = this._inner["Adjustment Date"].Value;
          // The setter stores DateTimeUtil.MIN_VALUE in place of null, so any stored date whose
          // day is not after MIN_VALUE, and any non-DateTime value, reads back as null.
          if (val is DateTime && ((DateTime)val).Date > DateTimeUtil.MIN_VALUE) {
            this.adjustmentDate = ((DateTime?)(val));
          } else {
            this.adjustmentDate = null;
          }
        }
        return this.adjustmentDate;
      }
      set {
        // A stored value that is null or not a DateTime is compared as null.
        DateTime? dt = this._inner["Adjustment Date"].Value as DateTime?;
        // Nothing happens when the new value equals the stored one, which avoids an extra Commit
        // and ValueChanged.
        if (dt != value) {
          this.adjustmentDate = value;
          // A null date is stored as DateTimeUtil.MIN_VALUE, which the getter maps back to null.
          this._inner["Adjustment Date"].Value = !this.adjustmentDate.HasValue ? DateTimeUtil.MIN_VALUE : this.adjustmentDate;

          this._inner["Adjustment Date"].IsDirty = true;

          ValueChanged?.Invoke(this, null);
          // The record is marked dirty and the figures are recalculated after the date changes.
          this.Commit();
        }
      }
    }

    /// Gets the Settlement Date associated with the Conveyancing Purchase
    public DateTime? SettlementDate {
      get {
        if ((this._inner["Settlement Date"].Value == null)) {
          return null;
        } else {
          DateTime? val = ((DateTime?)(this._inner["Settlement Date"].Value));
          return val.Value;
        }
      }
      set {
        // SpecifyKind keeps the clock time but marks it Unspecified, so a local or UTC kind is not
        // stored with the date; the other date setters below do the same.
        this._inner["Settlement Date"].Value = value.HasValue ? DateTime.SpecifyKind(value.Value, DateTimeKind.Unspecified) : (DateTime?)null;

        ValueChanged?.Invoke(this, null);
      }
    }

    /// Gets the Exchange Date associated with the Conveyancing Purchase
    public DateTime? ExchangeDate {
      get {
        if ((this._inner["Exchange Date"].Value == null)) {
          return null;
        } else {
          DateTime? val = ((DateTime?)(this._inner["Exchange Date"].Value));
          return val.Value;
        }
      }
      set {
        this._inner["Exchange Date"].Value = value.HasValue ? DateTime.SpecifyKind(value.Value, DateTimeKind.Unspecified) : (DateTime?)null;

        ValueChanged?.Invoke(this, null);
      }
    }

    /// Gets the Cooling Off Date associated with the Conveyancing Purchase
    public DateTime? CoolingOffDate {
      get {
        if ((this._inner["Cooling Off Date"].Value == null)) {
          return null;
        } else {
          DateTime? val = ((DateTime?)(this._inner["Cooling Off Date"].Value));
          return val.Value;
        }
      }
      set {
        this._inner["Cooling Off Date"].Value = value.HasValue ? DateTime.SpecifyKind(value.Value, DateTimeKind.Unspecified) : (DateTime?)null;

        ValueChanged?.Invoke(this, null);
      }
    }

    /// Gets the Date Not Proceeding associated with the Conveyancing Purchase
    public DateTime? DateNotProceeding {
      get {
        if ((this._inner["Date Not Proceeding"].Value == null)) {
          return null;
        } else {
          DateTime? val = ((DateTime?)(this._inner["Date Not Proceeding"].Value));
          return val.Value;
        }
      }
      set {
        this._inner["Date Not Proceeding"].Value = value.HasValue ? DateTime.SpecifyKind(value.Value, DateTimeKind.Unspecified) : (DateTime?)null;

        ValueChanged?.Invoke(this, null);
      }
    }

    /// Gets the Mortgages to be Discharged associated with the Conveyancing Purchase
    public int? MortgagestobeDischarged {
      get {
        // A direct unboxing cast: a stored value boxed as any type other than int throws
        // InvalidCastException.
        return ((int?)(this._inner["Mortgages to be Discharged"].Value));
      }
      set {
        this._inner["Mortgages to be Discharged"].Value = value;

        ValueChanged?.Invoke(this, null);
      }
    }

    /// Gets the Caveats to be Withdrawn associated with the Conveyancing Purchase
    public int? CaveatstobeWithdrawn {
      get {
        return ((int?)(this._inner["Caveats to be Withdrawn"].Value));
      }
      set {
        this._inner["Caveats to be Withdrawn"].Value = value;

        ValueChanged?.Invoke(this, null);
      }
    }

    public bool StampDutyChequeCreated {
      get {
        // True when at least one settlement cheque carries the StampDuty system value; the three
        // properties below test the same way for the Shortfall, DebtorBalance and GST values.
        return this.SettlementCheques.Where(e => e.SystemCheque == (int)SystemCheques.StampDuty).ToArray().Count() > 0;
      }
    }

    public bool ShortfallChequeCreated {
      get {
        return this.SettlementCheques.Where(e => e.SystemCheque == (int)SystemCheques.Shortfall).ToArray().Count() > 0;
      }
    }

    public bool DebtorBalanceChequeCreated {
      get {
        return this.SettlementCheques.Where(e => e.SystemCheque == (int)SystemCheques.DebtorBalance).ToArray().Count() > 0;
      }
    }

    public bool GSTChequeCreated {
      get {
        return this.SettlementCheques.Where(e => e.SystemCheque == (int)SystemCheques.GST).ToArray().Count() > 0;
      }
    }

    public decimal? PriceexGST {
      get {
        try {
          var value = (decimal?)(this._inner["Price ex. GST"].Value);
          return value;
        } catch {
          // When reading or casting the stored value throws, the price is read instead from the
          // case that the session loads by this record's ID.
          var inAtt = EntityUtil.GetAttribute("Price ex. GST", DDCaseMgmtSession.Session.GetCaseByCaseID(this._inner.ID) as IDataDrivenInfo);
          var outAtt = (decimal?)inAtt.Value;
          return outAtt;
        }
      }
      set {
        // A null stored price compares as null. A change of price triggers Commit,
        // so the amount due and GST are recalculated.
        if ((decimal?)(this._inner["Price ex. GST"].Value) != value) {
          // The attribute is marked dirty and Commit runs before ValueChanged, so handlers see the
          // amount due and GST already recalculated.
          this._inner["Price ex. GST"].Value = value;
          this._inner["Price ex. GST"].IsDirty = true;
          Commit();
          ValueChanged?.Invoke(this, null);
        }
      }
    }

    /// <summary>
    /// Written by DoGSTCalc as the price plus GST when GST applies, or as the price alone; reads
    /// fall back to the session's case in the same way as PriceexGST.
    /// </summary>
    public decimal? TotalSalePrice {
      get {
        try {
          var value = (decimal?)(this._inner["Total Sale Price"].Value);
          return value;
        } catch {
          var inAtt = EntityUtil.GetAttribute("Total Sale Price", DDCaseMgmtSession.Session.GetCaseByCaseID(this._inner.ID) as IDataDrivenInfo);
          var outAtt = (decimal?)inAtt.Value;
          return outAtt;
        }
      }
      set {
        this._inner["Total Sale Price"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    /// <summary>
    /// Used in the amount due and in the GST base, but setting it does not run Commit, so those
    /// figures change only on the next Commit.
    /// </summary>
    public decimal? DepositPaid {
      get {
        return ((decimal?)(this._inner["Deposit Paid"].Value));
      }
      set {
        this._inner["Deposit Paid"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    /// <summary>
    /// Written by DoGSTCalc, and only while GSTApplies is true.
    /// </summary>
    public decimal? GSTonPrice {
      get {
        return ((decimal?)(this._inner["GST on Price"].Value));
      }
      set {
        this._inner["GST on Price"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public decimal? BalancePayableonSettlement {
      get {
        return ((decimal?)(this._inner["Balance Payable on Settlement"].Value));
      }
      set {
        this._inner["Balance Payable on Settlement"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public decimal? StampDuty {
      get {
        return ((decimal?)(this._inner["Stamp Duty"].Value));
      }
      set {
        this._inner["Stamp Duty"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public DateTime? StampDutyDueDate {
      get {
        if ((this._inner["Stamp Duty Due Date"].Value == null)) {
          return null;
        } else {
          DateTime? val = ((DateTime?)(this._inner["Stamp Duty Due Date"].Value));
          return val.Value;
        }
      }
      set {
        this._inner["Stamp Duty Due Date"].Value = value.HasValue ? DateTime.SpecifyKind(value.Value, DateTimeKind.Unspecified) : (DateTime?)null;

        ValueChanged?.Invoke(this, null);
      }
    }

    /// <summary>
    /// The text attributes below are cast directly to string, so a stored value of any other type
    /// throws InvalidCastException.
    /// </summary>
    public string BuyerType {
      get {
        return ((string)(this._inner["Buyer Type"].Value));
      }
      set {
        this._inner["Buyer Type"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string Ownership {
      get {
        return ((string)(this._inner["Ownership"].Value));
      }
      set {
        this._inner["Ownership"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string VendorSolicitor {
      get {
        return ((string)(this._inner["Vendor Solicitor"].Value));
      }
      set {
        this._inner["Vendor Solicitor"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string VendorSolicitorContact {
      get {
        return ((string)(this._inner["Vendor Solicitor Contact"].Value));
      }
      set {
        this._inner["Vendor Solicitor Contact"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string VendorNotes {
      get {
        return ((string)(this._inner["Vendor Notes"].Value));
      }
      set {
        this._inner["Vendor Notes"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string PropertyType {
      get {
        return ((string)(this._inner["Property Type"].Value));
      }
      set {
        this._inner["Property Type"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string BuildingName {
      get {
        return ((string)(this._inner["Building Name"].Value));
      }
      set {
        this._inner["Building Name"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string LevelUnitShop {
      get {
        return ((string)(this._inner["Level, Unit, Shop"].Value));
      }
      set {
        this._inner["Level, Unit, Shop"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string PropertyNumber {
      get {
        return ((string)(this._inner["Property Number"].Value));
      }
      set {
        this._inner["Property Number"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string StreetName {
      get {
        return ((string)(this._inner["Street Name"].Value));
      }
      set {
        this._inner["Street Name"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string Suburb {
      get {
        return ((string)(this._inner["Suburb"].Value));
      }
      set {
        this._inner["Suburb"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string State {
      get {
        return ((string)(this._inner["State"].Value));
      }
      set {
        this._inner["State"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string PostCode {
      get {
        return ((string)(this._inner["Post Code"].Value));
      }
      set {
        this._inner["Post Code"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string Council {
      get {
        return ((string)(this._inner["Council"].Value));
      }
      set {
        this._inner["Council"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string Parish {
      get {
        return ((string)(this._inner["Parish"].Value));
      }
      set {
        this._inner["Parish"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string County {
      get {
        return ((string)(this._inner["County"].Value));
      }
      set {
        this._inner["County"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string Area {
      get {
        return ((string)(this._inner["Area"].Value));
      }
      set {
        this._inner["Area"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string SettlementPeriod {
      get {
        return ((string)(this._inner["Settlement Period"].Value));
      }
      set {
        this._inner["Settlement Period"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public DateTime? SettlementTime {
      get {
        if ((this._inner["Settlement Time"].Value == null)) {
          return null;
        } else {
          DateTime? val = ((DateTime?)(this._inner["Settlement Time"].Value));
          return val.Value;
        }
      }
      set {
        this._inner["Settlement Time"].Value = value.HasValue ? DateTime.SpecifyKind(value.Value, DateTimeKind.Unspecified) : (DateTime?)null;

        ValueChanged?.Invoke(this, null);
      }
    }

    public string SettlementPlace {
      get {
        return ((string)(this._inner["Settlement Place"].Value));
      }
      set {
        this._inner["Settlement Place"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string MortgageeSolicitor {
      get {
        return ((string)(this._inner["Mortgagee Solicitor"].Value));
      }
      set {
        this._inner["Mortgagee Solicitor"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string MortgageeSolicitorContact {
      get {
        return ((string)(this._inner["Mortgagee Solicitor Contact"].Value));
      }
      set {
        this._inner["Mortgagee Solicitor Contact"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    public string MortgageeNotes {
      get {
        return ((string)(this._inner["Mortgagee Notes"].Value));
      }
      set {
        this._inner["Mortgagee Notes"].Value = value;
        ValueChanged?.Invoke(this, null);
      }
    }

    /// <summary>
    /// Switching the margin flag changes the GST rate between 7% and 10%, so the figures are
    /// recalculated at once.
    /// </summary>
    private void OnMarginPercentageChanged() {
      Commit();
    }

    public bool MarginPercentage {
      get {
        // Like GSTApplies, a null stored flag is treated as false.
        bool val = (this._inner["MarginPercentage"].Value as bool?) ?? false;
        return val;
      }
      set {
        this._inner["MarginPercentage"].Value = value;
        OnMarginPercentageChanged();
        ValueChanged?.Invoke(this, null);
      }
    }

    public bool GSTApplies {
      get {
        // The null-conditional access also reads false when the indexer returns no entry for this
        // name.
        bool val = (this._inner["GSTApplies"]?.Value as bool?) ?? false;
        return val;
      }
      set {
        this._inner["GSTApplies"].Value = value;
        // Turning GST on computes GSTonPrice; turning it off resets TotalSalePrice to the price
        // alone.
        this.Commit();
        ValueChanged?.Invoke(this, null);
      }
    }



    /// <summary>
    /// The case record behind every property; each attribute is addressed by its display name.
    /// </summary>
    private IDataDrivenCaseInfo _inner;

    /// <summary>
    /// Passed to both child lists when they are first built.
    /// </summary>
    private IDataDrivenOneToManyMgmtSession _mgmtSession;

    private ConveyancingAdjustmentItemList _AdjustmentItemsList;

    private ConveyancingSettlementChequeList _SettlementChequesList;

    /// <summary>
    /// Set only while Commit is running and cleared in its finally block.
    /// </summary>
    private bool comitting = false;
  }

}
