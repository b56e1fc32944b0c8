/*
 * Holds fixed style names for a brief's table of contents and for headings at levels 1 to 5, plus
 * one error message. As static readonly fields, these values are read at run time, so other
 * assemblies do not compile them in as constants.
 */
namespace CMS.Business.Brief
{
    public static class BriefStyles
    {
        public static readonly string STYLE_BRIEF_TOC = "BriefToC";
        /// <summary>
        /// A user-facing message text, not a style name, kept with the style names.
        /// </summary>
        public static readonly string BRIEF_CREATION_ERROR = "The creation of the brief failed for an internal reason";

        /// <summary>
        /// The values in each group of five differ only in the trailing digit, 1 to 5.
        /// </summary>
        public static readonly string STYLE_BRIEF_HEADING_LVL_1 = "BriefHeadingLevel1";
        public static readonly string STYLE_BRIEF_HEADING_LVL_2 = "BriefHeadingLevel2";
        public static readonly string STYLE_BRIEF_HEADING_LVL_3 = "BriefHeadingLevel3";
        public static readonly string STYLE_BRIEF_HEADING_LVL_4 = "BriefHeadingLevel4";
        public static readonly string STYLE_BRIEF_HEADING_LVL_5 = "BriefHeadingLevel5";

        /// <summary>
        /// Each hidden brief name is the visible brief name from above with "Hidden" in front.
        /// </summary>
        public static readonly string STYLE_HIDDEN_BRIEF_HEADING_LVL_1 = "HiddenBriefHeadingLevel1";
        public static readonly string STYLE_HIDDEN_BRIEF_HEADING_LVL_2 = "HiddenBriefHeadingLevel2";
        public static readonly string STYLE_HIDDEN_BRIEF_HEADING_LVL_3 = "HiddenBriefHeadingLevel3";
        public static readonly string STYLE_HIDDEN_BRIEF_HEADING_LVL_4 = "HiddenBriefHeadingLevel4";
        public static readonly string STYLE_HIDDEN_BRIEF_HEADING_LVL_5 = "HiddenBriefHeadingLevel5";

        /// <summary>
        /// Each hidden document name is the matching visible document name below with "Hidden" in
        /// front.
        /// </summary>
        public static readonly string STYLE_HIDDEN_DOC_HEADING_LVL_1 = "HiddenDOCHeadingLevel1";
        public static readonly string STYLE_HIDDEN_DOC_HEADING_LVL_2 = "HiddenDOCHeadingLevel2";
        public static readonly string STYLE_HIDDEN_DOC_HEADING_LVL_3 = "HiddenDOCHeadingLevel3";
        public static readonly string STYLE_HIDDEN_DOC_HEADING_LVL_4 = "HiddenDOCHeadingLevel4";
        public static readonly string STYLE_HIDDEN_DOC_HEADING_LVL_5 = "HiddenDOCHeadingLevel5";

        /// <summary>
        /// The visible document heading names use "DOC" where the brief names use "Brief".
        /// </summary>
        public static readonly string STYLE_DOC_HEADING_LVL_1 = "DOCHeadingLevel1";
        public static readonly string STYLE_DOC_HEADING_LVL_2 = "DOCHeadingLevel2";
        public static readonly string STYLE_DOC_HEADING_LVL_3 = "DOCHeadingLevel3";
        public static readonly string STYLE_DOC_HEADING_LVL_4 = "DOCHeadingLevel4";
        public static readonly string STYLE_DOC_HEADING_LVL_5 = "DOCHeadingLevel5";
    }
}
