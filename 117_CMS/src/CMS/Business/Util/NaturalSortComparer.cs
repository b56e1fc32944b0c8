using System.Collections.Generic;

namespace CMS.Business.Util
{
    /// <summary>
    /// Implements comparing strings that contain numbers in a manner that
    /// sorts the numbers naturally.
    /// </summary>
    public class NaturalSortComparer : IComparer<string>
    {
        /// <summary>
        /// The ordering, including how nulls sort, is whatever NaturalSortUtil.Compare returns.
        /// </summary>
        public int Compare(string x, string y)
        {
            return NaturalSortUtil.Compare(x, y);
        }
    }
}
