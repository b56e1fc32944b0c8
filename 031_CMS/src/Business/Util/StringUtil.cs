/*
 * Static string helpers for search text and display labels. They strip control characters, split a
 * search string into unique words while keeping quoted phrases whole, join collections with a
 * separator, turn camel-cased or all-caps text into spaced or capitalised labels, and parse
 * booleans leniently. The methods are independent and keep no state beyond two read-only character
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CMS.Business.Util
{
    /// <summary>
    /// A static class containing utility methods for manipulating strings
    /// </summary>
    public class StringUtil
    {
        /// <summary>
        /// Returns null for null input; otherwise it rebuilds the string from only the characters
        /// that are not control characters, so tabs, carriage returns and newlines are all removed.
        /// </summary>
        public static string RemoveControlCharacters(string inString) => 
            inString?.Where(c => !char.IsControl(c)).Aggregate(new StringBuilder(), (b, c) => b.Append(c)).ToString();

        /// <summary>
        /// Control characters that RemoveControlCharactersExceptNewlines keeps; every other control
        /// character, such as a tab, is still removed.
        /// </summary>
        private static readonly List<char> _newlineCharacters = new List<char>
        {
            '\r', '\n'
        };

        /// <summary>
        /// Removes visible control characters like tabs, carriage returns, paragraph returns, etc. and returns the remaining text
        /// </summary>
        /// <param name="inString">Target string</param>
        /// <returns>Remaining text</returns>
        public static string RemoveControlCharactersExceptNewlines(string inString) =>
            inString?.Where(c => !char.IsControl(c) || _newlineCharacters.Contains(c))
                .Aggregate(new StringBuilder(), (b, c) => b.Append(c)).ToString();

        /// <summary>
        /// These are all the special characters that indicate a second word is part of the first words content and they
        /// want a found match in one
        /// </summary>
        private static readonly List<char> _doubleQuotes = new List<char>
        {
            '\"',
            '“',
            '”'
        };

        /// <summary>
        /// Takes a given string and turns it into a list of strings representing each word that
        /// was separated. In being so, the next word will be separated from the previous word.
        /// If we add the text in quotes, then we consider that as one word because the content needs it to be to find
        /// proper matches
        /// </summary>
        /// <param name="text">Text to parse (Format and Escape strings)</param>
        /// <returns>List of words</returns>
        public static List<string> ToWords(string text)
        {
            // text must not be null because Replace is called on it; empty or all-space input
            // yields a list holding one empty string, not an empty list.
            if (string.IsNullOrEmpty(text.Replace(" ", string.Empty)))
            {
                return new List<string> { string.Empty };
            }

            // Words keep their first-seen order, and a word already in the list is skipped, so 'a
            // b a' gives 'a' and 'b'.
            var words = new List<string>();

            // isQuote is true between an opening and a closing quote character; while it is set,
            // spaces are kept inside the current word instead of ending it.
            bool isQuote = false;
            StringBuilder builder = new StringBuilder();
            for (int x = 0; x < text.Length; x++)
            {
                // An unquoted space ends the current word; consecutive spaces produce empty words,
                // which are skipped.
                if (text[x] == ' ' && !isQuote)
                {
                    string add = builder.ToString();
                    if (!string.IsNullOrEmpty(add) && !words.Contains(add))
                    {
                        words.Add(add);
                    }
                    builder = new StringBuilder();
                }
                else
                {
                    builder.Append(text[x]);

                    // Any of the three quote characters opens or closes a phrase, so a phrase
                    // opened with one kind can be closed with another, and the quote characters
                    // stay part of the word.
                    if (_doubleQuotes.Contains(text[x]))
                    {
                        if (isQuote)
                        {
                            isQuote = false;

                            if (x == text.Length - 1)
                            {
                                //This is here to catch the quote if it is on the last index. In that case,
                                //I will just assume the user wants it
                                string add = builder.ToString();
                                if (!words.Contains(add))
                                {
                                    words.Add(add);
                                }
                                builder = new StringBuilder();
                            }
                        }
                        else
                        {
                            isQuote = true;

                            // An opening quote ends any text before it in the same word: for
                            // 'ab"cd"' the text 'ab' is added as its own word, and the new word
                            // starts with the quote itself.
                            string add = builder.ToString().Substring(0, builder.Length - 1);
                            if (!string.IsNullOrEmpty(add) && !words.Contains(add))
                            {
                                words.Add(add);
                            }
                            builder = new StringBuilder();
                            builder.Append(text[x]);
                        }
                    }
                }
            }

            // Whatever remains is the last word, or an unclosed quoted phrase with all its spaces.
            // Example: 'find "big dog" now' yields 'find', '"big dog"' and 'now'.
            string finalAdd = builder.ToString();
            if (!string.IsNullOrWhiteSpace(finalAdd) && !words.Contains(finalAdd))
            {
                words.Add(finalAdd);
            }

            return words;
        }

        /// <summary>
        /// Concatenates an arraylist or other simple Collection into a string separated by the given strings.
        /// </summary>
        /// <param name="collection">Any non-generic simple collection</param>
        /// <param name="separater">The separator between each of the individual collection objects</param>
        /// <returns>The delimited collection in a string form</returns>
        public static string CollectionToString<T>(T collection, string separater) where T : System.Collections.ICollection
        {
            // The separator goes after every item except the last, counted against
            // collection.Count. Items 1, 2, 3 with ', ' give '1, 2, 3'; an empty collection gives
            // an empty string.
            StringBuilder builder = new StringBuilder();
            int count = 0;
            foreach (object obj in collection)
            {
                builder.Append(obj.ToString());
                if (count < collection.Count - 1)
                {
                    builder.Append(separater);
                }
                count++;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Adds spaces before the capitalized letters that are in a given string. For example, 'TestStringABC123'
        /// will become 'Test String ABC 123'
        /// </summary>
        /// <param name="value">The camel cased string</param>
        /// <returns>The capitalized string</returns>
        public static string ExpandCapitalization(string value)
        {
            // value must not be null; a blank string returns empty.
            if(string.IsNullOrEmpty(value.Trim()))
            {
                return string.Empty;
            }

            //This does a quick clean up of the possible range numbers we might have as a suffix
            int index = value.LastIndexOf(' ');
            // A trailing space-separated integer is removed first: 'Range Value 12' becomes 'Range
            // Value', while 'Value12' is kept because it has no space.
            if (index != -1)
            {
                try
                {
                    int dummy = 0;
                    if (int.TryParse(value.Substring(index, value.Length - index).Trim(), out dummy))
                    {
                        value = value.Substring(0, index).Trim();
                    }
                }
                catch (Exception)
                {
                    //in this case, just leave the string as it is
                }
            }

            value = value.Trim();
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder builder = new StringBuilder();
            builder.Append(Char.ToUpper(value[0]));
            // The first character is always upper-cased. A space goes before an upper-case letter
            // that follows a lower-case letter or digit ('myValue' gives 'My Value'), or before an
            // upper-case letter that ends a capital run and starts a lower-case word ('XMLParser'
            // gives 'XML Parser'). The previous-space check keeps existing spaces from doubling,
            // and digits are never upper case, so no space goes before them.
            for (int x = 1; x < value.Length; x++)
            {
                if (Char.IsLetterOrDigit(value[x]) && Char.IsUpper(value[x])
                    && Char.IsLetterOrDigit(value[x - 1]) && !Char.IsUpper(value[x - 1]))
                {
                    builder.Append(' ');
                }
                else if (value[x - 1] != ' ' && x < value.Length - 1 && Char.IsLetterOrDigit(value[x])
                    && Char.IsUpper(value[x]) && Char.IsLetterOrDigit(value[x + 1]) && Char.IsLower(value[x + 1]))
                {
                    builder.Append(' ');
                }

                builder.Append(value[x]);
            }
            return builder.ToString();
        }



        /// <summary>
        /// Upper-cases the first character and lower-cases the rest, so 'hELLO wORLD' becomes
        /// 'Hello world'; null and empty strings are returned unchanged.
        /// </summary>
        public static string FixCapitalization(string value)
        {
            // its been decided that any string with a length of 1 should be left alone.
            if (string.IsNullOrEmpty(value) || (value.Length == 1)) return value;

            StringBuilder builder = new StringBuilder();

            builder.Append(value.Substring(0, 1).ToUpper());
            builder.Append(value.Substring(1, value.Length - 1).ToLower());

            return builder.ToString();
        }

        /// <summary>
        /// Used to convert things like 'StringAddressFromCorrecitonStatus' into 'String Address From Correcition Status'.  Designed
        ///  to be used for displaying columnnames of SQL resultsets.
        /// </summary>
        public static string FixCapitalizedString(string value)
        {
            // value must not be null. A space goes only before an upper-case letter that follows a
            // non-upper-case one, so capital runs stay together: 'SQLResultSet' gives 'SQLResult
            // Set'. The double-space replace and Trim remove the leading space and any space added
            // after an existing one.
            StringBuilder builder = new StringBuilder();
            bool lastLetterWasCap = false;

            foreach (char c in value)
            {
                if (char.IsUpper(c) && !lastLetterWasCap)
                    builder.AppendFormat(" {0}", c);
                else
                    builder.AppendFormat("{0}", c);

                lastLetterWasCap = char.IsUpper(c);

            }

            return builder.ToString().Replace("  ", " ").Trim();
        }

        /// <summary>
        /// Converts a boolean string representation to an actual bool.  Invalid values will
        /// be converted to false.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool ToBool(string value)
        {
            // bool.TryParse accepts 'true' or 'false' in any letter case, with surrounding white
            // space; null, '1', 'yes' and anything else leave the value false.
            bool valueAsBool = false;

            bool.TryParse(value, out valueAsBool);

            return valueAsBool;
        }
    }
}
