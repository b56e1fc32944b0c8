using System;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// A lodgement state's id and name. ToString shows the name.
    /// </summary>
    [Serializable]
    public class LodgementStateAggregate
    {
        public long? LodgementStateID { get; set; }
        public string LodgementStateName { get; set; }

        /// <summary>
        /// Returns null when no name is set.
        /// </summary>
        public override string ToString()
        {
            return LodgementStateName;
        }
    }
}
