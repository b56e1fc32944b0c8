/*
 * Wraps a BillingPlanStage as a node in a virtual DevExpress tree, with wrapped child stages
 * beneath it and a link back to its parent. Children created through the list get this wrapper as
 * their ParentStage. A stage decorated directly gets a fresh wrapper around its inner parent
 * instead. Cost rolls up from the children, and validation adds a fee rule on top of the base
 * checks.
 */
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using DevExpress.XtraTreeList;
using static DevExpress.XtraTreeList.TreeList;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
	public class UIBillingPlanStage : BillingPlanStageDecorator, IVirtualTreeListData
	{
		private DecoratedItemTrackingList<BillingPlanStage, UIBillingPlanStage> _stages;
		private UIBillingPlanStage _parent;

		public UIBillingPlanStage() : this(new BillingPlanStage())
		{
		}

		public UIBillingPlanStage(BillingPlanStage inner) : base(inner)
		{
		}

		protected override void OnDecorate(BillingPlanStage inner)
		{
			if (inner.ParentStage != null)
			{
				// This parent wrapper is a new object, not the wrapper that may already hold this
				// stage in its ChildStages.
				_parent = new UIBillingPlanStage(inner.ParentStage);
			}
			_stages = new DecoratedItemTrackingList<BillingPlanStage, UIBillingPlanStage>(inner.ChildStages,
				s => new UIBillingPlanStage(s) { ParentStage = this });
			_stages.ListChanged += (sender, e) => NotifyPropertyChanged("ChildStages");
		}
		/// <summary>
		/// Gets or sets the UIBillingPlanStage to which this one belongs, or null if this is at root level.
		/// </summary>
		/// <value>The parent part.</value>
		public UIBillingPlanStage ParentStage
		{
			get { return _parent; }
			set
			{
				_parent = value;
			}
		}
		/// <summary>
		/// Gets the child stages of this stage.
		/// </summary>
		/// <value>The child parts.</value>
		public ItemTrackingList<UIBillingPlanStage> ChildStages
		{
			get
			{
				return _stages;
			}
		}

		public bool IsVariable
		{
			// A stage with either a minimum or a maximum fee is variable. It is fixed only when
			// both are absent.
			get { return FeesMinimum.HasValue || FeesMaximum.HasValue; }
		}

		public bool IsFixed
		{
			get { return !IsVariable; }
		}

		public decimal CostPerHour { get; set; }

		public decimal Cost
		{
			get 
			{
				// A stage with children ignores its own rate and hours and sums the children's
				// Cost, recursing down the tree. For example, a leaf at 150 per hour for 4
				// estimated hours costs 600.
				if (ChildStages != null && ChildStages.Count > 0)
					return ChildStages.Sum(cs => cs.Cost);
				else
					return CostPerHour * EstimatedHours; 
			}
		}

		protected override bool OnValidate()
		{
			return base.OnValidate() && FeeValidation();
		}

		public bool FeeValidation()
		{
			// Only fee stages without a billing grade need a job title. Every other stage passes
			// this check.
			if (this.ActivityType == (short)BillingPlanActivityType.Fees)
			{
				if (!this.BillingGradeID.HasValue)
				{
					return !string.IsNullOrEmpty(this.JobTitle);
				}
			}
			return true;
		}
		#region IVirtualTreeListData Members

		void IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
		{
			info.Children = ChildStages;
		}

		void IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
		{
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

		#endregion
	}
}
