using System;
using System.Collections;
using System.Windows.Forms;
using CMS.Business.CallLog;

namespace CMS.Ui.Client.MenuItems
{
    /// <summary>
    /// Compares call log entries by when they occurred.
    /// </summary>
    public class CallLogWhenComparer : IComparer
    {
        /// <summary>
        /// Compares two call log entries by their When value.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(object x, object y)
        {
            CallLogInfo xInfo = x as CallLogInfo;
            CallLogInfo yInfo = y as CallLogInfo;

            // Both arguments must be CallLogInfo instances; any other type or null makes the cast
            // yield null and the comparison throws.
            return xInfo.When.CompareTo(yInfo.When) ;
        }
    }
}
