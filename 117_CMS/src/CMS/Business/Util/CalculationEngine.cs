/*
 * Evaluates spreadsheet-style formula strings with Aspose.Cells and turns data-driven attribute
 * values into literals those formulas can use. PrepareFormula rewrites operator words, replaces
 * quoted variable names with attribute, client and built-in values, and normalises quotes. The
 * Calculate methods then turn line breaks and tabs into spaces and check a cache kept per result
 * type. On a miss, CorrectFormula rewrites weekday calls and adds the leading '=', and the formula
 * is written into cell A1 of one shared worksheet and recalculated. Because every evaluation goes
 * through that one cell, all of them run under one lock on the singleton Instance. Sort uses
 * Aspose separately, with a fresh workbook on each call, to order mixed values.
 */
using Aspose.Cells;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Exceptions;
using CMS.Cache;
using CMS.Config;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace CMS.Business.Util
{
    /// <summary>
    /// Used for calculating math formula strings.
    /// </summary>
    public class CalculationEngine
    {
        #region Instance of CalculationEngine

        /// <summary>
        /// The single shared engine; the constructor is private, so callers always reach the engine
        /// through this property.
        /// </summary>
        public static CalculationEngine Instance
        {
            get { return instance; }

        }

        #endregion

        #region Public Exceptions

        /// <summary>
        /// This nested type hides System.DivideByZeroException inside this class, so callers must
        /// catch CalculationEngine.DivideByZeroException to see division errors from the Calculate
        /// methods.
        /// </summary>
        public class DivideByZeroException : Exception
        {
            public DivideByZeroException()
            { }
        }

        /// <summary>
        /// The Calculate methods throw this for every other evaluation failure, including an
        /// unresolved name (#NAME?) and a result that cannot be read as the requested type.
        /// </summary>
        public class InvalidArgumentException : Exception
        {
            public InvalidArgumentException()
            { }
        }

        #endregion

        #region Class Variables

        /// <summary>
        /// En dash; CorrectFormula replaces every occurrence in the final formula with MINUS,
        /// including occurrences inside string literals.
        /// </summary>
        private static char DASH = '–';
        private static char MINUS = '-';

        private static string WORKSHEET = "Worksheet";
        /// <summary>
        /// FormulaVariables treats these characters as variable delimiters: any of them opens a
        /// variable and any of them closes it, so the two quotes of a pair need not match.
        /// </summary>
        public static readonly char[] SINGLEQUOTATIONS = new char[] { '\'', '`', '´', '‘' ,'’' };
        /// <summary>
        /// Double-quote variants; CorrectFormula trims them from weekday arguments before parsing
        /// the date.
        /// </summary>
        public static readonly char[] DOUBLEQUOTATIONS = new char[] { '"', '“', '”' };
        public static readonly string SINGLEQUOTESTRING = string.Format("{0}{1}{2}{3}{4}", '\'', '`', '´', '‘', '’');
        /// <summary>
        /// The same double-quote characters as one-character strings, used by the string Replace
        /// calls in Prepare and PrepareFormula.
        /// </summary>
        public static readonly string[] DOUBLEQUOTESTRING = new string[] { string.Format("{0}", '"'), string.Format("{0}", '“'), string.Format("{0}", '”') };

        /// <summary>
        /// The sheet the constructor adds; every evaluation overwrites cell A1 on it, which is why
        /// all evaluations share lockonthis.
        /// </summary>
        private Aspose.Cells.Worksheet worksheet = null;

        /// <summary>
        /// Guards the shared cell and the result caches. Monitor locks are re-entrant, so
        /// CorrectFormula can call CalculateDate on the same thread while an outer evaluation
        /// already holds the lock.
        /// </summary>
        private object lockonthis = new object();

        /// <summary>
        /// There is one cache per result type, each keyed by the formula after
        /// RemoveIllegalCharacters, so the same text can have separate entries for its text,
        /// boolean, date, decimal and object results.
        /// </summary>
        private StringKeyCache<bool> booleanCalculationCache = new StringKeyCache<bool>();

        private StringKeyCache<string> stringCalculationCache = new StringKeyCache<string>();

        private StringKeyCache<DateTime> dateTimeCalculationCache = new StringKeyCache<DateTime>();

        private StringKeyCache<decimal> decimalCalculationCache = new StringKeyCache<decimal>();

        /// <summary>
        /// Used by CalculateValue; it stores whatever Aspose returned, with doubles converted to
        /// decimal.
        /// </summary>
        private StringKeyCache<object> calculationCache = new StringKeyCache<object>();

        /// <summary>
        /// Read once when the engine is built; when true, RemoveIllegalCharacters logs formulas
        /// that contained line breaks or tabs.
        /// </summary>
        private bool debugIllegalCharacters = CMSConfigurationSettings.GetConfigBoolean("cms.debug.illegal.characters.in.formula", false);

        /// <summary>
        /// Resolved when the singleton is built; in this class it only supplies Locale.
        /// </summary>
        private IDataDrivenModelMgmtSession ddMdlMgmtSession = SessionResolver.Resolve<IDataDrivenModelMgmtSession>(DataDrivenConstants.SESSION);

        private string locale;

        /// <summary>
        /// Read from the session on first use and then kept in the field for the life of the
        /// singleton; PrepareFormula exposes it as the ServerLocale variable.
        /// </summary>
        private string Locale
        {
            get
            {
                if (locale == null)
                {
                    locale = ddMdlMgmtSession.Locale;
                }
                return locale;
            }
        }
        
        #endregion

        /// <summary>
        /// The sheet added to this new workbook provides cell A1, the scratch cell that all the
        /// private calculation methods write into.
        /// </summary>
        private CalculationEngine()
        {
            // Create new Aspose Worksheet.
            Aspose.Cells.Workbook workbook = new Aspose.Cells.Workbook();
            worksheet = workbook.Worksheets.Add(WORKSHEET);
        }

        /// <summary>
        /// Uses the first element as the type hint for Sort(list, valueType); a null or empty list
        /// is returned as the same reference.
        /// </summary>
        public List<object> Sort(List<object> list)
        {
            if (list == null || list.Count == 0)
            {
                return list;
            }
            else
            {
                return Sort(list, list[0]);
            }
        }

        /// <summary>
        /// Returns a new list with nulls removed, sorted in ascending order. When every item is a
        /// string, NaturalSortUtil.Compare gives the order. Otherwise the values go down column A
        /// of a fresh workbook, DataSorter sorts them there, and they are read back typed like a
        /// matching original item. A null list gives an empty list.
        /// </summary>
        public List<object> Sort(List<object> list, object valueType)
        {
            if (list == null)
            {
                return new List<object>();
            }

            // Send out a copy of the original file because Aspose changes nulls to 0 when put in worksheet...
            List<object> nonNullList = new List<object>();
            foreach (object o in list)
            {
                if (o == null)
                {
                    continue;
                }
                nonNullList.Add(o);
            }

            // From here on, list is the filtered copy, so the caller's list is not modified.
            list = nonNullList;

            // With zero or one item left there is nothing to order, and the filtered copy is
            // returned.
            if (list.Count <= 1)
            {
                return list;
            }

            Aspose.Cells.Workbook workbook = null;
            Aspose.Cells.Worksheet worksheet = null;

            // create a new workbook every time, otherwise would not work for sorting unique content...
            workbook = new Aspose.Cells.Workbook();
            worksheet = workbook.Worksheets[0];

            // Starts true for a non-empty list. Because of &=, it turns false for good at the
            // first non-string, so allStringsList then holds only the leading strings and is used
            // only if this flag stays true.
            bool allItemsAreStringsInList  = list.Count != 0;

            List<object> allStringsList = new List<object>();

            for (int i = 0; i < list.Count; i++)
            {
                worksheet.Cells[i, 0].Value = list[i];

                allItemsAreStringsInList &= list[i] is string;

                if (allItemsAreStringsInList)
                {
                    allStringsList.Add(list[i]);
                }
            }

            if (allItemsAreStringsInList)
            {
                allStringsList?.Sort((x, y) => NaturalSortUtil.Compare(x.ToString(), y.ToString()));

                return allStringsList;
            }

            Aspose.Cells.Cells cells = worksheet.Cells;

            // Key1 = 0 sorts by the first column of the area, which is the column holding the
            // values.
            Aspose.Cells.DataSorter dataSorter = workbook.DataSorter;
            dataSorter.Order1 = SortOrder.Ascending;
            dataSorter.Key1 = 0;
            Aspose.Cells.CellArea area = new Aspose.Cells.CellArea();
            area.StartRow = 0;
            area.StartColumn = 0;
            area.EndRow = list.Count;
            area.EndColumn = 1;
            dataSorter.Sort(workbook.Worksheets[0].Cells, area);

            List<object> sortedList = new List<object>();

            // Rebuilds the list in sheet order. For each row, the first original item equal to the
            // cell value becomes the type hint; if none matches, the hint from the previous row,
            // or the parameter, is kept. The hint picks the typed accessor that reads the cell,
            // and a type not listed here falls back to the raw cell value.
            for (int i = 0; i < list.Count; i++)
            {
                object item = null;
                try
                {
                    foreach (object someValue in list)
                    {
                        if (someValue == null || worksheet.Cells[i, 0].Value == null)
                        {
                            continue;
                        }
                        if (someValue.Equals(worksheet.Cells[i, 0].Value))
                        {
                            valueType = someValue;
                            break;
                        }
                    }

                    if (valueType is string)
                    {
                        item = string.Empty;

                        item = worksheet.Cells[i, 0].StringValue;
                    }
                    else if (valueType is DateTime)
                    {
                        item = DateTimeUtil.MAX_VALUE;

                        item = worksheet.Cells[i, 0].DateTimeValue;
                    }
                    else if (valueType is int)
                    {
                        item = int.MaxValue;

                        item = worksheet.Cells[i, 0].IntValue;
                    }
                    else if (valueType is double)
                    {
                        item = double.MaxValue;

                        item = worksheet.Cells[i, 0].DoubleValue;
                    }
                    else if (valueType is bool)
                    {
                        item = false;

                        item = worksheet.Cells[i, 0].BoolValue;
                    }
                    else if (item == null)
                    {
                        item = worksheet.Cells[i, 0].Value;
                    }
                }
                catch (Exception e)
                {
                    // A failure reading a row is logged and the row is skipped; the step below
                    // appends any original item that did not come back.
                    CMSLogger.Logger.Error(e);
                }
                if (item != null)
                {
                    sortedList.Add(item);
                }
            }

            // If the counts differ, each original that the result does not contain (by Equals) is
            // appended after the sorted part, in its original order.
            if (sortedList.Count != list.Count)
            {
                foreach (object obj in list)
                {
                    if (!sortedList.Contains(obj))
                    {
                        sortedList.Add(obj);
                    }
                }
            }

            return sortedList;
        }

        /// <summary>
        /// Calculates the math formula.
        /// </summary>
        /// <returns>The calculated value as text.</returns>
        public string CalculateText(string formula)
        {
            // The raw formula is logged only when debug level is on and the cms.debug.formulas
            // setting is true.
            if (CMSLogger.Logger.IsDebugEnabled && CMSConfigurationSettings.GetConfigBoolean("cms.debug.formulas", false))
            {
                CMSLogger.Logger.Debug(formula);
            }

            formula = RemoveIllegalCharacters(formula);

            // The cache lookup and the evaluation happen under the same lock, so cell A1 is never
            // used by two threads at once, and a second caller of a new formula finds the first
            // caller's result. A formula that throws is not cached, because the assignment never
            // runs, so the next call evaluates it again.
            lock (this.lockonthis)
            {
                if (this.stringCalculationCache.ContainsKey(formula))
                {
                    return this.stringCalculationCache[formula];
                }
                return this.stringCalculationCache[formula] = this._CalculateText(formula);
            }
        }

        /// <summary>
        /// Writes the corrected formula into A1, recalculates the workbook and returns the cell's
        /// text. Every failure, including the #NAME? check below, ends in the catch, which sorts it
        /// by the cell text. A missing cell or empty text gives InvalidArgumentException, text
        /// containing div/0 (such as #DIV/0!) gives DivideByZeroException, and anything else gives
        /// InvalidArgumentException.
        /// </summary>
        private string _CalculateText(string formula)
        {
            Aspose.Cells.Cell aspCell = null;
            try
            {
                aspCell = worksheet.Cells["A1"];

                aspCell.Formula = CorrectFormula(formula);
                worksheet.Workbook.CalculateFormula(true);

                // A name that cannot be resolved shows as #NAME? in the cell and is matched
                // ignoring case. The exception thrown here is caught below, where '#NAME?'
                // contains no div/0, so it comes out as InvalidArgumentException again.
                if (string.Compare(aspCell.StringValue, "#NAME?", true) == 0)
                {
                    throw new InvalidArgumentException();
                }

                return aspCell.StringValue;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Debug(formula, ex);
                if (aspCell == null)
                {
                    throw new InvalidArgumentException();
                }
                string value = aspCell.StringValue;
                if (string.IsNullOrEmpty(value))
                {
                    throw new InvalidArgumentException();
                }
                if (value.ToLower().IndexOf("div/0") != -1)
                {
                    throw new DivideByZeroException();
                }
                throw new InvalidArgumentException();
            }
        }

        /// <summary>
        /// Calculates the math formula.
        /// </summary>
        /// <returns>The calculated value as a boolean.</returns>
        public bool CalculateBoolean(string formula)
        {
            formula = RemoveIllegalCharacters(formula);

            lock (this.lockonthis)
            {
                if (this.booleanCalculationCache.ContainsKey(formula))
                {
                    return this.booleanCalculationCache[formula];
                }
                return this.booleanCalculationCache[formula] = this._CalculateBoolean(formula);
            }
        }

        /// <summary>
        /// Substitutes the values of info's attributes into the formula before evaluating it.
        /// </summary>
        public bool CalculateBoolean(string formula, IDataDrivenInfo info)
        {
            return this.CalculateBoolean(this.PrepareFormula(formula, info, null, null));
        }

        /// <summary>
        /// As above, but the value of changedAttribute is replaced by currentValue, so the result
        /// reflects currentValue instead of the attribute's stored value.
        /// </summary>
        public bool CalculateBoolean(string formula, IDataDrivenInfo info, IDataDrivenAttribute changedAttribute, object currentValue)
        {
            return CalculateBoolean(PrepareFormula(formula, info, changedAttribute, currentValue));
        }

        /// <summary>
        /// Works like _CalculateText but returns the cell's BoolValue; errors are classified the
        /// same way.
        /// </summary>
        private bool _CalculateBoolean(string formula)
        {
            Aspose.Cells.Cell aspCell = null;
            try
            {
                aspCell = worksheet.Cells["A1"];

                aspCell.Formula = CorrectFormula(formula);

                worksheet.Workbook.CalculateFormula(true);

                if (string.Compare(aspCell.StringValue, "#NAME?", true) == 0)
                {
                    CMSLogger.Logger.DebugFormat("Error in formula '{0}'", formula);

                    throw new InvalidArgumentException();
                }

                return aspCell.BoolValue;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Debug(formula, ex);
                if (aspCell == null)
                {
                    throw new InvalidArgumentException();
                }
                string value = aspCell.StringValue;
                if (string.IsNullOrEmpty(value))
                {
                    throw new InvalidArgumentException();
                }
                if (value.ToLower().IndexOf("div/0") != -1)
                {
                    throw new DivideByZeroException();
                }
                throw new InvalidArgumentException();
            }
        }

        /// <summary>
        /// CorrectFormula also calls this, on the same thread, for weekday arguments that are not
        /// literal dates, and both uses share this cache.
        /// </summary>
        public DateTime CalculateDate(string formula)
        {
            formula = RemoveIllegalCharacters(formula);

            lock (this.lockonthis)
            {
                if (this.dateTimeCalculationCache.ContainsKey(formula))
                {
                    return this.dateTimeCalculationCache[formula];
                }
                return this.dateTimeCalculationCache[formula] = this._CalculateDate(formula);
            }
        }

        private DateTime _CalculateDate(string formula)
        {
            Aspose.Cells.Cell aspCell = null;

            try
            {
                aspCell = worksheet.Cells["A1"];
                aspCell.Formula = CorrectFormula(formula);
                worksheet.Workbook.CalculateFormula(true);

                return aspCell.DateTimeValue;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Debug(formula, ex);
                if (aspCell == null)
                {
                    throw new InvalidArgumentException();
                }
                string value = aspCell.StringValue;
                if (string.IsNullOrEmpty(value))
                {
                    throw new InvalidArgumentException();
                }
                if (value.ToLower().IndexOf("div/0") != -1)
                {
                    throw new DivideByZeroException();
                }
                throw new InvalidArgumentException();
            }
        }

        public decimal Calculate(string formula)
        {
            formula = RemoveIllegalCharacters(formula);

            lock (this.lockonthis)
            {
                if (this.decimalCalculationCache.ContainsKey(formula))
                {
                    return this.decimalCalculationCache[formula];
                }
                return this.decimalCalculationCache[formula] = this._Calculate(formula);
            }

        }

        private decimal _Calculate(string formula)
        {
            Aspose.Cells.Cell aspCell = null;
            try
            {
                aspCell = worksheet.Cells["A1"];

                aspCell.Formula = CorrectFormula(formula);
                worksheet.Workbook.CalculateFormula(true);

                // Aspose gives the number as a double. Convert.ToDecimal throws OverflowException
                // for NaN, infinities and magnitudes beyond the decimal range (about 7.9e28), and
                // the catch reports that as InvalidArgumentException unless the cell text contains
                // div/0.
                return Convert.ToDecimal(aspCell.DoubleValue);

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Debug(formula, ex);
                if (aspCell == null)
                {
                    throw new InvalidArgumentException();
                }
                string value = aspCell.StringValue;
                if (string.IsNullOrEmpty(value))
                {
                    throw new InvalidArgumentException();
                }
                if (value.ToLower().IndexOf("div/0") != -1)
                {
                    throw new DivideByZeroException();
                }
                throw new InvalidArgumentException();
            }
        }

        public object CalculateValue(string formula)
        {
            formula = RemoveIllegalCharacters(formula);

            lock (this.lockonthis)
            {
                if (this.calculationCache.ContainsKey(formula))
                {
                    return this.calculationCache[formula];
                }
                return this.calculationCache[formula] = this._CalculateValue(formula);
            }

        }

        private object _CalculateValue(string formula)
        {
            Aspose.Cells.Cell aspCell = null;
            try
            {
                aspCell = worksheet.Cells["A1"];

                aspCell.Formula = CorrectFormula(formula);
                worksheet.Workbook.CalculateFormula(true);

                object value = aspCell.Value;

                // Doubles come back as decimal, matching Calculate; any other value is returned
                // exactly as Aspose produced it.
                return value is double ? Convert.ToDecimal(value) : value;

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Debug(formula, ex);

                if (aspCell == null)
                {
                    throw new InvalidArgumentException();
                }
                string value = aspCell.StringValue;
                if (string.IsNullOrEmpty(value))
                {
                    throw new InvalidArgumentException();
                }
                if (value.ToLower().IndexOf("div/0") != -1)
                {
                    throw new DivideByZeroException();
                }
                throw new InvalidArgumentException();
            }
        }

        /// <summary>
        /// Removes every straight and curly double quote from a value, so it cannot end the string
        /// literal early once PrepareFormula wraps it in quotes; for example, 12" pipe becomes 12
        /// pipe.
        /// </summary>
        public static string Prepare(string value)
        {
            foreach (string ch in DOUBLEQUOTESTRING)
            {
                value = value.Replace(ch, string.Empty);
            }

            return value;
        }

        /// <summary>
        /// RemoveIllegalCharacters turns these characters into spaces before caching and
        /// evaluation, so a formula split over several lines evaluates and caches like its one-line
        /// form.
        /// </summary>
        private static char[] ILLEGALS = new char[] { '\n', '\r', '\t' };

        /// <summary>
        /// Patterns that CorrectFormula finds and replaces with a computed number. Only the
        /// position of the match is used: CorrectFormula then walks balanced brackets from there,
        /// so an argument with nested calls is still taken whole.
        /// </summary>
        private static List<string> ASPOSE_BROKEN_FORMULAS = new List<string> { @"weekday *\([^)]+\)" };

        /// <summary>
        /// Word forms of the comparison operators that PrepareFormula(string) turns into symbols;
        /// each constant's _-prefixed twin is its replacement.
        /// </summary>
        public static readonly string LESSTHAN = "LESSTHAN";
        public static readonly string _LESSTHAN = "<";

        public static readonly string LETTTHANOREQUALS = "LESSTHANOREQUALS";
        public static readonly string _LETTTHANOREQUALS = "<=";

        public static readonly string GREATERTHAN = "GREATERTHAN";
        public static readonly string _GREATERTHAN = ">";

        public static readonly string GREATERTHANOREQUALS = "GREATERTHANOREQUALS";
        public static readonly string _GREATERTHANOREQUALS = ">=";

        public static readonly string NOTEQUALS = "NOTEQUALS";
        public static readonly string _NOTEQUALS = "<>";

        public static readonly string EQUALS = "EQUALS";
        public static readonly string _EQUALS = "=";

        /// <summary>
        /// Attribute-model setting that holds role names separated by ';'; each role becomes
        /// another variable name for that attribute's value.
        /// </summary>
        public static readonly string ROLE = "role";

        /// <summary>
        /// Prefix that marks a variable as an attribute of the case's client; the rest of the name
        /// is looked up on the client.
        /// </summary>
        public static readonly string CLIENT_NAMESPACE = ".client";

        /// <summary>
        /// Static and shared by all callers, keyed by the exact formula text. FormulaVariables
        /// stores each scan result here and returns the same list object on later calls, so callers
        /// share that list.
        /// </summary>
        static ConcurrentDictionary<string, List<string>> cachedFormulaValues = new ConcurrentDictionary<string, List<string>>();

        // Created after all other static fields, since the constructor uses them.
        private static CalculationEngine instance = new CalculationEngine();

        /// <summary>
        /// Returns the distinct quoted tokens of a formula, quotes included, in order of first
        /// appearance. Any character in SINGLEQUOTATIONS opens a token and the next such character
        /// closes it. Double quotes are not tracked, so a quote character inside a double-quoted
        /// literal also starts a token. Empty pairs and an unclosed final token are dropped.
        /// Example: 'a' + ‘b’ + 'a' + '' gives 'a' and ‘b’.
        /// </summary>
        public static List<string> FormulaVariables(string formula)
        {
            if (cachedFormulaValues.ContainsKey(formula))
            {
                return cachedFormulaValues[formula];
            }

            List<string> results = new List<string>();

            StringBuilder sb = null;

            bool isInQuotes = false;

            foreach (char c in formula)
            {
                bool isSingleQuotation = false;
                foreach (char s in SINGLEQUOTATIONS)
                {
                    if (c == s)
                    {
                        isSingleQuotation = true;
                        break;
                    }
                }
                if (isSingleQuotation && !isInQuotes)
                {
                    isInQuotes = true;

                    sb = new StringBuilder();
                    sb.Append(c);
                }
                else if (isSingleQuotation && isInQuotes != false && sb != null)
                {
                    sb.Append(c);

                    string value = sb.ToString();

                    // If there is something meaningful in between them, then add to results.
                    if (value.Length > 2 && !results.Contains(value))
                    {
                        results.Add(value);
                    }

                    isInQuotes = false;
                    sb = null;
                }
                else if (isInQuotes && sb != null)
                {
                    sb.Append(c);
                }
            }
            
            return cachedFormulaValues[formula] = results;
        }

        /// <summary>
        /// Replaces weekday(...) calls with fixed day numbers, then makes sure the formula starts
        /// with '=' and turns en dashes into '-'. Each match is extended to its balanced closing
        /// bracket. Its argument is parsed as a date, or evaluated with CalculateDate when it is
        /// not a literal. Every copy of that exact call text is then replaced before the regex runs
        /// again.
        /// </summary>
        public string CorrectFormula(string formula)
        {
            // Caps the number of rewrites across all patterns; past 500 iterations the formula is
            // returned as it stands, without the '=' prefix or the dash conversion below.
            int maxLoops = 500;
            int count = 0;

            foreach (string brokenFormulaRegex in ASPOSE_BROKEN_FORMULAS)
            {
                Regex regex = new Regex(brokenFormulaRegex, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                Match match = regex.Match(formula);
                while (match.Success)
                {
                    count++;
                    if (count > maxLoops)
                    {
                        CMSLogger.Logger.Warn(string.Format("Exceed loop limit for {0}", formula));

                        return formula;
                    }

                    try
                    {
                        int bracketCount = 0;
                        StringBuilder sb = new StringBuilder();

                        string functionName = string.Empty;

                        bool isFunction = false;
                        // Copies from the start of the match up to the bracket that closes the
                        // first '('; the function name is the trimmed text before that '('. Trace
                        // for weekday(a(b)): the bracket count goes 1, 2, 1, 0, and the loop stops
                        // with function = weekday(a(b)).
                        for (int i = match.Index; i < formula.Length; i++)
                        {
                            if (!isFunction || bracketCount != 0)
                            {
                                sb.Append(formula[i]);
                            }
                            bracketCount += (formula[i] == '(' ? 1 : formula[i] == ')' ? -1 : 0);

                            if (!isFunction && bracketCount == 1)
                            {
                                functionName = formula.Substring(match.Index, i - match.Index).Trim();
                                isFunction = true;
                            }
                            if (isFunction && bracketCount == 0)
                            {
                                break;
                            }
                        }

                        string function = sb.ToString();
                        // Takes the text between the first '(' and the last ')' of the call, which
                        // is a(b) in the trace above; a call with no closing bracket makes
                        // Substring throw, and the catch below stops work on this pattern.
                        string value = function.Substring(function.IndexOf("(") + 1, function.LastIndexOf(")") - 1 - function.IndexOf("("));

                        // An argument that itself contains the function name is not replaced here.
                        if (value.IndexOf(functionName, StringComparison.CurrentCultureIgnoreCase) != -1)
                        {
                            // Not supported function type
                            continue;
                        }

                        DateTime dvalue = DateTime.Now;
                        // A literal date, with or without double quotes, is parsed in the current
                        // culture. Otherwise the argument is evaluated as a date formula, and if
                        // that fails, dvalue keeps the value TryParse left in it.
                        if (!DateTime.TryParse(value.Trim(DOUBLEQUOTATIONS), out dvalue))
                        {
                            try
                            {
                                dvalue = Instance.CalculateDate(value);
                            }
                            catch (Exception)
                            { }
                        }

                        // Maps DayOfWeek (Sunday 0 to Saturday 6) to 1 to 7 with Monday as 1.
                        // Sunday becomes Saturday + 1 = 7, and other days keep their number, so
                        // Wednesday gives 3.
                        formula = formula.Replace(function, (((int)(dvalue.DayOfWeek == DayOfWeek.Sunday ? DayOfWeek.Saturday + 1 : (DayOfWeek)dvalue.DayOfWeek)).ToString()));

                        // Running the regex again on the changed formula finds the next call still
                        // to replace.
                        match = regex.Match(formula);
                    }
                    catch (Exception ex)
                    {
                        break;
                    }
                }
            }

            // The '=' prefix makes Aspose treat the cell text as a formula instead of a literal
            // value.
            return (formula.StartsWith("=") ? formula : string.Format("={0}", formula)).Replace(DASH, MINUS);
        }

        public string PrepareFormula(string formula, IDataDrivenInfo info)
        {
            return PrepareFormula(formula, info, null, null);
        }

        /// <summary>
        /// True when the variable gives the attribute's model name, SQL name or one of its roles,
        /// compared ignoring case; false means EntityUtil.GetAttribute found the attribute some
        /// other way.
        /// </summary>
        private bool AttributeMatchesVariable(IDataDrivenAttributeModel model, string attributeName)
        {
            string[] roles = EntityUtil.GetRoles(model);
            return
                string.Compare(model.Name, attributeName, true) == 0 ||
                string.Compare(model.SqlName, attributeName, true) == 0 ||
                roles.ToList().Any(r => string.Compare(r, attributeName, true) == 0);
        }

        /// <summary>
        /// Turns a formula written over attribute names into one over literal values. It converts
        /// operator words and collects the quoted names. Each name's value (overrideValue for
        /// overrideAttribute) is stored as text under the attribute's name, the name used and its
        /// roles. Built-in and client variables are added, then every quoted name that has a stored
        /// value is replaced. Null or empty input, or any exception, returns null.
        /// </summary>
        public string PrepareFormula(string formula, IDataDrivenInfo info, IDataDrivenAttribute overrideAttribute, object overrideValue)
        {
            if (string.IsNullOrEmpty(formula))
            {
                return null;
            }
            try
            {
                formula = this.PrepareFormula(formula);

                // Find all attribute in formula - anything between ' '
                List<string> formulaVariables = new List<string>();
                // Here only straight apostrophes count, and a name may hold letters, digits,
                // spaces, dots and apostrophes; removing every apostrophe gives the lookup name,
                // so 'Due Date' gives Due Date.
                foreach (Match match in Regex.Matches(formula, @"'[a-z0-9' \.]+'", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                {
                    formulaVariables.Add(match.Value.Replace("'", string.Empty));
                }

                // Keys ignore case, so a variable written 'amount' finds a value stored under
                // Amount.
                Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                foreach (string variable in formulaVariables)
                {
                    IDataDrivenAttribute attribute = EntityUtil.GetAttribute(variable, info, true);
                    if (attribute == null)
                    {
                        continue;
                    }
                    // The override applies only when the attribute found is the same object as
                    // overrideAttribute.
                    object val = attribute != null && attribute == overrideAttribute ? overrideValue : attribute.Value;
                    string value = val == null ? string.Empty :
                        !(val is DateTime) ? Prepare(val.ToString()) : ToCalculationString((DateTime)val);

                    // Strings, nulls and attributes matched other than by name, SQL name or role
                    // become quoted literals; other values go in bare, so an int 12 appears as 12.
                    if (val == null || val is string || !AttributeMatchesVariable(attribute.Model, variable))
                    {
                        // Text values are wrapped in quotations when included in formula.
                        value = string.Format("\"{0}\"", value);
                    }

                    // Replace the variables
                    attributes[attribute.Model.Name] = value;

                    // A name resolved some other way is also stored under the exact text used in
                    // the formula, so the replacement step below can find it.
                    if (!AttributeMatchesVariable(attribute.Model, variable))
                    {
                        attributes[variable] = value;
                    }

                    foreach (string role in attribute.Model.Attributes.GetString(ROLE, string.Empty).Split(';'))
                    {
                        // If multiple attributes have role then last matching attribute is accepted
                        if (!string.IsNullOrWhiteSpace(role))
                        {
                            attributes[role.Trim()] = value;
                        }
                    }
                }

                // Replace any additional attributes
                attributes["CurrentDate"] = ToCalculationString(DateTimeUtil.CurrentLocalTime);
                // These built-ins are written after the attribute loop, so they replace any
                // attribute or role with the same name. CurrentDate and Now both get the current
                // local time as a quoted UTC string.
                attributes["Now"] = ToCalculationString(DateTimeUtil.CurrentLocalTime);
                attributes["ModelId"] = string.Format("\"{0}\"", Prepare(info.ModelId));
                attributes["ServerLocale"] = "\"" + Locale + "\"";

                // Additional case repository attributes
                if (info is IDataDrivenCaseInfo)
                {
                    // The Case and Matter names are aliases for the same quoted value, with inner
                    // double quotes removed.
                    attributes["CaseCategory"] = attributes["MatterCategory"] = string.Format("\"{0}\"", Prepare((info as IDataDrivenCaseInfo).Category));
                    attributes["CaseInstance"] = attributes["MatterInstance"] = string.Format("\"{0}\"", Prepare((info as IDataDrivenCaseInfo).Instance));

                    // Client variables are resolved only for cases whose client id differs from
                    // InfoBase.INVALID_ID.
                    if ((info as ICaseInfo).ClientId != InfoBase.INVALID_ID)
                    {
                        IDataDrivenInfo client = null;
                        foreach (string variable in formulaVariables)
                        {
                            // Only names with the client prefix and something after it count as
                            // client variables.
                            if (!variable.StartsWith(CLIENT_NAMESPACE, StringComparison.CurrentCultureIgnoreCase))
                            {
                                continue;
                            }
                            if (variable.Length == CLIENT_NAMESPACE.Length)
                            {
                                continue;
                            }
                            // Create client info case
                            if (client == null)
                            {
                                if ((info as IDataDrivenCaseInfo).Client == null) // If already created with getting attribute, then use that
                                {
                                    // Get client from attributes and use it it available. Client should be created in the caller and included to the attributes.
                                    IDataDrivenAttribute ca = EntityUtil.GetAttribute(KnownClientAttributeRoles.CASE_CLIENT_ATTRIBUTE, info);
                                    (info as IDataDrivenCaseInfo).Client = ca != null && ca.Value is IClientInfo ? ca.Value as IClientInfo :
                                        ClientMgmtSessionSingleton.Session.GetClientByID((info as IDataDrivenCaseInfo).ClientId);
                                }
                                // The client is found once per call and reused for the rest of the
                                // loop; if none is found, the loop ends and every client variable
                                // stays unreplaced.
                                client = (info as IDataDrivenCaseInfo).Client;
                                if (client == null)
                                {
                                    break;
                                }
                            }
                            // Get client attribute
                            IDataDrivenAttribute attribute = EntityUtil.GetAttribute(variable.Substring(CLIENT_NAMESPACE.Length, variable.Length - CLIENT_NAMESPACE.Length), client);
                            if (attribute == null)
                            {
                                continue;
                            }
                            string value = attribute.Value == null ? string.Empty :
                                !(attribute.Value is DateTime) ? Prepare(attribute.Value.ToString()) : ToCalculationString((DateTime)attribute.Value);
                            if (attribute.Value is string || attribute.Value is DateTime)
                            {
                                // Text and dates are wrapped in quotations when included in formula.
                                value = string.Format("\"{0}\"", value);
                            }

                            // Replace the variable
                            attributes[variable] = value;

                            foreach (string role in attribute.Model.Attributes.GetString(ROLE, string.Empty).Split(';'))
                            {
                                // If multiple attributes have the role, then the last matching attribute is accepted
                                if (!string.IsNullOrWhiteSpace(role))
                                {
                                    attributes[role.Trim()] = value;
                                }
                            }

                            foreach (string role in attribute.Model.Attributes.GetString(ROLE, string.Empty).Split(';'))
                            {
                                // If multiple attributes have the role, then the last matching attribute is accepted
                                if (!string.IsNullOrWhiteSpace(role))
                                {
                                    attributes[role.Trim()] = value;
                                }
                            }
                        }
                    }
                }

                // This scan runs on the operator-converted formula, so each token still has its
                // quote characters. Dropping the first and last character gives the lookup key,
                // Replace swaps every copy of the token, and tokens with no stored value stay in
                // the formula as they are.
                foreach (string variable in FormulaVariables(formula))
                {
                    string attribute = variable.Substring(1, variable.Length - 2);
                    if (!attributes.ContainsKey(attribute))
                    {
                        continue;
                    }

                    formula = formula.Replace(variable, attributes[attribute]);
                }

                // Adjust double quotes to work in aspose
                for (int x = 0; x < DOUBLEQUOTESTRING.Length; x++)
                {
                    // Curly double quotes become straight ones, because string literals in the
                    // formula are delimited by straight quotes.
                    formula = formula.Replace("" + DOUBLEQUOTESTRING[x], "\"");
                }
                return formula;
            }
            catch (Exception)
            {
                // avoid failing on one attribute value but make sure we return null to avoid leaving a formula half set.
                return null;
            }
        }

        /// <summary>
        /// The order matters because longer words are replaced before the words they contain.
        /// Otherwise LESSTHANOREQUALS would become &lt;OREQUALS and then &lt;OR=, and NOTEQUALS
        /// would turn into NOT=. Matching is case-sensitive.
        /// </summary>
        public string PrepareFormula(string formula)
        {
            formula = formula.Replace(LETTTHANOREQUALS, _LETTTHANOREQUALS);
            formula = formula.Replace(GREATERTHANOREQUALS, _GREATERTHANOREQUALS);
            formula = formula.Replace(LESSTHAN, _LESSTHAN);
            formula = formula.Replace(GREATERTHAN, _GREATERTHAN);
            formula = formula.Replace(NOTEQUALS, _NOTEQUALS);
            formula = formula.Replace(EQUALS, _EQUALS);

            return formula;
        }

        /// <summary>
        /// Renders a date as a double-quoted UTC string. UTC values are used as they are, local
        /// values are converted to UTC, and unspecified values go through DateTimeUtil.AsUtcDt. A
        /// value with no time of day gets ' 00:00:00' inserted just inside the closing quote,
        /// unless it is local and its UTC form is not at midnight.
        /// </summary>
        protected string ToCalculationString(DateTime dateTime)
        {
            string dateTimeCalculationString = string.Empty;
            if (DateTimeUtil.IsUtcKind(dateTime))
            {
                dateTimeCalculationString = string.Format("\"{0}\"", DateTimeUtil.ToString(dateTime, false));
            }
            else if (DateTimeUtil.IsLocalKind(dateTime))
            {
                dateTimeCalculationString = string.Format("\"{0}\"", DateTimeUtil.ToString(DateTimeUtil.ToUtcDT(dateTime), false));
            }
            else
            {
                dateTimeCalculationString = string.Format("\"{0}\"", DateTimeUtil.ToString(DateTimeUtil.AsUtcDt(dateTime), false));
            }
            if (dateTime == dateTime.Date && (!DateTimeUtil.IsLocalKind(dateTime) || DateTimeUtil.ToUtcDT(dateTime).TimeOfDay == TimeSpan.Zero))
            {
                dateTimeCalculationString = dateTimeCalculationString.Insert(dateTimeCalculationString.Length - 1, " 00:00:00");
            }
            return dateTimeCalculationString;
        }

        /// <summary>
        /// Replaces newline, carriage return and tab with spaces before the formula becomes a cache
        /// key; the compare only detects whether any replacement happened, so that it can be
        /// logged.
        /// </summary>
        private string RemoveIllegalCharacters(string formula)
        {
            string newValue = formula;
            foreach (char ch in ILLEGALS)
            {
                newValue = newValue.Replace(ch, ' ');
            }

            if (string.Compare(newValue, formula, true) != 0)
            {
                if (debugIllegalCharacters)
                {
                    CMSLogger.Logger.DebugFormat("Illegal characters found in formula {0}", formula);
                }
            }

            return newValue;
        }
    }
}
