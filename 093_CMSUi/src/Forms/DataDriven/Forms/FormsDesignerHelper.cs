/*
 * DisplayReplacement wraps an IReplacementTag so the designer can show and edit its tag, formatter
 * class, "format" attribute and a formatted sample, with every edit written straight into the
 * wrapped tag. FormsDesignerHelper is a set of static helpers for the forms designer. It builds
 * the list of attribute types the field editor offers and loads formatter plugins through
 * PluginManager. It also resolves an attribute's type name, turns free text into a
 * letters-and-digits name, and tests whether an attribute is protected or read-only.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Plugin;
using CMS.Ui.Forms.DataDriven.Forms.DataTypes;

namespace CMS.Ui.Forms.DataDriven.Forms {
    /// <summary>
    ///  Temporary holder of a replacement tag, for display and editing purposes
    /// </summary>
    internal class DisplayReplacement {

        /// <summary>
        /// Attribute type whose SampleData feeds Sample; stays null after the parameterless
        /// constructor, which Sample allows for.
        /// </summary>
        public AAttributeType AttType;
        public string Warning = string.Empty;

        /// <summary>
        /// Keeps a reference to the given tag rather than a copy, so the property setters below
        /// change the caller's tag.
        /// </summary>
        public DisplayReplacement(IReplacementTag replacement, AAttributeType selectedAttributeType) {
            _replacement = replacement;
            AttType = selectedAttributeType;
            this.UserDefined = replacement.UserDefined;
        }

        public DisplayReplacement() {
            _replacement = new ReplacementTag();
        }

        public IReplacementTag Replacement {
            get {
                return this._replacement;
            }
        }

        private IReplacementTag _replacement;

        public string Tag {
            get { return _replacement.Tag; }
            set { _replacement.Tag = value; }
        }

        /// <summary>
        /// The setter stores a formatter named "String" as an empty class name. Any other formatter
        /// is stored by its assembly-qualified name cut to the first two comma-separated parts. For
        /// example, "Ns.Fmt, Asm, Version=..., Culture=..., PublicKeyToken=..." becomes "Ns.Fmt" +
        /// ", " + " Asm", because the part after the first comma keeps its leading space. A null
        /// value throws when FriendlyName is read.
        /// </summary>
        public IReplacementFormatter Type {
            get {
                return _replacement.GetReplacementFormatter();
            }
            set {
                if (value.FriendlyName == "String")
                    _replacement.ClassName = string.Empty;
                else {
                    string[] assembies = value.GetType().AssemblyQualifiedName.Split(',');
                    if (assembies.Length > 2) {
                        _replacement.ClassName = assembies[0] + ", " + assembies[1];
                    } else {
                        _replacement.ClassName = value.GetType().AssemblyQualifiedName;
                    }
                }
            }

        }

        /// <summary>
        /// The format lives in the tag's Attributes under the key "format"; a missing key reads as
        /// an empty string.
        /// </summary>
        public string Format {
            get {
                return _replacement.Attributes.Contains("format") ? _replacement.Attributes["format"].ToString() : string.Empty;
            }
            set {
                _replacement.Attributes["format"] = value;
            }
        }

        /// <summary>
        /// Renders the attribute type's sample data through the current formatter under the tag
        /// name "sample". Any exception from the formatter is shown as "Incorrect format". With no
        /// formatter it shows the raw sample data, and with neither formatter nor type it shows an
        /// empty string.
        /// </summary>
        public string Sample {
            get {
                if (Type != null) {
                    try {
                        return Type.FormatReplacement("sample", new DataDrivenAttribute() { Value = AttType?.SampleData ?? String.Empty });
                    } catch {
                        return "Incorrect format";
                    }
                } else if (AttType != null) {
                    return AttType.SampleData.ToString();
                } else return string.Empty;
            }
        }

        public string Class {
            get {
                return _replacement.ClassName;
            }
        }

        public bool UserDefined {
            get {
                return _replacement.UserDefined;
            }
            set {
                _replacement.UserDefined = value;
            }
        }

        /// <summary>
        /// Combines Tag and Class with seed 23 and multiplier 13. A null Tag is skipped, giving 23
        /// * 13 + the class hash, and a null Class hashes as the text "string".
        /// </summary>
        public override int GetHashCode() {
            int hash = 23;
            if (this.Tag != null) {
                hash = hash * 13 + Tag.GetHashCode();
            }

            hash = hash * 13 + (this.Class?.GetHashCode() ?? ("string".GetHashCode()));

            return hash;
        }


    }

    /// <summary>
    /// Helper functions for the DataDrivenFormsDesignerControl
    /// </summary>
    public static class FormsDesignerHelper {
        internal static readonly string[] PROTECTED_ATTRIBUTE_NAMES = new string[] {
            "Client"
        };

        internal static readonly string[] SYSTEM_MODELS = new string[]{
            KnownDataDrivenEntities.CONTACT_CONTEXT, 
            KnownDataDrivenEntities.DIVISION, 
            KnownDataDrivenEntities.DOCUMENT, 
            KnownDataDrivenEntities.DOCUMENT_SHORTCUT, 
            KnownDataDrivenEntities.MONITORED_DOCUMENT, 
            KnownDataDrivenEntities.ENTITY_CONTEXT,
            KnownDataDrivenEntities.FIRM, 
            KnownDataDrivenEntities.FOLDER, 
            KnownDataDrivenEntities.LIBRARY, 
            KnownDataDrivenEntities.USER,
            KnownDataDrivenEntities.MONITORED_DOCUMENT,
        };

        internal static readonly string[] RESTRICTED_MODELS = new string[]{
                        KnownDataDrivenEntities._BLANK,
                        KnownDataDrivenEntities.BASE,
                        KnownDataDrivenEntities.CASE,
                        KnownDataDrivenEntities.BOOKLET,
                        KnownDataDrivenEntities.LIBRARY,
                        KnownDataDrivenEntities.FOLDER,
                        KnownDataDrivenEntities.DOCUMENT,
                        KnownDataDrivenEntities.DOCUMENT_SHORTCUT,
                        KnownDataDrivenEntities.TIMESHEET,
                        KnownDataDrivenEntities.ATTRIBUTE_MONITOR
        };

        /// <summary>
        /// Builds fresh instances on every call, in a fixed order. GetAttributeTypeName tests
        /// IsType in this order, so the first type that accepts a value wins. The form-taking types
        /// are built with a null form there.
        /// </summary>
        internal static List<AAttributeType> GetAttributeTypes(FieldEditForm form) {
            return new List<AAttributeType> { 
                new TextAttributeType(),
                new DateAttributeType(),
                new TimeAttributeType(),
                new ListAttributeType(form),
                new UserAttributeType(),
                new MemoAttributeType(),
                new SpinAttributeType(),
                new NumberAttributeType(),
                new DecimalAttributeType(form),
                new CurrencyAttributeType(),
                new PercentageAttributeType(),
                new SectionAttributeType(),
                new SectionLineAttributeType(),
                new CheckboxAttributeType(),
                new YesNoCheckboxAttributeType(),
                new EntityAttributeType(form),
                new CollectionAttributeType(form),
                new OneItemCollectionAttributeType(form),
                new DocumentAttributeType(),
                new HyperlinkAttributeType(form)
            };
        }

        /// <summary>
        /// Each call creates a new PluginManager and casts every plugin implementing
        /// IReplacementFormatter; GetCalculationFormatters does the same for
        /// IAttributeCalculationFormatter.
        /// </summary>
        public static List<IReplacementFormatter> GetITagFormatters() {
            return (from f in new PluginManager { PluginType = typeof(IReplacementFormatter), InterfacePlugin = true }.GetPlugins().Cast<IReplacementFormatter>() select f).ToList();
        }

        public static List<IAttributeCalculationFormatter> GetCalculationFormatters() {
            return (from f in new PluginManager { PluginType = typeof(IAttributeCalculationFormatter), InterfacePlugin = true }.GetPlugins().Cast<IAttributeCalculationFormatter>() select f).ToList();
        }

        /// <summary>
        /// If no known type accepts the type string and model, and att is given, it falls back to
        /// OtherAttributeType built from the SQL class name, SQL size and UI control class name,
        /// with null names becoming empty. With no match and a null att, the result is an empty
        /// string.
        /// </summary>
        public static string GetAttributeTypeName(string type, IDataDrivenAttributeModel att) {
            var a = GetAttributeTypes(null).FirstOrDefault(at => at.IsType(type, att));
            if (a == null) {
                if (att != null)
                    a = new OtherAttributeType(att.SqlClass?.ClassName ?? string.Empty, att.SqlSize, att.UiControl?.ClassName ?? string.Empty);
            }
            return a?.Name ?? string.Empty;
        }

        /// <summary>
        /// Lowercases first so ToTitleCase also rewrites all-caps words, then applies en-US title
        /// casing and removes spaces: "first NAME here" becomes "First Name Here" and then
        /// "FirstNameHere". A null input throws.
        /// </summary>
        public static string ConvertToCamelCase(string tagText) {
            var cultureInfo = new CultureInfo("en-US", false);
            return cultureInfo.TextInfo.ToTitleCase(tagText.ToLowerInvariant()).Replace(" ", string.Empty);
        }

        /// <summary>
        /// Keeps every Unicode letter or digit and drops everything else, so "First-Name_2" gives
        /// "FirstName2" and an empty input gives an empty string.
        /// </summary>
        public static string SanitiseStringToLettersAndNumbersOnly(string attributeName) {
            StringBuilder sb = new StringBuilder();

            foreach (var c in attributeName) {
                if (char.IsLetter(c) || char.IsNumber(c)) {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Casing must come first because it relies on spaces as word breaks. "case ref no."
        /// becomes "CaseRefNo." and then "CaseRefNo", whereas stripping first would give
        /// "Caserefno".
        /// </summary>
        internal static string SanitiseAndCamel(string tagText) {
            tagText = ConvertToCamelCase(tagText);
            return SanitiseStringToLettersAndNumbersOnly(tagText);
        }


        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is three alternatives. An attribute is
        /// protected if its "designer.protected" value equals "True", ignoring case. It is also
        /// protected if the model is a case model and the name is in ProtectedCaseAttributeNames,
        /// or if the model name is CLIENT, ignoring case, and the name is in
        /// ProtectedClientAttributeNames. A null model or attribute gives false.
        /// </summary>
        internal static bool IsAttributeProtected(IDataDrivenModel model, IDataDrivenAttributeModel attribute) {
            var ret = model != null && attribute != null && (attribute.Attributes.ContainsKey("designer.protected") && String.Compare(attribute.Attributes["designer.protected"], Boolean.TrueString, true) == 0 || model is IDataDrivenCaseModel && EntityUtil.ProtectedCaseAttributeNames.Contains(attribute.Name) || string.Compare(model.ModelName, KnownDataDrivenEntities.CLIENT, true) == 0 && EntityUtil.ProtectedClientAttributeNames.Contains(attribute.Name));
            return ret;
        }

        /// <summary>
        /// Read-only depends only on the "formsdesigner.readonly" value equalling "True", ignoring
        /// case; no name lists are checked, and a null model or attribute gives false.
        /// </summary>
        internal static bool IsAttributeReadOnly(IDataDrivenModel model, IDataDrivenAttributeModel attribute) {
            var ret = model != null && attribute != null && (attribute.Attributes.ContainsKey("formsdesigner.readonly") && string.Compare(attribute.Attributes["formsdesigner.readonly"], Boolean.TrueString, true) == 0);
            return ret;
        }
    }
}
