/*
 * Wraps a debtor plan stage and adds a text key built from its plan ID and overdue days.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Domain;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
    public class UIDebtorPlanStage : DebtorPlanStageDecorator
    {
        public UIDebtorPlanStage()
            : this(new DebtorPlanStage())
        {            
        }

        public UIDebtorPlanStage(DebtorPlanStage inner)
            : base(inner)
        {
        }

        public string DebtorPlanStageKey
        {
            get
            {
                // Plan 3 with 30 overdue days gives "3 - 30"; two stages of one plan with the same
                // overdue days therefore share a key.
                return string.Format("{0} - {1}", DebtorPlanID, OverdueDays);
            }
        }
    }
}
