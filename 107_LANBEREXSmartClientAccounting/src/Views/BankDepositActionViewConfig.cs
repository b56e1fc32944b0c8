/*
 * Holds the serializable settings for the bank deposit view, saving the deposit information layout
 * as raw bytes through data contract serialization.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Configuration;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [DataContract]
    class BankDepositActionViewConfig:BaseConfig
    {
        public BankDepositActionViewConfig()
        { 


        }

        [DataMember]
        public byte[] DepositInformationViewLayout { get; set; }
    }
}
