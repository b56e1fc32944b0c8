/*
 * Maps the value of the first configured source attribute to a percentage taken from a
 * ';'-separated list of entries. The list comes from the formatter's own "percentages" setting or,
 * failing that, from the "elements" setting of the source attribute's UI control. An entry
 * "key~value" gives an explicit percentage, and a bare key gets an evenly spaced default.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
    using Util;
    /// Formatter changes the value of an attribute to a percentage
    [Serializable]
    public class PercentageAttributeCalculationFormatter : AttributeCalculationFormatter
    {
        private static string PERCENTAGES = "percentages";

        public PercentageAttributeCalculationFormatter() : base() { }

        public override object Format(IDataDrivenInfo info, IDataDrivenAttribute attribute)
        {
            // attributeList comes from the base class; with no source attribute the result is 0.
            if (attributeList.Count == 0)
            {
                return 0;
            }

            try
            {
                IDataDrivenAttribute attr = EntityUtil.GetAttribute(attributeList[0].Name, info);

                if (attr == null || attr.Value == null)
                {
                    return 0;
                }

                string percentages = string.Empty;
                if (Attributes.ContainsKey(PERCENTAGES))
                {
                    percentages = Attributes[PERCENTAGES].ToString();
                }
                else if(attr.Model.UiControl.Attributes.ContainsKey("elements"))
                {
                    percentages = attr.Model.UiControl.Attributes["elements"].ToString();
                }

                // Keys compare case-insensitively under the invariant culture, so a value "high"
                // finds the entry "High".
                Dictionary<string, decimal> dict = new Dictionary<string, decimal>(StringComparer.InvariantCultureIgnoreCase);
                // With neither setting present the list holds one empty key, whose default is 100.
                List<string> splits = new List<string>(percentages.Split(';'));
                foreach (string s in splits)
                {
                    string[] tSplit = s.Split('~');

                    // The default for the entry at zero-based position i of n is the integer 100 /
                    // n times (i + 1), and the last entry always gets 100. Example: "Low;Mid;High"
                    // gives 33, 66 and 100, because 100 / 3 truncates to 33. IndexOf finds the
                    // first occurrence, so a repeated entry takes its first position.
                    if(splits.IndexOf(s) != splits.Count-1)
                    {
                        dict[tSplit[0]] = Convert.ToDecimal(100 / splits.Count * (splits.IndexOf(s) + 1));
                    }
                    else
                    {
                        dict[tSplit[0]] = new decimal(100);
                    }

                    if (tSplit.Length != 1)
                    {
                        decimal percentage = dict[tSplit[0]];
                        // If the explicit value fails to parse, TryParse sets percentage to zero,
                        // so "High~abc" maps to 0 rather than to the default.
                        Decimal.TryParse(tSplit[1], out percentage);
                        dict[tSplit[0]] = percentage;
                    }
                }

                string key = attr.Value == null ? string.Empty : attr.Value.ToString();
                // A value not in the list gives zero; on an exception the attribute's current
                // value is returned unchanged.
                return dict.ContainsKey(key) ? dict[key] : Decimal.Zero;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return attribute.Value;
            }
        }

        public override string DisplayName
        {
            get { return "Percentage Formatter"; }
        }

        private static ConcurrentDictionary<string, Dictionary<string, object>> DEFAULTS = new ConcurrentDictionary<string, Dictionary<string, object>>();
        private static ConcurrentDictionary<string, List<IDataDrivenAttributeModel>> ATTRIBUTES = new ConcurrentDictionary<string, List<IDataDrivenAttributeModel>>();
    }
}
