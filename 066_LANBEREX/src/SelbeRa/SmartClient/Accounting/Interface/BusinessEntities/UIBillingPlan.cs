/*
 * Wraps a BillingPlan as the root of a virtual DevExpress tree. Its stages are wrapped as
 * UIBillingPlanStage items, and any change to that list raises a BillingPlanStages notice. The
 * tree reads and writes cells by looking up a property whose name matches the column's FieldName.
 */
using System.Reflection;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using DevExpress.XtraTreeList;
using static DevExpress.XtraTreeList.TreeList;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
	public class UIBillingPlan : BillingPlanDecorator, IVirtualTreeListData
	{
		private DecoratedItemTrackingList<BillingPlanStage, UIBillingPlanStage> _stages;

		public UIBillingPlan() : this(new BillingPlan())
		{
		}

		public UIBillingPlan(BillingPlan inner) : base(inner)
		{
		}

		protected override void OnDecorate(BillingPlan inner)
		{
			_stages = new DecoratedItemTrackingList<BillingPlanStage, UIBillingPlanStage>(inner.BillingPlanStages,
				s => new UIBillingPlanStage(s));
			_stages.ListChanged += (sender, e) => NotifyPropertyChanged("BillingPlanStages");
		}

		public ItemTrackingList<UIBillingPlanStage> BillingPlanStages
		{
			get { return _stages; }
		}

		void IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
		{
			info.Children = BillingPlanStages;
		}

		void IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
		{
			// Looks up the property on the runtime type. GetProperty returns null when no public
			// property matches the field name, so each bound column needs a matching property.
			var p = GetType().GetProperty(info.Column.FieldName);
			if (p.CanRead)
			{
				info.CellData = p.GetValue(this, null);
			}
		}

		void IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
		{
			var p = GetType().GetProperty(info.Column.FieldName);
			if (p.CanWrite)
			{
				p.SetValue(this, info.NewCellData, null);
			}
		}
	}
}
