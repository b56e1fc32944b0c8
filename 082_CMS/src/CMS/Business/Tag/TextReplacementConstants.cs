/*
 * Supplies string keys and a default flag for text replacements, and a case-insensitive dictionary
 * of replacements that copies out to a list or a key-to-value map.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Tag
{
    public class TextReplacementConstants
    {
        public static readonly string SESSION = "TextReplacementMgmtSession"; 
        public static readonly string TEXT_REPLACEMENT_TABLE = "TextReplacement";
		public static readonly string CACHED_TEXTREPLACEMENT_CONFIG = "cms.cached.textreplacements";
		public static readonly bool CACHED_TEXTREPLACEMENT_CONFIG_DEFAULT = false;
		public static readonly string DEFAULT_ATTRIBUTE = "C43D6194-A0FD-4B98-9EDC-E67B4857F852";
    }

    [Serializable]
    public class TextReplacementList : Dictionary<string, TextReplacement>
    {
        /// <summary>
        /// Copies Values on each access, so later additions or removals don't change a returned
        /// list.
        /// </summary>
        public List<TextReplacement> ToList { get { return new List<TextReplacement>(this.Values); } }
        public Dictionary<string, string> ToDictionary {
            get {
                var result = new Dictionary<string, string>();
                foreach (var key in this.Keys) {
                    // The copy uses the default case-sensitive comparer, unlike this dictionary.
                    result.Add(key, this[key].Value);
                }
                return result;
            }
        }

        /// <summary>
        /// Ordinal case-insensitive keys: adding "Name" then "NAME" throws as a duplicate.
        /// </summary>
        public TextReplacementList() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        public override string ToString()
        {
            // Three entries give "3 choice(s)".
            return string.Format("{0} choice(s)", Keys.Count);
        }
    }
}
