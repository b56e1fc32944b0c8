/*
 * Finds tag markers in a text string under five delimiter styles: dashes, merge-field guillemets,
 * quote characters, round brackets and square brackets. Each style is its own class, with an
 * enabled flag and a regex body read from CMSConfigurationSettings when the class is constructed.
 * Each Interpret call compiles that regex with the configured timeout, scans the data and turns
 * every match into a PrimitiveTag. Outside the square-bracket profile, each match is stripped of
 * its format part, then its alias part, then its value part, and each search runs on what the
 * earlier removals left. The quote profile also expands document tags into the tags stored for the
 * referenced document.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using CMS.Config;
using CMS.Business.Util;

namespace CMS.Business.Tag.Language.Interpreters
{
    /// <summary>
    /// Dash-delimited tags; this class uses its own format and alias patterns rather than the
    /// SpecialTagConstants ones the other profiles use.
    /// </summary>
    public class PrimitiveTagProfileDashBrackets
    {
        private static readonly string OPENING = "-";
        private static readonly string CLOSING = "-";
        /// <summary>
        /// Matches text such as "format[0.00]". The lazy +? stops the match at the first "]", and
        /// the IgnoreCase option used in Interpret also admits uppercase letters.
        /// </summary>
        private static readonly string format = @"format\[([a-z0-9 _\.]+?)\]";
        private static readonly string alias = @"alias\[([a-z0-9 _\.]+?)\]";

        /// <summary>
        /// The result is the dash, one letter or digit, the configured body, another letter or
        /// digit, then the closing dash. So "- x -", with spaces beside the dashes, never matches,
        /// because a letter or digit must follow the opening dash directly.
        /// </summary>
        private static readonly string EXPRESSION_FORMAT = @"{0}[a-z0-9]{1}[a-z0-9]{2}";

        /// <summary>
        /// Built once in the constructor, while Interpret compiles a new Regex from it on every
        /// call.
        /// </summary>
        private string expression = string.Empty;
        private bool enabled = true;

        public PrimitiveTagProfileDashBrackets()
        {
            // A missing setting leaves the profile enabled.
            enabled = CMSConfigurationSettings.GetConfigBoolean("tag.dashbrackets.enabled", true);
            String defaultExpression = CMSConfigurationSettings.GetConfigString("tag.dashbrackets.expression", SpecialTagConstants.DEFAULT_EXPRESSION_TEXT);
            // Neither dash is escaped, which is fine because a dash outside a character class is a
            // literal in .NET regex.
            expression = string.Format(EXPRESSION_FORMAT, OPENING, defaultExpression, CLOSING);
        }

        public List<ITag> Interpret(string data)
        {
            List<ITag> interpretations = new List<ITag>();

            //short circuit if this is disabled
            if (!enabled)
                return interpretations;

            try
            {
                // The timeout comes from configuration, and a RegexMatchTimeoutException lands in
                // the catch below like any other error.
                Regex regex = new Regex(expression, RegexOptions.Singleline | RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);

                // MatchCollection is evaluated lazily as the foreach advances. An exception
                // partway through leaves the earlier tags in interpretations, and that partial
                // list is what gets returned.
                MatchCollection matches = regex.Matches(data);

                foreach (Match match in matches)
                {
                    string expressionWOFunctionality = match.Value;

                    // Match.Value is an empty string when nothing matches. Formatting keeps the
                    // whole "format[...]" text, wrapper included, and Replace removes every
                    // occurrence of it from the working text, not just the first.
                    string sFormatting = new Regex(format, RegexOptions.Singleline | RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Match(expressionWOFunctionality).Value.Trim();
					if (!string.IsNullOrEmpty(sFormatting))
					{
						expressionWOFunctionality = expressionWOFunctionality.Replace(sFormatting, string.Empty).Trim();
					}

                    string sAlias = new Regex(alias, RegexOptions.Singleline | RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Match(expressionWOFunctionality).Value.Trim();
					if (!string.IsNullOrEmpty(sAlias))
					{
						expressionWOFunctionality = expressionWOFunctionality.Replace(sAlias, string.Empty).Trim();
						// Drops the six-character "alias[" prefix and the closing "]". For
						// example, "alias[total]" has length 12, and Substring(6, 5) gives
						// "total".
						sAlias = sAlias.Substring(6, sAlias.Length - 7);
					}

					// The value is searched only after the format and alias text are gone, so
					// those parts can no longer be taken as the value.
					string sValue = new Regex(SpecialTagConstants.DEFAULT_EXPRESSION, RegexOptions.Singleline | RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Match(expressionWOFunctionality).Value.Trim();
					if (!string.IsNullOrEmpty(sValue))
					{
						expressionWOFunctionality = expressionWOFunctionality.Replace(sValue, string.Empty).Trim();
						// Keeps everything between the first eight characters and the last one. A
						// match shorter than nine characters would make Substring throw and end
						// the scan through the catch.
						sValue = sValue.Substring(8, sValue.Length - 9);
					}

                    // Passes both the stripped remainder and the full match, along with this
                    // profile's fixed delimiters.
                    PrimitiveTag pt = new PrimitiveTag(expressionWOFunctionality, match.Value, OPENING, CLOSING);
                    pt.Formatting = sFormatting;
					pt.Alias = sAlias;
					pt.Value = sValue;

                    // Tags whose Name is empty or whitespace are discarded.
                    if (!string.IsNullOrEmpty(pt.Name.Trim())) interpretations.Add(pt);
                }
            }
            catch (Exception exc)
            {
                // The log entry includes the whole data string as well as the expression.
                CMSLogger.Logger.Error(string.Format("While Interpreting expression '{0}' on data ='{1}'", expression, data), exc);
            }

            return interpretations;
        }
    }

    /// <summary>
    /// Same pipeline as the dash profile, but the body has no extra letter-or-digit guards and the
    /// format and alias parts use the SpecialTagConstants patterns.
    /// </summary>
    public class PrimitiveTagProfileMergeFieldBrackets : IPrimitiveTagInterpreterProfile
    {
        public static readonly string OPENING = "«";
        public static readonly string CLOSING = "»";

        //base expression for this profile, can be overridden by config settings.
        public static readonly string EXPRESSION_FORMAT = @"{0}{1}{2}";

        private string expression = string.Empty;
        private bool enabled = true;

        public PrimitiveTagProfileMergeFieldBrackets()
        {
            // Enabled unless the setting says otherwise.
            enabled = CMSConfigurationSettings.GetConfigBoolean("tag.mergefieldbrackets.enabled", true);
            String defaultExpression = CMSConfigurationSettings.GetConfigString("tag.mergefieldbrackets.expression", SpecialTagConstants.DEFAULT_EXPRESSION_TEXT);
            expression = string.Format(EXPRESSION_FORMAT, OPENING, defaultExpression, CLOSING);
        }

        /// <summary>
        /// Interprets data returning primitive tags respective to this profile.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public List<ITag> Interpret(string data)
        {
            List<ITag> interpretations = new List<ITag>();

            //short circuit if this is disabled
            if (!enabled)
                return interpretations;

            try
            {
                Regex regex = new Regex(expression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);

                MatchCollection matches = regex.Matches(data);

                foreach (Match match in matches)
                {
                    string expressionWOFunctionality = match.Value;

                    // The order of format, then alias, then value matters: each pattern runs on
                    // the text left after the previous removal.
                    string sFormatting = new Regex(SpecialTagConstants.FORMAT_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(expressionWOFunctionality).Value.Trim();
					if (!string.IsNullOrEmpty(sFormatting))
					{
						expressionWOFunctionality = expressionWOFunctionality.Replace(sFormatting, string.Empty).Trim();
					}

					string sAlias = new Regex(SpecialTagConstants.ALIAS_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(expressionWOFunctionality).Value.Trim();
					if (!string.IsNullOrEmpty(sAlias))
					{
						expressionWOFunctionality = expressionWOFunctionality.Replace(sAlias, string.Empty).Trim();
						sAlias = sAlias.Substring(6, sAlias.Length - 7);
					}

					string sValue = new Regex(SpecialTagConstants.DEFAULT_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(expressionWOFunctionality).Value.Trim();
					if (!string.IsNullOrEmpty(sValue))
					{
						expressionWOFunctionality = expressionWOFunctionality.Replace(sValue, string.Empty).Trim();
						sValue = sValue.Substring(8, sValue.Length - 9);
					}

                    PrimitiveTag pt = new PrimitiveTag(expressionWOFunctionality, match.Value, OPENING, CLOSING);
                    pt.Formatting = sFormatting;
					pt.Alias = sAlias;
					pt.Value = sValue;

                    if (!string.IsNullOrEmpty(pt.Name.Trim())) interpretations.Add(pt);
                }
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(string.Format("While Interpreting expression '{0}' on data ='{1}'", expression, data), exc);
            }

            return interpretations;
        }
    }
    /// <summary>
    /// Quote-delimited tags, where the opening and closing characters come from a configurable set
    /// of quote characters.
    /// </summary>
    public class PrimitiveTagProfileQuoteBrackets
    {
        /// <summary>
        /// Placing {0} inside brackets turns the quote string into a character class. Any one of
        /// its characters can open the tag and any one can close it, so with a quote string such as
        /// "'\"" a tag may open with ' and close with ".
        /// </summary>
        private static readonly string expression_template = @"[{0}]{1}[{0}]";
        private bool enabled = true;

        private string expression = string.Empty;
        /// <summary>
        /// The parameterless form uses SpecialTagConstants.QUOTESTRING.
        /// </summary>
        public PrimitiveTagProfileQuoteBrackets() : this(SpecialTagConstants.QUOTESTRING) { }

        public PrimitiveTagProfileQuoteBrackets(string quoteString)
        {
            // Enabled unless the setting says otherwise.
            enabled = CMSConfigurationSettings.GetConfigBoolean("tag.quotebrackets.enabled", true);
            QuoteString = quoteString;
        }

        /// <summary>
        /// Write-only. Each assignment rebuilds the expression and rereads the body from the
        /// "tag.anglebrackets.expression" setting, and the next Interpret uses the new value.
        /// </summary>
        public string QuoteString
        {
            set
            {
                string defaultExpression = CMSConfigurationSettings.GetConfigString("tag.anglebrackets.expression", SpecialTagConstants.DEFAULT_EXPRESSION_TEXT);
                expression = string.Format(expression_template, value, defaultExpression);
            }
        }

        /// <summary>
        /// First deletes each backslash together with the SINGLEQUOTATIONS character that follows
        /// it, so an escaped apostrophe can neither open nor close a tag. Matching then runs on the
        /// cleaned text.
        /// </summary>
        public List<ITag> Interpret(string data)
        {
			//Exclude the single quotes (often used as an apostrophe)
			for (int i = 0; i < SpecialTagConstants.SINGLEQUOTATIONS.Length; i++ ) 
				data = data.Replace(String.Format(@"\{0}", SpecialTagConstants.SINGLEQUOTATIONS[i]), "");
			
			// The quote removal above runs before the enabled check and outside the try, so null
			// data throws NullReferenceException even when the profile is disabled.
			List<ITag> interpretations = new List<ITag>();
			if (!enabled)
				return interpretations;
            try
            {
                Regex regex = new Regex(expression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);

                MatchCollection matches = regex.Matches(data);

                foreach (Match match in matches)
                {
                    string expressionWOFunctionality = match.Value;

					string sFormatting = new Regex(SpecialTagConstants.FORMAT_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(expressionWOFunctionality).Value.Trim();
					if (!string.IsNullOrEmpty(sFormatting))
					{
						expressionWOFunctionality = expressionWOFunctionality.Replace(sFormatting, string.Empty).Trim();
					}

					string sAlias = new Regex(SpecialTagConstants.ALIAS_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(expressionWOFunctionality).Value.Trim();
					if (!string.IsNullOrEmpty(sAlias))
					{
						expressionWOFunctionality = expressionWOFunctionality.Replace(sAlias, string.Empty).Trim();
						sAlias = sAlias.Substring(6, sAlias.Length - 7);
					}

					string sValue = new Regex(SpecialTagConstants.DEFAULT_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(expressionWOFunctionality).Value.Trim();
					if (!string.IsNullOrEmpty(sValue))
					{
						expressionWOFunctionality = expressionWOFunctionality.Replace(sValue, string.Empty).Trim();
						sValue = sValue.Substring(8, sValue.Length - 9);
					}

                    // The delimiters are taken from the match's own first and last characters,
                    // because the character class lets them differ from tag to tag.
                    PrimitiveTag pt = new PrimitiveTag(expressionWOFunctionality, match.Value, match.Value[0].ToString(), match.Value[match.Value.Length - 1].ToString());
                    pt.Formatting = sFormatting;
					pt.Alias = sAlias;
					pt.Value = sValue;

                    if (!string.IsNullOrEmpty(pt.Name.Trim()))
                    {
                        // The tag is added before any document expansion, so it stays in the
                        // results even when an early continue skips the expansion.
                        TagHelper.Add(pt, interpretations);

                        if (PrimitiveTagHelper.IsDocumentTag(pt))
                        {
                            CMS.Business.Doc.IDocumentInfo document = PrimitiveTagHelper.GetDocument(pt.Name);

                            // The continue skips only the expansion for this match. A missing
                            // document, or one whose type is not compatible with DOC_EXTS, adds no
                            // nested tags.
                            if (document == null || !PrimitiveTagHelper.IsCompatible(document, TagHelper.DOC_EXTS))
                                continue;

                            List<CMS.Business.Tag.Language.ITag> tags = new List<Business.Tag.Language.ITag>();

                            // Find fills tags with what is stored for this document ID and returns
                            // true if it found them. Otherwise the document is interpreted from a
                            // file and the result is saved.
                            if (!DocumentTagUtil.Find(document.ID, ref tags))
                            {
                                string source = CMS.Business.Archive.AssembledDocumentFactory.DownloadDocument(document);

                                // If the downloaded path does not exist, the match keeps no nested
                                // tags.
                                if (!Doc.FileSystemLayer.FileExists(source)) continue;

                                // Builds a temp file name carrying the document's extension
                                // through AsposeSaveHelper. The interpreter reads this copy, never
                                // the downloaded source.
                                string tempTagDocument = AsposeSaveHelper.ToAsposeCompatibleFile(Doc.FileSystemLayer.GetTempFileName(),
                                    Doc.FileSystemLayer.GetExtension(document.Name), true);

                                Doc.FileSystemLayer.FileCopy(source, tempTagDocument);
                                CMSLogger.Logger.Debug(System.Reflection.MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tempTagDocument + "'");

                                TagDocumentInterpreterManager manager = new TagDocumentInterpreterManager(new Dictionary<int, List<ITag>>(), document);

                                try
                                {
                                    // A failure here is only logged. The save below still runs
                                    // with tags as it stood.
                                    tags = manager.Interpret(tempTagDocument);
                                }
                                catch (Exception ex)
                                {
                                    CMSLogger.Logger.Error(ex);
                                }
                                finally
                                {
                                    // The temp copy is removed whether or not interpretation
                                    // succeeded.
                                    Doc.FileSystemLayer.TryDeleteIfExists(tempTagDocument);
                                }

                                // Stores the tags together with the manager's Visited data, keyed
                                // by document ID.
                                DocumentTagUtil.Save(document.ID, tags, manager.Visited);
                            }

                            // The nested tags are attached to the document tag and also added flat
                            // to the results.
                            TagHelper.Add(tags, pt.Tags);
                            TagHelper.Add(tags, interpretations);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // The log entry includes the whole data string.
                CMSLogger.Logger.Error(String.Format("While Interpreting quotes on data ='{0}'", data), exc);
            }

			return interpretations;
        }
    }
	
    /// <summary>
    /// Round-bracket tags; disabled unless tag.roundbrackets.enabled is set to true.
    /// </summary>
    public class PrimitiveTagProfileRoundBrackets : IPrimitiveTagInterpreterProfile
    {
        private static readonly string OPENING = "(";
        private static readonly string CLOSING = ")";

        //base expression for this profile, can be overridden by config settings.
        private static readonly string EXPRESSION_FORMAT = @"\{0}{1}\{2}";

        private string expression = string.Empty;
        private bool enabled = true;

        public PrimitiveTagProfileRoundBrackets()
        {
            // Defaults to disabled, unlike the dash, merge-field and quote profiles.
            enabled = CMSConfigurationSettings.GetConfigBoolean("tag.roundbrackets.enabled", false);
            String defaultExpression = CMSConfigurationSettings.GetConfigString("tag.roundbrackets.expression", SpecialTagConstants.DEFAULT_EXPRESSION_TEXT);
            expression = string.Format(EXPRESSION_FORMAT, OPENING, defaultExpression, CLOSING);
        }

        /// <summary>
        /// Interprets data returning primitive tags respective to this profile.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public List<ITag> Interpret(string data)
        {
            List<ITag> interpretations = new List<ITag>();

            //short circuit if this is disabled
            if (!enabled)
                return interpretations;

            try
            {
                Regex regex = new Regex(expression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);

                MatchCollection matches = regex.Matches(data);

                foreach (Match match in matches)
                {
                    string expressionWOFunctionality = match.Value;

					string sFormatting = new Regex(SpecialTagConstants.FORMAT_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(expressionWOFunctionality).Value.Trim();
					if (!string.IsNullOrEmpty(sFormatting))
					{
						expressionWOFunctionality = expressionWOFunctionality.Replace(sFormatting, string.Empty).Trim();
					}

					string sAlias = new Regex(SpecialTagConstants.ALIAS_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(expressionWOFunctionality).Value.Trim();
					if (!string.IsNullOrEmpty(sAlias))
					{
						expressionWOFunctionality = expressionWOFunctionality.Replace(sAlias, string.Empty).Trim();
						sAlias = sAlias.Substring(6, sAlias.Length - 7);
					}

					string sValue = new Regex(SpecialTagConstants.DEFAULT_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(expressionWOFunctionality).Value.Trim();
					if (!string.IsNullOrEmpty(sValue))
					{
						expressionWOFunctionality = expressionWOFunctionality.Replace(sValue, string.Empty).Trim();
						sValue = sValue.Substring(8, sValue.Length - 9);
					}

                    PrimitiveTag pt = new PrimitiveTag(expressionWOFunctionality, match.Value, OPENING, CLOSING);
                    pt.Formatting = sFormatting;
					pt.Alias = sAlias;
					pt.Value = sValue;

                    if (!string.IsNullOrEmpty(pt.Name.Trim())) interpretations.Add(pt);
                }
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(string.Format("While Interpreting expression '{0}' on data ='{1}'", expression, data), exc);
            }

            return interpretations;
        }
    }
	
    /// <summary>
    /// Square-bracket tags, disabled by default. There is no format, alias or value extraction
    /// here: each match goes straight into a tag.
    /// </summary>
    public class PrimitiveTagProfileSquareBrackets : IPrimitiveTagInterpreterProfile
    {
        private static readonly string OPENING = "[";
        private static readonly string CLOSING = "]";

        /// <summary>
        /// Adds colon to the allowed characters, and the lazy +? ends each match at the first "]".
        /// In "[a[b]", the "[" after "a" is outside the class, so the only match is "[b]".
        /// </summary>
        private static readonly string DEFAULT_EXPRESSION_TEXT = @"([a-z0-9 _\.:]+?)";
        //base expression for this profile, can be overridden by config settings.
        private static readonly string EXPRESSION_FORMAT = @"\{0}{1}\{2}";

        private string expression = string.Empty;
        private bool enabled = true;

        public PrimitiveTagProfileSquareBrackets()
        {
            enabled = CMSConfigurationSettings.GetConfigBoolean("tag.squarebrackets.enabled", false);
            String defaultExpression = CMSConfigurationSettings.GetConfigString("tag.squarebrackets.expression", DEFAULT_EXPRESSION_TEXT);
            expression = string.Format(EXPRESSION_FORMAT, OPENING, defaultExpression, CLOSING);
        }

        /// <summary>
        /// Interprets data returning primitive tags respective to this profile.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public List<ITag> Interpret(string data)
        {
            List<ITag> interpretations = new List<ITag>();

            //short circuit if this is disabled
            if (!enabled)
                return interpretations;

            try
            {
                Regex regex = new Regex(expression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);

                MatchCollection matches = regex.Matches(data);

                foreach (Match match in matches)
                {
                    // The three-argument constructor receives the whole match, brackets included.
                    PrimitiveTag pt = new PrimitiveTag(match.Value, OPENING, CLOSING);

                    if (!string.IsNullOrEmpty(pt.Name.Trim())) interpretations.Add(pt);
                }
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(string.Format("While Interpreting expression '{0}' on data ='{1}'", expression, data), exc);
            }

            return interpretations;
        }
    }
}
