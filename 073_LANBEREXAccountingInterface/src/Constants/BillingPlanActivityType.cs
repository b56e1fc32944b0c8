/*
 * Billing plan activity kinds, numbered from 1, so that 0 names no member.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    public enum BillingPlanActivityType
    {
        [EnumInfo("Fees")]
        Fees = 1,
        [EnumInfo("Disbursements")]
        Disbursements = 2,
    } 
}
