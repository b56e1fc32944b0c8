/*
 * Converts workflow attribute values stored as a type prefix plus text, such as "int:3" or
 * "bool:True", to and from typed objects, evaluates formulas over them, and expands them into
 * named text replacements for documents. Variables come either from an attribute dictionary or
 * from the workflow instance attributes stored for an info record. On the server those stored
 * attributes are read straight from the database; elsewhere the same list is requested from the
 * workflow session. FromText, IsVariable and VariableType all key on the same prefixes, and ToText
 * writes them back, so a new prefix has to be handled in each of these to round-trip.
 * ToTextReplacements turns one stored variable into one or many replacements, depending on its
 * type.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Client;
using CMS.Business.DataDriven.Case;
using CMS.Business.Tag;
using CMS.Business.Util;
using CMS.Business.DataDriven.Formatter;
using CMS.Business.DataDriven.Persistence;
using System.Data.SqlClient;

namespace CMS.Business.Workflow
{
    public class VariableFactory
    {
        /// <summary>
        /// Keeps only the attributes whose value carries a recognised type prefix. The copy uses a
        /// case-insensitive key comparer, so names that differ only in case collapse into one
        /// entry, and the one enumerated last wins. Every value in attributes must be non-null,
        /// because IsVariable calls StartsWith on it.
        /// </summary>
        public static ConcurrentDictionary<string, string> Variables(ConcurrentDictionary<string, string> attributes)
        {
            ConcurrentDictionary<string, string> variables = new ConcurrentDictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

            foreach (string name in attributes.Keys)
            {
                if (IsVariable(attributes[name]))
                {
                    variables[name] = attributes[name];
                }
            }

            return variables;
        }

        /// <summary>
        /// Fills the caller's replacement object. Outside the server the list comes from the
        /// workflow session resolved by name; on the server it is built from the database by the
        /// overload below. A null list leaves the object untouched; otherwise each replacement is
        /// appended in list order.
        /// </summary>
        public static void TextReplacementVariables(
            ref TextReplacementObject textReplacementObject)
        {
            List<TextReplacement> textReplacementList = null;
            if (!ExecutionSpace.ServerSide)
            {
                textReplacementList = SessionResolver.Resolve<IWorkflowTextReplacements>("WorkflowFeatureSession").TextReplacementVariables(textReplacementObject.Info);
            }
            else
            {
                textReplacementList = TextReplacementVariables(textReplacementObject.Info);
            }

            if (textReplacementList == null)
                return;

            foreach (TextReplacement t in textReplacementList)
            {
                textReplacementObject.Add(t);
            }
        }
        /// <summary>
        /// Collects the variables stored on the workflow instances attached to info and expands
        /// each one through ToTextReplacements. An unknown model yields an empty list without
        /// touching the database. A database failure is logged, and whatever rows were read before
        /// it are still expanded.
        /// </summary>
        public static List<TextReplacement> TextReplacementVariables(InfoLite info)
        {
            List<TextReplacement> textReplacements = new List<TextReplacement>();
            var modelId = info.modelId;
            var instance = DDMdlCache.Instance.GetModel(modelId);
            if (instance is null)
                return textReplacements;
            // Client, case and document models are matched under fixed generic model ids instead
            // of their own id; any other model type is queried with its own id.
            if (instance is IDataDrivenClientModel)
            {
                modelId = "oe.client";
            }
            else if (instance is IDataDrivenCaseModel)
            {
                modelId = "oe.case";
            }
            else if (instance is DocumentInfoModel)
            {
                modelId = "oe.doc";
            }

            // Unlike Variables, this dictionary compares keys case-sensitively. When several
            // workflow instances of the same source hold the same attribute id, the row read last
            // overwrites the earlier ones.
            ConcurrentDictionary<string, string> variables = new ConcurrentDictionary<string, string>();
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(null, connection))
                    {
                        command.CommandText =
                            "select attributeid, attributevalue from WORKFLOWINSTANCE_ATTRIBUTE inner join WORKFLOWINSTANCE on WORKFLOWINSTANCE.instanceid = WORKFLOWINSTANCE_ATTRIBUTE.instanceid where WORKFLOWINSTANCE.sourceobjectid = @sourceobjectid and WORKFLOWINSTANCE.source_modelid = @modelid";
                        // The source object is matched by info id and by the model id chosen
                        // above; a null model id is sent as an empty string.
                        command.Parameters.AddWithValue("@sourceobjectid", info.infoId);
                        command.Parameters.AddWithValue("@modelid", (object)modelId ?? string.Empty);
                        command.Connection.Open();
                        SqlDataReader dataReader = command.ExecuteReader();
                        while (dataReader.Read())
                        {
                            string attributeid = (string)dataReader["attributeid"];
                            string attributevalue = (string)dataReader["attributevalue"];
                            // Rows whose value has no recognised type prefix are not variables and
                            // are skipped.
                            if (!IsVariable(attributevalue))
                                continue;

                            variables[attributeid] = attributevalue;
                        }
                        dataReader.Close();
                        command.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }

            foreach (string key in variables.Keys)
            {
                foreach (TextReplacement r in ToTextReplacements(key, variables[key], info))
                {
                    textReplacements.Add(r);
                }
            }

            return textReplacements;
        }

        /// <summary>
        /// Expands one stored variable into named replacements. The type from VariableType decides
        /// how many entries are made and how the text is formatted, while the parsed value from
        /// FromText is passed along as the typed value. For example, variable "Count" with data
        /// "int:3" yields Count = "3", plus CountText and CountOrdinal, both formatted from "3".
        /// </summary>
        public static List<TextReplacement> ToTextReplacements(
            string variable, 
            string variableData, 
            InfoLite info)
        {
            List<TextReplacement> textReplacements = new List<TextReplacement>();
            var value = FromText(variableData);
            if (value == null)
                return textReplacements;
            // VariableType only returns Number, Currency, Date, Yes No or Text, which lower-case
            // to the case labels below; a "string:" prefix and any unrecognised text land in
            // "text".
            string vt = VariableType(variableData);
            switch (vt.ToLower())
            {
                case "number":
                    {
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            variable,
                            value.ToString(),
                            false,
                            value,
                            typeof(int)));
                        // A number also gets a spelled-out form under the suffix Text and an
                        // ordinal form under the suffix Ordinal, both produced from the value's
                        // string form and both typed as int.
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}Text",
                            new CurrencyTextTagFormatter().SpellCurrency(
                                value.ToString(),
                                string.Empty,
                                string.Empty,
                                " ",
                                false),
                            false,
                            value,
                            typeof(int)));
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}Ordinal",
                            new CurrencyTextTagFormatter().SpellOrdinal(
                                value.ToString(),
                                false,
                                false),
                            false,
                            value,
                            typeof(int)));
                    }
                    break;
                case "text":
                    {
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            variable,
                            value.ToString(),
                            false,
                            value,
                            typeof(string)));
                    }
                    break;
                case "currency":
                    {
                        // The c2 format uses the current culture's currency pattern with two
                        // decimals, so 1234.5 becomes "$1,234.50" under an en-US culture.
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            variable,
                            $"{Convert.ToDecimal(value):c2}",
                            false,
                            value,
                            typeof(decimal)));
                    }
                    break;
                case "date":
                    {
                        // A date produces sixteen replacements, each named by appending a suffix
                        // to the variable name; the plain name holds the long date. The cast
                        // relies on FromText returning a DateTime for a "datetime:" prefix.
                        DateTime date = (DateTime)value;
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}WithSuffix",
                            DateTimeUtil.GetLongDateWithSuffix(date),
                            false,
                            date,
                            typeof(DateTime)));
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}WithoutSuffix",
                            DateTimeUtil.GetLongDateWithoutSuffix(date),
                            false,
                            date,
                            typeof(DateTime)));
                        // DayOfWeek counts from Sunday as 0 to Saturday as 6, and MonthOfYear runs
                        // from 1 to 12; both are written as plain numbers without padding.
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}DayOfWeek",
                            Convert.ToString((int)date.DayOfWeek),
                            false,
                            (int)date.DayOfWeek,
                            typeof(int)));
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}MonthOfYear",
                            Convert.ToString(date.Month),
                            false,
                            date.Month,
                            typeof(int)));
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            variable,
                            DateTimeUtil.GetLongDate(date),
                            false,
                            date,
                            typeof(DateTime)));
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}Time",
                            date.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortTimePattern)),
                            false,
                            date,
                            typeof(DateTime)));
                        // Day, Month and MonthMMM use the current culture's full day name, full
                        // month name and abbreviated month name, while DayDD and MonthMM are
                        // zero-padded to two digits.
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}Day",
                            date.ToString("dddd"),
                            false,
                            date.DayOfWeek,
                            typeof(int)));
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}DayDD",
                            date.ToString("dd"),
                            false,
                            date.DayOfWeek,
                            typeof(int)));
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}Month",
                            date.ToString("MMMM"),
                            false,
                            date.Month,
                            typeof(int)));
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}MonthMM",
                            date.ToString("MM"),
                            false,
                            date.Month,
                            typeof(int)));
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}MonthMMM",
                            date.ToString("MMM"),
                            false,
                            date.Month,
                            typeof(int)));
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}Year",
                            date.ToString("yyyy"),
                            false,
                            date.Year,
                            typeof(int)));
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}YearYY",
                            date.ToString("yy"),
                            false,
                            date.Year,
                            typeof(int)));
                        // The year words are spelled from the four-digit and two-digit year
                        // strings respectively, so YearYYText spells only the two-digit year.
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}YearText",
                            new CurrencyTextTagFormatter().SpellCurrency(
                                date.ToString("yyyy"),
                                string.Empty,
                                string.Empty,
                                " ",
                                false),
                            false,
                            date.Year,
                            typeof(int)));
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}YearYYText",
                            new CurrencyTextTagFormatter().SpellCurrency(
                                date.ToString("yy"),
                                string.Empty,
                                string.Empty,
                                " ",
                                false),
                            false,
                            date.Year,
                            typeof(int)));
                        // The text is the eight-digit yyyyMMdd string (year, then month, then
                        // day), so these strings sort in date order.
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            $"{variable}MonthMMDayDD",
                            date.ToString("yyyyMMdd"),
                            false,
                            date.Day,
                            typeof(int)));
                    }
                    break;
                case "yes no":
                    {
                        // A bool prints as True or False.
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            variable,
                            value.ToString(),
                            false,
                            value,
                            typeof(bool)));
                    }
                    break;
                default:
                    {
                        textReplacements.Add(new TextReplacement(
                            info,
                            string.Empty,
                            variable,
                            value.ToString(),
                            false,
                            value,
                            value.GetType()));
                    }
                    break;
            }

            return textReplacements;
        }

        /// <summary>
        /// Computes a new value for variableName. A formula not starting with "=" is a literal,
        /// converted by New to the type the variable currently holds, which needs variableName to
        /// be present in attributes. Otherwise each variable referenced as 'name' in the formula is
        /// replaced by its value. The variable's current type then picks which engine call
        /// evaluates the result.
        /// </summary>
        public static object Calculate(ConcurrentDictionary<string, string> attributes, string variableName, string formula)
        {
            if (!formula.StartsWith("="))
                return New(VariableType(attributes[variableName]), formula);

            // The current value only decides the result type. A missing variable gives an empty
            // string, which falls through to CalculateValue.
            object right = attributes.ContainsKey(variableName) ? FromText(attributes[variableName]) : string.Empty;
            foreach (string name in attributes.Keys)
            {
                if (!IsVariable(attributes[name]))
                    continue;

                object work = FromText(attributes[name]);
                // Dates and strings are wrapped in double quotes before substitution, while
                // numbers and bools go in bare. With Count = "int:3", "='Count' + 1" becomes "=3 +
                // 1"; with Label = "string:abc", 'Label' becomes "abc" in quotes. Replace is
                // ordinal, so a reference must match the attribute key's case exactly.
                string quote = (work is DateTime || work is string) ? @"""" : string.Empty;
                work = $"{quote}{work}{quote}";
                formula = formula.Replace($"'{name}'", work.ToString());
            }

            if (right is int)
            {
                // Decimal.ToInt32 truncates toward zero, so an engine result of 7.9 becomes 7; it
                // throws OverflowException outside the int range.
                return Decimal.ToInt32(CalculationEngine.Instance.Calculate(formula));
            }
            else if (right is decimal)
            {
                return CalculationEngine.Instance.Calculate(formula);
            }
            else if (right is DateTime)
            {
                return CalculationEngine.Instance.CalculateDate(formula);
            }
            else if (right is bool)
            {
                return CalculationEngine.Instance.CalculateBoolean(formula);
            }

            return CalculationEngine.Instance.CalculateValue(formula);
        }

        /// <summary>
        /// Parses a stored "type:value" string into an int, a decimal, a DateTime built by
        /// DateTimeUtil from a decimal number, a bool, or the raw string. Null input, a missing
        /// colon or an unknown type give string.Empty. A value that does not parse gives 0 or the
        /// decimal default instead of failing, so "int:abc" returns 0.
        /// </summary>
        public static object FromText(string data)
        {
            if (data is null)
                return string.Empty;

            int indexOf = data.IndexOf(':');
            if (indexOf == -1)
                return string.Empty;

            // Only the first colon splits the type from the value, so "string:a:b" yields "a:b";
            // the post-increment skips the colon itself.
            string type = data.Substring(0, indexOf++).ToLower();
            string real = data.Substring(indexOf, data.Length - indexOf);

            // Check the variable type
            if (string.Compare(type, "int", true) == 0)
            {
                int value = 0;
                int.TryParse(real, out value);
                return value;
            }

            if (string.Compare(type, "decimal", true) == 0)
            {
                decimal value = default(decimal);
                decimal.TryParse(real, out value);
                return value;
            }

            if (string.Compare(type, "datetime", true) == 0)
            {
                decimal value = default(decimal);
                decimal.TryParse(real, out value);
                return DateTimeUtil.ToDateTime(value);
            }

            // Only "True" in any letter case is true; any other text, including "1" or "yes", is
            // false.
            if (string.Compare(type, "bool", true) == 0)
                return (string.Compare(real, bool.TrueString, true) == 0);

            if (string.Compare(type, "string", true) == 0)
                return real;

            return string.Empty;
        }

        /// <summary>
        /// Reports whether value starts with one of the five type prefixes, ignoring case. value
        /// must not be null, since StartsWith is called on it.
        /// </summary>
        public static bool IsVariable(string value)
        {
            List<string> variableTypeList = new List<string>()
            {
                "int:",
                "decimal:",
                "datetime:",
                "bool:",
                "string:",
            };

            foreach (string k in variableTypeList)
            {
                if (value.StartsWith(k, StringComparison.OrdinalIgnoreCase))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Maps a stored value's prefix to the display type name that ToTextReplacements, New and
        /// ToText switch on; "string:" and any unprefixed text map to Text. textValue must not be
        /// null.
        /// </summary>
        public static string VariableType(string textValue)
        {
            if (textValue.StartsWith("int:", StringComparison.InvariantCultureIgnoreCase))
                return "Number";
            if (textValue.StartsWith("decimal:", StringComparison.InvariantCultureIgnoreCase))
                return "Currency";
            if (textValue.StartsWith("datetime:", StringComparison.InvariantCultureIgnoreCase))
                return "Date";
            if (textValue.StartsWith("bool:", StringComparison.InvariantCultureIgnoreCase))
                return "Yes No";

            return "Text";
        }

        /// <summary>
        /// Converts literal text into a typed value for the given display type through the matching
        /// SQL type factory. Type names compare case-insensitively, and Text or any unknown type
        /// returns the text unchanged.
        /// </summary>
        public static object New(string type, string value)
        {
            if (string.Compare(type, "number", true) == 0)
                return new IntSqlTypeFactory().ToDefaultValue(value);

            if (string.Compare(type, "currency", true) == 0)
                return new DecimalSqlTypeFactory().ToDefaultValue(value);

            if (string.Compare(type, "date", true) == 0)
                return new SmallDateTimeSqlTypeFactory().ToDefaultValue(value);

            if (string.Compare(type, "yes no", true) == 0)
                return new BoolSqlTypeFactory().ToDefaultValue(value);

            return value;
        }

        /// <summary>
        /// Writes a value back in the "type:value" form that FromText reads: (5, "Number") gives
        /// "int:5" and (true, "Yes No") gives "bool:True". A date is stored as the tick count of
        /// its UTC form. value must be a DateTime for Date and a bool for Yes No, or the casts
        /// throw. A null Text value becomes "string:".
        /// </summary>
        public static string ToText(object value, string type)
        {
            if (string.Compare(type, "number", true) == 0)
                return string.Format("int:{0}", value);

            if (string.Compare(type, "currency", true) == 0)
                return string.Format("decimal:{0}", value);

            if (string.Compare(type, "date", true) == 0)
                return string.Format("datetime:{0}", DateTimeUtil.ToUtcDT((DateTime)value).Ticks);

            if (string.Compare(type, "yes no", true) == 0)
                return string.Format("bool:{0}", ((bool)value ? bool.TrueString : bool.FalseString));

            return string.Format("string:{0}", (value == null ? string.Empty : value.ToString()));
        }

        /// <summary>
        /// Formats a value for display. Null becomes empty text, a DateTime is converted to local
        /// time and formatted by DateTimeUtil, and anything else uses its ToString.
        /// </summary>
        public static string TextReplacementValue(object value)
        {
            if (value is null)
                return string.Empty;

            if (value is DateTime)
                return DateTimeUtil.ToString(DateTimeUtil.ToLocalDt((DateTime)value), false);

            return value.ToString(); 
        }
    }
}
