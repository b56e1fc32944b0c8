/*
 * Fills a formula with attribute values and spells the resulting text as currency words. Unlike
 * the calculation engine formatters, it applies a regex built from the inherited expression
 * pattern to every collected key. The substituted formula is passed straight to the currency
 * speller rather than to the calculation engine. Optional "whole" and "fraction" settings supply
 * the unit labels, and failures are logged and return the current value.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Util;
using System.Text.RegularExpressions;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// This formatter converts a currency attribute to its text representation.
    /// If no currency is given, return empty string.
    /// </summary>
    [Serializable]
    public class CurrencyTextCalculationFormatter : AttributeCalculationFormatter
    {
        public CurrencyTextCalculationFormatter() { }

        /// <summary>
        /// Converts the calculated value into currency text.
        /// </summary>
        /// <param name="ddInfo">Data driven information</param>
        /// <param name="ddAttr">Data driven attribute</param>
        /// <returns>Currency text</returns>
		public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
        {
			try
			{
				string formula = PrepareFormula(Attributes[FORMULA].ToString());
				// Missing "whole" or "fraction" settings become empty strings, which are passed to
				// SpellCurrency as is.
				string whole = Attributes.ContainsKey("whole") ? Attributes["whole"].ToString() : string.Empty;
				string fraction = Attributes.ContainsKey("fraction") ? Attributes["fraction"].ToString() : string.Empty;

				Dictionary<string, string> replaceVariables = new Dictionary<string, string>();
				// The value is quoted directly without CalculationEngine.Prepare. A null value
				// becomes an empty quoted string.
				string attrValue = (ddAttr.Value == null ? string.Empty : ddAttr.Value.ToString());
				attrValue = string.Format("\"{0}\"", attrValue);
				replaceVariables[ddAttr.Model.Name] = attrValue;
				if (ddAttr.Model.Attributes.ContainsKey(ROLE))
				{
					List<string> roles = new List<string>(ddAttr.Model.Attributes.GetString(ROLE).Split(new char[] { ';' }));
					foreach (string role in roles)
						replaceVariables[role] = attrValue;
				}
				// replace all remaining variables using attributes
				foreach (IAttribute a in attributeList)
				{
                    IDataDrivenAttribute drAttr = EntityUtil.GetAttribute(a.Name, ddInfo);

                    // Attributes that cannot be resolved are skipped entirely, so their references
                    // stay in the formula text.
                    if (drAttr == null)
                        continue;
                    // A null value is substituted as an empty string, not as quoted empty text.
                    string calcString = (drAttr.Value == null ? string.Empty : ToCalculationString(drAttr, a));
                    replaceVariables[drAttr.Model.Name] = calcString;
                    if (drAttr.Model.Attributes.ContainsKey(ROLE))
                    {
                        List<string> roles = new List<string>(drAttr.Model.Attributes.GetString(ROLE).Split(new char[] { ';' }));
                        foreach (string role in roles)
                            replaceVariables[role] = calcString;
                    }
				}
				// Every key in the table is applied, not just the ones the formula uses. The
				// dictionary is case-sensitive, but each regex ignores case, so names differing
				// only in case both match.
				foreach (string key in replaceVariables.Keys)
				{
					// The key is escaped before being inserted into the expression pattern, and
					// each "$" in the value is doubled so Regex.Replace writes it literally. For
					// example, "$5" is inserted as "$5".
					formula = (new Regex(string.Format(expression, Regex.Escape(key)),RegexOptions.IgnoreCase | RegexOptions.Singleline, CMS.Config.CMSConfigurationSettings.RegexTimeout)).Replace(formula, replaceVariables[key].Replace("$", "$$"));
				}
				// Get text version
				return string.IsNullOrEmpty(formula) ? string.Empty : (new CMS.Business.DataDriven.Formatter.CurrencyTextTagFormatter()).SpellCurrency(formula, whole, fraction, " ", false);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return ddAttr.Value;
			}
        }
        /// <summary>
        /// Returns the display name
        /// </summary>
        public override string DisplayName
        {
            get { return "Currency to Text Formatter"; }
        }
    }
}
