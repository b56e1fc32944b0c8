/*
 * Wraps a domain approval stream for the setup view and exposes its steps as UIApprovalStep
 * wrappers in a tracking list. Any change to that list is reported as a change of the Steps
 * property. Validation first renumbers the steps' OrderIndex values into a gap-free sequence
 * starting at zero, then defers to the base check.
 */
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using Domain = LANBEREX.Infrastructure.Domain;
using System.ComponentModel;


namespace LANBEREX.SmartClient.Accounting.Views.ApprovalSetupView
{
    public class UIApprovalStream : ApprovalStreamDecorator
    {

        private DecoratedItemTrackingList<Domain.ApprovalStep, UIApprovalStep> _steps;

        public UIApprovalStream()
            : this(new ApprovalStream())
        {

        }

        public UIApprovalStream(Domain.ApprovalStream inner)
            : base(inner)
        {

        }

        /// <summary>
        /// Builds the wrapped list over inner.Steps, wrapping each ApprovalStep in a new
        /// UIApprovalStep. _steps is assigned only here, so Steps returns whatever list this call
        /// last built.
        /// </summary>
        protected override void OnDecorate(ApprovalStream inner)
        {
         
            _steps = new DecoratedItemTrackingList<ApprovalStep, UIApprovalStep>(inner.Steps,
                                                        delegate(ApprovalStep s)
                                                        {
                                                            return new UIApprovalStep(s);
                                                        });
            // Every ListChanged event raised by the list is forwarded as a Steps property
            // notification.
            _steps.ListChanged += delegate(object sender, ListChangedEventArgs e)
            {
                NotifyPropertyChanged("Steps");
            };
        }

        public DecoratedItemTrackingList<ApprovalStep, UIApprovalStep> Steps
        {
            get
            {
                return _steps;
            }
        }

        /// <summary>
        /// Keeps the existing relative order and closes the gaps, so OrderIndex values 5, 2, 9
        /// become 1, 0, 2. OrderBy is stable, so steps sharing an index keep their list order and
        /// get consecutive numbers. The ToArray fixes the ordering before any index is rewritten,
        /// and the base check then sees the renumbered values.
        /// </summary>
        protected override bool OnValidate()
        {
            int i = 0;
            //reset step index
            foreach (UIApprovalStep s in _steps.OrderBy(s => s.OrderIndex).ToArray())
            {
                s.OrderIndex = i++;
            }

            return base.OnValidate();
        }

        public override string Condition
        {
            get
            {
                return base.Condition;
            }
            set
            {
                base.Condition = value;
                NotifyPropertyChanging("Condition");
            }
        }

        public override string RawCondition
        {
            get
            {
                return base.RawCondition;
            }
            set
            {
                base.RawCondition = value;
                NotifyPropertyChanging("RawCondition");
            }
        }

    }
}
