/*
 * Holds fixed text for building a brief: style names for a table of contents and for heading
 * levels 1 to 5 in four families (brief, hidden brief, document, hidden document), plus one
 * failure message.
 */
using System;

namespace CMS.Business.Brief
{
    /// <summary>
    /// As static readonly fields rather than const, these values are read at run time, so they
    /// cannot serve as switch case labels or attribute arguments.
    /// </summary>
    public static class BriefStyles
    {
        
        #region Styles
        public static readonly String STYLE_BRIEF_TOC = "BriefToC";
        /// <summary>
        /// Message text, not a style name, though it sits in the Styles region.
        /// </summary>
        public static readonly String BRIEF_CREATION_ERROR = "The creation of the brief failed for an internal reason";

        public static readonly String STYLE_BRIEF_HEADING_LVL_1 = "BriefHeadingLevel1";
        public static readonly String STYLE_BRIEF_HEADING_LVL_2 = "BriefHeadingLevel2";
        public static readonly String STYLE_BRIEF_HEADING_LVL_3 = "BriefHeadingLevel3";
        public static readonly String STYLE_BRIEF_HEADING_LVL_4 = "BriefHeadingLevel4";
        public static readonly String STYLE_BRIEF_HEADING_LVL_5 = "BriefHeadingLevel5";

        /// <summary>
        /// Each hidden name is its visible counterpart prefixed with "Hidden", e.g.
        /// "BriefHeadingLevel2" becomes "HiddenBriefHeadingLevel2".
        /// </summary>
        public static readonly String STYLE_HIDDEN_BRIEF_HEADING_LVL_1 = "HiddenBriefHeadingLevel1";
        public static readonly String STYLE_HIDDEN_BRIEF_HEADING_LVL_2 = "HiddenBriefHeadingLevel2";
        public static readonly String STYLE_HIDDEN_BRIEF_HEADING_LVL_3 = "HiddenBriefHeadingLevel3";
        public static readonly String STYLE_HIDDEN_BRIEF_HEADING_LVL_4 = "HiddenBriefHeadingLevel4";
        public static readonly String STYLE_HIDDEN_BRIEF_HEADING_LVL_5 = "HiddenBriefHeadingLevel5";

        /// <summary>
        /// These values spell "DOC" in upper case, so exact name comparisons must keep that casing.
        /// </summary>
        public static readonly String STYLE_HIDDEN_DOC_HEADING_LVL_1 = "HiddenDOCHeadingLevel1";
        public static readonly String STYLE_HIDDEN_DOC_HEADING_LVL_2 = "HiddenDOCHeadingLevel2";
        public static readonly String STYLE_HIDDEN_DOC_HEADING_LVL_3 = "HiddenDOCHeadingLevel3";
        public static readonly String STYLE_HIDDEN_DOC_HEADING_LVL_4 = "HiddenDOCHeadingLevel4";
        public static readonly String STYLE_HIDDEN_DOC_HEADING_LVL_5 = "HiddenDOCHeadingLevel5";

        public static readonly String STYLE_DOC_HEADING_LVL_1 = "DOCHeadingLevel1";
        public static readonly String STYLE_DOC_HEADING_LVL_2 = "DOCHeadingLevel2";
        public static readonly String STYLE_DOC_HEADING_LVL_3 = "DOCHeadingLevel3";
        public static readonly String STYLE_DOC_HEADING_LVL_4 = "DOCHeadingLevel4";
        public static readonly String STYLE_DOC_HEADING_LVL_5 = "DOCHeadingLevel5";

        #endregion Styles
    }
}
