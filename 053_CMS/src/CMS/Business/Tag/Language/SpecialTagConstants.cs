/*
 * Holds the shared literals of the tag language: the angle-bracket delimiters, colon-suffixed
 * prefixes that mark special tags such as images, checkboxes and letterhead headers and footers,
 * quote-character sets, placeholder markers, a configuration key, and regular-expression
 * fragments. Several patterns carry {0} to {3} placeholders and must go through string.Format
 * before being used as a regex.
 */
using CMS.Business.Util;
namespace CMS.Business.Tag.Language
{
	public class SpecialTagConstants
	{
		public SpecialTagConstants()
		{
		}

		public static char COLON = ':';
		public static string OPENING = "<";
		public static string CLOSING = ">";
		public static string INLINE_OPENING = "'";
		public static string INLINE_CLOSING = "'";
		public static string SPECIAL_OPENING = "<:";
		public static string BARCODE = "barcode:";
		public static string DOCUMENT = "document:";
		public static string IMAGE = "image:";
		public static string CHECKBOX = "checkbox:";
		public static string LETTERHEAD = "letterhead:";
		public static string HEADER = "header:";
		public static string FIRSTPAGEHEADER = "firstpageheader:";
		public static string FIRSTPAGEHEADERFOOTER = "firstpageheaderfooter:";
		public static string FOLLOWONHEADER = "followonheader:";
		public static string FOLLOWONHEADERFOOTER = "followonheaderfooter:";
		public static string ODDHEADER = "oddheader:";
		public static string ODDHEADERFOOTER = "oddheaderfooter:";
		public static string EVENHEADER = "evenheader:";
		public static string EVENHEADERFOOTER = "evenheaderfooter:";
		public static string FOOTER = "footer:";
		public static string FIRSTPAGEFOOTER = "firstpagefooter:";
		public static string FOLLOWONFOOTER = "followonfooter:";
		public static string ODDFOOTER = "oddfooter:";
		public static string EVENFOOTER = "evenfooter:";
		public static readonly string QUESTION = ":question";
		public static readonly string ANSWER = "answer";
		/// <summary>
		/// Matches the word noline framed on each side by either two hyphens or an em dash, and the
		/// two sides may differ.
		/// </summary>
		public static string NOLINE = "(--|—)noline(--|—)";
		public static string EXCEL_EMPTY_STRING = "\"\"";
		/// <summary>
		/// Lazy capture of lowercase letters, digits, spaces and $ , \ [ ] _ - . : &amp; %; the
		/// backslashes are doubled twice, once for the C# literal and once for the regex escape.
		/// </summary>
		public static readonly string DEFAULT_EXPRESSION_TEXT = "([a-z0-9 $,\\\\\\[\\]_\\-\\.:&%]+?)";
		public static readonly string DEFAULT_LITERIALIZE_EXPRESSION_END_TEXT = "( +[a-z0-9 $,\\\\\\[\\]_\\.:]+?)?";
		public static readonly string DEFAULT_LITERIALIZE_EXPRESSION_START_TEXT = "([a-z0-9]+:)?";
		public static readonly string FORMAT_EXPRESSION = @"format\[([a-z0-9 _\.:]+?)\]";
		/// <summary>
		/// Static initializers run in textual order, so DEFAULT_EXPRESSION_TEXT must stay declared
		/// above this field. The first string.Format inserts that expression for {0} and turns each
		/// {{0}} into a literal {0}, leaving bracketed {0} sets for a later Format to fill. The
		/// pattern matches comparisons, optionally joined by AND/OR and parentheses, ending in a
		/// question mark.
		/// </summary>
		public static readonly string FORMULA_FORMAT = string.Format(@"(((AND|OR)? *\()? *([{{0}}]?{0}+[{{0}}]?) *(>=|<=|<>|=|<|>| contains ) *([{{0}}].*?[{{0}}]|([{{0}}]?[0-9a-z][{{0}}]?|[\.,$-])+) *,? *)+ *([ \)])* *\?", DEFAULT_EXPRESSION_TEXT);
		public static readonly string WHERE_EXPRESSION = @"where\[.*]";
		public static readonly string ALIAS_EXPRESSION = @"alias *\[([a-z0-9 _\.:]+?)\]";
		public static readonly string DEFAULT_EXPRESSION = " +default\\[.+?\\]";
		/// <summary>
		/// Takes four arguments: {0} before FILLIN, the tag name {1} inside angle brackets, an
		/// optional \* MERGEFORMAT switch, then {2}, any run of characters other than {3}, and a
		/// closing {3}.
		/// </summary>
		public static readonly string FILLIN_EXPRESSION_FORMAT = @"{0} +FILLIN +<{1}>  *(\\\* *MERGEFORMAT)? +{2}([^{3}])* *{3}";
		public static readonly string FILLIN_EXPRESSION_TAG_FORMAT = @"{0} +FILLIN +<{1}>";
		public static char[] QUOTATIONS = new char[] { '"', '\'', '`', '´', '‘', '’', '“', '”' };
		public static char[] SINGLEQUOTATIONS = new char[] { '\'', '`', '´', '‘', '’' };
		public static char[] DOUBLEQUOTATIONS = new char[] { '"', '“', '”' };
		public static string QUOTESTRING = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", '"', '\'', '`', '´', '‘', '’', '“', '”');
		public static string SINGLEQUOTESTRING = string.Format("{0}{1}{2}{3}{4}", '\'', '`', '´', '‘', '’');
		public static string DOUBLEQUOTESTRING = string.Format("{0}{1}{2}", '"', '“', '”');
		public static readonly string TOBEREMOVEDMARKER = "$toberemovedplacer$";
		public static readonly string PAGEBREAKTOBEREMOVEDMARKER = "$pagebreaktoberemovedplacer$";
		/// <summary>
		/// Regex-escaped form of PAGEBREAKTOBEREMOVEDMARKER, so the two must change together.
		/// </summary>
		public static readonly string PAGEBREAKTOBEREMOVEDMARKER_REGEX = @"\$pagebreaktoberemovedplacer\$";
		public static readonly string COMMA_AND = ",and";
		public static readonly string COMMA_OR = ",or";
		public static readonly string CACHED_TAGS_CONFIG = "cms.cached.documenttags";
		public static readonly bool CACHED_TAGS_CONFIG_DEFAULT = true;

		public static readonly string RANGE = "range";
		public static readonly string UNTICKED = "unticked";
		public static readonly string SORTBY = "sortby";
		public static readonly string RANGE_START = "start";
		public static readonly string RANGE_END = "end";
		public static readonly string SEPARATOR = "separator";
        public static readonly string COLLECTION = "collection";
        
		/// <summary>
		/// {0} is filled with the allowed delimiter characters. The pattern matches the keyword, an
		/// equals sign and a delimited value, with optional spaces around it. The next four follow
		/// the same shape, and VALUE_EXPRESSION has no leading space run.
		/// </summary>
		public static readonly string RANGE_EXPRESSION = @" *range *= *[{0}][^{0}]+?[{0}] *";
		public static readonly string SORTBY_EXPRESSION = @" *sortby *= *[{0}][^{0}]+?[{0}] *";
		public static readonly string UNTICKED_EXPRESSION = @" *unticked *= *[{0}][^{0}]+?[{0}] *";
		public static readonly string COLLECTION_EXPRESSION = @" *collection *= *[{0}][^{0}]+?[{0}] *";
		public static readonly string SEPARATOR_EXPRESSION = @" *separator *= *[{0}][^{0}]+?[{0}] *";
		public static readonly string VALUE_EXPRESSION = @"value *= *[{0}][^{0}]+?[{0}] *";
	}
}
