/*
 * Computes a boolean by filling a formula with attribute values and evaluating it with the
 * calculation engine. The formatted attribute's own value goes in first, under its model name and
 * every role alias. Each attribute in attributeList is then resolved against ddInfo and overwrites
 * any same-named entry. Fixed date keys and, for case entities, category and instance keys are
 * added last. Only variables the formula actually names are substituted. Any exception leaves the
 * attribute's current value unchanged and is not logged.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Cache;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Calculate a boolean value using other attributes as the input. Uses the calculation engine.
    /// </summary>
    [Serializable]
    public class AttributeBoolCalculationFormatter : AttributeCalculationFormatter
    {
        public AttributeBoolCalculationFormatter() { }

        public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
        {
            try
            {
                // The formula is prepared first because the variable scan and replacement below
                // both work on the prepared text.
                string formula = PrepareFormula(Attributes[FORMULA].ToString());
                // This dictionary uses the default comparer, so variable names must match
                // attribute and role names exactly, including case.
                Dictionary<string, string> replaceVariables = new Dictionary<string, string>();
                // A null current value becomes an empty quoted string, so a formula can still
                // compare against it instead of hitting a missing variable.
                string attrValue = CalculationEngine.Prepare(ddAttr.Value == null ? string.Empty : ddAttr.Value.ToString());
                attrValue = string.Format("\"{0}\"", attrValue);
                replaceVariables[ddAttr.Model.Name] = attrValue;
                // The ROLE setting is a semicolon-separated list, and each alias gets the same
                // quoted value. For example, "Owner;Lead" adds both keys. Empty segments from a
                // trailing ';' become empty-string keys.
                if (ddAttr.Model.Attributes.ContainsKey(ROLE))
                {
                    List<string> roles = new List<string>(ddAttr.Model.Attributes.GetString(ROLE).Split(new char[] { ';' }));
                    foreach (string role in roles)
                        replaceVariables[role] = attrValue;
                }
                // replace all remaining variables using attributes
                foreach (IAttribute a in attributeList)
                {
                    // Entries here are added after the formatted attribute's own value, so a
                    // listed attribute with the same model name or role replaces it.
                    IDataDrivenAttribute drAttr = EntityUtil.GetAttribute(a.Name, ddInfo);
                    string calcString = string.Empty;
                    // A missing attribute or a null value falls back to ToCalculationString, which
                    // then receives a possibly null drAttr.
                    if (drAttr == null || drAttr.Value == null)
                        calcString = ToCalculationString(drAttr, a);
                    else
                    {
                        calcString = CalculationEngine.Prepare(drAttr.Value.ToString());
                        // Numeric and bool values go into the formula unquoted so the engine
                        // treats them as literals, for example Int32 5 becomes 5. Every other type
                        // is quoted, for example "abc" becomes "\"abc\"".
                        if (drAttr.Value is double || drAttr.Value is decimal || drAttr.Value is Int16 || drAttr.Value is Int32 || drAttr.Value is Int64 || drAttr.Value is float || drAttr.Value is UInt16 || drAttr.Value is UInt32 || drAttr.Value is UInt64 || drAttr.Value is bool)
                            calcString = string.Format("{0}", calcString);
                        else
                            calcString = string.Format("\"{0}\"", calcString);
                    }
                    // When the attribute cannot be resolved, the value is keyed by the configured
                    // name instead of a model name, and no role aliases are added.
                    if (drAttr != null)
                    {
                        replaceVariables[drAttr.Model.Name] = calcString;
                        if (drAttr.Model.Attributes.ContainsKey(ROLE))
                        {
                            List<string> roles = new List<string>(drAttr.Model.Attributes.GetString(ROLE).Split(new char[] { ';' }));
                            foreach (string role in roles)
                                replaceVariables[role] = calcString;
                        }
                    }
                    else
                        replaceVariables[a.Name] = calcString;
                }
                // CurrentDate and Now hold the same local time and override any attribute with
                // those names.
                replaceVariables["CurrentDate"] = ToCalculationString(DateTimeUtil.CurrentLocalTime);
                replaceVariables["Now"] = ToCalculationString(DateTimeUtil.CurrentLocalTime);
                if (ddInfo is Case.IDataDrivenCaseInfo)
                {
                    // Case entities get keys built from the domain's singular case term plus
                    // "Category" or "Instance", with the values quoted.
                    replaceVariables[string.Format("{0}Category", DomainCache.Domain.CaseSingular)] = string.Format("\"{0}\"", (ddInfo as Case.IDataDrivenCaseInfo).Category);
                    replaceVariables[string.Format("{0}Instance", DomainCache.Domain.CaseSingular)] = string.Format("\"{0}\"", (ddInfo as Case.IDataDrivenCaseInfo).Instance);
                }
                // only replace the variables in the formula
                foreach (string v in CalculationEngine.FormulaVariables(formula))
                {
                    // skip variables without a value
                    string var = v.Substring(1, v.Length - 2);
                    // A token is the variable name with one delimiter character on each side. A
                    // token with no entry is left untouched in the formula.
                    if (!replaceVariables.ContainsKey(var))
                        continue;
                    // string.Replace substitutes every occurrence of the token, so repeated
                    // variables are all filled at once.
                    formula = formula.Replace(v, replaceVariables[var]);
                }
                return CalculationEngine.Instance.CalculateBoolean(formula);
            }
            catch (Exception)
            {
                // Every failure, from a missing FORMULA entry to an engine error, falls back to
                // the current value.
                return ddAttr.Value;
            }
        }

        /// <summary>
        /// Returns the display name
        /// </summary>
        public override string DisplayName
        {
            get { return "Bool Calculation Formatter"; }
        }        
    }
}
