/*
 * Wraps a debtor plan for editing, exposing its stages as a tracked list of UIDebtorPlanStage
 * wrappers. Any change to that list raises the plan's own change notification, so adding, removing
 * or editing a stage marks the plan as changed. IsDefault is a display-side flag held only on this
 * wrapper.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface;
using System.ComponentModel;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
    public class UIDebtorPlan : DebtorPlanDecorator
    {
        private DecoratedItemTrackingList<DebtorPlanStage, UIDebtorPlanStage> _stages;
        private bool _isdefault;

        public UIDebtorPlan()
            : this(new DebtorPlan(){Enabled = true})
        {
        }

        public UIDebtorPlan(DebtorPlan inner)
            : base(inner)
        {
        }

        protected override void OnDecorate(DebtorPlan inner)
        {
            // The tracking list wraps the inner DebtorPlanStages collection, using the lambda to
            // build a UIDebtorPlanStage for each stage.
            this._stages = new DecoratedItemTrackingList<DebtorPlanStage, UIDebtorPlanStage>(
                inner.DebtorPlanStages,
                s => new UIDebtorPlanStage(s));

            // Forwards every stage list change to the plan, so a change made only to a stage still
            // marks the parent as edited.
            this._stages.ListChanged += 
                delegate(object sender, ListChangedEventArgs e) { NotifyChanged(); };
        }

        public LANBEREX.Infrastructure.Interface.ItemTrackingList<UIDebtorPlanStage> DebtorPlanStages
        {
            get { return _stages; }
        }

        /// <summary>
        /// Indicates if this is default plan for all tax invoice matters
        /// </summary>
        public bool IsDefault
        {
            get
            {
                return _isdefault;
            }
            set
            {
                // The flag is kept in the wrapper's own field and is not written to the inner
                // DebtorPlan by this class.
                if(_isdefault != value)
                {
                    NotifyPropertyChanging("IsDefault");
                    _isdefault = value;
                    NotifyPropertyChanged("IsDefault");
                }
            }
        }
    }
}
