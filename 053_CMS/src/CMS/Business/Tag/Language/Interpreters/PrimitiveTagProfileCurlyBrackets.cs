/*
 * Finds simple tags wrapped in curly braces and turns each into a PrimitiveTag with its
 * formatting, alias and default value split off. It works the same way as the angle-bracket
 * profile. It stays off unless 'tag.curlybrackets.enabled' is set, and its inner pattern comes
 * from 'tag.curlybrackets.expression'.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CMS.Business.Util;
using CMS.Business.Archive;
using CMS.Business.Doc;
using CMS.Business.Plugin;
using CMS.Config;

namespace CMS.Business.Tag.Language.Interpreters
{
	public class PrimitiveTagProfileCurlyBrackets : IPrimitiveTagInterpreterProfile
	{
		/// <summary>
		/// Used both to build the pattern and as the delimiters stored on each tag, in place of the
		/// shared constants.
		/// </summary>
		private static readonly string OPENING = "{" ;
		private static readonly string CLOSING = "}" ;
		private static readonly string EXPRESSION_FORMAT = @"{0}{1}{2}" ;

		private string expression = string.Empty ;
		private bool enabled = true ;

		public PrimitiveTagProfileCurlyBrackets()
		{
			enabled = CMSConfigurationSettings.GetConfigBoolean("tag.curlybrackets.enabled", 
				false) ;

			string delimeter = CMSConfigurationSettings.GetConfigString("tag.curlybrackets.expression", 
				SpecialTagConstants.DEFAULT_EXPRESSION_TEXT) ;

			// The braces are not escaped. .NET treats them as literal when they do not form a
			// repetition count.
			expression = string.Format(EXPRESSION_FORMAT, OPENING, delimeter, CLOSING) ;
		}

		public List<ITag> Interpret(string data)
		{
			List<ITag> tags = new List<ITag>() ;
			
			// Disabled by default, so nothing is found unless configuration turns the profile on.
			if (!enabled)
			{
				return tags ;
			}

			try
			{
				// The main pattern and the three part patterns are compiled on every call. A bad
				// configured pattern or a timeout ends the scan, is logged, and returns what was
				// found.
				Regex regex = new Regex(expression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout) ;

				MatchCollection matchs = regex.Matches(data) ;
				foreach (Match match in matchs)
				{
					string content = match.Value ;
					
					// Formatting is removed first, then the alias, then the default value, each
					// searched for only in what the earlier steps left.
					string formatting = new Regex(SpecialTagConstants.FORMAT_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline,
						CMSConfigurationSettings.RegexTimeout).Match(content).Value.Trim() ;

					if (!string.IsNullOrEmpty(formatting))
					{
						content = content.Replace(formatting, string.Empty).Trim() ; 
					}

					string alias = new Regex(SpecialTagConstants.ALIAS_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline,
						CMSConfigurationSettings.RegexTimeout).Match(content).Value.Trim() ;

					if (!string.IsNullOrEmpty(alias))
					{
						content = content.Replace(alias, string.Empty).Trim() ;
						// The alias loses six leading characters and one trailing character. The
						// default value loses eight and one.
						alias = alias.Substring(6, alias.Length - 7) ;
					}

					string value = new Regex(SpecialTagConstants.DEFAULT_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline,
						CMSConfigurationSettings.RegexTimeout).Match(content).Value.Trim() ;

					if (!string.IsNullOrEmpty(value))
					{
						content = content.Replace(value, string.Empty).Trim() ;
						value = value.Substring(8, value.Length - 9) ;
					}

                    var tag = new PrimitiveTag(content, match.Value, OPENING, CLOSING);

					tag.Formatting = formatting ;
					tag.Alias = alias ;
					tag.Value = value ;

					// Tags whose Name is blank are dropped.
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
