/*
 * Holds a list of fee scale items. The list is created both on construction and before
 * deserialization.
 */
namespace LANBEREX.Accounting.Interface.BusinessEntities
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using LANBEREX.Infrastructure.Interface;

    [DataContract]
    public class FeeScaleDefinition
    {
        public FeeScaleDefinition()
        {
           Initialize();
        }

        private void Initialize()
        {
            this.FeeScaleItems = new List<FeeScaleItem>();
        }

        [DataMember]
        public IList<FeeScaleItem> FeeScaleItems { get; set; }


        /// <summary>
        /// Deserialization may skip the constructor, so this sets FeeScaleItems to an empty list
        /// before members are filled.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialize();
        }
    }
}
