/*
 * Holds a rate set request, made of a client flag with object and rate set IDs. Also defines
 * RateSetAggregate, a named rate set with an Enabled flag whose text form is its name.
 */
using System;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class RateSetRequestData
    {
        public RateSetRequestData() { }
        /// <summary>
        /// objectID is a non-nullable long here but is stored in a nullable property, so only the
        /// parameterless constructor leaves ObjectID null.
        /// </summary>
        public RateSetRequestData(bool isClient, long objectID, long? rateSetID) 
        {
            IsClient = isClient;
            ObjectID = objectID;
            RateSetID = rateSetID;
        }

        public bool IsClient { get; set; }
        public long? ObjectID { get; set; }
        public long? RateSetID { get; set; }
    }

    [Serializable]
    public class RateSetAggregate
    {
        public long? RateSetID { get; set; }
        public string RateName { get; set; }
        public bool Enabled { get; set; }

        public override string ToString()
        {
            return RateName;
        }
    }
}
