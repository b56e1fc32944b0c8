/*
 * Holds where one document sits inside a brief and turns that into a map from angle-bracket
 * placeholder tags to replacement text. The map comes from Substitutes, which first adds sixteen
 * fixed tags built from the fields. If attribute info is given, it then adds one or more tags for
 * each attribute that has a value, through AddSubstitute. For date values, AddSubstitute also adds
 * one tag per date part.
 */
using CMS.Business.DataDriven;
using CMS.Business.Util;
using System;
using System.Collections.Generic;

namespace CMS
{
    /// <summary>
    /// To be able to save this class as JSON, fields inside have to be accessible
    /// Do not change field types or names, there are data dependencies!
    /// </summary>
    public class BriefDocument
    {
        /// <summary>
        /// Unset text fields hold an empty string and unset numbers hold -1, and Substitutes writes
        /// a -1 out as the text "-1".
        /// </summary>
        public string documentTitle = string.Empty;
        public int documentId = -1;
        public string documentNumber = string.Empty;
        public string documentDate = string.Empty;
        public string documentLetter = string.Empty;
        public int documentPageStart = -1;
        public int documentPageEnd = -1;
        public string documentSection = string.Empty;
        public string documentSectionLetter = string.Empty;
        public string documentSectionName = string.Empty;
        public string documentSectionNumber = string.Empty;
        public int documentSectionPageStart = -1;
        public int documentSectionPageEnd = -1;
        public int documentActualStartPage = -1;
        /// <summary>
        /// Builds a new dictionary on each call. Attribute tags are added after the fixed ones by
        /// indexer assignment, so an attribute whose tag matches a fixed key, such as
        /// "&lt;DocumentTitle&gt;", replaces the fixed value.
        /// </summary>
        public Dictionary<string, string> Substitutes(IDataDrivenInfo documentInfo)
        {
            Dictionary<string, string> substitutes = new Dictionary<string, string>()
            {
                {"<DocumentTitle>", documentTitle},
                {"<DocumentID>" ,documentId.ToString()},
                {"<DocumentNumber>" ,documentNumber},
                {"<DocumentLetter>" ,documentLetter},
                {"<DocumentPage>" , documentPageStart.ToString()},
                {"<DocumentPageStart>" , documentPageStart.ToString()},
                {"<DocumentPageEnd>" , documentPageEnd.ToString()},
                {"<DocumentPageCount>" ,(documentPageEnd - (documentPageStart - 1)).ToString() },
                {"<HeadingNumber>", documentSectionNumber},
                {"<HeadingName>", documentSectionName},
                {"<HeadingLetter>" ,documentSectionLetter},
                {"<DocumentHeadingNumber>" ,documentSectionNumber},
                {"<DocumentHeadingPage>" , documentSectionPageStart.ToString()},
                {"<DocumentHeadingPageStart>" , documentSectionPageStart.ToString()},
                {"<DocumentHeadingPageEnd>" , documentSectionPageEnd.ToString()},
                {"<DocumentDate>", documentDate },
            };
            // With no attribute info, only the sixteen fixed tags are returned.
            if (documentInfo != null)
                foreach (IDataDrivenAttribute attribute in documentInfo.Attributes)
                {
                    // An attribute with a null value adds no tag at all, not even an empty one.
                    if (attribute.Value == null)
                        continue;
                    // One attribute can be added under several tags, one per replacement with a
                    // non-blank Tag. The model name is used only when no replacement has such a
                    // tag.
                    bool anyReplacements = false;
                    foreach (IReplacementTag replacement in attribute.Model.Replacements.Values)
                        if (!String.IsNullOrWhiteSpace(replacement.Tag))
                        {
                            anyReplacements = true;
                            AddSubstitute(ref substitutes, attribute, replacement.Tag);
                        }
                    if (!anyReplacements)
                        AddSubstitute(ref substitutes, attribute, attribute.Model.Name);
                }

            return substitutes;
        }


        private void AddSubstitute(ref Dictionary<string, string> substitutes, IDataDrivenAttribute attribute, string tag)
        {
            // Each key gets a "Document" prefix unless the tag already starts with it, so the tags
            // "Date" and "DocumentDate" both give keys such as "<DocumentDateYear>".
            if (attribute.Value is DateTime)
            {
                DateTime date = (DateTime)attribute.Value;
                substitutes[$"<{(tag.StartsWith("Document") ? "" : "Document")}{tag}DayOfWeek>"] = Convert.ToString(date.Day);
                substitutes[$"<{(tag.StartsWith("Document") ? "" : "Document")}{tag}MonthOfYear>"] = Convert.ToString(date.Month);
                // The time text uses the format that DateTimeUtil returns for the source modified
                // pattern, not a fixed format string.
                substitutes[$"<{(tag.StartsWith("Document") ? "" : "Document")}{tag}Time>"] = date.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.SourceModifiedDateTimeFormat));
                // "dddd" and "MMMM" give the full day and month names in the current culture, so
                // the output changes with the thread's culture.
                substitutes[$"<{(tag.StartsWith("Document") ? "" : "Document")}{tag}Day>"] = date.ToString("dddd");
                substitutes[$"<{(tag.StartsWith("Document") ? "" : "Document")}{tag}DayDD>"] = date.ToString("dd");
                substitutes[$"<{(tag.StartsWith("Document") ? "" : "Document")}{tag}Month>"] = date.ToString("MMMM");
                substitutes[$"<{(tag.StartsWith("Document") ? "" : "Document")}{tag}MonthMM>"] = date.ToString("MM");
                substitutes[$"<{(tag.StartsWith("Document") ? "" : "Document")}{tag}Year>"] = date.ToString("yyyy");
                substitutes[$"<{(tag.StartsWith("Document") ? "" : "Document")}{tag}YearYY>"] = date.ToString("yy");
            }
            // The plain tag is set for every value type, and for dates it is set after the
            // date-part tags.
            substitutes[$"<{(tag.StartsWith("Document") ? "" : "Document")}{tag}>"] = EntityUtil.ToDisplayValue(attribute);
        }

        public BriefDocument() : this(string.Empty, -1, string.Empty, string.Empty, -1, -1, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, -1, -1, -1) { }
        /// <summary>
        /// The date parameter comes after the page range, not in the order the fields are declared,
        /// so positional callers must follow this order.
        /// </summary>
        public BriefDocument(string title, int id,string number, string letter,int pageStart,int pageEnd, string documentDate, string section, string sectionLetter, string sectionName, string sectionNumber, int sectionPageStart, int sectionPageEnd, int actualStartPage)
        {
            documentTitle = title;
            documentId = id;
            documentNumber = number;
            documentLetter = letter;
            documentPageStart = pageStart;
            documentPageEnd = pageEnd;
            // "this." is needed here because the parameter has the same name as the field, and
            // without it the field would stay empty.
            this.documentDate = documentDate;
            documentSection = section;
            documentSectionLetter = sectionLetter;
            documentSectionName = sectionName;
            documentSectionNumber = sectionNumber;
            documentSectionPageStart = sectionPageStart;
            documentSectionPageEnd = sectionPageEnd;
            documentActualStartPage = actualStartPage;
        }
    }
}
