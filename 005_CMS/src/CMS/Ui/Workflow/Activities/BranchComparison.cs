/*
 * Tests values against a named comparison operator and evaluates workflow formulas.
 * Evaluate(object, object) reads the operator name stored in comparison, checks the runtime type
 * of the left value, converts the right value to that type and compares the two. Evaluate<T> does
 * not read that field. It parses the quoted tags out of a formula, looks each one up in the text
 * replacement object and converts the first stored value to a double, bool, DateTime or text. It
 * then passes the formula and those variables to UniversalAttributeCalculationFormatter to be
 * rewritten and calculated. ToValue and ToCalculationString are static helpers that turn text into
 * a sample value's type and a DateTime into quoted calculator text, and most failures are logged
 * and become false or null rather than being thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CMS.Business.DataDriven;
using CMS.Business.User;
using log4net;
using CMS.Business.Util;
using System.Collections;
using CMS.Business.Tag.Language.Interpreters;
using CMS.Business.Doc;
using CMS.Business.Client;
using System.Text.RegularExpressions;
using CMS.Business.Tag.Language;
using CMS.Config;
using CMS.Business.Tag;
using CMS.Business.Doc.Impl;
using CMS.Business.Case;
using CMS.Business;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// The only instance state is the comparison string, so a serialized instance carries just the
    /// operator name.
    /// </summary>
    [Serializable]
    public class BranchComparison
    {
        /// <summary>
        /// Evaluate(object, object) matches this text exactly and case-sensitively against "Less
        /// Than", "Less Than Or Equal To", "Greater Than", "Greater Than Or Equal To", "Equal To"
        /// and "Not Equal To". Any other text gives false for every input.
        /// </summary>
        public string Comparison
        {
            get
            {
                return comparison;
            }
            set
            {
                comparison = value;
            }
        }
        /// <summary>
        /// Starts empty, so an instance built with the parameterless constructor compares nothing
        /// true until Comparison is set.
        /// </summary>
        private string comparison = string.Empty;

        public BranchComparison()
        {

        }

        public BranchComparison(string comparison)
        {
            Comparison = comparison;
        }

        /// <summary>
        /// Returns the raw operator name, for example "Greater Than", with no formatting.
        /// </summary>
        public override string ToString()
        {
            return comparison;
        }

        /// <summary>
        /// T only chooses the third argument passed to RunUniversalCalculator (true, DateTime.Now
        /// or string.Empty). The result is returned as object, and any calculator exception turns
        /// into false whatever T is.
        /// </summary>
        public object Evaluate<T>(string formula, TextReplacementObject textReplacementObject)
        {
            // Maps each tag name in the formula to a typed value; this is the variable set handed
            // to SetUpWorkflowFormula.
            Dictionary<string, object> dict = new Dictionary<string, object>();
            List<string> originalVariables = new List<string>();
            List<string> numeralVariables = new List<string>();
            PrimitiveTagProfileQuoteBrackets tagParser = new PrimitiveTagProfileQuoteBrackets();
            UniversalAttributeCalculationFormatter UACF = new UniversalAttributeCalculationFormatter();

            // The quote marker is set before Interpret runs so the parse uses it to find tags.
            tagParser.QuoteString = SpecialTagConstants.SINGLEQUOTESTRING;

            // Runs once for each tag occurrence; the tag name is the key into
            // textReplacementObject.Values.
            foreach (ITag tag in tagParser.Interpret(formula))
            {
                string name = tag.Name;
                // Type and text default to string and empty; they are replaced only when the tag
                // exists in the replacement values.
                Type valueType = string.Empty.GetType();
                string strValue = string.Empty;

                //if the attribute passed actually exists
                if (textReplacementObject.Values.ContainsKey(tag.Name))
                {
                    // Only the first entry stored for the tag is used; any later entries are
                    // ignored.
                    valueType = (textReplacementObject.Values[tag.Name])[0].ValueType;
                    // The value is passed through CalculationEngine.Prepare before any
                    // type-specific conversion below.
                    strValue = CalculationEngine.Prepare((textReplacementObject.Values[tag.Name])[0].Value);


                    if (valueType == typeof(double))
                    {
                        StringBuilder sb = new StringBuilder();

                        // Keeps only numeric characters, '.', '+' and '-'. For example "$1,234.50"
                        // becomes "1234.50" and then 1234.5. Because a comma is dropped, "1,5"
                        // becomes "15" rather than a decimal value.
                        foreach (char c in strValue)
                        {
                            if (char.IsNumber(c) || c == '.' || c == '+' || c == '-')
                            {
                                sb.Append(c);
                            }
                        }
                        strValue = sb.ToString();
                        // If nothing numeric is left, as with "n/a", the value is treated as 0.
                        if (string.IsNullOrEmpty(strValue))
                        {
                            strValue = "0";
                        }
                        // Uses the indexer, so a tag name that appears twice in the formula just
                        // sets the same entry again.
                        dict[tag.Name] = StringNumberParser(strValue, valueType);

                        numeralVariables.Add(tag.Name);
                    }
                    else if (valueType == typeof(bool))
                    {
                        // "True" or "False" (any case) are parsed directly. Otherwise "yes"/"1"
                        // give true and any other text, including an empty string, gives false.
                        bool boolValue;
                        if (!bool.TryParse(strValue, out boolValue))
                        {
                            boolValue = string.Compare(strValue, "yes", true) == 0 || string.Compare(strValue, "1", true) == 0;
                        }
                        dict[tag.Name] = boolValue;
                        numeralVariables.Add(tag.Name);
                    }
                    else if (!string.IsNullOrEmpty(strValue) && valueType == typeof(DateTime))
                    {
                        // A failure while building or matching the regex, such as a match timeout,
                        // falls to the outer catch, which stores the text wrapped in double quotes
                        // instead of a date.
                        try
                        {
                            // Strips an ordinal suffix from a day number so
                            // Convert.ToDateTime can read the date. For example "21st March"
                            // becomes "21 March"; the text before and after the match is kept.
                            Regex rex = new Regex(@"[0-9]+(st|nd|rd|th) *", RegexOptions.Singleline | RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
                            // Only the first match is stripped; in "1st to 2nd" the "nd" suffix
                            // stays.
                            Match m = rex.Match(strValue);

                            if (m.Success)
                            {
                                StringBuilder sb = new StringBuilder();
                                // Keeps the digits and spaces of the match and drops the suffix
                                // letters, so a match of "21st " becomes "21 ".
                                foreach (char c in m.Value)
                                {
                                    if (c == ' ' || char.IsNumber(c))
                                    {
                                        sb.Append(c);
                                    }
                                }
                                // Rebuilds the string around the match. For "Monday 21st March"
                                // the match starts at index 7, giving "Monday 21 March".
                                strValue = string.Format("{0}{1}{2}", strValue.Substring(0, m.Index), sb, strValue.Substring(m.Index + m.Value.Length));
                            }

                            // If this conversion fails, the error is logged and no entry is
                            // written for the tag, so the tag stays absent from dict unless an
                            // earlier occurrence set it.
                            try
                            {
                                dict[tag.Name] = Convert.ToDateTime(strValue);
                            }
                            catch (Exception e)
                            {
                                CMSLogger.Logger.Error(string.Format("Incorrect date format encountered '{0}'", strValue), e);
                            }
                        }
                        catch (Exception)
                        {
                            // Stores the date text as a double-quoted string literal instead of a
                            // DateTime.
                            dict[tag.Name] = string.Format(@"""{0}""", strValue);
                        }
                    }
                    else
                    {
                        // Reached for types other than double and bool, and for a DateTime whose
                        // text is empty. Non-empty DateTime text always takes the branch above.
                        DateTime dt;

                        // For DateTime this is true only for empty text, because TryParse of an
                        // empty string fails, so an empty date becomes an empty string.
                        if (valueType == typeof(DateTime) && !DateTime.TryParse(strValue, out dt))
                        {
                            dict[tag.Name] = string.Empty;
                        }
                        else if (valueType == typeof(string))
                        {
                            // Text values are stored exactly as prepared.
                            dict[tag.Name] = strValue;
                        }
                        else
                        {
                            // Any other type, such as int or decimal, is also stored as text and
                            // does not go through StringNumberParser.
                            dict[tag.Name] = strValue.ToString();
                        }
                    }
                }
                else
                {
                    // A tag with no matching attribute is still bound, to an empty string, so the
                    // formula always has a value for it.
                    dict[tag.Name] = string.Empty;
                }
            }

            // A tag in the formula with this name takes precedence; the current local time is
            // added only when the key is absent.
            if (!dict.ContainsKey("CurrentDate"))
                dict["CurrentDate"] = DateTimeUtil.CurrentLocalTime;

            // Same rule as CurrentDate; when both are added they hold separate reads of the same
            // clock.
            if (!dict.ContainsKey("Now"))
                dict["Now"] = DateTimeUtil.CurrentLocalTime;

            // The formula is passed by ref and may be rewritten. The returned dictionary, not
            // dict, is what the calculator receives, and the debug log shows the rewritten
            // formula.
            Dictionary<string, object> branchVariables = UACF.SetUpWorkflowFormula(ref formula, dict);

            CMSLogger.Logger.DebugFormat("Boolean formula is [{0}]", formula);

            try
            {
                // T is fixed at compile time; the typeof comparison picks the calculator overload
                // at run time.
                if (typeof(T) == typeof(bool))
                    return UACF.RunUniversalCalculator(formula, branchVariables, true);
                else if (typeof(T) == typeof(DateTime))
                    return UACF.RunUniversalCalculator(formula, branchVariables, DateTime.Now);
                else
                    return UACF.RunUniversalCalculator(formula, branchVariables, string.Empty);
            }
            catch (Exception e)
            {
                // Logs the exception and returns false, even when the caller asked for a DateTime
                // or string result.
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Calls TryParse for the requested numeric type; a failed parse leaves the 0 it started
        /// with. For example "1.2.3" or "+-5" give 0.0 for double. The result is boxed as that
        /// type.
        /// </summary>
        private object StringNumberParser(string value, Type valueType)
        {
            if (valueType == typeof(double))
            {
                double days = 0;
                // The return value of TryParse is ignored on purpose of the fallback: failure and
                // a genuine "0" both yield 0.
                double.TryParse(value, out days);
                return days;
            }
            else if (valueType == typeof(decimal))
            {
                decimal days = 0;
                decimal.TryParse(value, out days);
                return days;
            }
            else if (valueType == typeof(int))
            {
                int days = 0;
                int.TryParse(value, out days);
                return days;
            }
            else if (valueType == typeof(long))
            {
                long days = 0;
                long.TryParse(value, out days);
                return days;
            }
            else if (valueType == typeof(float))
            {
                float days = 0;
                float.TryParse(value, out days);
                return days;
            }
            else if (valueType == typeof(ushort))
            {
                ushort days = 0;
                ushort.TryParse(value, out days);
                return days;
            }
            else if (valueType == typeof(uint))
            {
                uint days = 0;
                uint.TryParse(value, out days);
                return days;
            }
            else if (valueType == typeof(ulong))
            {
                ulong days = 0;
                ulong.TryParse(value, out days);
                return days;
            }
            // A type not listed here, such as short or bool, gets a boxed int 0 rather than a
            // value of that type.
            return 0;
        }

        /// <summary>
        /// Evaluates the specified value against another value base on the current comparison property.
        /// </summary>
        /// <param name="value">The first value being compared.</param>
        /// <param name="branchValue">The second value being compared.</param>
        /// <returns>True if the comparison succeeds, otherwise False.</returns>
        public bool Evaluate(object value, object branchValue)
        {
            // Picks a block by the operator text, then a branch by the runtime type of value,
            // converting branchValue to the same type. A type with no branch leaves evaluation
            // false.
            try
            {
                bool evaluation = false;
                if (comparison == "Less Than")
                {
                    if (value is short)
                    {
                        // Convert.ToInt16 parses text such as "5", but "5.5" or "abc" throws,
                        // which the catch below turns into false.
                        evaluation = Convert.ToInt16(value) < Convert.ToInt16(branchValue);
                    }
                    else if (value is int)
                    {
                        evaluation = Convert.ToInt32(value) < Convert.ToInt32(branchValue);
                    }
                    else if (value is long)
                    {
                        evaluation = Convert.ToInt64(value) < Convert.ToInt64(branchValue);
                    }
                    else if (value is float)
                    {
                        evaluation = Convert.ToSingle(value) < Convert.ToSingle(branchValue);
                    }
                    else if (value is double)
                    {
                        evaluation = Convert.ToDouble(value) < Convert.ToDouble(branchValue);
                    }
                    else if (value is decimal)
                    {
                        evaluation = Convert.ToDecimal(value) < Convert.ToDecimal(branchValue);
                    }
                    else if (value is string)
                    {
                        // Text is ordered case-insensitively by CaseInsensitiveComparer.Default,
                        // so "apple" is less than "Banana".
                        evaluation = CaseInsensitiveComparer.Default.Compare(Convert.ToString(value), Convert.ToString(branchValue)) < 0;
                    }
                    else if (value is DateTime)
                    {
                        // branchValue is turned into text and parsed with DateTimeUtil.DATE_FORMAT
                        // as the format provider, so even a DateTime argument is round-tripped
                        // through its string form.
                        evaluation = Convert.ToDateTime(value) < DateTime.Parse(Convert.ToString(branchValue), DateTimeUtil.DATE_FORMAT);
                    }
                }
                else if (comparison == "Less Than Or Equal To")
                {
                    // Same type dispatch as "Less Than" with <=; unlisted types again give false.
                    if (value is short)
                    {
                        evaluation = Convert.ToInt16(value) <= Convert.ToInt16(branchValue);
                    }
                    else if (value is int)
                    {
                        evaluation = Convert.ToInt32(value) <= Convert.ToInt32(branchValue);
                    }
                    else if (value is long)
                    {
                        evaluation = Convert.ToInt64(value) <= Convert.ToInt64(branchValue);
                    }
                    else if (value is float)
                    {
                        evaluation = Convert.ToSingle(value) <= Convert.ToSingle(branchValue);
                    }
                    else if (value is double)
                    {
                        evaluation = Convert.ToDouble(value) <= Convert.ToDouble(branchValue);
                    }
                    else if (value is decimal)
                    {
                        evaluation = Convert.ToDecimal(value) <= Convert.ToDecimal(branchValue);
                    }
                    else if (value is string)
                    {
                        evaluation = CaseInsensitiveComparer.Default.Compare(Convert.ToString(value), Convert.ToString(branchValue)) <= 0;
                    }
                    else if (value is DateTime)
                    {
                        evaluation = Convert.ToDateTime(value) <= DateTime.Parse(Convert.ToString(branchValue), DateTimeUtil.DATE_FORMAT);
                    }
                }
                else if (comparison == "Greater Than")
                {
                    // Same type dispatch with >; a conversion failure gives false, not true.
                    if (value is short)
                    {
                        evaluation = Convert.ToInt16(value) > Convert.ToInt16(branchValue);
                    }
                    else if (value is int)
                    {
                        evaluation = Convert.ToInt32(value) > Convert.ToInt32(branchValue);
                    }
                    else if (value is long)
                    {
                        evaluation = Convert.ToInt64(value) > Convert.ToInt64(branchValue);
                    }
                    else if (value is float)
                    {
                        evaluation = Convert.ToSingle(value) > Convert.ToSingle(branchValue);
                    }
                    else if (value is double)
                    {
                        evaluation = Convert.ToDouble(value) > Convert.ToDouble(branchValue);
                    }
                    else if (value is decimal)
                    {
                        evaluation = Convert.ToDecimal(value) > Convert.ToDecimal(branchValue);
                    }
                    else if (value is string)
                    {
                        evaluation = CaseInsensitiveComparer.Default.Compare(Convert.ToString(value), Convert.ToString(branchValue)) > 0;
                    }
                    else if (value is DateTime)
                    {
                        evaluation = Convert.ToDateTime(value) > DateTime.Parse(Convert.ToString(branchValue), DateTimeUtil.DATE_FORMAT);
                    }
                }
                else if (comparison == "Greater Than Or Equal To")
                {
                    // Same type dispatch with >=.
                    if (value is short)
                    {
                        evaluation = Convert.ToInt16(value) >= Convert.ToInt16(branchValue);
                    }
                    else if (value is int)
                    {
                        evaluation = Convert.ToInt32(value) >= Convert.ToInt32(branchValue);
                    }
                    else if (value is long)
                    {
                        evaluation = Convert.ToInt64(value) >= Convert.ToInt64(branchValue);
                    }
                    else if (value is float)
                    {
                        evaluation = Convert.ToSingle(value) >= Convert.ToSingle(branchValue);
                    }
                    else if (value is double)
                    {
                        evaluation = Convert.ToDouble(value) >= Convert.ToDouble(branchValue);
                    }
                    else if (value is decimal)
                    {
                        evaluation = Convert.ToDecimal(value) >= Convert.ToDecimal(branchValue);
                    }
                    else if (value is string)
                    {
                        evaluation = CaseInsensitiveComparer.Default.Compare(Convert.ToString(value), Convert.ToString(branchValue)) >= 0;
                    }
                    else if (value is DateTime)
                    {
                        evaluation = Convert.ToDateTime(value) >= DateTime.Parse(Convert.ToString(branchValue), DateTimeUtil.DATE_FORMAT);
                    }
                }
                else if (comparison == "Equal To")
                {
                    // Equality adds bool, IUserInfo and IInfo branches that the ordering operators
                    // do not have.
                    if (value is short)
                    {
                        evaluation = (Convert.ToInt16(value) == Convert.ToInt16(branchValue));
                    }
                    else if (value is int)
                    {
                        evaluation = (Convert.ToInt32(value) == Convert.ToInt32(branchValue));
                    }
                    else if (value is long)
                    {
                        evaluation = (Convert.ToInt64(value) == Convert.ToInt64(branchValue));
                    }
                    else if (value is float)
                    {
                        // Float values are compared exactly after conversion, so values that
                        // differ only by rounding are not equal.
                        evaluation = (Convert.ToSingle(value) == Convert.ToSingle(branchValue));
                    }
                    else if (value is double)
                    {
                        evaluation = (Convert.ToDouble(value) == Convert.ToDouble(branchValue));
                    }
                    else if (value is bool)
                    {
                        // "yes" or "1" become True and "no" or "0" become False, ignoring case.
                        // Any other text goes straight to Convert.ToBoolean, which accepts only
                        // "True"/"False" and otherwise throws, ending in false.
                        string compValue = Convert.ToString(branchValue);

                        if (string.Compare(Convert.ToString(branchValue), "yes", true) == 0 || string.Compare(Convert.ToString(branchValue), "1", true) == 0)
                        {
                            compValue = bool.TrueString;
                        }
                        else if (string.Compare(Convert.ToString(branchValue), "no", true) == 0 || string.Compare(Convert.ToString(branchValue), "0", true) == 0)
                        {
                            compValue = bool.FalseString;
                        }
                        evaluation = (Convert.ToBoolean(value) == Convert.ToBoolean(compValue));
                    }
                    else if (value is decimal)
                    {
                        evaluation = (Convert.ToDecimal(value) == Convert.ToDecimal(branchValue));
                    }
                    else if (value is string)
                    {
                        evaluation = CaseInsensitiveComparer.Default.Compare(Convert.ToString(value), Convert.ToString(branchValue)) == 0;
                    }
                    else if (value is DateTime)
                    {
                        evaluation = (Convert.ToDateTime(value) == DateTime.Parse(Convert.ToString(branchValue), DateTimeUtil.DATE_FORMAT));
                    }
                    else if (value is IUserInfo)
                    {
                        IUserInfo userInfo = value as IUserInfo;

                        // The expression reduces to: branchValue equals the ID text, the Name or
                        // the FriendlyName, ignoring case. For a user named "Admin", "admin"
                        // matches.
                        evaluation = !(string.Compare(userInfo.ID.ToString(), Convert.ToString(branchValue), true) != 0 &&
                            string.Compare(userInfo.Name, Convert.ToString(branchValue), true) != 0) ||
                            (string.Compare(userInfo.FriendlyName, Convert.ToString(branchValue), true) == 0);
                    }
                    else if (value is IInfo)
                    {
                        IInfo info = value as IInfo;

                        // Matches when branchValue equals the ID text or the Name, ignoring case.
                        evaluation = string.Compare(info.ID.ToString(), Convert.ToString(branchValue), true) == 0 ||
                            string.Compare(info.Name, Convert.ToString(branchValue), true) == 0;
                    }
                }
                else if (comparison == "Not Equal To")
                {
                    // Each branch negates the matching "Equal To" test. A conversion that throws
                    // still gives false, so unparsable text never counts as not equal.
                    if (value is short)
                    {
                        evaluation = !(Convert.ToInt16(value) == Convert.ToInt16(branchValue));
                    }
                    else if (value is int)
                    {
                        evaluation = !(Convert.ToInt32(value) == Convert.ToInt32(branchValue));
                    }
                    else if (value is long)
                    {
                        evaluation = !(Convert.ToInt64(value) == Convert.ToInt64(branchValue));
                    }
                    else if (value is float)
                    {
                        evaluation = !(Convert.ToSingle(value) == Convert.ToSingle(branchValue));
                    }
                    else if (value is double)
                    {
                        evaluation = !(Convert.ToDouble(value) == Convert.ToDouble(branchValue));
                    }
                    else if (value is bool)
                    {
                        // Same yes/no and 1/0 mapping as the "Equal To" block before the negated
                        // compare.
                        string compValue = Convert.ToString(branchValue);

                        if (string.Compare(Convert.ToString(branchValue), "yes", true) == 0 || string.Compare(Convert.ToString(branchValue), "1", true) == 0)
                        {
                            compValue = bool.TrueString;
                        }
                        else if (string.Compare(Convert.ToString(branchValue), "no", true) == 0 || string.Compare(Convert.ToString(branchValue), "0", true) == 0)
                        {
                            compValue = bool.FalseString;
                        }
                        evaluation = !(Convert.ToBoolean(value) == Convert.ToBoolean(compValue));
                    }
                    else if (value is decimal)
                    {
                        evaluation = (Convert.ToDecimal(value) != Convert.ToDecimal(branchValue));
                    }
                    else if (value is string)
                    {
                        evaluation = CaseInsensitiveComparer.Default.Compare(Convert.ToString(value), Convert.ToString(branchValue)) != 0;
                    }
                    else if (value is DateTime)
                    {
                        evaluation = (Convert.ToDateTime(value) != DateTime.Parse(Convert.ToString(branchValue), DateTimeUtil.DATE_FORMAT));
                    }
                    else if (value is IUserInfo)
                    {
                        IUserInfo userInfo = value as IUserInfo;
                        // True only when branchValue differs from all three of ID, Name and
                        // FriendlyName, the negation of the "Equal To" test.
                        evaluation = string.Compare(userInfo.ID.ToString(), Convert.ToString(branchValue), true) != 0 &&
                            string.Compare(userInfo.Name, Convert.ToString(branchValue), true) != 0 &&
                            string.Compare(userInfo.FriendlyName, Convert.ToString(branchValue), true) != 0;
                    }
                    else if (value is IInfo)
                    {
                        IInfo info = value as IInfo;

                        // True only when branchValue differs from both the ID text and the Name.
                        evaluation = string.Compare(info.ID.ToString(), Convert.ToString(branchValue), true) != 0 &&
                            string.Compare(info.Name, Convert.ToString(branchValue), true) != 0;
                    }
                }
                return evaluation;
            }
            catch (Exception ex)
            {
                // Any conversion or parse exception is logged and the comparison counts as failed.
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// value is only a type sample; strValue is converted to that runtime type. A null value or
        /// an unlisted type gives null, and a failed conversion is logged and gives null.
        /// </summary>
        public static object ToValue(object value, string strValue)
        {
            try
            {
                if (value is short)
                {
                    return Convert.ToInt16(strValue);
                }
                else if (value is int)
                {
                    return Convert.ToInt32(strValue);
                }
                else if (value is long)
                {
                    return Convert.ToInt64(strValue);
                }
                else if (value is float)
                {
                    return Convert.ToSingle(strValue);
                }
                else if (value is double)
                {
                    return Convert.ToDouble(strValue);
                }
                else if (value is bool)
                {
                    // Convert.ToBoolean accepts only "True"/"False" here, so "yes" throws and
                    // gives null, unlike the bool branch of Evaluate.
                    return Convert.ToBoolean(strValue);
                }
                else if (value is decimal)
                {
                    return Convert.ToDecimal(strValue);
                }
                else if (value is string)
                {
                    return strValue;
                }
                else if (value is DateTime)
                {
                    // "Now" in any case gives the current local time instead of being parsed.
                    if (string.Compare(strValue, "Now", true) == 0)
                    {
                        return DateTime.Now;
                    }
                    // Parsed with DateTimeUtil.DATE_FORMAT as provider, matching how Evaluate
                    // parses branch dates.
                    return DateTime.Parse(strValue, DateTimeUtil.DATE_FORMAT);
                }
                return null;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Sorts the variables by name length, longest first, so that a longer name is handled before a shorter name it contains.
        /// </summary>
        private Dictionary<string, string> SortVariables(Dictionary<string, string> variables)
        {
            // Keys are sorted longest first and copied into a new dictionary in that order; keys
            // of equal length may come out in any order, since List.Sort is not stable.
            List<string> sortedKeys = new List<string>(variables.Keys);
            sortedKeys.Sort(new StringLengthComparer());
            Dictionary<string, string> newVariables = new Dictionary<string, string>();

            foreach (string key in sortedKeys)
            {
                newVariables.Add(key, variables[key]);
            }

            return newVariables;
        }

        /// <summary>
        /// Converts a DateTime object into a string readable by the universal calculator
        /// </summary>
        /// <param name="dateTime">The date being converted</param>
        /// <returns>The converted date</returns>
        public static string ToCalculationString(DateTime dateTime)
        {
            // The result is the date text wrapped in double quotes. A UTC value is formatted as
            // is, a local value is converted with ToUtcDT first, and an unspecified kind goes
            // through AsUtcDt.
            string value = string.Empty;

            if (DateTimeUtil.IsUtcKind(dateTime))
            {
                value = string.Format(@"""{0}""", DateTimeUtil.ToString(dateTime, false));
            }
            else if (DateTimeUtil.IsLocalKind(dateTime))
            {
                value = string.Format(@"""{0}""", DateTimeUtil.ToString(DateTimeUtil.ToUtcDT(dateTime), false));
            }
            else
            {
                value = string.Format(@"""{0}""", DateTimeUtil.ToString(DateTimeUtil.AsUtcDt(dateTime), false));
            }

            // When the value has no time part, and for a local value its UTC form is also at
            // midnight, " 00:00:00" is inserted before the closing quote. For example "\"D\""
            // becomes "\"D 00:00:00\"".
            if (dateTime == dateTime.Date && (!DateTimeUtil.IsLocalKind(dateTime) || DateTimeUtil.ToUtcDT(dateTime).TimeOfDay == TimeSpan.Zero))
            {
                value = value.Insert(value.Length - 1, " 00:00:00");
            }

            return value;
        }

        /// <summary>
        /// Orders strings by length, longest first, for SortVariables.
        /// </summary>
        private class StringLengthComparer : IComparer<string>
        {
            #region IComparer<string> Members

            public int Compare(string x, string y)
            {
                // The operands are swapped to sort in descending order: for "ab" against "abcd",
                // 2.CompareTo(4) is -1 with the normal order, but here 4.CompareTo(2) is 1, so
                // "abcd" comes first. A null string throws.
                return y.Length.CompareTo(x.Length);
            }

            #endregion
        }
    }
}
