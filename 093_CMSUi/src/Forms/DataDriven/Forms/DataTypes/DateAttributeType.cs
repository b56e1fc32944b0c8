/*
 * Describes a date field stored through the small-datetime factory and rendered by the date
 * renderer as nullable, using the "d MMMM yyyy" pattern. It puts an auto-populate property and a
 * separator ahead of the base property list. It offers seven default tags that share one formatter
 * and differ only in their format pattern. When the attribute being edited already names a SQL
 * factory class, that class takes precedence over the type's own.
 */
using CMS.Business.DataDriven;
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal class DateAttributeType : AAttributeType
    {
        public DateAttributeType() : base("Date")
        {
        }

        public override object SampleData
        {
            get
            {
                // Evaluated on each read, so the sample shows the current time whenever it is
                // requested.
                return DateTime.Now;
            }
        }

        public override String SqlClass
        {
            get
            {
                return "CMS.Business.DataDriven.Persistence.SmallDateTimeSqlTypeFactory,CMSDataDrivenServerLibrary";
            }
        }

        public override String UiClass
        {
            get
            {
                return "CMS.Ui.DataDriven.Render.DateTypeRenderer";
            }
        }

        public override Dictionary<String, string> UiClassAttributes
        {
            get
            {
                var attr = base.UiClassAttributes;
                // This .NET pattern gives the day without a leading zero, the full month name and
                // a four-digit year.
                attr["dateformat"] = "d MMMM yyyy";
                // Stored as a string because the attribute dictionary holds only strings.
                attr["nullable"] = "true";
                return attr;
            }
        }

        public override bool SupportsFormatting
        {
            get
            {
                return true;
            }
        }

        public override List<APropertyListItem> Properties
        {
            get
            {
                // The type-specific items come first, then a separator, then the full base list,
                // so the base items keep their usual relative order.
                var list = new List<APropertyListItem>()
                {
                    new AutoPopulateDateProperty(),
                    new SeparatorPropertyItem()
                };
                list.AddRange(base.Properties);

                return list;
            }
        }

        internal override IEnumerable<DisplayReplacement> GetDefaultTags(String text)
        {
            // Computed once and reused as the stem for every suffixed tag, so all seven share the
            // same base name.
            String tag = FormsDesignerHelper.SanitiseAndCamel(text);

            // Each Hashtable is copied from a one-entry dictionary holding the format key. Formats
            // in order: "d MMMM yyyy" full date, "dddd" full weekday name, "ddd" abbreviated
            // weekday, "dd" two-digit day, "MM" two-digit month, "MMMM" full month name, "yyyy"
            // four-digit year. A stem "startDate" gives tags "startDate", "startDateDayOfWeek",
            // "startDateDateDow", "startDateDayDD", "startDateMonthMM", "startDateMonthOfYear" and
            // "startDateYear".
            return new List<DisplayReplacement>()
            {
                new DisplayReplacement
                    (new ReplacementTag("CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary")
                    {
                        Tag = tag,
                        Attributes = new System.Collections.Hashtable(new Dictionary<string, string>()
                        {
                            { "format", "d MMMM yyyy" }
                        }),
                        UserDefined = true
                    }, this),
                new DisplayReplacement
                    (new ReplacementTag("CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary")
                    {
                        Tag = tag + "DayOfWeek",
                        Attributes = new System.Collections.Hashtable(new Dictionary<string, string>()
                        {
                            { "format", "dddd" }
                        }),
                        UserDefined = true
                    }, this),
                new DisplayReplacement
                    (new ReplacementTag("CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary")
                    {
                        Tag = tag + "DateDow",
                        Attributes = new System.Collections.Hashtable(new Dictionary<string, string>()
                        {
                            { "format", "ddd" }
                        }),
                        UserDefined = true
                    }, this),
                new DisplayReplacement
                    (new ReplacementTag("CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary"){
                        Tag = tag + "DayDD",
                        Attributes = new System.Collections.Hashtable(new Dictionary<string, string>()
                        {
                            { "format", "dd" }
                        }),
                        UserDefined = true
                    }, this),
                new DisplayReplacement
                    (new ReplacementTag("CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary")
                    {
                        Tag = tag + "MonthMM",
                        Attributes = new System.Collections.Hashtable(new Dictionary<string, string>()
                        {
                            { "format", "MM" }
                        }),
                        UserDefined = true
                    }, this),
                new DisplayReplacement
                    (new ReplacementTag("CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary")
                    {
                        Tag = tag + "MonthOfYear",
                        Attributes = new System.Collections.Hashtable(new Dictionary<string, string>()
                        {
                            { "format", "MMMM" }
                        }),
                        UserDefined = true
                    }, this),
                new DisplayReplacement
                    (new ReplacementTag("CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary")
                    {
                        Tag = tag + "Year",
                        Attributes = new System.Collections.Hashtable(new Dictionary<string, string>()
                        {
                            { "format", "yyyy" }
                        }),
                        UserDefined = true
                    }, this)
            };
        }

        /// <summary>
        /// The null checks run left to right and stop early. A null attribute, a null SqlClass, or
        /// a null or empty ClassName all fall through to the base, which returns the small-datetime
        /// factory name. Any other class name already on the attribute is returned unchanged.
        /// </summary>
        internal override String ToSqlClass(IDataDrivenAttributeModel attribute)
        {
            if (attribute != null && attribute.SqlClass != null 
                && !String.IsNullOrEmpty(attribute.SqlClass.ClassName))
            {
                return attribute.SqlClass.ClassName;
            }
            return base.ToSqlClass(attribute);
        }
    }
}
