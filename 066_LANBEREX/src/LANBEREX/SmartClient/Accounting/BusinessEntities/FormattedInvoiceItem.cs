/*
 * Wraps an InvoiceItem for editing and adds display groupings, tax handling and a tree of child
 * items, each wrapping one of the inner item's own children. Editing the tax-aware EditLineTotal
 * does four things in order: it recalculates tax, writes the tax-exclusive amount to
 * AdjustedTotal, spreads the new total over the children group by group, and then asks the owning
 * invoice to update its total. Each child repeats these steps through the same setter. Tax comes
 * from expressions held by the parent FormattedInvoice, which every child wrapper shares.
 * InvoiceItemBindingList holds the children, keeps each child's OrderIndex equal to its position
 * and exposes the children as one master-detail relation for DevExpress grids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.Runtime.Serialization;
using DevExpress.XtraTreeList.Data;
using DevExpress.Data;
using LANBEREX.Infrastructure.Interface;
using System.ComponentModel;
using SelbeRa.Accounting.Resources;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using System.Diagnostics;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    [DataContract]
    public class FormattedInvoiceItem : InvoiceItemDecorator
    {
        /// <summary>
        /// Owning invoice, which supplies the tax expressions, the IncludesTax flag and
        /// UpdateTotalAmount.
        /// </summary>
        [DataMember]
        private FormattedInvoice parent;
        [DataMember]
        private InvoiceItemBindingList _InvoiceItems;
        [DataMember]
        private FormattedEmployee _feeEarner;
        /// <summary>
        /// Line total as edited on screen: it includes Tax when IncludesTax is set and is the
        /// tax-exclusive amount otherwise.
        /// </summary>
        [DataMember]
        private decimal editLineTotal;

        private FormattedMatter _sourceMatter;

        /// <summary>
        /// Builds a fresh, empty inner InvoiceItem to wrap.
        /// </summary>
        public FormattedInvoiceItem(FormattedInvoice parent) : this(parent, new InvoiceItem())
        {
            
        }

        public FormattedInvoiceItem(FormattedInvoice parent, InvoiceItem inner) : base(inner)
        {
            this.parent = parent;
            // Parent is assigned before this call so that OnDecorate can build the child list and
            // the fee earner wrapper.
            OnDecorate(inner);
        }

        protected override void OnDecorate(InvoiceItem inner)
        {
            base.OnDecorate(inner);
            // While parent is null, no child list or fee earner wrapper is created.
            if (parent == null)
            {
                return;
            }
            _InvoiceItems = new InvoiceItemBindingList(parent, inner.InvoiceItems);
            // Rows added through the binding list get a wrapper with the same parent, so tax and
            // totals work for them too.
            _InvoiceItems.AddingNew += (sender, e) => e.NewObject = new FormattedInvoiceItem(parent);

            // The edit total starts from the inner item's stored LineTotal.
            editLineTotal = LineTotal;

            // Only fee items with a fee earner get a Biller wrapper; for other items Biller stays
            // null until it is set.
            if (ItemType == (long)InvoiceItemType.Fee && FeeEarner != null)
            {
                _feeEarner = new FormattedEmployee(FeeEarner);
            }
        }

        public long? SourceMatterID { get; set; }
        /// <summary>
        /// Keeps SourceMatterID in step with the matter. That ID, together with SourceInvoiceID, is
        /// the key EditLineTotal uses to group children; the ID can also be set on its own.
        /// </summary>
        public FormattedMatter SourceMatter
        {
            get { return _sourceMatter; }
            set
            {
                if (_sourceMatter != value)
                {
                    _sourceMatter = value;
                    if (value == null)
                    {
                        SourceMatterID = null;
                    }
                    else
                    {
                        SourceMatterID = value.MatterID;
                    }
                }
            }
        }

        public InvoiceItemBindingList InvoiceItems
        {
            get { return _InvoiceItems; }
        }

        /// <summary>
        /// Maps the item type to the heading it is listed under. Disbursement, Other and
        /// AnticipatedDisbursement share one heading, and any type not listed falls to
        /// "Adjustments".
        /// </summary>
        public virtual string ItemTypeDisplayName
        {
            get { 
                switch ((InvoiceItemType)ItemType)
                {
                    case InvoiceItemType.Fee : return "Professional Fees";
                    case InvoiceItemType.Disbursement :
                    case InvoiceItemType.Other :
                    case InvoiceItemType.AnticipatedDisbursement : 
                        return "Disbursements";
                    case InvoiceItemType.CostRecovery :
                        return "Other Charges";
                    default : return "Adjustments";
                }
            }
        }

        public virtual string PaymentStatusName
        {
            get 
            {
                return EnumUtils.GetDisplayName((PaymentStatusType)this.PaymentStatus); 
            }
        }

        /// <summary>
        /// Uses the same headings as ItemTypeDisplayName, except that a Disbursement whose Summary
        /// is exactly "OfficeSurcharge" gets a heading of its own.
        /// </summary>
        public virtual string OfficeSurchargeSeparatedItemTypeDisplayName
        {
            get
            {
                switch ((InvoiceItemType)ItemType)
                {
                    case InvoiceItemType.Fee: return "Professional Fees";
                    case InvoiceItemType.Disbursement:
                        {
                            if (Summary == "OfficeSurcharge")
                                return "OfficeSurcharge";
                            else
                                return "Disbursements";
                        }
                    case InvoiceItemType.Other:
                    case InvoiceItemType.AnticipatedDisbursement:
                        return "Disbursements";
                    case InvoiceItemType.CostRecovery:
                        return "Other Charges";
                    default:
                        return "Adjustments";
                }
            }
        }

        /// <summary>
        /// Variant that files an office surcharge disbursement under "Professional Fees" instead.
        /// </summary>
        public virtual string OfficeSurchargeAsFeeTypeDisplayName
        {
            get
            {
                switch ((InvoiceItemType)ItemType)
                {
                    case InvoiceItemType.Fee : return "Professional Fees";
                    case InvoiceItemType.Disbursement:
                        {
                            if (Summary == "OfficeSurcharge")
                                return "Professional Fees";
                            else
                                return "Disbursements";
                        }
                    case InvoiceItemType.Other :
                    case InvoiceItemType.AnticipatedDisbursement : 
                        return "Disbursements";
                    case InvoiceItemType.CostRecovery :
                        return "Other Charges";
                    default : return "Adjustments";
                }
            }
        }

        public virtual string ItemTypeName
        {
            get
            {
                return EnumUtils.GetDisplayName((InvoiceItemType)this.ItemType);
            }
        }

        /// <summary>
        /// Sort position of the ItemTypeDisplayName headings: fees 0, disbursements 1, other
        /// charges 2, adjustments 3.
        /// </summary>
        public virtual int GroupIndex
        {
            get
            {
                switch ((InvoiceItemType)ItemType)
                {
                    case InvoiceItemType.Fee : return 0;
                    case InvoiceItemType.Disbursement :
                    case InvoiceItemType.Other:
                    case InvoiceItemType.AnticipatedDisbursement : 
                        return 1;
                    case InvoiceItemType.CostRecovery :
                        return 2;
                    default : return 3;
                }
            }
        }

        /// <summary>
        /// Pairs with OfficeSurchargeSeparatedItemTypeDisplayName: the surcharge takes position 2,
        /// which moves other charges to 3 and adjustments to 4.
        /// </summary>
        public virtual int OfficeSurchargeSeparatedGroupIndex
        {
            get
            {
                switch ((InvoiceItemType)ItemType)
                {
                    case InvoiceItemType.Fee: return 0;
                    case InvoiceItemType.Disbursement:
                        {
                            if (Summary == "OfficeSurcharge")
                                return 2;   
                            else
                                return 1;
                        }
                    case InvoiceItemType.Other:
                    case InvoiceItemType.AnticipatedDisbursement:
                        return 1;
                    case InvoiceItemType.CostRecovery:
                        return 3;
                    default: return 4;
                }
            }
        }

        /// <summary>
        /// Pairs with OfficeSurchargeAsFeeTypeDisplayName: the surcharge shares position 0 with
        /// fees.
        /// </summary>
        public virtual int OfficeSurchargeAsFeeGroupIndex
        {
            get
            {
                switch ((InvoiceItemType)ItemType)
                {
                    case InvoiceItemType.Fee:
                        return 0;
                    case InvoiceItemType.Disbursement:
                        {
                            if (Summary == "OfficeSurcharge")
                                return 0;
                            else
                                return 1;
                        }
                    case InvoiceItemType.Other:
                    case InvoiceItemType.AnticipatedDisbursement:
                        return 1;
                    case InvoiceItemType.CostRecovery:
                        return 2;
                    default: return 3;
                }
            }
        }

        /// <summary>
        /// Keeps the inner FeeEarner pointing at the wrapped employee. BillerName is raised as well
        /// because it is derived from Biller.
        /// </summary>
        public FormattedEmployee Biller
        {
            get { return _feeEarner; }
            set
            {
                if (_feeEarner != value)
                {
                    _feeEarner = value;
                    Inner.FeeEarner = value != null ? value.Inner : null;
                    NotifyPropertyChanged("Biller");
                    NotifyPropertyChanged("BillerName");
                }
            }
        }

        public string BillerName
        {
            get
            {
                if (Biller == null)
                {
                    return null;
                }
                return Biller.FullName;
            }
        }

        public long? WorkItemEntryTaskTypeID
        {
            get { return WorkItemEntry != null ? WorkItemEntry.TaskTypeID : null; }
        }

        public string WorkItemEntryTaskTypeName
        {
            get { return WorkItemEntry != null && WorkItemEntry.TaskType != null ? WorkItemEntry.TaskType.TaskTypeName : null; }
        }

        /// <summary>
        /// An adjusted original total, when present, overrides the inner item's value.
        /// </summary>
        public decimal OriginalLineTotal
        {
            get { return AdjustedOriginalTotal ?? Inner.OriginalLineTotal; }
        }

        /// <summary>
        /// Tax-aware form of OriginalLineTotal, used as the weight when a credit note total is
        /// spread over children. A set AdjustedOriginalTotal is returned as is; otherwise the
        /// current Tax is added, but only when IncludesTax is set.
        /// </summary>
        public decimal OriginalEditLineTotal
        {
            get { return AdjustedOriginalTotal ?? (IncludesTax ? Inner.OriginalLineTotal + Tax : Inner.OriginalLineTotal); }
        }

        public override bool BillAsItemised
        {
            get
            {
                return base.BillAsItemised;
            }
            set
            {
                base.BillAsItemised = value;
            }
        }

        /// <summary>
        /// Adjusted units and adjusted price together define an adjusted total, so a change to
        /// either calls CalculateAdjustedTotal. That method does nothing until both values are set,
        /// and an unchanged value skips the recalculation.
        /// </summary>
        public override int? AdjustedUnits
        {
            get
            {
                return base.AdjustedUnits;
            }
            set
            {
                if (AdjustedUnits != value)
                {
                    base.AdjustedUnits = value;
                    CalculateAdjustedTotal();
                }
            }
        }

        public override decimal? AdjustedUnitPrice
        {
            get
            {
                return base.AdjustedUnitPrice;
            }
            set
            {
                if (AdjustedUnitPrice != value)
                {
                    base.AdjustedUnitPrice = value;
                    CalculateAdjustedTotal();
                }
            }
        }

        /// <summary>
        /// Takes a tax-exclusive amount and turns it into the tax-aware EditLineTotal; null falls
        /// back to OriginalLineTotal. Example: 100 with Tax 10 and IncludesTax set gives
        /// EditLineTotal 110. The EditLineTotal setter then recomputes Tax and overwrites
        /// AdjustedTotal with 110 minus that new tax.
        /// </summary>
        public override decimal? AdjustedTotal
        {
            get
            {
                return base.AdjustedTotal;
            }
            set
            {
                if (AdjustedTotal != value)
                {
                    base.AdjustedTotal = value;

                    if (IncludesTax)
                    {
                        EditLineTotal = (value ?? OriginalLineTotal) + Tax;
                    }
                    else
                    {
                        EditLineTotal = value ?? OriginalLineTotal;
                    }

                }
            }
        }

        public decimal LineTotal
        {
            get
            {
                return Inner.LineTotal;
            }
        }

        public decimal LineTotalIncTax
        {
            get { return Inner.LineTotalIncTax; }
        }

        private bool includesTax;
        /// <summary>
        /// The getter reads the owning invoice's flag. The setter compares against its own private
        /// copy, pushes the value to every child and rebuilds editLineTotal from LineTotal.
        /// </summary>
        public bool IncludesTax
        {
            get
            {

                return parent.Inner.IncludesTax;
            }
            set
            {
                if (value != includesTax)
                {
                    includesTax = value;

                    foreach (var item in InvoiceItems)
                    {
                        item.IncludesTax = value;
                    }

                    editLineTotal = includesTax ? LineTotal + Tax : LineTotal;

                    // A null property name is the usual INotifyPropertyChanged signal that all
                    // properties changed, since tax inclusion alters several totals.
                    NotifyPropertyChanged(null);
                }
            }
        }

        public virtual decimal EditLineTotal
        {
            get { return editLineTotal; }
            set
            {
                
                if (editLineTotal != value)
                {
                    NotifyPropertyChanging("EditLineTotal");
                    // Credit note lines hold negative amounts, so a positive entry is flipped; for
                    // example, 50 becomes -50.
                    if (ItemType == (long)InvoiceItemType.AdditionalAdjustedCreditNote && value > 0)
                    {
                        value = -value;
                    }
                    editLineTotal = value;
                    // Tax is recomputed first because the net amount below is derived from it.
                    CalculateTax();
                    if (IncludesTax)
                    {
                        // Writes the base property directly, so the AdjustedTotal override does
                        // not call back into this setter.
                        base.AdjustedTotal = editLineTotal - Tax;
                    }
                    else
                    {
                        base.AdjustedTotal = editLineTotal;
                    }


                    // Credit notes weight children by OriginalEditLineTotal rather than by their
                    // current EditLineTotal.
                    if (ItemType == (long)InvoiceItemType.AdditionalAdjustedCreditNote)
                    {
                        // Children are grouped by source invoice and source matter.
                        // MathEx.Allocate splits this item's total across the groups using each
                        // group's sum, and its results are matched to the groups by position.
                        var grouped = InvoiceItems.GroupBy(ii => Tuple.Create(ii.SourceInvoiceID, ii.SourceMatterID)).ToArray();
                        var allocs = MathEx.Allocate(
                            this.editLineTotal,
                            grouped.Select(gp => gp.Sum(i => i.OriginalEditLineTotal)).ToArray()
                            , 2
                            );

                        // ToArray forces the lazy Zip to run; without it no child would be
                        // updated. Within a group, each child gets its weight's share: an
                        // allocation of 80 with weights 10 and 30 gives 20 and 60. If every weight
                        // is 0, the allocation is split evenly, so 90 over three children gives 30
                        // each.
                        var ignore = grouped.Select(x => x.ToList()).Zip(allocs, (iis, groupAlloc) =>
                            {
                                var groupAmount = iis.Sum(ii => ii.OriginalEditLineTotal);

                                var allZero = iis.All(ii => ii.OriginalEditLineTotal == 0);
                                // Skips a group whose non-zero weights cancel out, such as 5 and
                                // -5, where the share would divide by zero.
                                if ((!allZero && groupAmount == 0) || (allZero && iis.Count == 0))
                                {
                                    return true;
                                }

                                foreach (var item in iis)
                                {
                                    // Setting a child's EditLineTotal runs this same setter on the
                                    // child, so the split continues down the tree and the child's
                                    // tax is recalculated.
                                    item.EditLineTotal = (allZero ? 1 : item.OriginalEditLineTotal) / (allZero ? iis.Count : groupAmount) * groupAlloc;
                                }
                                return true;
                            }).ToArray();



                    }
                    else
                    {
                        // Other types weight groups and children by their current EditLineTotal.
                        // groupAmount is taken before the loop, so overwriting the children does
                        // not change the divisor.
                        var grouped = InvoiceItems.GroupBy(ii => Tuple.Create(ii.SourceInvoiceID, ii.SourceMatterID)).ToArray();
                        var allocs = MathEx.Allocate(
                            this.editLineTotal,
                            grouped.Select(gp => gp.Sum(i => i.EditLineTotal)).ToArray()
                            ,2
                            );

                        var ignore = grouped.Select(x => x.ToList()).Zip(allocs, (iis, groupAlloc) =>
                        {
                            var groupAmount = iis.Sum(ii => ii.EditLineTotal);

                            var allZero = iis.All(ii => ii.EditLineTotal == 0);
                            if ((!allZero && groupAmount == 0) || (allZero && iis.Count == 0))
                            {
                                return true;
                            }

                            foreach (var item in iis)
                            {
                                item.EditLineTotal = (allZero ? 1 : item.EditLineTotal) / (allZero ? iis.Count : groupAmount) * groupAlloc;
                            }
                            return true;
                        }).ToArray();
                    }

                    // The invoice total is updated only after every child has been adjusted.
                    parent.Inner.UpdateTotalAmount();
                    NotifyPropertyChanged("EditLineTotal");
                }
            }
        }

        /// <summary>
        /// An item with children reports no units of its own; UnitsTotal gives the sum instead.
        /// </summary>
        public override int? Units
        {
            get
            {
                return InvoiceItems.Count > 0 ? null : base.Units;
            }
            set
            {
                if (Units != value)
                {
                    base.Units = value;
                    UpdateOriginalLineTotal();
                }
            }
        }

        /// <summary>
        /// Sums the children's units, counting null as 0, so a child that has children of its own
        /// adds 0. Without children, the item's own units are returned.
        /// </summary>
        public int? UnitsTotal
        {
            get
            {
                if (InvoiceItems.Count > 0)
                    return InvoiceItems.Sum(ii => ii.Units ?? 0);
                return base.Units;
            }            
        }

        /// <summary>
        /// Recomputes Tax from OriginalLineTotal through the Tax setter and resets the
        /// editLineTotal field directly, so no distribution to children and no notification happen.
        /// Example: OriginalLineTotal 200 with tax 20 and IncludesTax set gives 220.
        /// </summary>
        private void UpdateOriginalLineTotal()
        {
            
            Tax = parent.TaxExpression(TaxCode, OriginalLineTotal);
            editLineTotal = OriginalLineTotal + (IncludesTax ?  Tax : 0);

        }

        /// <summary>
        /// Positive tax on a credit note line is stored negated, matching the sign rule in
        /// EditLineTotal; the change check runs before that flip.
        /// </summary>
        public override decimal Tax
        {
            get
            {
                return base.Tax;
            }
            set
            {
                if (base.Tax != value)
                {
                    if (ItemType == (long)InvoiceItemType.AdditionalAdjustedCreditNote && value > 0)
                    {
                        value = -value;
                    }
                    base.Tax = value;
                }
            }
        }

        /// <summary>
        /// Children receive the new code first and recalculate their own tax, then this item
        /// recalculates.
        /// </summary>
        public override long TaxCode
        {
            get
            {
                return base.TaxCode;
            }
            set
            {
                if (TaxCode != value)
                {
                    foreach (var item in InvoiceItems)
                    {
                        item.TaxCode = value;
                    }

                    base.TaxCode = value;
                    CalculateTax();
                }
            }
        }

        /// <summary>
        /// Like Units, a new price rebuilds the original-based tax and the edit total.
        /// </summary>
        public override decimal UnitPrice
        {
            get
            {
                return base.UnitPrice;
            }
            set
            {
                if (UnitPrice != value)
                {
                    base.UnitPrice = value;
                    UpdateOriginalLineTotal();
                }
            }
        }

        /// <summary>
        /// Exclusive totals use TaxExpression to add tax on top, while inclusive totals use
        /// TaxComponentExpression to take the tax part out of the gross. When the needed expression
        /// is missing, tax is 0. Writing base.Tax bypasses the credit note sign flip in the Tax
        /// setter. Each call writes a trace message.
        /// </summary>
        private void CalculateTax()
        {
            Trace.TraceError("Calculating tax on {0}", GetHashCode());
            if (!IncludesTax && parent.TaxExpression != null)
            {
                base.Tax = parent.TaxExpression(TaxCode, editLineTotal);
            }
            else if (IncludesTax && parent.TaxComponentExpression != null)
            {
                base.Tax = parent.TaxComponentExpression(TaxCode, editLineTotal);
            }
            else
            {
                base.Tax = 0;
            }

            if (ItemType == (long)InvoiceItemType.AdditionalAdjustedCreditNote)
            {
                // Credit note tax is rounded to two decimals with midpoints away from zero; for
                // example, -1.235 becomes -1.24.
                base.Tax = Math.Round(base.Tax, 2, MidpointRounding.AwayFromZero);
            }

        }

        /// <summary>
        /// Example: 3 adjusted units at 50 give an AdjustedTotal of 150, which then flows into
        /// EditLineTotal.
        /// </summary>
        private void CalculateAdjustedTotal()
        {
            if (AdjustedUnits != null && AdjustedUnitPrice != null)
            {
                AdjustedTotal = AdjustedUnitPrice.Value * AdjustedUnits.Value;
                CalculateTax();
            }
        }
    }

    /// <summary>
    /// List of FormattedInvoiceItem wrappers over an inner list of InvoiceItem, each built with the
    /// same parent invoice. It implements DevExpress IRelationList so that each row can expand into
    /// its own children.
    /// </summary>
    public class InvoiceItemBindingList : DecoratedItemTrackingList<InvoiceItem, FormattedInvoiceItem>, IRelationList 
    {
        /// <summary>
        /// Nesting depth of BeginUpdate calls; list change events resume only when it returns to 0.
        /// </summary>
        private int indexReorganising;
        
        public InvoiceItemBindingList(FormattedInvoice parent, IList<InvoiceItem> inner)
            : base(inner, ii => new FormattedInvoiceItem(parent, ii))
        {
            // Numbers the existing items 0, 1, 2 and so on in list order, with monitoring
            // suspended and list events off while doing so.
            BeginUpdate();
            SuspendMonitoring();
            for (int i = 0; i < Count; i++)
                this[i].OrderIndex = i;
            ResumeMonitoring();
            EndUpdate();
        }

        /// <summary>
        /// Starts an update on every child list and increments the depth, so nested calls each need
        /// a matching EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            foreach (var item in this)
            {
                item.InvoiceItems.BeginUpdate();
            }
            RaiseListChangedEvents = false;
            indexReorganising++;
        }

        public void EndUpdate()
        {
            foreach (var item in this)
            {
                item.InvoiceItems.EndUpdate();
            }
            // Extra EndUpdate calls are clamped so the depth never goes below 0.
            if (--indexReorganising < 0)
                indexReorganising = 0;
            // When the outermost update ends, events are switched back on and every OrderIndex is
            // reset to its current position.
            if (indexReorganising == 0)
            {
                RaiseListChangedEvents = true;
                for (int i = 0; i < Count; i++)
                    this[i].OrderIndex = i;
            }
        }

        /// <summary>
        /// The detail rows for a master row are that item's child list.
        /// </summary>
        IList IRelationList.GetDetailList(int index, int relationIndex)
        {
            if (this[index].InvoiceItems != null)
                return this[index].InvoiceItems;
            return new BindingList<FormattedInvoiceItem>(this[index].InvoiceItems);
        }

        string IRelationList.GetRelationName(int index, int relationIndex)
        {
            return "Grouped Items";
        }

        /// <summary>
        /// Rows without children show no expandable detail.
        /// </summary>
        bool IRelationList.IsMasterRowEmpty(int index, int relationIndex)
        {
            return this[index].InvoiceItems.Count == 0;
        }

        /// <summary>
        /// Each row has exactly one relation, named "Grouped Items".
        /// </summary>
        int IRelationList.RelationCount
        {
            get { return 1; }
        }

        protected override void InsertItem(int index, FormattedInvoiceItem item)
        {
            base.InsertItem(index, item);
        }
    }
}
