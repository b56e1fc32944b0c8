/*
 * One named fee scale item, identified by a string ID.
 */
namespace LANBEREX.Accounting.Interface.BusinessEntities
{
    using System.Runtime.Serialization;

    [DataContract]
    public class FeeScaleItem
    {
        [DataMember]
        public string ItemID { get; set; }

        [DataMember]
        public string ItemName { get; set; }

        /// <summary>
        /// Virtual, so a subclass can override how the description is stored or returned.
        /// </summary>
        [DataMember]
        public virtual string Description { get; set; }
    }
}
