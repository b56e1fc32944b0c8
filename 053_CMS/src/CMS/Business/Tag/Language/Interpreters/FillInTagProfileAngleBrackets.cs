/*
 * Scans text with two regexes and appends a PrimitiveTag for each match to the caller's list. Both
 * regexes are built from configured quotation characters and control characters. The outer regex
 * finds candidate spans. The inner regex is rerun on each span, and the part of its match from the
 * SpecialTagConstants.OPENING marker onward becomes the tag's first constructor argument. The
 * whole span becomes the second.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CMS.Config;
using CMS.Business.Doc;

namespace CMS.Business.Tag.Language.Interpreters
{
    public class FillInTagProfileAngleBrackets
    {
        private string expression = string.Empty;
        private string expressionTag = string.Empty;

        public FillInTagProfileAngleBrackets(IDocumentInfo documentInfo)
        {
			string quotationMarks = CMSConfigurationSettings.GetConfigString("tag.anglebrackets.expression", SpecialTagConstants.DEFAULT_EXPRESSION_TEXT);
            expression = string.Format(SpecialTagConstants.FILLIN_EXPRESSION_FORMAT, '\u0013', quotationMarks, '\u0014', '\u0015');
            expressionTag = string.Format(SpecialTagConstants.FILLIN_EXPRESSION_TAG_FORMAT, '\u0013', quotationMarks);
        }
		
        public List<ITag> Interpret(string data, List<IDocumentNode> nodes, ITagDocument tagDocument, List<ITag> tags)
        {
            // A null list is replaced by a new one. Otherwise matches are appended to the caller's
            // list, and that same list is returned.
            if (tags == null) tags = new List<ITag>();

            Regex regex = new Regex(expression, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
            foreach (Match match in regex.Matches(data))
            {
                Regex m2 = new Regex(expressionTag, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
                Match m3 = m2.Match(match.Value);

                if (!m3.Success) continue;
                // Spans where the inner regex fails, or whose match lacks the marker, add nothing.
                // The kept substring starts at the marker itself.
                int open = m3.Value.IndexOf(SpecialTagConstants.OPENING);
                if (open == -1) continue; // { not found
                string q = m3.Value.Substring(open, m3.Value.Length - open);
                tags.Add(new PrimitiveTag(q, match.Value, string.Empty, string.Empty));
            }
            return tags;
        }
    }
}
