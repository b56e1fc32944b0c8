/*
 * Presents a purchase's adjustment items as a bindable list, with each element wrapping a
 * data-driven info object from the parent's one-to-many collection. New rows are created from the
 * adjustment item model. Removing a row rebuilds the collection from the remaining items and
 * writes it back onto the parent's property.
 */
using CMS.Aus.Library;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Settlement.Shared.Schema;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace CMS.Settlement.Client.DataTypes
{
    public class ConveyancingAdjustmentItemList : DecoratedBindingList<IDataDrivenOneToManyInfo, ConveyancingAdjustmentItem>
    {
        private IDataDrivenOneToManyMgmtSession _mgmtSession;
        private ConveyancingPurchase _parent;

        /// <summary>
        /// Maps an item back to the info object it wraps, for the base list.
        /// </summary>
        private static System.Func<ConveyancingAdjustmentItem, IDataDrivenOneToManyInfo> ToFn = cai => cai.Target;
        private System.Func<IDataDrivenOneToManyInfo, ConveyancingAdjustmentItem> _fromFn;

        public ConveyancingAdjustmentItemList(OneToManyCollection source, ConveyancingPurchase parent, IDataDrivenOneToManyMgmtSession mgmtSession) : base(source,
            ddinfo => new ConveyancingAdjustmentItem(ddinfo, parent, mgmtSession), ToFn)
        {
            _mgmtSession = mgmtSession;
            _parent = parent;
            // Same factory the base receives, kept so OnAddingNew can wrap freshly made info
            // objects.
            _fromFn = ddinfo => new ConveyancingAdjustmentItem(ddinfo, _parent, _mgmtSession);
        }

        protected override void OnAddingNew(AddingNewEventArgs e)
        {
            var ddInfo = DDMdlCache.Instance.GetModel(SchemaConstants.CONVEYANCING_ADJUSTMENT_ITEM).MakeInstance(true) as IDataDrivenOneToManyInfo;
            e.NewObject = _fromFn(ddInfo);
            base.OnAddingNew(e);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);

            SaveToDataDriven();
        }

        private void SaveToDataDriven()
        {
            // Reuses the parent collection's FKId when one exists; otherwise the new collection
            // gets InfoBase.INVALID_ID.
            var adjustmentItems = new OneToManyCollection(((_parent.Target)[SchemaConstants.CONVEYANCING_ADJUSTMENT_ITEM_P]?.Value as OneToManyCollection)?.FKId ?? InfoBase.INVALID_ID);
            adjustmentItems.AddRange(this.Select(c => c.Target));

            _parent.Target[SchemaConstants.CONVEYANCING_ADJUSTMENT_ITEM_P].Value = adjustmentItems;
            // Flagged dirty explicitly because assigning Value alone may not mark the change.
            _parent.Target[SchemaConstants.CONVEYANCING_ADJUSTMENT_ITEM_P].IsDirty = true;
        }
    }
}
