/*
 * Serializable holder for an object ID, a label ID array, and short Type and Action codes.
 */
using System;

namespace CMS.EvlaLin.Interface
{
    [Serializable]
    public class LabelInfo
    {
        public short Type;
        public Int64 ObjectID;
        public Int64[] LabelIDs;
        public short Action;
    }
}
