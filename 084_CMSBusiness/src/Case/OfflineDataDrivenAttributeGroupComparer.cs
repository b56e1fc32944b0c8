/*
 * Sorts data-driven attribute groups in ascending order of their Index, for use in list sorting or
 * in sorted collections.
 */
using System;
using System.Collections.Generic;

using CMS.Business.DataDriven;

namespace CMS.Business.Case
{
    /// <summary>
    /// Orders attribute groups by their index
    /// </summary>
    public class OfflineDataDrivenAttributeGroupComparer : IComparer<IDataDrivenAttributeGroup>
    {
        public OfflineDataDrivenAttributeGroupComparer()
        {
        }

        public int Compare(IDataDrivenAttributeGroup x, IDataDrivenAttributeGroup y)
        {
            // Both groups must be non-null, because a null argument throws here.
            return x.Index.CompareTo(y.Index);
        }
    }
}
