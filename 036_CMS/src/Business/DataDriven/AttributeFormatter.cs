/*
 * Turns data-driven attribute values into output values. The base formatter stores its
 * initialisation table and returns each attribute value unchanged. The calculation formatter works
 * in steps: it reads a formula from that table under "formula" and rewrites its operator words. It
 * then substitutes the current values of the attributes given to AddAttributes, and the keywords
 * CurrentDate, Now and ServerLocale, before passing the text to CalculationEngine. Format
 * therefore depends on Initialise and AddAttributes having run first. Without them, the missing
 * formula or list throws, and the catch turns that into 0.
 */
namespace CMS.Business.DataDriven {
    using System;
    using System.Collections;
    using CMS.Business.Util;
    using CMS.Business;
    using CMS.Business.Contact;
    using CMS.Config;
    using System.Collections.Generic;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Default attribute formatter; returns the attribute value unchanged.
    /// </summary>
    [System.Serializable]
    public class AttributeFormatter : AbstractClassInitialiser, IAttributeFormatter {
        /// <summary>
        /// Key in a model's attribute table whose value is a semicolon-separated list of further
        /// names that the calculation formatter replaces with that attribute's value.
        /// </summary>
        protected static readonly string ROLE = "role";

        /// <summary>
        /// Keeps the table as this formatter's attributes, where the calculation formatter later
        /// finds its formula. Always reports success.
        /// </summary>
        public bool Initialise (Hashtable attributes) {
            base.Attributes = attributes;
            return true;
        }

        public AttributeFormatter ()
            : base ()
        {
        }

        public AttributeFormatter(string attrFormatterClass) : base (attrFormatterClass)
        {
        }

        /// <summary>
        /// Returns the stored value as it is, with no conversion. Subclasses override both
        /// overloads.
        /// </summary>
        public virtual object Format (IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr) {
            return ddAttr.Value;
        }

        /// <summary>
        /// The format tag is ignored here, as in every subclass in this document.
        /// </summary>
        public virtual object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr, string formatTag)
        {
            return ddAttr.Value;
        }
    }

    // Concrete classes

    [Serializable]
    public class AttributeTextFormatter : AttributeFormatter, IAttributeTextFormatter {
        /// <summary>
        /// Filled by AddAttributes. Each call there replaces the earlier list.
        /// </summary>
        protected List<IAttribute> attributeList = null;

        #region IAttributeTextFormatter.AttributeModelNames
        /// <summary>
        /// Builds a new list of names on every read, in the order AddAttributes received the
        /// attributes.
        /// </summary>
        public List<string> AttributeModelNames {
            get {
                var    attrModelNamesList = new List<string> ();

                foreach (var attrModel in this.attributeList)
                {
                    attrModelNamesList.Add (attrModel.Name);
                }

                return attrModelNamesList;
            }
        }
        #endregion

        public AttributeTextFormatter() : base()
        {
        }

        /// <summary>
        /// Replaces the current list rather than appending to it. Each element is cast to
        /// IAttribute, so an element of another type throws InvalidCastException. Always returns
        /// true.
        /// </summary>
        public bool AddAttributes (ArrayList attributes) {
            this.attributeList = new List<IAttribute> ();

            foreach(IAttribute attribute in attributes)
                this.attributeList.Add(attribute);    
            
            return true;
        }

        public override object Format (IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr) {
            return "temp";
        }

        /// <summary>
        /// Ignores the tag and delegates to the two-argument overload.
        /// </summary>
        public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr, string formatTag)
        {
            return this.Format (ddInfo, ddAttr);
        }
    }

    [Serializable]
    public class AttributeCalculationFormatter : AttributeFormatter, IAttributeCalculationFormatter {
        /// <summary>
        /// Attributes whose values are substituted into the formula. Format sorts a copy, so the
        /// order stored here is kept.
        /// </summary>
        protected List<IAttribute>       attributeList = null;
        /// <summary>
        /// Key in an attribute definition's own table giving the text used when the live attribute
        /// or its value is missing.
        /// </summary>
        protected const string           DEFAULTVALUE = "defaultvalue";
        /// <summary>
        /// Key in this formatter's initialisation table that holds the formula text.
        /// </summary>
        protected const string           FORMULA = "formula";
        /// <summary>
        /// Regex template built by the constructor: a name wrapped on both sides by a class of
        /// quotation characters, with {0} left open for String.Format.
        /// </summary>
        protected string                 expression = string.Empty;

        /// <summary>
        /// Straight and typographic quote characters. The constructor puts all of them into one
        /// regex character class, so a quoted name is matched whichever of these quotes surround
        /// it.
        /// </summary>
        public static readonly char[] QUOTATIONS = new char[] { '"', '\'', '`', '´', '‘', '’', '“', '”' };
        /// <summary>
        /// Subsets of QUOTATIONS split into single and double forms. SINGLEQUOTESTRING holds the
        /// single forms as one string in the same order.
        /// </summary>
        public static readonly char[] SINGLEQUOTATIONS = new char[] { '\'', '`', '´', '‘', '’' };
        public static readonly string SINGLEQUOTESTRING = string.Format ("{0}{1}{2}{3}{4}", '\'', '`', '´', '‘', '’');
        public static readonly char[] DOUBLEQUOTATIONS = new char[] { '"', '“', '”' };

        #region To calculation format
        /// <summary>
        /// Two double-quote characters. ToCalculationString passes this to
        /// CalculationEngine.Prepare when an attribute has neither a value nor a default.
        /// </summary>
        public static readonly string EMPTY_DEFAULT_STRING_VALUE = "\"\"";

        /// <summary>
        /// Orders by name length, longest first, because y is compared with x. Format substitutes
        /// longer names first so that a name contained in another, such as Total inside TotalCost,
        /// cannot replace part of the longer name before it is matched. List.Sort is unstable, so
        /// names of equal length come in no fixed order.
        /// </summary>
        private class AttributeComparer : IComparer<IAttribute> {
            public int Compare(IAttribute x, IAttribute y) {
                return y.Name.Length.CompareTo(x.Name.Length);
            }
        }

        #region time calculation formatter
        /// <summary>
        /// Word forms of comparison operators that PrepareFormula rewrites to symbols.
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

        private string serverLocale;
        /// <summary>
        /// Read from DataDrivenModelMgmtSessionSingleton on first use and cached for the life of
        /// this formatter instance. A null locale is not cached, so the next read asks again.
        /// </summary>
        protected string ServerLocale {
            get {
                if (serverLocale == null) serverLocale = DataDrivenModelMgmtSessionSingleton.Instance.Locale;
                return serverLocale;
            }
        }

        #endregion
        #endregion
        #region IAttributeCalculationFormatter.AttributeModelNames

        /// <summary>
        /// Returns an empty list while attributeList is null.
        /// </summary>
        public List<string> AttributeModelNames
        {
            get 
            {
                var                     attrModelNamesList = new List<string>();
                
                if (this.attributeList != null)
                {
                    foreach (var attrModel in this.attributeList)
                    {
                        attrModelNamesList.Add(attrModel.Name);
                    }    
                }
                
                return attrModelNamesList;
            }
        }
        #endregion

        /// <summary>
        /// Builds expression from QUOTATIONS. The format string "[{0}]{{0}}[{0}]" yields
        /// "[quotes]{0}[quotes]", because the doubled braces leave a literal {0} for the later
        /// String.Format call with an escaped name.
        /// </summary>
        public AttributeCalculationFormatter()
            : base()
        {
            var quotationsStr = new StringBuilder();

            for (var i = 0; i < QUOTATIONS.Length; i++)
            {
                quotationsStr.Append(QUOTATIONS[i]);
            }

            expression = string.Format("[{0}]{{0}}[{0}]", quotationsStr.ToString());
        }

        /// <summary>
        /// Replaces any earlier list and always returns true. Elements must be IAttribute, or the
        /// cast throws.
        /// </summary>
        public bool AddAttributes(ArrayList attributes)
        {
            this.attributeList = new List<IAttribute>();

            foreach (IAttribute attribute in attributes)
                this.attributeList.Add(attribute);
            return true;
        }

        public virtual string DisplayName {
            get { return "Attribute Calculation Formatter"; }
        }

        public virtual bool EditableInFormsDesigner {
            get { return false; }
        }

        /// <summary>
        /// Resolves each formula name by role after trimming straight single quotes. Unresolved
        /// names are collected into one message, separated by semicolons. A name that resolves to
        /// the attribute being validated fails at once as a circular reference, unless key is
        /// "visibility". That return comes before any unknown names already collected are reported.
        /// </summary>
        public Tuple<bool, string> FormulaValidate(IDataDrivenModel model, IDataDrivenAttributeModel attribute, List<string> formulaAttributes, string key = "") {
            var attributesSeperators = new StringBuilder();

            foreach (var attributeName in formulaAttributes)
            {
                var foundAttribute = EntityUtil.Instance.GetAttributeModelByRole(attributeName.Trim('\''), model);
                if (foundAttribute == null)
                {
                    if (attributesSeperators.Length > 0)
                    {
                        attributesSeperators.Append(";");
                    }
                    attributesSeperators.Append(attributeName.Trim('\''));
                }
                else if (foundAttribute.Identifier.Equals(attribute.Identifier) && !key.Equals("visibility"))
                {
                    return new Tuple<bool, string>(false, "Cannot Save this formula as it contains a circular reference.");
                }
            }

            if(attributesSeperators.Length > 0)
            {
                // A semicolon appears only when two or more names are unknown, and that selects
                // plural wording. For example, unknown A and B give "The attributes 'A;B' are not
                // defined.", while unknown A alone gives "The attribute 'A' is not defined."
                bool containSeparators = attributesSeperators.ToString().Contains(";");
                string output = string.Format("Cannot Save this Attribute. The attribute{0} '{1}' {2} not defined.",
                    containSeparators ? "s" : string.Empty, attributesSeperators.ToString(), containSeparators ? "are" : "is");
                return new Tuple<bool, string>(false, output);                
            }
            return new Tuple<bool, string>(true, string.Empty);
        }

        /// <summary>
        /// Replaces the attribute names and the keywords CurrentDate, Now and ServerLocale
        /// in the formula by their values and calculates the result; 0 on any failure.
        /// </summary>
        public override object Format (IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr) {
            // Any exception here yields 0 as a double. That covers a missing formula or attribute
            // list, a regex timeout, and an error in the calculation engine.
            try
            {
                // Operator words are rewritten before values go in, so a value that happens to
                // contain a word such as EQUALS is left untouched.
                string formula = PrepareFormula(this.Attributes[FORMULA].ToString());
                // The sorted copy leaves attributeList in its stored order. See AttributeComparer
                // for why longer names come first.
                var sortedAttributes = new List<IAttribute>(this.attributeList);
                sortedAttributes.Sort(new AttributeComparer());
                // Values go in as placeholders and are put back after the keywords.
                var values = new List<string>();

                foreach (var attribute in sortedAttributes)
                {
                    // An attribute missing from the info is skipped, so its name stays in the
                    // formula as written.
                    var ddAttribute = EntityUtil.GetAttribute(attribute.Name, ddInfo);
                    if (ddAttribute == null)
                    {
                        continue;
                    }

                    // Names are taken from the live attribute's model, not from the formatter's
                    // attribute entry. Each role is queued together with the model name, longer
                    // first, and the model name is added once more at the end, so with no roles it
                    // is the only entry. For example, model Amount with role Amt gives Amount,
                    // Amt, Amount. The repeated name then finds nothing left to replace.
                    var names = new List<string>();
                    if (ddAttribute.Model.Attributes.ContainsKey(ROLE))
                    {
                        var roles = new List<string>(ddAttribute.Model.Attributes.GetString(ROLE).Split(';'));
                        foreach (var role in roles)
                        {
                            if (ddAttribute.Model.Name.Length > role.Length)
                            {
                                names.Add(ddAttribute.Model.Name);
                                names.Add(role);
                            }
                            else
                            {
                                names.Add(role);
                                names.Add(ddAttribute.Model.Name);
                            }
                        }
                    }
                    names.Add(ddAttribute.Model.Name);

                    // The value text is computed once and shared by every name of this attribute.
                    string value = ToCalculationString(ddAttribute, attribute);
                    // The placeholder for the n-th value is a marker character, n filler
                    // characters and another marker. The first value gets one filler and the third
                    // gets three, so no placeholder occurs inside another and each is restored
                    // only to its own value.
                    string token = "\u0002" + new string('\u0001', values.Count + 1) + "\u0002";
                    values.Add(value);
                    foreach (var name in names)
                    {
                        // An empty role, such as one left by a trailing semicolon, is skipped,
                        // because an empty pattern would match at every position.
                        if (string.IsNullOrEmpty(name))
                        {
                            continue;
                        }

                        // The quoted form is replaced before the bare form. Otherwise the bare
                        // replacement would leave stray quotes around the value. Names are escaped,
                        // so they match literally.
                        formula = ReplaceIgnoreCase(formula, string.Format(expression, Regex.Escape(name)), token);
                        formula = ReplaceIgnoreCase(formula, Regex.Escape(name), token);
                    }
                }

                // Each keyword is replaced in its quoted form first and then bare, as for
                // attribute names, and the match ignores case. CurrentDate and Now both become the
                // current time, converted to UTC by ToCalculationString.
                formula = ReplaceIgnoreCase(formula, string.Format(expression, "CurrentDate"), ToCalculationString(DateTime.Now));
                formula = ReplaceIgnoreCase(formula, "CurrentDate", ToCalculationString(DateTime.Now));
                formula = ReplaceIgnoreCase(formula, string.Format(expression, "Now"), ToCalculationString(DateTime.Now));
                formula = ReplaceIgnoreCase(formula, "Now", ToCalculationString(DateTime.Now));
                formula = ReplaceIgnoreCase(formula, string.Format(expression, "ServerLocale"), ServerLocale);
                formula = ReplaceIgnoreCase(formula, "ServerLocale", ServerLocale);

                // Placeholders are restored with a plain string replace, so value text goes in
                // literally and is not run through the keyword or regex steps.
                for (var i = 0; i < values.Count; i++)
                {
                    formula = formula.Replace("\u0002" + new string('\u0001', i + 1) + "\u0002", values[i]);
                }

                return CalculationEngine.Instance.Calculate(formula);
            }
            catch (Exception)
            {
                return 0d;
            }
        }

        /// <summary>
        /// Ignores the tag and delegates to the two-argument overload.
        /// </summary>
        public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr, string formatTag)
        {
            return this.Format (ddInfo, ddAttr);
        }

        private static string ReplaceIgnoreCase(string input, string pattern, string replacement)
        {
            // A regex is built per call. The replacement text is a regex replacement string, so
            // Format passes values in as placeholders and puts them back with a plain replace.
            var regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
            // Replaces every match, not just the first. An invalid pattern or a match that runs
            // past CMSConfigurationSettings.RegexTimeout throws, and Format turns that into 0.
            return regex.Replace(input, replacement);
        }

        protected string ToCalculationString(DateTime dateTime)
        {
            return ToCalculationString(dateTime, string.Empty);
        }

        /// <summary>
        /// Converts to UTC first. A local kind goes through DateTimeUtil.ToUtcDT, a kind that is
        /// neither local nor UTC goes through AsUtcDt, and a UTC kind is kept as it is. The text is
        /// then wrapped in double quotes, using customFormat when it is given.
        /// </summary>
        protected string ToCalculationString(DateTime dateTime, string customFormat)
        {
            string result = string.Empty;
            DateTime utcDateTime = dateTime;

            if (DateTimeUtil.IsLocalKind(dateTime))
            {
                utcDateTime = DateTimeUtil.ToUtcDT(dateTime);
            }
            else if (!DateTimeUtil.IsUtcKind(dateTime))
            {
                utcDateTime = DateTimeUtil.AsUtcDt(dateTime);
            }

            if (!string.IsNullOrEmpty(customFormat))
            {
                result = string.Format("\"{0}\"", utcDateTime.ToString(customFormat));
            }
            else
            {
                result = string.Format("\"{0}\"", DateTimeUtil.ToString(utcDateTime, false));
            }

            // Applies only when no custom format is given and the UTC value falls exactly at
            // midnight. In that case " 00:00:00" is inserted just before the closing quote.
            if (utcDateTime == utcDateTime.Date && !result.EndsWith(" 00:00:00") && string.IsNullOrWhiteSpace(customFormat))
            {
                result = result.Insert(result.Length - 1, " 00:00:00");
            }
            return result;
        }

        /// <summary>
        /// Picks the literal form by value type, in this order. A missing value gives the quoted
        /// default. A DateTime gives quoted UTC text, using the control's "dateformat" when set. A
        /// number or bool gives bare current-culture text, so true becomes True. An IInfo gives its
        /// quoted Name. Anything else gives quoted text passed through CalculationEngine.Prepare.
        /// </summary>
        protected string ToCalculationString(IDataDrivenAttribute ddAttribute, IAttribute attribute)
        {
            if (ddAttribute == null || ddAttribute.Value == null)
            {
                // The default comes from the formatter's attribute definition, not from the live
                // attribute. An empty default falls back to EMPTY_DEFAULT_STRING_VALUE.
                string defaultValue = attribute.Attributes.ContainsKey(DEFAULTVALUE) ? Convert.ToString(attribute.Attributes[DEFAULTVALUE]) : string.Empty;
                return string.Format("\"{0}\"", CalculationEngine.Prepare(!string.IsNullOrEmpty(defaultValue) ? defaultValue : EMPTY_DEFAULT_STRING_VALUE));
            }

            if (ddAttribute.Value is DateTime)
            {
                var uiControl = ddAttribute.Model.UiControl;
                string dateFormat = (uiControl != null && uiControl.Attributes != null && uiControl.Attributes.ContainsKey("dateformat"))
                    ? Convert.ToString(uiControl.Attributes["dateformat"]) : string.Empty;
                return ToCalculationString((DateTime)ddAttribute.Value, dateFormat);
            }

            if (IsNumber(ddAttribute.Value) || ddAttribute.Value is bool)
            {
                return string.Format("{0}", ddAttribute.Value);
            }

            if (ddAttribute.Value is IInfo)
            {
                return string.Format("\"{0}\"", (ddAttribute.Value as IInfo).Name);
            }

            return string.Format("\"{0}\"", CalculationEngine.Prepare(Convert.ToString(ddAttribute.Value)));
        }

        /// <summary>
        /// Longer words are replaced before the words they contain. LESSTHANOREQUALS runs before
        /// LESSTHAN and NOTEQUALS before EQUALS, so NOTEQUALS becomes &lt;&gt; rather than NOT=.
        /// String.Replace here is ordinal and case-sensitive.
        /// </summary>
        protected string PrepareFormula(string formula)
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
        /// True only for a non-null value that is a number, as IsNumber defines it, or a DateTime.
        /// A bool counts as false here.
        /// </summary>
        protected bool IsValidValue(IDataDrivenAttribute attribute)
        {
            if (attribute == null || attribute.Value == null)
            {
                return false;
            }
            return IsNumber(attribute.Value) || attribute.Value is DateTime;
        }

        /// <summary>
        /// Covers exactly the types listed. A byte or sbyte value is not among them, so
        /// ToCalculationString quotes it as text.
        /// </summary>
        private static bool IsNumber(object value)
        {
            return value is double || value is decimal || value is short || value is int || value is long
                || value is float || value is ushort || value is uint || value is ulong;
        }
    }
}
