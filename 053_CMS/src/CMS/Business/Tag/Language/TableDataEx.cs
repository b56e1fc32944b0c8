#region Using Directives

using System;
using System.Collections.Generic;
using CMS.Business.Tag.Language.Interpreters;
using AsposeWords = Aspose.Words;

#endregion

namespace CMS.Business.Tag.Language
{
    /// <summary>
    /// Helper structure for tables
    /// </summary>
    [Serializable]
    public class TableDataEx
    {
        /// <summary>
        /// Serialized parser output for the table body.
        /// </summary>
        protected byte[] data = null;

        /// <summary>
        /// Any table tags with scoped values
        /// </summary>
        protected Dictionary<InfoLite, List<TextReplacement>> collection = null;

        // This is to keep track of tags that are also present in all of
        // the collection items
        // In short: they would otherwise appear in the table-header
        protected Dictionary<int, List<ITag
            >> tags = new Dictionary<int
                , List<ITag
                >>();

        /// <summary>
        /// Parser filled in data
        /// </summary>
        public byte[] Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// Data from the scoped upon items
        /// </summary>
        public Dictionary<InfoLite
            , List<TextReplacement
                >> Collection
        {
            get { return collection; }
            set { collection = value; }
        }

        /// <summary>
        /// Contains tags that are also present in all the of the items included in the 
        /// collection
        /// </summary>
        /// <remarks>It keeps track on which table to place the tags</remarks>
        public Dictionary<int
            , List<ITag
                >> Tags
        {
            get { return tags; }
            set { tags = value; }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public TableDataEx()
            : base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public TableDataEx(byte[] data)
            : this()
        {
            // The collection stays null with this constructor; only ForeachDataEx fills it.
            Data = data;
        }
    }

    /// <summary>
    /// Helper structure for the foreach command
    /// </summary>
    [Serializable]
    public class ForeachDataEx : TableDataEx
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ForeachDataEx()
            : base()
        {
        }

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="collection"></param>
        public ForeachDataEx(byte[] data, Dictionary<InfoLite, List<TextReplacement>> collection)
            : this()
        {
            Data = data;
            Collection = collection;
        }
    }
}
