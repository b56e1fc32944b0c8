using System;
using System.Collections.Generic;
using CMS.Business.Util;
using System.Text.RegularExpressions;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// This formatter converts a numeric attribute to its ordinal text representation.
    /// If no number is given, returns empty string.
    /// If zero given, returns empty string.
    /// </summary>
    [Serializable]
    public class OrdinalNumberTextCalculationFormatter : AttributeCalculationFormatter
    {
        public OrdinalNumberTextCalculationFormatter() { }

        /// <summary>
        /// Converts the calculated value into ordinal text.
        /// </summary>
        /// <param name="ddInfo">Data driven information</param>
        /// <param name="ddAttr">Data driven attribute</param>
        /// <returns>Ordinal text</returns>
		public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
        {
			try
			{
				string formula = PrepareFormula(Attributes[FORMULA].ToString());
				// Keys here are case-sensitive, unlike the text formatter. Every key is
				// substituted through the shared expression pattern.
				Dictionary<string, string> replaceVariables = new Dictionary<string, string>();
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

                    if (drAttr == null)
                        continue;
                    // A null value becomes an empty string without quotes. Unresolved attributes
                    // are skipped and stay in the formula.
                    string calcString = (drAttr.Value == null ? string.Empty : ToCalculationString(drAttr, a));
                    replaceVariables[drAttr.Model.Name] = calcString;
                    if (drAttr.Model.Attributes.ContainsKey(ROLE))
                    {
                        List<string> roles = new List<string>(drAttr.Model.Attributes.GetString(ROLE).Split(new char[] { ';' }));
                        foreach (string role in roles)
                            replaceVariables[role] = calcString;
                    }
				}
				foreach (string key in replaceVariables.Keys)
					formula = (new Regex(string.Format(expression, Regex.Escape(key)), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMS.Config.CMSConfigurationSettings.RegexTimeout)).Replace(formula, replaceVariables[key].Replace("$", "$$"));
				// convert to ordinal text
				string result = string.IsNullOrEmpty(formula) ? string.Empty : (new CMS.Business.DataDriven.Formatter.CurrencyTextTagFormatter()).SpellOrdinal(formula, true, true);
				// A result of "zero" counts as no number. The first letter is capitalised and the
				// rest is left as is.
				return !(string.IsNullOrEmpty(result) || string.Compare(result, "zero", true) == 0) ? string.Format("{0}{1}", char.ToUpper(result[0]), result.Length == 1 ? string.Empty : result.Substring(1, result.Length - 1)) : string.Empty;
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
            get { return "Ordinal Calculator Formatter"; }
        }        
    }
}
