/*
 * Builds a sorted dictionary of currencies, keyed by ISO code, from every specific culture .NET
 * reports. Each culture's region supplies the code and the English currency name.
 */
using System.Collections.Generic;
using System.Globalization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// The currencies of the regions the framework knows, by their ISO 4217 code.
    /// </summary>
    public class CurrencyRepository
    {
        public CurrencyRepository()
        {
            CurrencyDictionary = new SortedDictionary<string, Currency>();
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                RegionInfo region;
                try
                {
                    region = new RegionInfo(culture.Name);
                }
                catch (System.ArgumentException)
                {
                    // A culture with no matching region is skipped rather than failing the whole
                    // build.
                    continue;
                }
                // Several regions share one code, for example the euro countries, so the first
                // region met for a code supplies its English name.
                if (!CurrencyDictionary.ContainsKey(region.ISOCurrencySymbol))
                {
                    CurrencyDictionary[region.ISOCurrencySymbol] = new Currency { CurrencyCode = region.ISOCurrencySymbol, EnglishName = region.CurrencyEnglishName };
                }
            }
        }

        public IDictionary<string, Currency> CurrencyDictionary { get; private set; }
    }
}
