namespace LANBEREX.SmartClient.Accounting.Views
{
    using System.Runtime.Serialization;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
    using LANBEREX.Infrastructure.Interface.Configuration;

    [DataContract]
    internal class OfficePaymentViewConfig : BaseConfig
    {
        public OfficePaymentViewConfig()
        {

        }

        [DataMember]
        public byte[] OfficePaymentViewLayout { get; set; }
    }
}
