#region Using Directives

using System;
using System.Collections.Generic;
using CMS.Business.Tag.Language.Interpreters;
using CMS.Config;
using AsposeWords = Aspose.Words;

#endregion

namespace CMS.Business.Tag.Language
{
    /// <summary>
    /// This class consists of method for performing operation on table tags
    /// </summary>
    public class TableTagHelper
    {
        /// <summary>
        /// Returns the collections of a table tag
        /// </summary>
        /// <param name="tag">table tag instance</param>
        /// <returns>Returns a list collection of a table</returns>
        public static List<string> GetCollections(ITag tag)
        {
            // Table variables can list several collections, separated by semicolons.
            return new List<string>(TagHelper.GetVariable(tag.Name).Split(';'));
        }

        /// <summary>
        /// Perform validation on an table tag
        /// </summary>
        /// <param name="tag"></param>
        public static void Validate(ref TableTag tag, ITagDocument tagDocument)
        {
            if (tag.DataEx != null)
            {
                // A table tag with no extra data keeps null; otherwise its data is replaced by
                // serialized bytes.
                tag.DataEx = new TableDataEx(TagHelper.DataExToBytes(tag, tagDocument));
            }
        }
    }
}
