/*
 * Serializable pair of client and debtor plan IDs, either of which may be null.
 */
using System;

namespace CMS.EvlaLin.Interface
{
    [Serializable]
    public class UpdateDebtorPlanInfo
    {
        public Int64? ClientID;
        public Int64? DebtorPlanID;
    }
}
