using System;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// A lodgement type's id and name. ToString shows the name.
    /// </summary>
    [Serializable]
    public class LodgementTypeAggregate
    {
        public long? LodgementTypeID { get; set; }
        public string LodgementTypeName { get; set; }

        /// <summary>
        /// Returns null when no name is set.
        /// </summary>
        public override string ToString()
        {
            return LodgementTypeName;
        }
    }
}
