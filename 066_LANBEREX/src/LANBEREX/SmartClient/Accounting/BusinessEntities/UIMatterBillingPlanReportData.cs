/*
 * Holds the client, matter and billing plan stages for a matter billing plan report. Assigning
 * null to the stages swaps in a new empty list when a list was already set.
 */
using System.Linq.Expressions;
using System.ComponentModel;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    public class UIMatterBillingPlanReportData
    {
        private BindingList<UIMatterBillingStage> _billingPlanStages;

        public FormattedClient Client { get; set; }
        public FormattedMatter Matter { get; set; }
        public BindingList<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIMatterBillingStage> BillingPlanStages
        {
            get
            {
                return _billingPlanStages;
            }

            set
            {
                // The getter returns null until a non-null list has been assigned. After that,
                // assigning null replaces the list with a new empty one.
                if (_billingPlanStages != value)
                {
                    _billingPlanStages = value;

                    if (value == null)
                    {
                        _billingPlanStages = new BindingList<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIMatterBillingStage>();
                    }
                }
            }
        }
    }
}
