using System;
using CMS.Config;

namespace CMS.Ui.Archive.Util.MergeEngine
{
	/// <summary>
	/// Splits HTML text into words with their surrounding markup and whitespace.
	/// </summary>
	internal class HtmlTextParser
	{
		#region public functions

		#region parse
		/// <summary>
		/// parse
		/// </summary>
		/// <param name="s"></param>
		public static WordsCollection parse( string s )
		{
			// Whitespace, control characters, tags and "&nbsp;" never become words on their own;
			// they build up in the prefix of the next word. Empty input returns an empty
			// collection, and null input throws.
			int startpos = 0, endpos;
			string s_prefix = string.Empty;
			string s_suffix = string.Empty;
			string s_word = string.Empty;

			WordsCollection words = new WordsCollection();

			while (startpos < s.Length )
			{
				endpos = startpos;
				while (startpos < s.Length && ( char.IsControl( s[startpos] ) || char.IsWhiteSpace( s[startpos] ) ) )
					startpos++;
				s_prefix += s.Substring( endpos, startpos-endpos );

				if (startpos == s.Length)
				{
					// Trailing whitespace is kept as a word with empty text, so no input is
					// dropped.
					if (s_prefix != string.Empty)
						words.Add(new Word("",s_prefix,""));
					break;
				}

				if ( s[startpos] == '<' )
				{
					endpos = startpos;

					while(startpos < s.Length && s[startpos] != '>' )
					{
						startpos++;
					}
					// Min trims an unclosed tag at the end of the text. For "ab<i", endpos 2 and
					// startpos 4 give 3, but only 2 characters remain, so "<i" is taken.
					s_prefix += s.Substring( endpos, Math.Min( startpos-endpos+1, s.Length-endpos ) );
					if ( startpos == s.Length )
					{
						words.Add( new Word("",s_prefix,"") );
						break;
					}
					// Steps past '>'. Markup that ends the text is emitted as a word with empty
					// text.
					startpos++;
					if ( startpos == s.Length )
					{
						words.Add( new Word("",s_prefix,"") );
						break;
					}
				}
				else if ( s[startpos] == '&' )
				{
					endpos = startpos;
					// This needs at least one character after the six-character entity.
					if ( startpos+6 < s.Length && s.Substring( endpos, 6) == "&nbsp;" )
					{
						s_prefix += "&nbsp;"; 
						startpos += 6;
					}
					else
					{
						string myRegExp = @"&#[0-9]{3};";
						System.Text.RegularExpressions.Regex myRx = new System.Text.RegularExpressions.Regex( myRegExp, 
									System.Text.RegularExpressions.RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout );
						// A three-digit numeric entity such as "&#123;" becomes its own word with
						// no suffix. The substring is as long as the pattern, so the match has to
						// cover all of it.
						if( startpos+6 < s.Length && myRx.IsMatch( s.Substring( endpos, 6) ) ) 
						{
							words.Add(new Word(s.Substring( endpos, 6),s_prefix,""));
							s_prefix = string.Empty;
							startpos += 6;
						}
						else 
						{
							myRegExp = @"&#[0-9]{2};";
							myRx = new System.Text.RegularExpressions.Regex( myRegExp, 
									System.Text.RegularExpressions.RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout );
							if( startpos+5 < s.Length && myRx.IsMatch( s.Substring( endpos, 5) ) ) 
							{
								words.Add(new Word(s.Substring( endpos, 5),s_prefix,""));
								s_prefix = string.Empty;
								startpos += 5;
							}
							else
							{
								// Any other '&' starts a word that runs to whitespace or '<'. That
								// word may hold further '&' characters and is not passed to
								// processWord.
								endpos = startpos;
								while (startpos < s.Length && !char.IsControl( s[startpos] ) 
									&& !char.IsWhiteSpace( s[startpos] ) && s[startpos] != '<' )
									startpos++;
								s_word = s.Substring( endpos, startpos-endpos );
								
								endpos = startpos;
								while (startpos < s.Length && ( char.IsControl( s[startpos] ) || char.IsWhiteSpace( s[startpos] ) ) )
									startpos++;
								s_suffix += s.Substring( endpos, startpos-endpos );
								
								words.Add(new Word(s_word,s_prefix,s_suffix));

								s_prefix = string.Empty;
								s_suffix = string.Empty;
							}
						}
					}
				}
				else 
				{
					endpos = startpos;
					// Stopping at '&' lets an entity inside a word start a new word.
					while (startpos < s.Length && !char.IsControl( s[startpos] ) 
						&& !char.IsWhiteSpace( s[startpos] ) && s[startpos] != '<' && s[startpos] != '&' )
						startpos++;
					s_word = s.Substring( endpos, startpos-endpos );
				
					endpos = startpos;
					while (startpos < s.Length && ( char.IsControl( s[startpos] ) || char.IsWhiteSpace( s[startpos] ) ) )
						startpos++;
					s_suffix = s.Substring( endpos, startpos-endpos );
				
					processWord( words, s_prefix, s_word, s_suffix );

					s_prefix = string.Empty;
					s_suffix = string.Empty;

				}
			}

			return words;
		}
		#endregion

		#region private functions

		/// <summary>
		/// Splits off at most one character: a leading non-alphanumeric one, or else a trailing
		/// punctuation mark. "(a)" gives "(" and "a)", and "end." gives "end" and ".". The word is
		/// never empty here, because the caller consumes at least one character first.
		/// </summary>
		private static void processWord( WordsCollection words, string prefix, string word, string suffix )
		{
			int len = word.Length;
			if ( len == 1 ) {
				words.Add( new Word( word, prefix, suffix ) );
			} else {
				if ( !char.IsLetterOrDigit( word[0] ) ) {
					// first charecter is a token
					words.Add( new Word( word[0].ToString(), prefix, String.Empty ) );
					words.Add( new Word( word.Substring(1), String.Empty, suffix ) );
				} else if  ( char.IsPunctuation( word[len-1] ) ) {
					// last charecter is punctuation.  split word into 1) word and 2) punctuation
					words.Add( new Word( word.Substring(0, len-1), prefix, String.Empty ) );
					words.Add( new Word( word[len-1].ToString(), String.Empty, suffix ) );
				} else {
					//just a simple word.
					words.Add( new Word( word, prefix, suffix ) );
				}
			}
		}
		#endregion

		#endregion
	}
}
