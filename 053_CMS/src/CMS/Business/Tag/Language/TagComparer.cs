/*
 * Orders tags for sorting. Between two primitive tags, a fill-in tag comes before one that is not.
 * Simple-profile tags of different classes are ordered by class name, and all other pairs put the
 * higher profile value first.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Tag.Language
{
    public class TagComparer : IComparer<ITag>
    {
        public int Compare(ITag x, ITag y)
        {
            if (x is PrimitiveTag && y is PrimitiveTag)
            {
                bool xIsField = PrimitiveTagHelper.IsFillinTag(x);
                bool yIsField = PrimitiveTagHelper.IsFillinTag(y);
                if (xIsField && !yIsField)
                {
                    return -1;
                }
                else if (!xIsField && yIsField)
                {
                    return 1;
                }
            }

            if (x.Profile == TagProfile.Simple && x.Profile == y.Profile && x.GetType() != y.GetType())
            {
                return x.GetType().ToString().CompareTo(y.GetType().ToString());
            }

            // The arguments are swapped, so a larger profile value sorts ahead of a smaller one.
            return y.Profile.CompareTo(x.Profile);
        }
    }
}
