/*
 * Computes a text value by filling a formula with attribute values and evaluating it with the
 * calculation engine. Variable lookup ignores case. For each configured attribute, the formula is
 * also searched for longer names that begin with that attribute's name, and each one found is
 * resolved separately. Besides the date and case keys, it adds ServerLocale, _CurrentValue and
 * _DefaultValue. If the engine returns the literal _CurrentValue, the attribute's existing value
 * is kept as text. Failures are logged and return the current value.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CMS.Business.Util;
using CMS.Cache;

namespace CMS.Business.DataDriven
{
    /// <summary> 
    /// Calculate a value using other attributes as the input. Uses the calculation engine.
    /// </summary>
    [Serializable]
    public class AttributeTextCalculationFormatter : AttributeCalculationFormatter
    {

        public AttributeTextCalculationFormatter() {}

        public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
        {
            try
            {
                string formula = PrepareFormula(Attributes[FORMULA].ToString());
                // OrdinalIgnoreCase lets a token such as Amount match an attribute named amount.
                // It also means names differing only by case overwrite each other.
                Dictionary<string, string> replaceVariables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                string attrValue = CalculationEngine.Prepare(ddAttr.Value == null ? string.Empty : ddAttr.Value.ToString());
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
                    // Attributes with no name are skipped, because an empty name would make the
                    // regex below match unrelated tokens.
                    if (String.IsNullOrEmpty(a.Name))
                        continue;
                    // Check for instances where there are multiple attributes with the name in the formula
					Regex regex = new Regex(string.Format("[{0}]{1}[^']*[{0}]", AttributeCalculationFormatter.SINGLEQUOTESTRING, Regex.Escape(a.Name)), RegexOptions.IgnoreCase, CMS.Config.CMSConfigurationSettings.RegexTimeout);
                    List<string> attrNames = new List<string>() { a.Name };
                    foreach (Match match in regex.Matches(formula))
                    {
                        // The first and last characters are the delimiters matched above.
                        // Stripping them leaves the bare name that is passed to GetAttribute.
                        string val = match.Value.Substring(1, match.Value.Length - 2);
                        if (!attrNames.Contains(val))
                            attrNames.Add(val);
                    }
                    foreach (string attrName in attrNames)
                    {
                        // Get the corresponding data driven attribute.
                        IDataDrivenAttribute drAttr = EntityUtil.GetAttribute(attrName, ddInfo);
						// The configured attribute a is passed for every name found, including the
						// extra regex matches, so they are all converted the same way.
						string calcString = ToCalculationString(drAttr, a);
						if (drAttr != null && drAttr.Model != null)
						{
                            replaceVariables[drAttr.Model.Name] = calcString;
                            // The value is stored under both the model name and the name found in
                            // the formula, so either spelling substitutes.
                            replaceVariables[attrName] = calcString;
							if (drAttr.Model.Attributes.ContainsKey(ROLE))
                            {
                                List<string> roles = new List<string>(drAttr.Model.Attributes.GetString(ROLE).Split(new char[] { ';' }));
                                foreach (string role in roles)
                                    replaceVariables[role] = calcString;
                            }
						}
						else
                            replaceVariables[attrName] = calcString;
                    }
                }
                replaceVariables["CurrentDate"] = ToCalculationString(DateTimeUtil.CurrentLocalTime);
                replaceVariables["Now"] = ToCalculationString(DateTimeUtil.CurrentLocalTime);
                // ServerLocale is quoted as text. It is set after the attribute loop, so it
                // overrides any attribute with that name.
                replaceVariables["ServerLocale"] = "\"" + ServerLocale + "\"";

                if (ddInfo is Case.IDataDrivenCaseInfo)
                {
                    replaceVariables[string.Format("{0}Category", DomainCache.Domain.CaseSingular)] = string.Format("\"{0}\"", (ddInfo as Case.IDataDrivenCaseInfo).Category);
                    replaceVariables[string.Format("{0}Instance", DomainCache.Domain.CaseSingular)] = string.Format("\"{0}\"", (ddInfo as Case.IDataDrivenCaseInfo).Instance);
                }
                // _CurrentValue exists only when the current value is a string. For other types a
                // _CurrentValue token stays in the formula unreplaced.
                if (ddAttr.Value is string)
                    replaceVariables["_CurrentValue"] = string.Format("\"{0}\"", CalculationEngine.Prepare((string)ddAttr.Value));                
                // _DefaultValue is added only when the model's SQL type factory implements
                // ISqlTypeFactoryEx. Otherwise the token is left as written.
                ISqlTypeFactoryEx factory = SqlTypeFactoryCache.Instance[ddAttr.Model] as ISqlTypeFactoryEx;
                if (factory != null)
                    replaceVariables["_DefaultValue"] = string.Format("\"{0}\"", factory.ToDefaultValue(ddAttr.Model.DefaultValue));
                // only replace the variables in the formula
                foreach (string v in CalculationEngine.FormulaVariables(formula))
                {
                    // skip variables without a value
                    string var = v.Substring(1, v.Length - 2);
                    if (!replaceVariables.ContainsKey(var))
                        continue;
                    formula = formula.Replace(v, replaceVariables[var]);
                }
                string c = CalculationEngine.Instance.CalculateText(formula);
                // A result equal to "_CurrentValue", ignoring case, keeps the attribute's existing
                // value converted to text, or an empty string when it is null. This lets a formula
                // leave the value unchanged.
                c = string.Compare(c, "_CurrentValue", true) == 0 ? (ddAttr.Value != null ? Convert.ToString(ddAttr.Value) : string.Empty) : c;
                return c;
            }
            catch (Exception e)
            {
                // Errors are logged here, and the value is returned unchanged, so a bad formula
                // never clears the field.
                CMSLogger.Logger.Error(e);
                return ddAttr.Value;
            }
        }

        /// <summary>
        /// Returns the display name
        /// </summary>
        public override string DisplayName
        {
            get { return "Text Calculator Formatter"; }
        }

        /// <summary>
        /// Indicates the formatter can be edited in the Forms Designer
        /// </summary>
		public override bool EditableInFormsDesigner
		{
			get {return true;}
		}
    }
}
