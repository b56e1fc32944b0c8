/*
 * Configuration holding a list of public holidays, created empty on construction.
 */
namespace LANBEREX.Accounting.Interface.Configuration
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using LANBEREX.Infrastructure.Interface.Configuration;

    [DataContract]
    public class PublicHolidayConfig : BaseConfig
    {
        [DataMember]
        public IList<PublicHolidayInfo> HolidayList { get; set; }

        public PublicHolidayConfig()
        {
            // Only the constructor sets this default. No OnDeserializing hook is present.
            this.HolidayList = new List<PublicHolidayInfo>();
        }
    }
}
