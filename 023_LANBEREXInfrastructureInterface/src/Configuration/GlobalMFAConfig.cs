/*
 * A serializable global MFA switch; UseMFA is false after construction and travels as a data
 * member.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.Configuration
{
    [DataContract]
    public class GlobalMFAConfig : BaseConfig
    {
        [DataMember]
        public bool UseMFA { get; set; }

        public GlobalMFAConfig()
        {
            UseMFA = false;
        }
    }
}
