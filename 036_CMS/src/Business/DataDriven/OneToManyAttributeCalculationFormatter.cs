/*
 * Evaluates a configured formula against the child rows of one-to-many (table) attributes on a
 * data-driven record and returns a count, a joined list of values, or a value computed by the
 * shared CalculationEngine. AddAttributes must run first, because every branch of Format reads the
 * sorted attributeList it fills. Format picks one of four modes from the shape of the formula:
 * plain count, conditional count, "where" selection, or placeholder substitution. Child values are
 * turned into quoted calculation strings by the ToCalculationString overloads. A placeholder is
 * replaced using the quote-matching regex template that the constructor builds.
 */
using CMS.Business.Util;
using CMS.Cache;
using CMS.Config;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace CMS.Business.DataDriven
{
    [Serializable]
    public class OneToManyAttributeCalculationFormatter : AttributeFormatter, IAttributeCalculationFormatter
    {
        /// <summary>
        /// Formula keywords. All keyword tests in Format ignore case, and the bracketed forms are
        /// tested after spaces are removed.
        /// </summary>
        protected static readonly string LENGTH = "length";
        protected static readonly string COUNT = "count";
        protected static readonly string COUNT_WHERE = "count(";
        protected static readonly string LENGTH_WHERE = "length(";
        protected static readonly string CONCATENATE = "Concatenate(";
        protected static readonly string WHERE_START = "(";
        protected static readonly string WHERE_END = ")";
        protected static readonly string DATA_TYPE = "datatype";
        protected static readonly string DATA_TYPE_DATE = "date";
        protected static readonly string DATA_TYPE_BOOL = "bool";
        protected static readonly string DATA_TYPE_STRING = "string";
        protected static readonly string SEPARATOR_COMMA_AND = ",and";
        /// <summary>
        /// Marker put between values by the "newline" separator; Format turns it into a carriage
        /// return after evaluation.
        /// </summary>
        protected static readonly string NEWLINE = "$newline$";
        protected static readonly string WHERE = "where(";
        protected static readonly string MAX = "MAX(";
        protected static readonly string MIN = "MIN(";
        protected static readonly string WHERE_SEPARATOR = ",";

        /// <summary>
        /// A quoted empty string: how a missing or empty value looks in a calculation, and the form
        /// the list builder skips.
        /// </summary>
        public static readonly string EMPTY_DEFAULT_STRING_VALUE = "\"\"";
        protected const string DEFAULTVALUE = "defaultvalue";
        protected const string FORMULA = "formula";
        /// <summary>
        /// Key looked up in Attributes exactly as spelled here.
        /// </summary>
        protected const string SEPARATOR = "seperator";
        protected const string PREFIX = "prefix";
        protected const string SUFFIX = "suffix";

        /// <summary>
        /// Pairs of keyword and symbol, which PrepareFormula swaps in the formula text.
        /// </summary>
        protected const string LESSTHAN = "LESSTHAN";
        protected const string _LESSTHAN = "<";

        protected const string LETTTHANOREQUALS = "LESSTHANOREQUALS";
        protected const string _LETTTHANOREQUALS = "<=";

        protected const string GREATERTHAN = "GREATERTHAN";
        protected const string _GREATERTHAN = ">";

        protected const string GREATERTHANOREQUALS = "GREATERTHANOREQUALS";
        protected const string _GREATERTHANOREQUALS = ">=";

        protected const string NOTEQUALS = "NOTEQUALS";
        protected const string _NOTEQUALS = "<>";

        protected const string EQUALS = "EQUALS";
        protected const string _EQUALS = "=";

        /// <summary>
        /// Any of these characters may open or close a quoted name in a formula; the two ends need
        /// not match.
        /// </summary>
        public static readonly char[] QUOTATIONS = { '\"', '\'', '`', '´', '‘', '’', '“', '”' };

        /// <summary>
        /// Names of the configured table attributes, longest first. attributeList stays null until
        /// AddAttributes runs, so reading this before then throws.
        /// </summary>
        public List<string> AttributeModelNames
        {
            get
            {
                List<string> names = new List<string>();
                foreach (IAttribute attribute in attributeList)
                {
                    names.Add(attribute.Name);
                }
                return names;
            }
        }

        /// <summary>
        /// Filled and sorted by AddAttributes; every Format branch reads it.
        /// </summary>
        protected List<IAttribute> attributeList = null;
        /// <summary>
        /// Regex template: "{0}" takes an escaped name, and the brackets on each side match one
        /// quote character, so the quotes are consumed along with the name.
        /// </summary>
        protected string expression = string.Empty;

        public OneToManyAttributeCalculationFormatter()
        {
            StringBuilder characters = new StringBuilder();
            for (int i = 0; i < QUOTATIONS.Length; i++)
            {
                characters.Append(QUOTATIONS[i]);
            }
            // The doubled braces come out as a literal "{0}", so the result can be used as a
            // format string later.
            expression = string.Format("[{0}]{{0}}[{0}]", characters.ToString());
        }

        /// <summary>
        /// Replaces any earlier list. Every item must be an IAttribute, or the foreach cast throws.
        /// The method always returns true.
        /// </summary>
        public bool AddAttributes(ArrayList attributes)
        {
            attributeList = new List<IAttribute>();
            foreach (IAttribute attribute in attributes)
            {
                attributeList.Add(attribute);
            }
            // Longer names come first, so a table whose name starts with another table's name has
            // its placeholders replaced before the shorter name is tried.
            attributeList.Sort(new AttributeComparer());
            return true;
        }

        /// <summary>
        /// Mode is chosen by the prepared formula: "count"/"length" returns the number of child
        /// rows; "count(cond)"/"length(cond)" counts the rows for which cond is true; "where(col,
        /// ...)" joins the col values of the selected rows; anything else has its table
        /// placeholders replaced and is evaluated. The first three modes need exactly one
        /// configured attribute and return 0 when it or its rows are absent.
        /// </summary>
        public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
        {
            try
            {
                // A missing formula key makes the indexer throw, which the catch below turns into
                // the default value.
                string formula = PrepareFormula(Attributes[FORMULA].ToString());
                // An absent datatype leaves an empty string, which later selects CalculateValue.
                string dataType = (Attributes.ContainsKey(DATA_TYPE)) ? (string)Attributes[DATA_TYPE] : string.Empty;

                // An exact keyword match, ignoring case; "count " with trailing space still
                // matches because PrepareFormula trims.
                if (string.Compare(formula, LENGTH, true) == 0 || string.Compare(formula, COUNT, true) == 0)
                {
                    if (attributeList == null || attributeList.Count != 1)
                    {
                        return 0;
                    }

                    IDataDrivenAttribute DDAttribute = EntityUtil.GetAttribute(attributeList[0].Name, ddInfo);

                    if (DDAttribute == null)
                    {
                        return 0;
                    }

                    // Only a List of IDataDrivenOneToManyInfo counts as table data; any other
                    // value type gives 0.
                    List<IDataDrivenOneToManyInfo> oneToManyData = DDAttribute.Value as List<IDataDrivenOneToManyInfo>;

                    if (oneToManyData == null)
                    {
                        return 0;
                    }

                    return oneToManyData.Count;
                }
                else if ((formula.Replace(" ", string.Empty).StartsWith(COUNT_WHERE, StringComparison.CurrentCultureIgnoreCase) ||
                         formula.Replace(" ", string.Empty).StartsWith(LENGTH_WHERE, StringComparison.CurrentCultureIgnoreCase)) &&
                         formula.EndsWith(WHERE_END, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (attributeList == null || attributeList.Count != 1)
                    {
                        return 0;
                    }

                    IDataDrivenAttribute DDAttribute = EntityUtil.GetAttribute(attributeList[0].Name, ddInfo);

                    if (DDAttribute == null)
                    {
                        return 0;
                    }

                    List<IDataDrivenOneToManyInfo> oneToManyData = DDAttribute.Value as List<IDataDrivenOneToManyInfo>;

                    if (oneToManyData == null)
                    {
                        return 0;
                    }

                    // Example: "count('Status' = 'Open')" gives start 6, and the substring then
                    // drops the final ")", leaving "'Status' = 'Open'".
                    int start = formula.IndexOf(WHERE_START) + 1;
                    int matching = 0;
                    // The condition string is rebuilt for each child, so one row's substitutions
                    // never carry over to the next.
                    foreach (IDataDrivenInfo ddInfoEntity in oneToManyData)
                    {
                        string calculation = string.Format("IF({0}, true, false)", formula.Substring(start, formula.Length - (start + 1)));

                        Dictionary<string, string> attributeStrings = new Dictionary<string, string>();
                        foreach (IDataDrivenAttribute ddAttribute in ddInfoEntity.Attributes)
                        {
                            // Null becomes empty, DateTime uses the date formatter, and anything
                            // else goes through CalculationEngine.Prepare.
                            string val = (ddAttribute.Value == null) ? string.Empty :
                                    ((!(ddAttribute.Value is DateTime)) ? CalculationEngine.Prepare(ddAttribute.Value.ToString()) :
                                       ToCalculationString((DateTime)ddAttribute.Value));

                            val = string.Format("\"{0}\"", val);

                            // The same value is stored under the model name and, when the model
                            // has a ROLE entry, under that role text too, so a condition may name
                            // the column either way.
                            attributeStrings[ddAttribute.Model.Name] = val;
                            if (ddAttribute.Model.Attributes.ContainsKey(ROLE))
                            {
                                attributeStrings[ddAttribute.Model.Attributes[ROLE]] = val;
                            }
                        }
                        // CurrentDate and Now are added last, so they override a column of the
                        // same name.
                        attributeStrings["CurrentDate"] = ToCalculationString(DateTimeUtil.CurrentLocalTime);
                        attributeStrings["Now"] = ToCalculationString(DateTimeUtil.CurrentLocalTime);

                        foreach (string attributeKeyString in attributeStrings.Keys)
                        {
                            RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
                            // Each quoted name such as 'Status' is replaced, quotes included, by
                            // its double-quoted value. "$" is doubled because Regex.Replace reads
                            // "$" as a group reference.
                            calculation = new Regex(string.Format(expression, Regex.Escape(attributeKeyString)), options, CMSConfigurationSettings.RegexTimeout).Replace(calculation, attributeStrings[attributeKeyString].Replace("$", "$$"));
                        }

                        // A row is counted only when the engine returns true for the substituted
                        // IF expression.
                        if (CalculationEngine.Instance.CalculateBoolean(calculation))
                        {
                            matching++;
                        }
                    }

                    return matching;
                }
                else if (formula.Replace(" ", string.Empty).StartsWith(WHERE, StringComparison.CurrentCultureIgnoreCase) &&
                       formula.EndsWith(WHERE_END, StringComparison.CurrentCultureIgnoreCase)
                       )
                {
                    if (attributeList == null || attributeList.Count != 1)
                    {
                        return 0;
                    }

                    IDataDrivenAttribute DDAttribute = EntityUtil.GetAttribute(attributeList[0].Name, ddInfo);

                    if (DDAttribute == null)
                    {
                        return 0;
                    }

                    List<IDataDrivenOneToManyInfo> oneToManyData = DDAttribute.Value as List<IDataDrivenOneToManyInfo>;

                    if (oneToManyData == null)
                    {
                        return 0;
                    }

                    // Example: "where('Orders.Name', 'Orders.Status' = 'Open')". start points just
                    // past the first "(" and comma just past the first comma.
                    int start = formula.IndexOf(WHERE_START) + 1;
                    int comma = formula.IndexOf(WHERE_SEPARATOR) + 1;
                    // The return column is the text before the first comma, without the table
                    // prefix and quotes, so "Name" in the example.
                    string returnAtt = formula.Substring(start, formula.Length - (start + 1)).Split(',')[0].Replace(attributeList[0].Name + ".", string.Empty).Replace("'", string.Empty);
                    // The clause runs from after the first comma to before the final ")", giving "
                    // 'Status' = 'Open'".
                    string firstClause = formula.Substring(comma, formula.Length - (comma + 1)).Replace(attributeList[0].Name + ".", string.Empty);

                    Dictionary<IDataDrivenInfo, string> calculations = new Dictionary<IDataDrivenInfo, string>();

                    Regex wordReg = new Regex(@"('([^'])+')");

                    // A where formula without any single-quoted token returns null rather than 0.
                    if (!wordReg.IsMatch(formula))
                    {
                        return null;
                    }

                    // Every single-quoted token in the formula, literals included, with quotes and
                    // table prefix stripped: "Name", "Status", "Open" in the example.
                    List<string> attributes = wordReg.Matches(formula).Cast<Match>().Select(match => match.Value.Replace("'", string.Empty).Replace(attributeList[0].Name + ".", string.Empty)).ToList();

                    int outerCount = 0;

                    Dictionary<int, Dictionary<string, object>> ddInfoAttributes = new Dictionary<int, Dictionary<string, object>>();
                    foreach (IDataDrivenOneToManyInfo ddInfoEntity in oneToManyData)
                    {
                        Dictionary<string, object> attComparers = new Dictionary<string, object>();
                        foreach (string att in attributes)
                        {
                            // A token is resolved first as a role, then as a key in
                            // AttributePairs; if neither exists, the value is null.
                            object value = EntityUtil.GetAttributeByRole(att, ddInfoEntity)?.Value ??
                                           (ddInfoEntity.AttributePairs.ContainsKey(att) ? ddInfoEntity.AttributePairs[att].Value : null);

                            attComparers[att] = value;
                        }

                        // Children are keyed by position, so results keep the order of the list.
                        ddInfoAttributes[outerCount++] = attComparers;
                    }

                    // Each child's return value, double-quoted the same way as the condition
                    // values, or null when the return column is not among the tokens.
                    Dictionary<int, string> returnStrings = ddInfoAttributes.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.Where(k => k.Key == returnAtt)
                                                                                                                                                          .Select(k => string.Format("\"{0}\"", (k.Value == null) ? string.Empty :
                                                                                                                                                                                     ((!(k.Value is DateTime)) ? CalculationEngine.Prepare(k.Value.ToString()) :
                                                                                                                                                                                                                 ToCalculationString((DateTime)k.Value)))).FirstOrDefault());

                    List<int> matches = new List<int>();
                    // A MAX( or MIN( anywhere in the formula replaces the condition test entirely;
                    // MAX is checked first, and the test is case-sensitive.
                    if (formula.Contains(MAX))
                    {
                        int comparer = formula.IndexOf(MAX) + 1;

                        // comparer is one past "M", so comparer + 3 starts right after "MAX(".
                        // Text up to the first ")" is taken, so "MAX('Orders.Amount'))" yields
                        // "Amount".
                        string max = formula.Substring(comparer + 3, formula.Length - (comparer + 4)).Split(')')[0].Replace(attributeList[0].Name + ".", string.Empty).Replace("'", string.Empty);

                        Dictionary<int, object> compareStrings = ddInfoAttributes.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.Where(k => k.Key == max).Select(k => k.Value).FirstOrDefault());
                        // Every child whose value is the maximum is kept. Max uses the default
                        // comparer, so the values must be comparable with each other; otherwise it
                        // throws and the catch block returns the default.
                        matches.AddRange(compareStrings.Where(cs => cs.Value == compareStrings.Values.ToArray().Max()).Select(cs => cs.Key));
                    }
                    else if (formula.Contains(MIN))
                    {
                        int comparer = formula.IndexOf(MIN) + 1;
                        string min = formula.Substring(comparer + 3, formula.Length - (comparer + 4)).Split(')')[0].Replace(attributeList[0].Name + ".", string.Empty).Replace("'", string.Empty);

                        Dictionary<int, object> compareStrings = ddInfoAttributes.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.Where(k => k.Key == min).Select(k => k.Value).FirstOrDefault());
                        // Same as the MAX case, but keeps the child or children with the smallest
                        // value.
                        matches.AddRange(compareStrings.Where(cs => cs.Value == compareStrings.Values.ToArray().Min()).Select(cs => cs.Key));
                    }
                    else
                    {
                        foreach (KeyValuePair<int, Dictionary<string, object>> ddInfoAttribute in ddInfoAttributes)
                        {
                            // The same clause text is the starting point for each child.
                            string calculation = string.Format("IF({0}, true, false)", firstClause);

                            // These keys are written into the child's own dictionary, so they take
                            // part in the replacement loop below.
                            ddInfoAttribute.Value["CurrentDate"] = ToCalculationString(DateTimeUtil.CurrentLocalTime);
                            ddInfoAttribute.Value["Now"] = ToCalculationString(DateTimeUtil.CurrentLocalTime);

                            foreach (string attributeKeyString in ddInfoAttribute.Value.Keys)
                            {
                                RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
                                // Every resolved token, with its quotes, is swapped for its
                                // double-quoted value (empty for null), and "$" is escaped for
                                // Regex.Replace.
                                calculation = new Regex(string.Format(expression, Regex.Escape(attributeKeyString)), options, CMSConfigurationSettings.RegexTimeout)
                                                .Replace(calculation, string.Format("\"{0}\"", (ddInfoAttribute.Value[attributeKeyString] == null ? string.Empty :
                                                                                                ((!(ddInfoAttribute.Value[attributeKeyString] is DateTime)) ? CalculationEngine.Prepare(ddInfoAttribute.Value[attributeKeyString].ToString()) :
                                                                                                        ToCalculationString((DateTime)ddInfoAttribute.Value[attributeKeyString])))).Replace("$", "$$"));
                            }

                            // The Contains check keeps each child index at most once.
                            if (CalculationEngine.Instance.CalculateBoolean(calculation) && !matches.Contains(ddInfoAttribute.Key))
                                matches.Add(ddInfoAttribute.Key);
                        }
                    }

                    // Results are joined in child order. Each value was quoted on its own, so the
                    // outer quote pair of each value is removed before joining.
                    return string.Join(", ", returnStrings.Where(rs => matches.Contains(rs.Key))
                                                       .Select(rs => rs.Value?.Substring(1, rs.Value.Length - 2)));
                }
                else
                {
                    // Set once any placeholder has been substituted. It decides between evaluating
                    // the formula and returning the attribute default.
                    bool replaced = false;
                    // Longest table names first, from the AddAttributes sort. A null list throws
                    // here, which ends in the catch fallback.
                    foreach (IAttribute tableAttributeModel in attributeList)
                    {
                        IDataDrivenAttribute tableAttribute = EntityUtil.GetAttribute(tableAttributeModel.Name, ddInfo);
                        if (tableAttribute == null) continue;
                        // Table with atleast one record is only applicable for placeholder replacements

                        List<IDataDrivenInfo> tables = new List<IDataDrivenInfo>();

                        // A list of rows is used as is; a single related record is treated as a
                        // one-row table.
                        if (tableAttribute.Value is List<IDataDrivenOneToManyInfo>)
                        {
                            tables.AddRange((tableAttribute.Value as List<IDataDrivenOneToManyInfo>).ConvertAll(x => (IDataDrivenInfo)x).ToList());
                        }
                        else if (tableAttribute.Value is IDataDrivenInfo)
                        {
                            tables.Add((tableAttribute.Value as IDataDrivenInfo));
                        }

                        // tables is never null here; tables with no rows leave their placeholders
                        // untouched.
                        if (tables == null || tables.Count == 0) continue;

                        // Columns of this table named in the formula, such as "Amount" from
                        // 'Orders.Amount'.
                        List<string> attributes = GetManyAttribute(tableAttributeModel.Name, formula);
                        if (attributes == null || attributes.Count == 0) continue;

                        foreach (string attributeString in attributes)
                        {
                            if (string.IsNullOrEmpty(attributeString)) continue;

                            string toCalSepartor = (Attributes.ContainsKey(SEPARATOR)) ? Convert.ToString(Attributes[SEPARATOR]) : string.Empty;

                            // A Concatenate formula with no separator configured joins values as
                            // "a, b and c".
                            if (string.IsNullOrEmpty(toCalSepartor) && formula.StartsWith(CONCATENATE, StringComparison.CurrentCultureIgnoreCase))
                            {
                                toCalSepartor = SEPARATOR_COMMA_AND;
                            }

                            // Prefix and suffix come from the table attribute's model and wrap
                            // each row's value.
                            string prefixValue = (tableAttributeModel.Attributes.ContainsKey(PREFIX)) ? Convert.ToString(tableAttributeModel.Attributes[PREFIX]) : string.Empty;
                            string suffixValue = (tableAttributeModel.Attributes.ContainsKey(SUFFIX)) ? Convert.ToString(tableAttributeModel.Attributes[SUFFIX]) : string.Empty;
                            // For plain text values A, B, C and separator ",and" the result is
                            // "A",", ","B"," and ","C", a list of arguments for the enclosing
                            // function.
                            string calculationString = ToCalculationString(tables, attributeString, string.Empty, toCalSepartor, prefixValue, suffixValue);

                            if (string.IsNullOrEmpty(calculationString)) continue;

                            // Placeholder as written in the formula, such as "Orders.Name".
                            string key = string.Format("{0}.{1}", tableAttributeModel.Name, attributeString);

                            RegexOptions options = RegexOptions.IgnoreCase; ;

                            options |= RegexOptions.Singleline;
                            // The quoted form is replaced first so its quotes go with it; the
                            // second pass then catches the same key written without quotes. The
                            // key is escaped, so it matches literally.
                            formula = new Regex(string.Format(expression, Regex.Escape(key)), options, CMSConfigurationSettings.RegexTimeout).Replace(formula, calculationString.Replace("$", "$$"));
                            formula = new Regex(Regex.Escape(key), options, CMSConfigurationSettings.RegexTimeout).Replace(formula, calculationString.Replace("$", "$$"));
                            // Marked even if a later column finds nothing; it needs only one
                            // substitution.
                            replaced = true;
                        }
                    } // for each table attributes

                    object objVal = null;
                    if (replaced)
                    {
                        // Only the quoted forms of CurrentDate and Now are replaced here, using
                        // DateTime.Now, and only when a table placeholder was substituted.
                        formula = new Regex(string.Format(expression, "CurrentDate"), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Replace(formula, ToCalculationString(DateTime.Now));
                        formula = new Regex(string.Format(expression, "Now"), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Replace(formula, ToCalculationString(DateTime.Now));

                        // datatype picks the engine call: bool, date or string, matched ignoring
                        // case; any other value or none uses CalculateValue.
                        if (string.Compare(dataType, DATA_TYPE_BOOL, true) == 0)
                        {
                            objVal = CalculationEngine.Instance.CalculateBoolean(formula);
                        }
                        else if (string.Compare(dataType, DATA_TYPE_DATE, true) == 0)
                        {
                            objVal = CalculationEngine.Instance.CalculateDate(formula);
                        }
                        else if (string.Compare(dataType, DATA_TYPE_STRING, true) == 0)
                        {
                            objVal = CalculationEngine.Instance.CalculateText(formula);
                        }
                        else
                        {
                            objVal = CalculationEngine.Instance.CalculateValue(formula);
                        }

                        // Only string results are checked; each marker becomes "\r".
                        if ((objVal is string) && ((objVal as string).IndexOf(NEWLINE) != -1))
                        {
                            objVal = (objVal as string).Replace(NEWLINE, "\r");
                        }
                        return objVal;
                    }
                    else if (ddAttr != null)
                    {
                        // Fallback: a factory that implements ISqlTypeFactoryEx converts the
                        // model's default value; otherwise the attribute's current value is
                        // returned unchanged.
                        ISqlTypeFactoryEx factory = SqlTypeFactoryCache.Instance[ddAttr.Model] as ISqlTypeFactoryEx;
                        return (factory != null) ? factory.ToDefaultValue(ddAttr.Model.DefaultValue) : ddAttr.Value;
                    }
                    // With no placeholder substituted and no target attribute, the result is null.
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Any exception in any mode is logged and gives the same fallback as an
                // unsubstituted formula.
                CMSLogger.Logger.Error(ex);
                if (ddAttr != null)
                {
                    ISqlTypeFactoryEx factory = SqlTypeFactoryCache.Instance[ddAttr.Model] as ISqlTypeFactoryEx;
                    return (factory != null) ? factory.ToDefaultValue(ddAttr.Model.DefaultValue) : ddAttr.Value;
                }
                return null;
            }
        }

        /// <summary>
        /// formatTag is not used; the result is the same as the two-argument Format.
        /// </summary>
        public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr, string formatTag)
        {
            return Format(ddInfo, ddAttr);
        }

        /// <summary>
        /// Finds each quoted 'Table...' token in the formula and returns the text after "Table.",
        /// matched ignoring case.
        /// </summary>
        private List<string> GetManyAttribute(string attribute, string formula)
        {
            // The name is put into a regex pattern as it stands, and the lazy .*? stops at the
            // first quote after it in the formula.
            string pattern = string.Format("'{0}.*?'", attribute);
            List<string> matches = new List<string>();
            foreach (Match matchItem in Regex.Matches(formula, pattern, RegexOptions.IgnoreCase))
            {
                // For "'Orders.Amount'" with attribute "Orders" this leaves "Amount".
                string name = matchItem.Value.Replace(string.Format("{0}.", attribute), string.Empty);
                matches.Add(name.Replace("'", string.Empty));
            }
            return matches;
        }

        /// <summary>
        /// Builds a comma-separated argument list from one column of every row. Separators are
        /// inserted as extra quoted arguments between values, and empty values are left out.
        /// </summary>
        protected string ToCalculationString(List<IDataDrivenInfo> many, string attribute, string defaultValue, string separator, string prefix, string suffix)
        {
            StringBuilder calculationString = new StringBuilder();
            // i starts at -1 and is raised for every row, skipped ones included, so it always
            // equals the row's position in many.
            int i = -1;

            object dataType = null;

            foreach (IDataDrivenInfo entity in many)
            {
                IDataDrivenAttribute ddAttribute = EntityUtil.GetAttribute(attribute, entity);
                // The format places the value between prefix and suffix. A row without the column
                // gets the prepared default, which is unquoted.
                string val = string.Format("{0}{2}{1}", prefix, suffix, ((ddAttribute == null) ? CalculationEngine.Prepare(defaultValue) : ToCalculationString(ddAttribute, attribute, defaultValue)));
                if (dataType == null && ddAttribute != null && ddAttribute.Value != null)
                {
                    dataType = ddAttribute.Value.GetType();
                }

                i++;

                // Only an empty string or exactly "" is skipped, so an empty value wrapped in a
                // non-empty prefix or suffix is kept.
                if (string.IsNullOrEmpty(val) || string.Compare(val, EMPTY_DEFAULT_STRING_VALUE, true) == 0) continue;
                // A separator goes only between two kept values, never before the first one.
                if (calculationString.Length != 0)
                {
                    calculationString.Append(",");
                    if (!string.IsNullOrEmpty(separator))
                    {
                        if (string.Compare(separator, ",and", true) == 0)
                        {
                            // " and " is used only in front of the last row in the list; if that
                            // row was skipped, every gap gets ", ".
                            calculationString.Append(i == many.Count - 1 ? "\" and \"," : "\", \",");
                        }
                        else if (string.Compare(separator, ",or", true) == 0)
                        {
                            calculationString.Append(i == many.Count - 1 ? "\" or \"," : "\", \",");
                        }
                        else if (string.Compare(separator, "newline", true) == 0)
                        {
                            // The marker becomes a line break once Format has evaluated the
                            // result.
                            calculationString.Append(string.Format("\"{0}\",", NEWLINE));
                        }
                        else
                        {
                            // Any other separator text is passed through as a quoted argument.
                            calculationString.AppendFormat("\"{0}\",", separator);
                        }
                    }
                }
                calculationString.Append(val);
            }
            return calculationString.ToString();
        }

        /// <summary>
        /// Returns a double-quoted date string in UTC. Local values are converted to UTC, and
        /// Unspecified values are taken as already being UTC.
        /// </summary>
        protected string ToCalculationString(DateTime dateTime)
        {
            string dateTimeString = string.Empty;
            if (DateTimeUtil.IsUtcKind(dateTime))
            {
                dateTimeString = string.Format("\"{0}\"", DateTimeUtil.ToString(dateTime, false));
            }
            else if (DateTimeUtil.IsLocalKind(dateTime))
            {
                dateTimeString = string.Format("\"{0}\"", DateTimeUtil.ToString(DateTimeUtil.ToUtcDT(dateTime), false));
            }
            else
            {
                dateTimeString = string.Format("\"{0}\"", DateTimeUtil.ToString(DateTimeUtil.AsUtcDt(dateTime), false));
            }

            // A value at midnight gets " 00:00:00" inserted before the closing quote. For Local
            // kind it must also be midnight after conversion, so local midnight at UTC+2, which is
            // 22:00 UTC, gets no suffix.
            if (dateTime == dateTime.Date && (!DateTimeUtil.IsLocalKind(dateTime) || DateTimeUtil.ToUtcDT(dateTime).TimeOfDay == TimeSpan.Zero))
            {
                dateTimeString = dateTimeString.Insert(dateTimeString.Length - 1, " 00:00:00");
            }

            return dateTimeString;
        }


        /// <summary>
        /// Collection and record values are checked first, because IsValidValue would reject them
        /// and they would fall to the default.
        /// </summary>
        protected string ToCalculationString(IDataDrivenAttribute ddAttribute, string attribute, string defaultValue)
        {
            if (ddAttribute.Value is OneToManyCollection)
            {
                return string.Format("\"{0}\"", CalculationEngine.Prepare(ddAttribute.Value.ToString()));
            }
            else if (ddAttribute.Value is IDataDrivenInfo)
            {
                return string.Format("\"{0}\"", CalculationEngine.Prepare(Convert.ToString(ddAttribute.Value)));
            }
            else if (!IsValidValue(ddAttribute))
            {
                // An unusable value gives the prepared default without quotes, or "" when there is
                // no default, which the list builder then skips.
                return (!string.IsNullOrEmpty(defaultValue)) ? CalculationEngine.Prepare(defaultValue) : EMPTY_DEFAULT_STRING_VALUE;
            }
            else if (ddAttribute.Value is DateTime)
            {
                return ToCalculationString((DateTime)ddAttribute.Value);
            }

            // Numbers and strings are both passed as double-quoted text after Prepare.
            return string.Format("\"{0}\"", CalculationEngine.Prepare((Convert.ToString(ddAttribute.Value))));
        }

        /// <summary>
        /// Prepare the table formula so that they may be formatted with equals to > < etc.
        /// </summary>
        /// <param name="formula">The formula: "select value, when value EQUALS 'Name' then FirstName when value = 1 then LastName else OtherName end"</param>
        /// <returns>Prepared formula: "select value, when value = 'Name' then FirstName when value = 1 then LastName else OtherName end"</returns>
        protected string PrepareFormula(string formula)
        {
            // Order matters: replacing LESSTHAN first would turn "a LESSTHANOREQUALS 5" into "a
            // <OREQUALS 5" and then "a <OR= 5". NOTEQUALS likewise comes before EQUALS. Matching
            // is case-sensitive.
            formula = formula.Replace(LETTTHANOREQUALS, _LETTTHANOREQUALS);
            formula = formula.Replace(GREATERTHANOREQUALS, _GREATERTHANOREQUALS);
            formula = formula.Replace(LESSTHAN, _LESSTHAN);
            formula = formula.Replace(GREATERTHAN, _GREATERTHAN);
            formula = formula.Replace(NOTEQUALS, _NOTEQUALS);
            formula = formula.Replace(EQUALS, _EQUALS);
            return formula.Trim();
        }

        /// <summary>
        /// True only for non-null numbers of the listed types, DateTime, or string. bool, byte and
        /// any other type count as invalid.
        /// </summary>
        protected bool IsValidValue(IDataDrivenAttribute attribute)
        {
            if (attribute == null || attribute.Value == null)
            {
                return false;
            }
            return !(!(attribute.Value is double) && !(attribute.Value is decimal) && !(attribute.Value is Int16) && !(attribute.Value is Int32) && !(attribute.Value is Int64) && !(attribute.Value is float) && !(attribute.Value is UInt16) && !(attribute.Value is UInt32) && !(attribute.Value is UInt64) && !(attribute.Value is DateTime)) || attribute.Value is string;
        }

        /// <summary>
        /// This formatter is not offered for editing in the forms designer.
        /// </summary>
        public bool EditableInFormsDesigner => false;

        public string DisplayName => "Table Reference Formatter";

        /// <summary>
        /// Every formula is accepted; none of the arguments are read.
        /// </summary>
        public Tuple<bool, string> FormulaValidate(IDataDrivenModel model, IDataDrivenAttributeModel attribute, List<string> formulaAttributes, string key = "")
        {
            return new Tuple<bool, string>(true, string.Empty);
        }

        private class AttributeComparer : IComparer<IAttribute>
        {
            public int Compare(IAttribute x, IAttribute y)
            {
                // Compares y to x, so longer names sort first.
                return y.Name.Length.CompareTo(x.Name.Length);
            }
        }
    }
}
