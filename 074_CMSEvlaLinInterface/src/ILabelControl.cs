/*
 * Contract for committing label changes on an object and for reading its labels as they were
 * before an update.
 */
using System.Collections.Generic;

namespace CMS.EvlaLin.Interface
{
    public interface ILabelControl
    {
        bool Commit(long objectId, short action, short type, long[] labelIDs);
        List<string> GetPreUpdateLabelsForObject(short objectType, long objectId);
    }
}
