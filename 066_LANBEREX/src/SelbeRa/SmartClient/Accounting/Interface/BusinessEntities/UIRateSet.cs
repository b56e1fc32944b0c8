/*
 * Wraps a RateSet for client use and adds only a parameterless constructor that wraps a new
 * RateSet.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
    public class UIRateSet : RateSetDecorator
    {
        public UIRateSet()
            : this(new RateSet())
        {
        }

        public UIRateSet(RateSet inner)
            : base(inner)
        {
        }
    }
}
