/*
 * Builds schema field definitions for five field kinds: date, string, memo, one-to-many and
 * one-to-one. Each builder is a SchemaUpdateDefinition subclass. Its constructor first passes the
 * model name, field name, optional tag name and summary flag to the base constructor, then fills
 * in the base's UI renderer class, SQL type factory class, SQL size and either tag replacements or
 * field attributes. All classes are named by string, some in "Type, Assembly" form, so nothing is
 * loaded or checked here and a misspelt name compiles without error. The builders keep no state of
 * their own beyond the base properties they set.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Gives a date field seventeen tag replacements, all formatted by DateTimeTagFormatter with
    /// different formats, plus a date renderer and a small-datetime SQL factory.
    /// </summary>
    [Serializable]
    public class DateDefinitionBuilder : SchemaUpdateDefinition
    {
        /// <summary>
        /// tagName and summaryDisplay are optional and go to the base constructor unchanged;
        /// tagName also chooses the replacement prefix below.
        /// </summary>
        public DateDefinitionBuilder(string modelName, string fieldName, string tagName = null, bool summaryDisplay = false)
            : base(modelName, fieldName, tagName, summaryDisplay)
        {
            // A non-empty tagName wins over fieldName, and only spaces are removed. For example,
            // fieldName "Start Date" with no tag gives "StartDate", while tagName "Event Day"
            // gives "EventDay". An empty tag with a null fieldName throws here.
            string prefix = string.IsNullOrEmpty(tagName) ? fieldName.Replace(" ", "") : tagName.Replace(" ", "");
            // Replaces the whole list, so any replacements the base set are dropped. Each tag is
            // the prefix plus a fixed suffix, except one entry that is the bare prefix. With
            // prefix "StartDate" the tags are "StartDateSuffix", "StartDateShort", "StartDate",
            // "StartDateDayOfWeek" and so on.
            this.Replacements = new List<SchemaReplacement>
                                    {
                                        new SchemaReplacement(prefix + "Suffix")
                                            {
                                                // Every entry uses the same formatter class; only
                                                // "format" differs. "%d" is the .NET custom
                                                // day-of-month without a leading zero: the % lets a
                                                // single "d" act as a custom specifier rather than
                                                // the short-date pattern. So day 5 gives "5" for the
                                                // Suffix tag but "05" for DayDD's "dd". "dddd" and
                                                // "ddd" give the full and abbreviated weekday, and
                                                // "MMMM" the full month name. The
                                                // DayFirstDigit-style values are not .NET patterns
                                                // and are passed through for the formatter class to
                                                // interpret.
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "%d"}
                                                                 }
                                            },
                                        new SchemaReplacement(prefix + "Short")
                                            {
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "dd/MM/yyyy"}
                                                                 }
                                            },
                                        new SchemaReplacement(prefix)
                                            {
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "d MMMM yyyy"}
                                                                 }
                                            },
                                        new SchemaReplacement(prefix + "DayOfWeek")
                                            {
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "dddd"}
                                                                 }
                                            },
                                        new SchemaReplacement(prefix + "DateDoW")
                                            {
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "ddd"}
                                                                 }
                                            },
                                        new SchemaReplacement(prefix + "DayDD")
                                            {
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "dd"}
                                                                 }
                                            },
                                        new SchemaReplacement(prefix + "MonthMM")
                                            {
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "MM"}
                                                                 }
                                            },
                                        new SchemaReplacement(prefix + "MonthOfYear")
                                            {
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "MMMM"}
                                                                 }
                                            },
                                        new SchemaReplacement(prefix + "Year")
                                            {
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "yyyy"}
                                                                 }
                                            },
                                        new SchemaReplacement(prefix + "DayFirstDigit")
                                            {
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "DayFirstDigit"}
                                                                 }
                                            },
                                        new SchemaReplacement(prefix + "DaySecondDigit")
                                            {
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "DaySecondDigit"}
                                                                 }
                                            },
                                        new SchemaReplacement(prefix + "MonthFirstDigit")
                                            {
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "MonthFirstDigit"}
                                                                 }
                                            },
                                        new SchemaReplacement(prefix + "MonthSecondDigit")
                                            {
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "MonthSecondDigit"}
                                                                 }
                                            },
                                        new SchemaReplacement(prefix + "YearFirstDigit")
                                            {
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "YearFirstDigit"}
                                                                 }
                                            },
                                        new SchemaReplacement(prefix + "YearSecondDigit")
                                            {
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "YearSecondDigit"}
                                                                 }
                                            },
                                        new SchemaReplacement(prefix + "YearThirdDigit")
                                            {
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "YearThirdDigit"}
                                                                 }
                                            },
                                        new SchemaReplacement(prefix + "YearFourthDigit")
                                            {
                                                Attributes = new Dictionary<string, string>
                                                                 {
                                                                     {"class", "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"},
                                                                     {"format", "YearFourthDigit"}
                                                                 }
                                            }
                                    };

            // The renderer name has no assembly part. Its dateformat matches the bare-prefix tag's
            // "d MMMM yyyy", and all attribute values, including nullable, are strings.
            this.UiClass = new SchemaClass("CMS.Ui.DataDriven.Render.DateTypeRenderer")
                               {
                                   Attributes = new Dictionary<string, string>
                                                    {
                                                        {"dateformat", "d MMMM yyyy"},
                                                        {"nullable", "true"},
                                                    }
                               };

            // The SQL factory is named with its assembly after the comma, unlike the renderer
            // above.
            this.SqlClass = new SchemaClass("CMS.Business.DataDriven.Persistence.SmallDateTimeSqlTypeFactory,CMSDataDrivenServerLibrary");

            // Empty for dates; the string and memo builders set "1000" and "4000" instead.
            this.SqlSize = "";
        }
    }

    /// <summary>
    /// Sets no replacements or field attributes, only the renderer, the SQL factory and a size.
    /// </summary>
    [Serializable]
    public class StringDefinitionBuilder : SchemaUpdateDefinition
    {
        public StringDefinitionBuilder(string modelName, string fieldName, string tagName = null, bool summaryDisplay = false)
            : base(modelName, fieldName, tagName, summaryDisplay)
        {
            this.UiClass = new SchemaClass("CMS.Ui.DataDriven.Render.StringTypeRenderer");
            // String and memo fields share this factory and differ only in renderer and SqlSize.
            this.SqlClass = new SchemaClass("CMS.Business.DataDriven.Persistence.StringSqlTypeFactory,CMSDataDrivenServerLibrary");

            // The size is kept as a string; turning it into a number is left to whatever reads it.
            this.SqlSize = "1000";
        }
    }

    /// <summary>
    /// A longer text field: same SQL factory as strings but a memo renderer and a larger size.
    /// </summary>
    [Serializable]
    public class MemoDefinitionBuilder : SchemaUpdateDefinition
    {
        public MemoDefinitionBuilder(string modelName, string fieldName, string tagName = null, bool summaryDisplay = false)
            : base(modelName, fieldName, tagName, summaryDisplay)
        {
            this.UiClass = new SchemaClass("CMS.Ui.DataDriven.Render.MemoTypeRenderer");
            this.SqlClass = new SchemaClass("CMS.Business.DataDriven.Persistence.StringSqlTypeFactory,CMSDataDrivenServerLibrary");

            // Four times the string builder's "1000".
            this.SqlSize = "4000";
        }
    }

    /// <summary>
    /// A field that holds a collection of child-model records. No SqlSize or replacements are set
    /// here, so the base values stay.
    /// </summary>
    [Serializable]
    public class OneToManyDefinitionBuilder : SchemaUpdateDefinition
    {
        /// <summary>
        /// childModelName goes into the "model" attribute of both the renderer and the SQL factory,
        /// so both point at the same child model.
        /// </summary>
        public OneToManyDefinitionBuilder(string modelName, string fieldName, string childModelName, string tagName = null, bool summaryDisplay = false)
            : base(modelName, fieldName, tagName, summaryDisplay)
        {
            // Flags the field as one-to-many; the one-to-one builder does not add this key.
            this.FieldAttributes.Add("onetomany", "true");
            this.FieldAttributes.Add("passthrough.prefix", "true");
            this.FieldAttributes.Add("replacementordinalalignment", "none");
            // Reads the base's FieldRole, which is already set because the base constructor runs
            // before this body.
            this.FieldAttributes.Add("collection.name", FieldRole);

            // The renderer lives in a separate assembly named after the type's own "Type,
            // Assembly" suffix.
            this.UiClass = new SchemaClass("CMS.Ui.DataDriven.Render.OneToManyListViewTypeRenderer,CMSOneToManyRendererLibrary")
            {
                Attributes = new Dictionary<string, string>
                                                    {
                                                        {"model", childModelName}
                                                    }
            };

            // Marks the factory as a singleton for the child model, as the one-to-one builder also
            // does.
            this.SqlClass = new SchemaClass("CMS.Business.DataDriven.Persistence.OneToManySqlTypeFactory,CMSOneToManyServerLibrary")
            {
                Attributes = new Dictionary<string, string>
                {
                    {"model", childModelName},
                    {"singleton", "true"},
                }
            };
        }
    }

    /// <summary>
    /// Links a field to a child model without the onetomany flag; it adds an inherited-prefix flag
    /// and a manytomany factory attribute instead.
    /// </summary>
    [Serializable]
    public class OneToOneDefinitionBuilder : SchemaUpdateDefinition
    {
        public OneToOneDefinitionBuilder(string modelName, string fieldName, string childModelName, string tagName = null, bool summaryDisplay = false)
            : base(modelName, fieldName, tagName, summaryDisplay)
        {

            // Both prefix flags are set, while the one-to-many builder sets only
            // passthrough.prefix.
            this.FieldAttributes.Add("passthrough.prefix", "true");
            this.FieldAttributes.Add("inherited.prefix.start", "true");

            this.UiClass = new SchemaClass("CMS.Business.DataDriven.Persistence.OneToManySqlTypeFactory,CMSOneToManyServerLibrary")
            {
                Attributes = new Dictionary<string, string>
                {
                    {"model", childModelName}
                }
            };

            // Same factory and attributes as one-to-many, plus "manytomany" set to "true".
            this.SqlClass = new SchemaClass("CMS.Business.DataDriven.Persistence.OneToManySqlTypeFactory,CMSOneToManyServerLibrary")
            {
                Attributes = new Dictionary<string, string>
                {
                    {"model", childModelName},
                    {"singleton", "true"},
                    {"manytomany", "true"},
                }
            };
        }
    }
}
