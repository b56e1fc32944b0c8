using CMS.Aus.Library;
using CMS.Business.DataDriven;
using CMS.Settlement.Shared.Schema;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace CMS.Settlement.Client.DataTypes
{
    /// <summary>
    /// Binding list of cheque wrappers over the purchase's cheque records; removals are written
    /// back to the purchase record.
    /// </summary>
    public class ConveyancingSettlementChequeList : DecoratedBindingList<IDataDrivenOneToManyInfo, ConveyancingSettlementCheque>
    {
        /// <summary>
        /// Unwraps a cheque to its record when the base list maps items back to the source.
        /// </summary>
        private static Func<ConveyancingSettlementCheque, IDataDrivenOneToManyInfo> ToFn = (cai => cai.Target);
       private IDataDrivenOneToManyMgmtSession _mgmtSession;
        private ConveyancingPurchase _parent;
        private Func<IDataDrivenOneToManyInfo, ConveyancingSettlementCheque> _fromFn;

        public ConveyancingSettlementChequeList(IList<IDataDrivenOneToManyInfo> source, ConveyancingPurchase parent, IDataDrivenOneToManyMgmtSession mgmtSession)
            : base(source, new Func<IDataDrivenOneToManyInfo, ConveyancingSettlementCheque>(ddinfo => 
                new ConveyancingSettlementCheque(ddinfo, parent, mgmtSession)), ToFn)
        {
            _mgmtSession = mgmtSession;
            _parent = parent;
            // Same construction as the factory passed to the base, kept so new rows get the same
            // parent and session.
            _fromFn = ddinfo => new ConveyancingSettlementCheque(ddinfo, _parent, _mgmtSession);
        }

        protected override void OnAddingNew(AddingNewEventArgs e)
        {
            // New rows start as a fresh instance of the settlement cheque model rather than a bare
            // record, so the grid gets all schema fields.
            IDataDrivenOneToManyInfo itemInfo = DDMdlCache.Instance.GetModel(SchemaConstants.SETTLEMENT_CHEQUE).MakeInstance(true) as IDataDrivenOneToManyInfo;
            e.NewObject = _fromFn(itemInfo);
            base.OnAddingNew(e);
        }

        protected override void RemoveItem(int index)
        {
            // Call the base class to remove the item.
            base.RemoveItem(index);

            // Do any additional processing here that is required when the item is removed from the list

            SaveToDataDriven();
        }

        /// <summary>
        /// Rebuilds the purchase's cheque collection from this list's current contents, keeping the
        /// existing foreign key so the records stay attached to the same purchase.
        /// </summary>
        private void SaveToDataDriven()
        {
            // Take the existing cheque collection's FK id from the parent's Target into result
            var result = new OneToManyCollection(((_parent.Target["Settlement Cheques"].Value as OneToManyCollection) ?? new OneToManyCollection(Business.Util.InfoBase.INVALID_ID)).FKId);
            // Then add each cheque's Target so to merge them back
            result.AddRange(this.Select(c => c.Target));
            _parent.Target["Settlement Cheques"].Value = result;

            // Marked dirty explicitly so the replaced collection is picked up on save.
            _parent.Target["Settlement Cheques"].IsDirty = true;
        }

    }
}
