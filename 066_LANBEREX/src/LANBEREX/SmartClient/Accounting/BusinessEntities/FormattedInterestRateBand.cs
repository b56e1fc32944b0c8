/*
 * Wraps an interest rate band and shows it by its starting amount formatted as currency.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    public class FormattedInterestRateBand : InterestRateBandDecorator
    {
        public FormattedInterestRateBand(InterestRateBand inner)
            :
            base(inner)
        {
            
        }

        public string DisplayName
        {
            get
            {
                // "c2" uses the current culture's currency format with two decimals, so the output
                // text depends on the thread culture.
                return FromAmount.ToString("c2");
            }
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
