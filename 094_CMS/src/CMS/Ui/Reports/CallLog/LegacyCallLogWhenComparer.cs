/*
 * Orders two CallLogInfo objects by When, ascending, for non-generic sorts such as ArrayList.Sort;
 * both arguments must be CallLogInfo instances.
 */
using System;
using System.Collections;
using CMS.Business.CallLog;

namespace CMS.Ui.Reports.CallLog
{
    /// <summary>
    /// Summary description for LegacyCallLogWhenComparer.
    /// </summary>
    public class LegacyCallLogWhenComparer : IComparer
    {
        #region IComparer Members

        public int Compare(object x, object y)
        {
            CallLogInfo e1 = x as CallLogInfo;
            CallLogInfo e2 = y as CallLogInfo;

            return e1.When.CompareTo(e2.When);
        }

        #endregion
    }
}
