/*
 * Configuration holding the default interest criteria, in the same ApplyInterestTargetCriteria
 * type the interest event payload uses.
 */
namespace LANBEREX.Accounting.Interface.Configuration
{
    using System.Runtime.Serialization;

    using LANBEREX.Accounting.Interface.AccountingEvents;
    using LANBEREX.Infrastructure.Interface.Configuration;

    [DataContract]
    public class ApplyInterestConfig : BaseConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplyInterestConfig"/> class.
        /// </summary>
        public ApplyInterestConfig()
        {
            this.Initialize();
        }

        /// <summary>
        /// Deserialization may bypass the constructor. This gives Criteria an instance before
        /// members are read, so it is non-null even if the data omits it.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            this.Initialize();
        }

        /// <summary>
        /// Shared by the constructor and the deserialization hook, so both paths leave Criteria
        /// non-null.
        /// </summary>
        private void Initialize()
        {
            this.Criteria = new ApplyInterestTargetCriteria();
        }

        [DataMember]
        public ApplyInterestTargetCriteria Criteria { get; set; }
    }
}
