using System;
using System.Linq;

using CMS.Business.Serialization;
using CMS.Shared;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// This can be used when requesting data with paging, and have the ability to have the meta data about the collection returned as well
    /// </summary>
    [Serializable]
    public class DataDrivenPageDetail
    {
        /// <summary>
        /// The start row index
        /// </summary>
        public int StartRowIndex { get; set; }

        /// <summary>
        /// The maximum number of records to return
        /// </summary>
        public int MaxRows { get; set; }

        /// <summary>
        /// The total number of rows
        /// </summary>
        public int TotalRows { get; set; }

        /// <summary>
        /// Always false after construction; callers set it afterwards when only the total is
        /// wanted.
        /// </summary>
        public bool TotalOnly { get; set; }

        /// <summary>
        /// The attribute to order the collection by
        /// </summary>
        public string OrderByAttribute { get; set; }

        /// <summary>
        /// True if ordering ascending, otherwise false
        /// </summary>
        public bool Ascending { get; set; }

        /// <summary>
        /// default ctor
        /// </summary>
        public DataDrivenPageDetail() : this(0, int.MaxValue, -1, null, true) { }

        /// <summary>
        /// Creates the page detail from the given values
        /// </summary>
        public DataDrivenPageDetail(int startRowIndex, int maxRows, int totalRows, string orderByAttribute, bool ascending)
        {
            StartRowIndex = startRowIndex;
            MaxRows = maxRows;
            TotalRows = totalRows;
            OrderByAttribute = orderByAttribute;
            Ascending = ascending;
            TotalOnly = false;
        }
    }
}
