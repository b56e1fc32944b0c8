using System;
using System.Text;

namespace CMS.Business.Search
{
    /// <summary>
    /// Simple helper class to construct complex search queries
    /// </summary>
    public class SearchTextParser
    {
        public SearchTextParser()
        { }

        private System.Text.StringBuilder _builder = new StringBuilder();
        public string Text
        {
            // Each read rebuilds the string from everything appended so far.
            get { return _builder.ToString(); }
        }

        /// <summary>
        /// Helper to open a bracket "("
        /// </summary>
        public void OpenBracket()
        {
            _builder.Append("(");
        }

        /// <summary>
        /// Helper to close a bracket ")"
        /// </summary>
        public void CloseBracket()
        {
            _builder.Append(")");
        }

        /// <summary>
        /// Helper to append the padded version of the term " AND "
        /// </summary>
        public void PadddedAnd()
        {
            _builder.Append(" AND ");
        }

        /// <summary>
        /// Helper to append the padded version of the term " OR "
        /// </summary>
        public void PadddedOr()
        {
            _builder.Append(" OR ");
        }

        /// <summary>
        /// Append an arbitrary append fragment
        /// </summary>
        /// <param name="text">The text to add</param>
        public void Add(string text)
        {
            _builder.Append(text);
        }

        /// <summary>
        /// A field that must hold the value, as field:"value"
        /// </summary>
        public void Add(string field, string value)
        {
            Add(field, value, SearchFieldsAppendType.EXACT_PHRASE);
        }

        /// <summary>
        /// Simple method to add a (potentially) multi word value as an AND or OR fragment
        /// </summary>
        /// <param name="value">The value to add</param>
        /// <param name="appendType">The type to add as</param>
        public void Add(string value, SearchFieldsAppendType appendType)
        {
            //Check exact phrase
            if (appendType == SearchFieldsAppendType.EXACT_PHRASE)
            {
                _builder.Append("\"");
                _builder.Append(value);
                _builder.Append("\"");
            }
            else
            {
                // A null value throws here, and an empty value appends nothing.
                string[] words = value.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

                bool isOpenQuote = false;

                for (int i = 0; i < words.Length; i++)
                {
                    string word = words[i];

                    _builder.Append(word);

                    //Check for quotes
                    if (word.StartsWith("\"")) isOpenQuote = true;
                    if (word.EndsWith("\"")) isOpenQuote = false;

                    if (!isOpenQuote && i < words.Length - 1)
                    {
                        if (appendType == SearchFieldsAppendType.ALL_WORDS) _builder.Append(" AND ");
                        else if (appendType == SearchFieldsAppendType.ANY_WORDS) _builder.Append(" OR ");
                    }
                    else if (i < words.Length - 1) _builder.Append(" ");
                }
            }
        }

        /// <summary>
        /// Simple method to add a (potentially) multi word value as an AND or OR fragment
        /// </summary>
        /// <param name="value">The value to add</param>
        /// <param name="appendType">The type to add as</param>
        public void Add(string field, string value, SearchFieldsAppendType appendType)
        {
            //Check exact phrase
            if (appendType == SearchFieldsAppendType.EXACT_PHRASE)
            {
                _builder.Append(field);
                _builder.Append(":");
                _builder.Append("\"");
                _builder.Append(value);
                _builder.Append("\"");
            }
            else
            {
                // Each word is quoted and prefixed with the field, so "x y" under ANY_WORDS on
                // Name gives Name:"x" OR Name:"y". Quotes inside the input are not grouped as they
                // are in the overload above.
                string[] words = value.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

                int index = 0;

                foreach (string word in words)
                {
                    _builder.Append(field);
                    _builder.Append(":");
                    _builder.Append("\"");
                    _builder.Append(word);
                    _builder.Append("\"");

                    index += 1;

                    // No joiner follows the last word.
                    if (index != words.Length)
                    {
                        switch (appendType)
                        {
                            case SearchFieldsAppendType.ALL_WORDS:
                                _builder.Append(" AND ");
                                break;
                            case SearchFieldsAppendType.ANY_WORDS:
                                _builder.Append(" OR ");
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// These are the query syntax characters; nothing in this class reads them.
        /// </summary>
        private static string[] _reservedCharacters = new string[] {"\"","+","-","&&","||","!","(",")","[","]","^","~","*","?",":","\\"};
    }
}
