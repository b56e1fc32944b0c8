/*
 * Computes an attribute's value by evaluating a spreadsheet formula. Format gathers the current
 * values of the attributes the formula refers to, and SetUpFormula rewrites each delimited
 * attribute reference into a cell reference such as B1 and maps that cell to its value.
 * RunUniversalCalculator then places the formula in A1 of an in-memory Aspose.Cells workbook,
 * fills the other cells and reads back the calculated result. The costly discovery of which
 * attributes a formula needs, and of their defaults, is cached per model identifier in static
 * dictionaries shared by all instances and threads. Any exception in Format is logged and the
 * attribute's existing value is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Aspose.Cells;
using CMS.Business.Util;
using CMS.Cache;
using System.Text.RegularExpressions;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc;
using CMS.Config;
using System.Collections.Concurrent;
using CMS.Util;
using System.Runtime.Serialization;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// [Serializable] does not cover the static caches below; they belong to the application domain
    /// and are shared by every instance.
    /// </summary>
    [Serializable]
    public class UniversalAttributeCalculationFormatter : AttributeCalculationFormatter
    {
        /// <summary>
        /// Per model identifier (case-insensitive), the default value of each attribute found for
        /// the default formula, keyed by attribute model name. It is written only on
        /// default-formula runs and read back for _DefaultValue.
        /// </summary>
        private static ConcurrentDictionary<string, Dictionary<string, Object>> DEFAULTS = new ConcurrentDictionary<string, Dictionary<string, Object>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Per model identifier, the attribute model names whose current values feed the formula,
        /// starting with the formatted attribute's own name. It is rewritten by every
        /// custom-formula run.
        /// </summary>
        private static ConcurrentDictionary<string, List<string>> ATTRIBUTES = new ConcurrentDictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Per model identifier, the prepared default formula from this formatter's FORMULA
        /// attribute; an empty string marks an entry not yet filled.
        /// </summary>
        private static ConcurrentDictionary<string, string> FORMULAS = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public UniversalAttributeCalculationFormatter() : base() { }

        /// <summary>
        /// The result's type follows the attribute's current value, or the type factory's empty
        /// default when that value is null.
        /// </summary>
        public override Object Format(IDataDrivenInfo info, IDataDrivenAttribute attribute)
        {

            try
            {
                string formula = string.Empty;
                string modelIdentifier = attribute.Model.Identifier;

                bool useCustomFormula = false;

                // The placeholder is added first so the indexer reads below cannot miss; its empty
                // text then triggers filling it with the prepared formula.
                if (!FORMULAS.ContainsKey(modelIdentifier))
                    formula = FORMULAS.GetOrAdd(modelIdentifier, string.Empty);

                //Ensure we have the default formula
                if (FORMULAS[modelIdentifier] == string.Empty)
                     FORMULAS[modelIdentifier] = this.PrepareFormula(this.Attributes[FORMULA].ToString());

                //If the formatter is the default or we couldn't store the custom formula in this DTO's cached version;
                //use the formula on the attribute. This is used in the case layout designers
                if ((attribute.Model.AttributeFormatter != null) &&
                     attribute.Model.AttributeFormatter.Attributes.ContainsKey(FORMULA) &&
                     FORMULAS[modelIdentifier] != attribute.Model.AttributeFormatter.Attributes[FORMULA].ToString())
                {
                    formula = attribute.Model.AttributeFormatter.Attributes[FORMULA].ToString();
                    useCustomFormula = true;
                }
                else
                {
                    formula = FORMULAS[modelIdentifier];
                }



                #region Do the algorithmically costly work only once, then store the result for later executions
                // For the default formula this runs only until DEFAULTS holds the model. A run
                // that aborts on an unknown attribute caches nothing, so the next call tries
                // again.
                if (useCustomFormula || !DEFAULTS.ContainsKey(modelIdentifier))
                {

                    // The formatted attribute is always the first row, so its own current value is
                    // available to the formula.
                    var rowList = new List<string> { attribute.Model.Name };
                    var rowVals = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

                    foreach (var iAttribute in attributeList)
                    {
                        if (string.IsNullOrEmpty(iAttribute.Name))
                            continue;

                        // Matches, case-insensitively, any delimited token in the formula that
                        // begins with this entry's name, so the entry also collects longer names
                        // sharing that prefix. Regex.Escape stops characters in the name from
                        // acting as pattern syntax, and the configured timeout bounds the
                        // matching.
                        Regex regex = new Regex(
                            string.Format(
                                "[{0}]{1}[^']*[{0}]",
                                AttributeCalculationFormatter.SINGLEQUOTESTRING, Regex.Escape(iAttribute.Name))
                            , RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
                     
                        var isRoleName = new List<string> { iAttribute.Name };

                        foreach (Match m in regex.Matches(formula))
                        {
                            // Strips the opening and closing delimiter to leave the bare attribute
                            // name.
                            string matchedAttr = m.Value.Substring(1, m.Value.Length - 2);

                            if (!isRoleName.Contains(matchedAttr))
                            {
                                isRoleName.Add(matchedAttr);
                            }
                        }

                        foreach (var attrName in isRoleName)
                        {
                            // An unresolvable name ends the whole call with the current value
                            // before anything is cached, so the error is logged again on every
                            // call.
                            IDataDrivenAttribute ddATTR = EntityUtil.GetAttribute(attrName, info);
                            if (ddATTR == null)
                            {
                                CMSLogger.Logger.Error(
                                    String.Format("Unknown attribute '{0}' on formatter list for '{1}:{2}'", attrName, info.ModelId, attribute.Model.Name)
                                    );
                                return attribute.Value;
                            }

                            if (!rowList.Contains(ddATTR.Model.Name))
                            {
                                rowList.Add(ddATTR.Model.Name);
                            }

                            // A DEFAULTVALUE on the formatter's entry overrides the attribute
                            // model's own default, and that override applies to every name the
                            // entry collected.
                            var defaultVal = iAttribute.Attributes.ContainsKey(DEFAULTVALUE)
                                    ? Convert.ToString(iAttribute.Attributes[DEFAULTVALUE])
                                    : ddATTR.Model.DefaultValue;

                            //Only set it if we also know what the default value is
                            if (ddATTR != null && defaultVal != null && !rowVals.ContainsKey(ddATTR.Model.Name))
                            {
                                // The first entry to supply a default for a model name keeps it. A
                                // type factory converts the text into the column's typed default.
                                ISqlTypeFactoryEx factory = SqlTypeFactoryCache.Instance[ddATTR.Model] as ISqlTypeFactoryEx;
                                if (factory != null)
                                {
                                    rowVals[ddATTR.Model.Name] = factory.ToDefaultValue(defaultVal);
                                }
                                else if (String.Compare(attrName, "casedate", true) == 0)
                                {
                                    // Without a factory, casedate is parsed as a DateTime
                                    // (DateTime.TryParse leaves DateTime.MinValue when the text
                                    // does not parse); any other attribute keeps the raw default
                                    // text.
                                    DateTime t = DateTimeUtil.MIN_VALUE;
                                    DateTime.TryParse(defaultVal, out t);
                                    rowVals[ddATTR.Model.Name] = t;
                                }
                                else
                                {
                                    rowVals[ddATTR.Model.Name] = defaultVal;
                                }
                            }
                        }
                    }

                    // Custom-formula defaults are not cached, so they cannot replace those of the
                    // default formula. The attribute list is stored either way, and later calls
                    // read it.
                    if (!useCustomFormula) DEFAULTS[modelIdentifier] = rowVals;
                    ATTRIBUTES[modelIdentifier] = rowList;
                }
                #endregion

                // Variables are keyed case-insensitively by attribute model name, so the formula's
                // spelling of a name need not match its case.
                var rows = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

                foreach (var attrName in ATTRIBUTES[modelIdentifier])
                {
                    var ddATTR = EntityUtil.GetAttribute(attrName, info);

                    if (ddATTR == null)
                        continue;

                    rows[ddATTR.Model.Name] = ddATTR.Value;

                    if (!String.IsNullOrWhiteSpace(ddATTR.Model.Attributes.GetString(ROLE, string.Empty)))
                    {
                        // ROLE may list several names separated by semicolons; for example,
                        // Total;Sum adds the same value under Total and under Sum. A role equal to
                        // another name overwrites that entry, so list order decides the winner.
                        var roles = new List<string>(ddATTR.Model.Attributes.GetString(ROLE).Split(';'));

                        foreach (var role in roles)
                        {
                            rows[role] = ddATTR.Value;
                        }
                    }
                }
                // These built-in variables are added after the attribute rows, so they replace any
                // attribute or role with the same name.
                rows["CurrentDate"] = DateTimeUtil.CurrentLocalTime;
                rows["Now"] = DateTimeUtil.CurrentLocalTime;

                if (info is IDataDrivenCaseInfo)
                {
                    // For case entities, the category and instance are exposed under names
                    // prefixed with the domain's singular case term.
                    rows[string.Format("{0}Category", DomainCache.Domain.CaseSingular)] = (info as IDataDrivenCaseInfo).Category;
                    rows[string.Format("{0}Instance", DomainCache.Domain.CaseSingular)] = (info as IDataDrivenCaseInfo).Instance;
                }

                if (attribute.Value != null)
                {
                    rows["_CurrentValue"] = attribute.Value;
                }

                // The DEFAULTS entry may be missing after a custom-formula run
                // on a model that has never had its defaults cached.
                Dictionary<string, Object> cachedDefaults;
                if (DEFAULTS.TryGetValue(modelIdentifier, out cachedDefaults) && cachedDefaults.ContainsKey(attribute.Model.Name))
                {
                    rows["_DefaultValue"] = cachedDefaults[attribute.Model.Name];
                }

                // Identifies the model and attribute in SetUpFormula's log messages.
                String source = info.ModelId + " : " + attribute.Model.Name;
                Dictionary<string, object> formulaVars = this.SetUpFormula(ref formula, rows, source);
                var defVal = attribute.Value;

                // The value passed to the calculator decides the result type. When the attribute
                // is empty, the factory's default for an empty string supplies that type, or a
                // string when there is no factory.
                if (defVal == null)
                {
                    var factory = CMS.Cache.SqlTypeFactoryCache.Instance[attribute.Model] as ISqlTypeFactoryEx;
                    defVal = factory == null ? string.Empty : factory.ToDefaultValue(string.Empty);
                }

                return RunUniversalCalculator(formula, formulaVars, defVal);
            }
            catch (Exception ex)
            {
                // Any exception leaves the attribute's value as it was.
                CMSLogger.Logger.Error(ex);
                return attribute.Value;
            }
        }

        /// <summary>
        /// Walks the formula's own variables in order and resolves each against variables by its
        /// bare name. Only known names get the next cell name, so skipped unknowns do not use one
        /// up.
        /// </summary>
        public Dictionary<string, object> SetUpWorkflowFormula(ref String formula, Dictionary<string, object> variables)
        {
            Dictionary<string, object> formulaVars = new Dictionary<string, object>();
            int i = 1, change = 0;
            foreach (String iFormula in CalculationEngine.FormulaVariables(formula))
            {
                String attr = iFormula.Substring(1, iFormula.Length - 2);
                if (!variables.ContainsKey(attr))
                {
                    CMSLogger.Logger.Error(String.Format("Unknown attribute '{0}' in formula for workflow", attr));
                    continue;
                }

                StringBuilder cell = new StringBuilder();
                // Cell names start at i = 1, so A1, where RunUniversalCalculator places the
                // formula, is never produced. i = 1 gives B1, i = 25 gives Z1, i = 26 gives q = 1
                // and r = 0 and so AA1, and i = 27 gives AB1.
                int q = i / 26;
                int n = 65 + change + q - 1;
                char ch = (char)n;
                if (q != 0) cell.Append(ch);
                if (ch == 'Z') change++;
                int r = i % 26;
                int z = 65 + r;
                cell.Append((char)z);
                string replace = String.Format("{0}1", cell.ToString());
                // String.Replace rewrites every occurrence of the token, so a variable used twice
                // maps to one cell.
                formula = formula.Replace(iFormula, replace);
                formulaVars[replace] = variables[attr];
                i++;
            }
            return formulaVars;
        }

        /// <summary>
        /// Cells are assigned in the order of the distinct formatter entries rather than the
        /// formula's variables. Each entry is matched to a formula variable by its name, or by its
        /// ROLE when the name has no value.
        /// </summary>
        public Dictionary<string, object> SetUpFormula(ref String formula, Dictionary<string, object> variables, String source)
        {
            Dictionary<string, object> formulaVars = new Dictionary<string, object>();
            int i = 1, change = 0;
            IEnumerable<IAttribute> items = this.attributeList.Distinct<IAttribute>();
            var formulaVariables = CalculationEngine.FormulaVariables(formula);

            foreach (IAttribute iAttr in items)
            {
                // An entry is skipped when its name has no value and it has a ROLE that also has
                // no value; a skipped entry does not use up a cell name.
                if (!variables.ContainsKey(iAttr.Name) && (iAttr.Attributes.ContainsKey(ROLE) && !variables.ContainsKey(iAttr.Attributes[ROLE])))
                {
                    CMSLogger.Logger.Error(String.Format("Unknown attribute '{0}' in formula for '{1}'", iAttr.Name, source));
                    continue;
                }

                string formulaItemName = variables.ContainsKey(iAttr.Name) ? iAttr.Name : iAttr.Attributes[ROLE];

                StringBuilder cell = new StringBuilder();
                int q = i / 26;
                int n = 65 + change + q - 1;
                char ch = (char)n;
                if (q != 0)
                {
                    cell.Append(ch);
                }

                if (ch == 'Z')
                {
                    change++;
                }

                int r = i % 26;
                int z = 65 + r;
                cell.Append((char)z);
                string replace = String.Format("{0}1", cell);
                if (variables.ContainsKey(iAttr.Name))
                {
                    formulaVars[replace] = variables[iAttr.Name];
                }

                // The formula's variables were listed before any replacement, and bare names are
                // compared case-insensitively. An entry with no matching variable still uses up a
                // cell name but changes nothing.
                var item = formulaVariables.FirstOrDefault(li => String.Compare(li.Substring(1, li.Length - 2), formulaItemName, StringComparison.OrdinalIgnoreCase) == 0);
                if (!String.IsNullOrEmpty(item))
                {
                    formula = formula.Replace(item, replace);
                }
                i++;
            }

            // Tokens still delimited after the rewrite matched no entry; those whose names are
            // missing from variables are logged, and the formula goes on to the calculator
            // unchanged.
            foreach (String var in CalculationEngine.FormulaVariables(formula))
            {
                string attr = var.Substring(1, var.Length - 2);
                if (!variables.ContainsKey(attr))
                {
                    CMSLogger.Logger.Error(String.Format("Unknown attribute '{0}' in formula for '{1}'", attr, source));
                }
            }

            return formulaVars;
        }

        /// <summary>
        /// The keys of rows must be cell names such as B1, because each one is used directly to
        /// address a cell in the first worksheet.
        /// </summary>
        public object RunUniversalCalculator(string formula, Dictionary<string, object> rows, object value)
        {
            Aspose.Cells.Workbook wb = new Workbook();
            Aspose.Cells.Cell c1 = wb.Worksheets[0].Cells["A1"];
            // A1 receives the formula only after CorrectFormula has processed it.
            c1.Formula = CalculationEngine.Instance.CorrectFormula(formula);

            foreach (var key in rows.Keys)
            {
                var val = rows[key];
                // DateTimes are converted to local time before they are written; any type not
                // listed is written as a plain object.
                Aspose.Cells.Cell cx = wb.Worksheets[0].Cells[key];
                if (val is String) cx.PutValue((string)val);
                else if (val is DateTime) cx.PutValue(((DateTime)val).ToLocalTime());
                else if (val is int) cx.PutValue((int)val);
                else if (val is double) cx.PutValue((double)val);
                else if (val is bool) cx.PutValue((bool)val);
                else cx.PutValue(val);
            }


            // When debug.universal.formatter is on, the filled workbook is saved as an .xlsx file
            // in the temp folder before calculation, one new file per call, for inspection.
            if (CMSConfigurationSettings.GetConfigBoolean("debug.universal.formatter", false))
            {
                var tempName = FileSystemLayer.CombinePaths(FileSystemLayer.GetTempPath(), $"{Guid.NewGuid()}_UniversalFormula.xlsx");
                wb.Save(tempName, SaveFormat.Xlsx);
                
                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempName + "'");
            }

            // A decimal value yields a double, while a long or any unlisted type yields the cell's
            // raw Value.
            wb.CalculateFormula(true);
            if (value is String) return c1.StringValue;
            else if (value is DateTime) return c1.DateTimeValue;
            else if (value is int) return c1.IntValue;
            else if (value is long) return c1.Value;
            else if (value is float) return c1.FloatValue;
            else if (value is decimal) return c1.DoubleValue;
            else if (value is bool) return c1.BoolValue;
            else return c1.Value;
        }

        public override string DisplayName
        {
            get
            {
                return "Universal Formatter";
            }
        }

        public override bool EditableInFormsDesigner
        {
            get
            {
                return true;
            }
        }
    }

    public static class Utils
    {
        /// <summary>
        /// Because Reset runs first, the list holds the whole sequence rather than what remains
        /// from the current position, so the enumerator must support Reset.
        /// </summary>
        public static IList<T> ToList<T>(this IEnumerator<T> en)
        {
            var l = new List<T>();
            en.Reset();
            while (en.MoveNext())
            {
                l.Add(en.Current);
            }
            return l;
        }
    }
}
