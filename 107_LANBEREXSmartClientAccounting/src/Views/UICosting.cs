/*
 * Wraps a Costing for the UI and gives an unset effective date today's date.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class UICosting : CostingDecorator
    {
        public UICosting() : this(new Costing())
        {
        }

        public UICosting(Costing inner) : base(inner)
        {
            // DateTime.MinValue is the default of an unset date, so a costing created through the
            // parameterless constructor starts out effective from today.
            if (inner.EffectiveFrom == DateTime.MinValue)
            {
                inner.EffectiveFrom = DateTime.Today;
            }
        }

        protected override void OnDecorate(Costing inner)
        {
            base.OnDecorate(inner);
        }
    }
}
