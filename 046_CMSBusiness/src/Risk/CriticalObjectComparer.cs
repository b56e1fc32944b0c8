/*
 * Orders critical objects by Matter, and by ClientName when the matters are equal, using
 * culture-sensitive string comparison; a null Matter or ClientName on the first object throws.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Risk
{
    /// <summary>
    /// Comparer for sorting <see cref="CriticalObject"/>.
    /// </summary>
    public class CriticalObjectComparer : IComparer<CriticalObject>
    {
        public int Compare(CriticalObject x, CriticalObject y)
        {
            int matterCompare = x.Matter.CompareTo(y.Matter);
            if (matterCompare != 0)
            {
                return matterCompare;
            }
            else
            {
                return x.ClientName.CompareTo(y.ClientName);
            }
        }
    }
}
