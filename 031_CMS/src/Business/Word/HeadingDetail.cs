/*
 * Holds a heading's name and level, defaulting to an empty name and level -1.
 */
using System;

namespace CMS.Business.Word
{
    public class HeadingDetail
    {
        public String Name = String.Empty;
        public Int32 Level = -1;
    }
}
