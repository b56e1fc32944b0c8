/*
 * Metadata entry for BillingPlanActivityType: Value unboxes the stored enum and narrows it to
 * short before returning it.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    public class BillingPlanActivityTypeInfo : EnumInfo
    {
        public short Value
        {
            get { return (short)(BillingPlanActivityType)InternalValue; }
        }
    }
}
