/*
 * Recognises inline foreach tags in angle-bracket form and turns each into an InlineForeachTag
 * carrying its value template, collection names, separator, range, sort key and flags. Each
 * attribute is pulled out with its own case-insensitive pattern. The value text is scanned for
 * inner tags, and simple tags not scoped to any listed collection are lifted to the caller. Text
 * outside all inline foreach tags is scanned afterwards, and its tags are added to the result
 * before the foreach tags.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using CMS.Business.Archive ;
using CMS.Business.Doc ;
using CMS.Business.Util ;
using CMS.Config;

namespace CMS.Business.Tag.Language.Interpreters
{
	public class InlineForeachTagProfileAngleBrackets
	{
		/// <summary>
		/// Matches lazily up to the first '&gt;', so a '&gt;' inside the attributes ends the match
		/// early.
		/// </summary>
		public static readonly string EXPRESSION = @"< *inlineforeach .*?>";

		private IDocumentInfo documentInfo = null ;

		/// <summary>
		/// Attribute patterns, each formatted with the single-quote characters here and compiled on
		/// every Interpret call.
		/// </summary>
		private string valueExpression = string.Empty ;
		private string separatorExpression = string.Empty ;
		private string collectionExpression = string.Empty ;
		private string rangeExpression = string.Empty ;
		private string sortByExpression = string.Empty ;
		private string untickedExpression = string.Empty ;

		public InlineForeachTagProfileAngleBrackets(IDocumentInfo documentInfo)
		{
			this.documentInfo = documentInfo ;

			valueExpression = string.Format(SpecialTagConstants.VALUE_EXPRESSION,  
				new string[] {SpecialTagConstants.SINGLEQUOTESTRING}) ;

			separatorExpression = string.Format(
				SpecialTagConstants.SEPARATOR_EXPRESSION,  
				new string[] {SpecialTagConstants.SINGLEQUOTESTRING}) ;

			collectionExpression = string.Format(
				SpecialTagConstants.COLLECTION_EXPRESSION,  
				new string[] {SpecialTagConstants.SINGLEQUOTESTRING}) ;
			
			rangeExpression = string.Format(SpecialTagConstants.RANGE_EXPRESSION,  
				new string[] {SpecialTagConstants.SINGLEQUOTESTRING}) ;

			sortByExpression = string.Format(SpecialTagConstants.SORTBY_EXPRESSION,  
				new string[] {SpecialTagConstants.SINGLEQUOTESTRING}) ;

			untickedExpression = string.Format(
				SpecialTagConstants.UNTICKED_EXPRESSION, 
				new string[] {SpecialTagConstants.SINGLEQUOTESTRING}) ;
		}

		/// <summary>
		/// Appends to tags, creating it when null, and returns it. When data holds no inline
		/// foreach tag, the list comes back untouched and the rest of data is not interpreted here.
		/// </summary>
		public List<ITag> Interpret(string data, List<IDocumentNode> nodes, 
			ITagDocument tagDocument, List<ITag> tags)
		{
			if (tags == null)
			{
				tags = new List<ITag>() ;
			}

			try
			{
				Regex valueRegEx = new Regex(valueExpression, 
					RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout) ;

				Regex separatorRegEx = new Regex(separatorExpression, 
					RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout) ;

				Regex collectionRegEx = new Regex(collectionExpression, 
					RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout) ;

				Regex rangeRegEx = new Regex(rangeExpression, 
					RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout) ;

				Regex sortByRegEx = new Regex(sortByExpression, 
					RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout) ;

				Regex untickedRegEx = new Regex(untickedExpression, 
					RegexOptions.Singleline | RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout) ;

				Regex regex = new Regex(EXPRESSION, 
					RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout) ;

				MatchCollection matchs = regex.Matches(data) ;
				
				if (matchs.Count == 0)
				{
					return tags ;
				}

				string remaining = data ;

				List<ITag> foreachTags = new List<ITag>() ;
				List<ITag> remainingTag = new List<ITag>() ;

				foreach (Match match in matchs)
				{
					// Removed before any check, so even a match rejected below is kept out of the
					// leftover scan.
					remaining = remaining.Replace(match.Value, string.Empty) ;
					Match valueMatch = valueRegEx.Match(match.Value) ;

					if (!valueMatch.Success)
					{
						CMSLogger.Logger.WarnFormat("The Inline Foreach {0} must define a value", match.Value) ;
						continue ;
					}

					// The value is everything after the first '='. With no '=', IndexOf gives -1
					// and the whole matched value text is kept.
					int i = valueMatch.Value.IndexOf('=') ;
					string value = valueMatch.Value.Substring(i + 1, 
						valueMatch.Value.Length - (i + 1)) ;

					Match separatorMatch = separatorRegEx.Match(match.Value) ;
					// Without a separator attribute the separator is COMMA_AND. Range and sort key
					// default to empty.
					string separator = SpecialTagConstants.COMMA_AND ;

					if (separatorMatch.Success)
					{
						separator = TagHelper.GetVariable(SpecialTagConstants.SEPARATOR, 
							separatorMatch.Value) ;
					}
					
					Match rangeMatch = rangeRegEx.Match(match.Value) ;
					string range = string.Empty ;
					if (rangeMatch.Success)
					{
						range = TagHelper.GetVariable(SpecialTagConstants.RANGE, 
							rangeMatch.Value) ;
					}

					Match sortByMatch = sortByRegEx.Match(match.Value) ;
					string sortBy = string.Empty ;
					if (sortByMatch.Success)
					{
						sortBy = TagHelper.GetVariable(SpecialTagConstants.SORTBY, 
							sortByMatch.Value) ;
					}

					Match collectionMatch = collectionRegEx.Match(match.Value) ;
					if (!collectionMatch.Success)
					{
						CMSLogger.Logger.WarnFormat("The Inline Foreach {0} must define a collection", match.Value) ;
						continue ;
					}

					// The text given to GetVariable always starts with a space; one is prepended
					// when the match lacks it.
					string collectionContent = TagHelper.GetVariable(SpecialTagConstants.COLLECTION, 
						collectionMatch.Value.StartsWith(" ") ? collectionMatch.Value : 
						string.Format(" {0}", collectionMatch.Value)).Trim() ;

					if (string.IsNullOrEmpty(collectionContent))
					{
						CMSLogger.Logger.WarnFormat("The Inline Foreach {0} must define a valid collection", match.Value) ;
						continue ;
					}

					// Collections are separated by ';', so 'a;b' yields 'a' and 'b'.
					List<string> collections =
						new List<string>(collectionContent.Split(';')) ;

					InlineForeachTag inlineForeachTag = 
						new InlineForeachTag(UniqueTagIdFactory.Instance.Get(match.Value), match.Value,
                            match.Value, collections, separator, range);

					inlineForeachTag.SortBy = sortBy ;

					// A sort key becomes a primitive tag with the inline delimiters, so it is
					// resolved like the other inner tags.
					if (!string.IsNullOrEmpty(sortBy))
					{
						TagHelper.Add(new PrimitiveTag(sortBy,
							SpecialTagConstants.INLINE_OPENING, 
							SpecialTagConstants.INLINE_CLOSING),
							inlineForeachTag.Tags) ;
					}

					if (string.IsNullOrEmpty(inlineForeachTag.Name.Trim()))
					{
						continue ;
					}

					Match untickedMatch = untickedRegEx.Match(match.Value) ;
					if (!string.IsNullOrEmpty(untickedMatch.Value))
					{
						// True only when the extracted value equals 'True', ignoring case. Any
						// other text sets false.
						inlineForeachTag.Unticked = string.Compare(TagHelper.GetVariable(SpecialTagConstants.UNTICKED,
							untickedMatch.Value), Convert.ToString(true), true) == 0 ;
					}

					// Parent formatting is kept unless the tag text contains the SOURCE_FORMATTING
					// marker, ignoring case.
					inlineForeachTag.RetainParentFormatting = !(match.Value.IndexOf(
						TagDirectiveCompilerDocument.SOURCE_FORMATTING, StringComparison.CurrentCultureIgnoreCase) != -1) ; 

					inlineForeachTag.DataEx = new InterpretationDataEx(
						TagHelper.InlineNodes(value, nodes)) ;

					// The id is recomputed from GetUniqueData once collections, separator, range
					// and sort key are set. It replaces the id taken from the raw text.
					inlineForeachTag.Id = UniqueTagIdFactory.Instance.Get(
						ForeachTagHelper.GetUniqueData(inlineForeachTag)) ;

					ForeachTagHelper.Validate(inlineForeachTag, tagDocument) ;

					StandardTagInterpreter standardTagInterpreter =
						new StandardTagInterpreter(documentInfo) ;

					// The value is scanned against the outer document's nodes. Tags found go into
					// tags through ref as well as into the foreach tag.
					standardTagInterpreter.Interpret(value,
						tagDocument.Nodes, tagDocument, ref tags) ;

					TagHelper.Add(standardTagInterpreter.Tags, inlineForeachTag.Tags) ;

					//A pass of angleBracket<quote> tags after the fact.
					TagHelper.Add(new PrimitiveTagProfileQuoteBrackets().Interpret(value), inlineForeachTag.Tags);

					// Simple-profile tags not scoped to any listed collection are also lifted to
					// the caller's level.
					foreach (ITag tag in inlineForeachTag.Tags)
					{
						bool isDefinedInCollection = false ;
						foreach (string collectionName in inlineForeachTag.Collections)
						{
							if (ForeachTagHelper.IsScopedTag(tag, collectionName))
							{
								isDefinedInCollection = true ;
								break ;
							}
						}

						if (tag.Profile == TagProfile.Simple && !isDefinedInCollection)
						{
							TagHelper.Add(tag, remainingTag) ;
						}
					}

					TagHelper.Add(inlineForeachTag, foreachTags) ;
				}

				// Text outside all inline foreach tags is scanned once, after the loop.
				if (!string.IsNullOrEmpty(remaining))
				{
					StandardTagInterpreter standardTagInterpreter =
						new StandardTagInterpreter(documentInfo) ;

					standardTagInterpreter.Interpret(remaining,
						tagDocument.Nodes, tagDocument, ref tags) ;

					TagHelper.Add(standardTagInterpreter.Tags, remainingTag) ;
				}

				// Tags from leftover text and lifted tags come first, then the foreach tags.
				TagHelper.Add(remainingTag, tags) ;
				TagHelper.Add(foreachTags, tags) ;
			}
			catch (Exception e)
			{
				// Errors are only logged. The list is returned with whatever was added before the
				// failure.
				CMSLogger.Logger.Error(string.Format("While Interpreting expression '{0}' on data ='{1}'",
					EXPRESSION, data), e) ;
			}

			return tags ;
		}
	}
}
