using CMS.Business.Diary;
using System;

namespace CMS.Tag
{
    /// <summary>
    /// Utility method to parse tag text into tag data structure
    /// </summary>
	public static class TagParser
	{
        /// <summary>
        /// Parse a tag string into an ITag
        /// </summary>
        /// <param name="tag">A tag string in the form like '<namespace>:<tagkey>=<tagvalue>'</param>
        /// <returns>returns a parsed ITag</returns>
        public static ITag ParseTag(string tag)
        {
            // Both null and "" are rejected with ArgumentNullException.
            if (string.IsNullOrEmpty(tag))
            { 
                throw new ArgumentNullException();
            }

            string tagKey = string.Empty;
            string tagValue = string.Empty;
            string tagNamespace = string.Empty;
            // Examples: "a:b=c" gives namespace "a", key "b", value "c". "b=c" gives key "b",
            // value "c". "c" gives value "c" only. "k=v=w" splits into three parts, so key, value
            // and namespace all stay empty.
            string[] keyValue = tag.Split('=');

            if (keyValue.Length == 1)
            {
                tagValue = keyValue[0];
            }
            else if (keyValue.Length == 2)
            {
                tagKey = keyValue[0];
                tagValue = keyValue[1];
            }

            // Extract tag namespace and return tag key
            if (!string.IsNullOrEmpty(tagKey))
            {
                // The namespace is split off only when the key holds exactly one ':'. With
                // "x:y:z", the whole text stays as the key.
                string[] keys = tagKey.Split(':');
                if (keys.Length == 2)
                {
                    tagNamespace = keys[0];
                    tagKey = keys[1];
                }
            }
            // The tag is built with id -1.
            ITag t = new Tag(tagNamespace, tagKey, tagValue, /*dummy id*/-1);
            return t;
        }
	}
}
