/*
 * Serializable record of an object ID, whether it is a client, and an optional rate set ID.
 */
using System;

namespace CMS.EvlaLin.Interface
{
    [Serializable]
    public class UpdateRateSetInfo
    {
        public bool isClient;
        public long objectID;
        public long? rateSetID;
    }
}
