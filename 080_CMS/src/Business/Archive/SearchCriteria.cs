/*
 * Splits a search string into mandatory (+), excluded (-) and optional terms, each lowercased, and
 * keeps double-quoted text as one term. Matches checks content for these terms by case-insensitive
 * substring. Parsing runs once in the constructor, so the lists reflect only the text passed
 * there.
 */
using System.Collections;
using System.Text;

namespace CMS.Business.Archive
{
	public class SearchCriteria
	{
		private static char MANDATORY = '+';
		private static char EXCLUDE = '-';
		private static char SUB = '"';
		private static char WS = ' ';

		private ArrayList mandatory = new ArrayList();
		private ArrayList optional = new ArrayList();
		private ArrayList exclude = new ArrayList();
      private string query = string.Empty;

		public ArrayList Mandatory
		{
			get { return mandatory; }
		}

		public ArrayList Optional
		{
			get { return optional; }
		}

		public ArrayList Exclude
		{
			get { return exclude; }
		}

      public string Query
      {
         get { return query; }
      }

		/// <summary>
		/// Search is between terms, SubWord is inside double quotes, and Word is inside a bare
		/// word.
		/// </summary>
		private enum States
		{
			Search,
			SubWord,
			Word
		} 

		private enum Modifiers
		{
			Mandatory,
			Exclude,
			Optional
		}

		public SearchCriteria(string searchText)
		{
         query = searchText;
			this.ParseSearchTokens(searchText);
		}

		/// <summary>
		/// Walks the text one character at a time. For `+foo -"bar baz" qux` it gives mandatory
		/// [foo], exclude [bar baz] and optional [qux]; null or empty text leaves all lists empty.
		/// </summary>
		private void ParseSearchTokens(string searchText)
		{
			if(searchText == null || searchText == string.Empty)
			{
				return;
			}			

			States state = States.Search;
			Modifiers modifier = Modifiers.Optional;
			StringBuilder sb = null;

			foreach (char c in searchText)
			{
				switch (state)
				{
					case States.Search:
						// Spaces between terms are skipped without resetting the modifier, so "+
						// foo" still makes foo mandatory, and in "+-foo" the last sign wins.
						if (c == WS)
						{
							break;
						} 
						else if (c == MANDATORY)
						{
							modifier = Modifiers.Mandatory;
						}
						else if (c == EXCLUDE)
						{
							modifier = Modifiers.Exclude;
						}
						else if (c == SUB)
						{
							state = States.SubWord;
							sb= new StringBuilder();
						}
						else
						{
							state = States.Word;
							sb= new StringBuilder();
							sb.Append(c);
						}
						break;
					case States.SubWord:
						// Inside quotes, spaces, + and - are literal; the closing quote stores the
						// phrase and resets the modifier to optional.
						if (c == SUB)
						{
							switch (modifier)
							{
								case Modifiers.Exclude:
									this.exclude.Add(sb.ToString().ToLower());
									break;
								case Modifiers.Mandatory:
									this.mandatory.Add(sb.ToString().ToLower());
									break;
								case Modifiers.Optional:
									this.optional.Add(sb.ToString().ToLower());
									break;
							}
							sb = null;
							state = States.Search;
							modifier = Modifiers.Optional;
						}
						else
						{
							sb.Append(c);
						}
						break;
					case States.Word:
						// A space, + or - ends a bare word, and + or - also sets the modifier for
						// the next term, so "foo+bar" gives optional foo and mandatory bar. A
						// quote inside a word stays as a literal character.
						if (c == WS || (( c == MANDATORY || c == EXCLUDE ) && sb != null))
						{
							switch (modifier)
							{
								case Modifiers.Exclude:
									this.exclude.Add(sb.ToString().ToLower());
									break;
								case Modifiers.Mandatory:
									this.mandatory.Add(sb.ToString().ToLower());
									break;
								case Modifiers.Optional:
									this.optional.Add(sb.ToString().ToLower());
									break;
							}
							sb = null;
							state = States.Search;
							modifier = c == WS ? Modifiers.Optional : c == MANDATORY ? Modifiers.Mandatory : Modifiers.Exclude;
						}
						else
						{
							sb.Append(c);
						}
				
						break;

				}
			}
			// Stores the last term when input ends inside a word or inside an unclosed quote.
			if (sb != null)
			{
				switch (modifier)
				{
					case Modifiers.Exclude:
						this.exclude.Add(sb.ToString().ToLower());
						break;
					case Modifiers.Mandatory:
						this.mandatory.Add(sb.ToString().ToLower());
						break;
					case Modifiers.Optional:
						this.optional.Add(sb.ToString().ToLower());
						break;
				}
			}
		}

		/// <summary>
		/// Every mandatory term must occur, then no exclude term may occur, then at least one
		/// optional term must occur if any exist. Matching is by substring, so "cat" matches
		/// "concatenate", and criteria with no terms match anything.
		/// </summary>
		public bool Matches(string searchContent)
		{
			foreach (string tag in this.Mandatory) 
			{
				if (searchContent.ToLower().IndexOf(tag) == -1) 
				{
					return false;
				}
			}

			if (this.exclude.Count == 0 && this.optional.Count == 0)
			{
				return true;
			}

			foreach (string tag in this.Exclude) 
			{
				if (searchContent.ToLower().IndexOf(tag) != -1) 
				{
					return false;
				}
			}

			if (this.optional.Count == 0)
			{
				return true;
			}

			foreach (string tag in this.Optional) 
			{
				if (searchContent.ToLower().IndexOf(tag) != -1) 
				{
					return true;
				}
			}

			return false;
		}
}
}
