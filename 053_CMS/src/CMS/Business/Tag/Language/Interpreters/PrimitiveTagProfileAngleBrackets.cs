/*
 * Finds simple tags wrapped in angle brackets and turns each into a PrimitiveTag, splitting off
 * formatting, alias and default value. The inner pattern comes from configuration. The profile can
 * be switched off, in which case Interpret returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CMS.Business.Util;
using CMS.Business.Archive;
using CMS.Business.Doc;
using CMS.Config;

namespace CMS.Business.Tag.Language.Interpreters
{
	public class PrimitiveTagProfileAngleBrackets : IPrimitiveTagInterpreterProfile
	{
		private static readonly string EXPRESSION_FORMAT = 
			@"<{0}>" ;

		private string expression = string.Empty ;
		private bool enabled = true ;

		public PrimitiveTagProfileAngleBrackets()
		{
			enabled = CMSConfigurationSettings.GetConfigBoolean("tag.anglebrackets.enabled", true) ;
			string delimeter = CMSConfigurationSettings.GetConfigString("tag.anglebrackets.expression", SpecialTagConstants.DEFAULT_EXPRESSION_TEXT) ;

			// The configured inner text is a regular expression, wrapped in literal '<' and '>'.
			expression = string.Format(EXPRESSION_FORMAT, delimeter) ;
		}

		public List<ITag> Interpret(string data)
		{
			List<ITag> tags = new List<ITag>() ;

			if (!enabled)
			{
				return tags ;
			}

			try
			{
				// Built on every call. An invalid pattern or a timeout is logged, and the tags
				// found so far are returned.
				Regex regex = new Regex(expression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout) ;

				MatchCollection matchs = regex.Matches(data) ;
				foreach (Match match in matchs)
				{
					string content = match.Value ;
					
					// Formatting, alias and default value are found in that order, each in the
					// text left after removing the previous one. This keeps one part's text from
					// being taken for the next part.
					string formatting = new Regex(SpecialTagConstants.FORMAT_EXPRESSION, 
						RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(content).Value.Trim() ;

					if (!string.IsNullOrEmpty(formatting))
					{
						content = content.Replace(formatting, string.Empty).Trim() ; 
					}

					string alias = new Regex(SpecialTagConstants.ALIAS_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline,
						CMSConfigurationSettings.RegexTimeout).Match(content).Value.Trim() ;

					if (!string.IsNullOrEmpty(alias))
					{
						content = content.Replace(alias, string.Empty).Trim() ;
						// The alias keeps what lies between its first six characters and its last
						// one. The default value below drops eight leading characters and one
						// trailing character.
						alias = alias.Substring(6, alias.Length - 7) ;
					}

					string value = new Regex(SpecialTagConstants.DEFAULT_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline,
						CMSConfigurationSettings.RegexTimeout).Match(content).Value.Trim() ;

					if (!string.IsNullOrEmpty(value))
					{
						content = content.Replace(value, string.Empty).Trim() ;
						value = value.Substring(8, value.Length - 9) ;
					}

                    // The reduced text and the full match go to PrimitiveTag. A tag whose
                    // resulting Name is blank is discarded.
                    var tag = new PrimitiveTag(content, match.Value,
						SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING) ;

					tag.Formatting = formatting ;
					tag.Alias = alias ;
					tag.Value = value ;

					if (!string.IsNullOrEmpty(tag.Name.Trim()))
					{
						tags.Add(tag) ;
					}
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error
					(string.Format("While Interpreting expression '{0}' on data ='{1}'",
					expression, data), e) ;
			}

			return tags ;
		}
	}
}
