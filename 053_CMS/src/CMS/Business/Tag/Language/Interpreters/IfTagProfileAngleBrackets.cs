/*
 * Recognises conditional tags written in angle-bracket form and splits each into a condition
 * formula, a true branch and a false branch, building an IfTag with the tags found in each part.
 * Interpret asks CandidateTagText for spans that start at an IF opener and end at a closing
 * marker. It keeps those whose formula passes validation and hands each one to InterpretIf. Text
 * left after removing the recognised conditionals is passed to StandardTagInterpreter. Problems
 * are logged and also collected in Errors, which grows across every call on the same instance.
 */
using System; 
using System.Collections.Generic;
using System.Text.RegularExpressions;

using CMS.Business.Archive;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Business.Tag.Language.Interpreters
{
	public class IfTagProfileAngleBrackets
	{
		/// <summary>
		/// Full-match pattern: {0} takes the formula pattern and {1} the quote characters. After
		/// the formula comes either quoted text or a lazy run, then an optional colon part before
		/// the closing '&gt;'.
		/// </summary>
		public static readonly string EXPRESSION_FORMAT = @"< *IF *{0} *([{1}].*?[{1}]|.*?) *(: *(.*?) *)?>";
		private static readonly string PARAMS = @"< *IF *{0}";
		/// <summary>
		/// TRUE1 matches a true branch after '?' that ends at ':', and TRUE2 one that ends at
		/// '&gt;'. A quoted branch may contain either character.
		/// </summary>
		private static readonly string TRUE1 = @"\? *([{0}].*?[{0}]|[^>]*) *:";
		private static readonly string TRUE2 = @"\? *([{0}].*?[{0}]|[^>]*) *>";
		/// <summary>
		/// Markers for the hand-written split in InterpretIf: '?' opens the true branch, ':' ends
		/// it unless written as '\:', and '&gt;' closes the tag.
		/// </summary>
		private static readonly string TRUES = "?";
		private static readonly string TRUEE = ":";
		private static readonly string TRUEEPROTECTED = @"\:";
		private static readonly string FALSEE = ">";

		private string paramsExpression = string.Empty;
		private string trueExpression1 = string.Empty;
		private string trueExpression2 = string.Empty;
		private string expression = string.Empty;
		private IDocumentInfo documentInfo = null;
        /// <summary>
        /// Read once, when the class is first used. When true, Interpret also runs the
        /// quote-bracket profile over the text left outside the conditionals.
        /// </summary>
        private static bool CheckForQuoteTagsInRemaining = CMSConfigurationSettings.RemoteAppSettings.GetConfigBoolean("cms.if.tag.check.quotes.in.remaining", false);

		/// <summary>
		/// Receives format and syntax errors from CandidateTagText and failures from InterpretIf.
		/// Nothing here clears it.
		/// </summary>
		private List<ICompilerOutput> errors =
			new List<ICompilerOutput>();

		/// <summary>
		/// Give me errors and warnings when interpreting
		/// </summary>
		public List<ICompilerOutput> Errors
		{
			get { return errors; }
		}

        public IfTagProfileAngleBrackets(IDocumentInfo documentInfo)
		{
			string delimeter = CMSConfigurationSettings.GetConfigString("tag.anglebrackets.expression", SpecialTagConstants.DEFAULT_EXPRESSION_TEXT) ;
			string formula = string.Format(SpecialTagConstants.FORMULA_FORMAT, SpecialTagConstants.QUOTESTRING) ;

			// Both patterns embed the same formula pattern, which is built from FORMULA_FORMAT and
			// the quote characters.
			expression = string.Format(EXPRESSION_FORMAT, formula, SpecialTagConstants.QUOTESTRING) ;
			paramsExpression = string.Format(PARAMS, formula) ;

			trueExpression1 = string.Format(TRUE1, SpecialTagConstants.QUOTESTRING) ;
			trueExpression2 = string.Format(TRUE2, SpecialTagConstants.QUOTESTRING) ;
		}

		/// <summary>
		/// Appends to tags every IfTag found in data, plus the tags of the text around them, and
		/// returns that same list; tags is created when null. When no conditional is recognised,
		/// tags comes back unchanged and the rest of data is not interpreted here.
		/// </summary>
		public List<ITag> Interpret(string data, List<IDocumentNode> nodes, 
			ITagDocument tagDocument, List<ITag> tags)
		{
			if (tags == null)
			{
				tags = new List<ITag>() ;
			}

			if (string.IsNullOrEmpty(data))
			{
				return tags ;
			}

			string theData = data ;

			List<ITag> ifTags = new List<ITag>() ;

            foreach (string candidate in CandidateTagText(data))
			{
				List<ITag> ifTag = InterpretIf(candidate, 
					nodes, tagDocument) ;

				if (ifTag.Count == 0)
				{
					continue ;
				}

				// Removing the recognised text keeps its inner tags from being reported again as
				// tags of the surrounding text. Replace removes every occurrence of that text at
				// once.
				theData = theData.Replace(candidate, string.Empty) ;

				TagHelper.Add(ifTag, ifTags) ;
			}

			if (ifTags.Count != 0)
			{
				if (!string.IsNullOrEmpty(theData))
				{
					if (string.Compare(theData, data, true) != 0)
					{
						StandardTagInterpreter standardTagInterpreter =
							new StandardTagInterpreter(documentInfo) ;

						standardTagInterpreter.Interpret(theData, 
							nodes, tagDocument, ref tags) ;

						//We don't want remaining tags to be confused with anglebrackets quote tags -- because they must be formerly blessed as quote tags.
						if (CheckForQuoteTagsInRemaining)
							TagHelper.Add(new PrimitiveTagProfileQuoteBrackets().Interpret(theData),
                                tags);
					}
				}

				// Conditional tags are appended after the tags of the surrounding text.
				TagHelper.Add(ifTags, tags) ;
			}

			return tags ;
		}

		/// <summary>
		/// Parses one candidate into a list holding the variable tags of its formula, followed by
		/// the IfTag itself. Tags appended through ref by branch interpretation also land in this
		/// list. Returns an empty list when the formula is not a prefix, the text does not end in
		/// '&gt;', or validation leaves an empty name.
		/// </summary>
		private List<ITag> InterpretIf(string data, List<IDocumentNode> nodes,
			ITagDocument tagDocument)
		{
			List<ITag> ifTags = new List<ITag>() ;
			try
			{
				string theData = data ;

				string remaining = data ; 

				List<ITag> primitiveProcess = new List<ITag>() ;
				List<ITag> primitiveTags = new List<ITag>() ;

				theData = theData.Replace(remaining, string.Empty) ;


				// The formula text from GetFormula must be a prefix of the candidate, and the
				// candidate must be closed by '>'.
				string param = IfTagHelper.GetFormula(remaining, false) ;

				if (string.IsNullOrEmpty(param) || !remaining.StartsWith(param))
				{
					return ifTags ;
				}

				if (!remaining.EndsWith(FALSEE))
				{
					return ifTags ;
				}

				// Starts at the last character of the formula text and drops the final '>'. For a
				// 12-character formula in a 20-character candidate, it covers indexes 11 to 18.
				string everything = 
					remaining.Substring(param.Length-1, 
						remaining.Length-param.Length) ;

				// Reduces the opener to the bare condition: drop one leading character, trim, drop
				// two more, then drop the last one. For '< IF a ?' the steps give 'IF a ?', ' a
				// ?', ' a ', then 'a'.
				param = param.Trim() ;

				param = param.Remove(0,1) ;
				param = param.Trim() ;
				param = param.Remove(0,2) ;

				param = param.Remove(param.Length-1, 1) ;
				param = param.Trim() ;

				// An escaped '\?' inside the condition becomes a plain '?'.
				param = param.Replace("\\?", "?") ;

				// The true branch begins just after the first '?' in everything.
				int trueTagStart = everything.IndexOf(TRUES) + 1 ;
				int trueTagEnd = -1 ;

				int i = 0 ;

				// Looks for the first ':' not written as '\:'. In '? a\:b : c' the first colon
				// follows a backslash, so the scan resumes after it and stops at the colon before
				// ' c'. With no plain colon, trueTagEnd ends as -1.
				while (i < everything.Length)
				{
					int colon = everything.IndexOf(TRUEE, i) ;
					int escapedColon = everything.IndexOf (TRUEEPROTECTED, i) ;

					if (escapedColon != -1 && colon == escapedColon + 1)
					{
						i = colon + 1 ;
					}
					else
					{
						trueTagEnd = colon ;
						break ;
					}
				}

				string trueStatement = string.Empty ;
				string falseStatement = string.Empty ;

				// Without a plain colon there is no false branch. The true branch then runs to a
				// trailing '>' if one is left, otherwise to the end.
				if (trueTagEnd == -1)
				{
					trueTagEnd = everything.EndsWith(FALSEE) ? 
						everything.LastIndexOf(FALSEE) : everything.Length ;

					// The local Trim removes only one space at each end.
					trueStatement = Trim(everything.Substring (trueTagStart, trueTagEnd- trueTagStart)) ;
					falseStatement = string.Empty ;
				}
				else
				{
					trueStatement = Trim(everything.Substring (trueTagStart, trueTagEnd- trueTagStart)) ;
					// The false branch is everything after the colon, with surrounding whitespace
					// fully trimmed before the local Trim.
					falseStatement = Trim(everything.Substring (trueTagEnd+1, everything.Length - (trueTagEnd+1)).Trim()) ;
				}

				// The text handed to the IfTag has '\?' and '\:' resolved, while its id comes from
				// the raw candidate.
				IfTag ifTag = new IfTag(UniqueTagIdFactory.Instance.Get(data), remaining.Replace("\\?", "?").Replace(@"\:", ":"),
					data, param, trueStatement.Replace(@"\:", ":"), falseStatement.Replace(@"\:", ":")) ;

				if (!string.IsNullOrEmpty(trueStatement))
				{
					// Node list for the true branch: nodes are inlined for the candidate and then
					// for the branch text, and escaped colons become plain ones.
					List<IDocumentNode> documentNodes = 
						TagHelper.ReplaceNodes(@"\:", ":", TagHelper.InlineNodes(trueStatement, TagHelper.InlineNodes(data, nodes)), false) ;

                    // Each character in SINGLEQUOTATIONS is unescaped the same way, re-inlining on
                    // every pass.
                    for (int j = 0; j < SpecialTagConstants.SINGLEQUOTATIONS.Length; j++)
                        documentNodes = TagHelper.ReplaceNodes(string.Format(@"\{0}", SpecialTagConstants.SINGLEQUOTATIONS[j]), SpecialTagConstants.SINGLEQUOTATIONS[j].ToString(),
							TagHelper.InlineNodes(trueStatement, TagHelper.InlineNodes(data, documentNodes)), false);

					ifTag.TrueDataEx = new InterpretationDataEx(documentNodes) ;

					// Done after the node work so the branch text interpreted further down carries
					// no colon escapes.
					trueStatement = trueStatement.Replace(@"\:", ":") ;
				}

				if (!string.IsNullOrEmpty(falseStatement))
				{
					List<IDocumentNode> documentNodes = 
						TagHelper.ReplaceNodes(@"\:", ":", TagHelper.InlineNodes(falseStatement, TagHelper.InlineNodes(data, nodes)), false) ;

                    for (int j = 0; j < SpecialTagConstants.SINGLEQUOTATIONS.Length; j++)
                        documentNodes = TagHelper.ReplaceNodes(string.Format(@"\{0}", SpecialTagConstants.SINGLEQUOTATIONS[j]), SpecialTagConstants.SINGLEQUOTATIONS[j].ToString(),
							TagHelper.InlineNodes(falseStatement, TagHelper.InlineNodes(data, documentNodes)), false);

					ifTag.FalseDataEx = new InterpretationDataEx(documentNodes) ;

					falseStatement = falseStatement.Replace(@"\:", ":") ;
				}
				
				// Validate may return a different instance. A blank name afterwards drops the
				// whole conditional.
				ifTag = IfTagHelper.Validate(ifTag, tagDocument) ;

				if (string.IsNullOrEmpty(ifTag.Name.Trim()))
				{
					return ifTags ;
				}

				// Every variable named in the condition must appear among the IfTag's tags,
				// compared ignoring case. Missing ones are added as primitive tags with the
				// standard delimiters and also reported to the caller.
				Dictionary<string, string> vars =
					IfTagHelper.GetVariables(param) ;

				foreach (string variable in vars.Values)
				{
					bool found = false ;

					foreach (ITag tag in ifTag.Tags)
					{
						if (string.Compare(tag.Name, variable, true) == 0)
						{
							found = true ;
							break ;
						}
					}

					if (!found)
					{
						ITag tagx = new PrimitiveTag
							(variable, SpecialTagConstants.OPENING,
							SpecialTagConstants.CLOSING) ;

						ifTag.Tags.Add(tagx) ;

						primitiveTags.Add(tagx) ;
					}
				}

				// Keyed by the branch lists themselves, so each branch's text is interpreted into
				// its own list.
				Dictionary<List<ITag>, string> converter =
					new Dictionary<List<ITag>, string>() ;

				converter[ifTag.TrueTags] = trueStatement ;
				converter[ifTag.FalseTags] = falseStatement ;

				foreach (List<ITag> tagss in converter.Keys)
				{	
					StandardTagInterpreter standardTagInterpreter =
						new StandardTagInterpreter(documentInfo) ;

					// Each branch is parsed as its own document. Tags the standard interpreter
					// finds are also appended to ifTags through the ref parameter.
					ITagDocument tempTagDocument =
						new TagDocument(converter[tagss], true) ;

					standardTagInterpreter.Interpret(converter[tagss], 
						tempTagDocument.Nodes, tempTagDocument, ref ifTags) ;

					TagHelper.Add(standardTagInterpreter.Tags, tagss) ;

					//We don't want remaining tags to be confused with anglebrackets quote tags -- because they must be formerly blessed as quote tags.
					TagHelper.Add(new PrimitiveTagProfileQuoteBrackets(SpecialTagConstants.SINGLEQUOTESTRING).Interpret(converter[tagss]), tagss);
				}

				// All tags held by the IfTag join primitiveTags, which enter the result ahead of
				// the IfTag.
				TagHelper.Add(ifTag.Tags, primitiveTags) ;

				TagHelper.Add(ifTag, primitiveProcess) ;

				if (theData.Length != 0)
				{
					StandardTagInterpreter standardTagInterpreter =
						new StandardTagInterpreter(documentInfo) ;

					TagDocument tdx = new TagDocument(theData, true) ;

					standardTagInterpreter.Interpret(theData, 
						tagDocument.Nodes, tagDocument, ref ifTags) ;

					TagHelper.Add(standardTagInterpreter.Tags, primitiveTags) ;
				}

				TagHelper.Add(primitiveTags, ifTags) ;
				TagHelper.Add(primitiveProcess, ifTags) ;
			}
			catch (Exception e)
			{
				// Logs the combined pattern with the candidate and records the candidate as an
				// error. The partly filled list is still returned.
				CMSLogger.Logger.Error(string.Format
					("While Interpreting expression '{0}' on data ='{1}'",
					expression, data), e) ;

				errors.Add(new CompilerOutput(CompilerOutputType.Error, "IfTag", 
					string.Format("Problem with: {0}", data))) ;
			}

			return ifTags ;
		}

        /// <summary>
        /// Pairs each IF opener with the nearest closing marker after it whose span holds an
        /// unescaped '?'. With openers at 0 and 20 and closers at 5 and 30, opener 0 yields 0–5 if
        /// that span qualifies, otherwise 0–30, and opener 20 yields 20–30. Spans may overlap, and
        /// each opener gives at most one candidate.
        /// </summary>
        public List<string> CandidateTagText(string text)
		{
			Regex ifTag = new Regex("< *IF", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout) ;

			List<int> opens = new List<int>() ;
			foreach (Match match in ifTag.Matches(text))
			{
				opens.Add(match.Index) ;
			}

			List<int> closes = new List<int>() ;
			// Every position of the closing marker, in ascending order.
			int ix = text.IndexOf(SpecialTagConstants.CLOSING) ;
			while (ix != -1)
			{
				closes.Add(ix) ;
				ix =  text.IndexOf(SpecialTagConstants.CLOSING, ix + 1) ;
			}

			List<string> candidates = new List<string>() ;
			foreach (int open in opens)
			{
				foreach (int close in closes)
				{
					if (open >= close) 
					{
						continue ;
					}

					string candidate = text.Substring(open, close-open + 1) ;
					ix = candidate.IndexOf('?') ;
					bool found = false ;
					while (ix != -1)
					{
						// A '?' at the span's first position, or one preceded by a backslash, does
						// not count.
						if (ix != 0 && candidate[ix-1] != '\\')
						{
							found = true ;
							break ;
						}

						ix = candidate.IndexOf('?', ix + 1) ;
					}

					if (!found)
					{
						continue ;
					}

					candidates.Add(text.Substring(open, close - open + 1)) ;
					break ;
				}
			}

			// Only candidates whose formula is found and passes TagFormulaValidationHelper are
			// returned. The rest are logged and added to Errors as format or syntax problems.
			List<string> validated = new List<string>() ;
			for (int i = 0; i < candidates.Count; i++)
			{
				string param = IfTagHelper.GetFormula(candidates[i], true) ;

				if (param == null)
				{
					CMSLogger.Logger.ErrorFormat("Format problem with {0}", candidates[i]) ;
					errors.Add(new CompilerOutput(CompilerOutputType.Error, "IfTag", candidates[i])) ;
				}
				else if (TagFormulaValidationHelper.Process(param))
				{
					validated.Add(candidates[i]) ;
				}
				else
				{
					errors.Add(new CompilerOutput(CompilerOutputType.Error, "IfTag", candidates[i])) ;
					CMSLogger.Logger.ErrorFormat("Syntax problem with {0}", candidates[i]) ;
				}
			}

			return validated ;
		}

		/// <summary>
		/// Removes at most one space from each end, unlike string.Trim, so '  a ' becomes ' a'.
		/// Tabs and other whitespace are kept.
		/// </summary>
		private string Trim(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return string.Empty ;
			}

			if (value[0] == ' ')
			{
				value = value.Substring(1, value.Length-1) ;
			}

			if (string.IsNullOrEmpty(value))
			{
				return string.Empty ;
			}

			if (value[value.Length - 1] == ' ')
			{
				value = value.Substring(0, value.Length-1) ;
			}

			return value ;
		}
	}
}
