/*
 * Data-contract settings adding one integer, FindDefaultMaximumItems, to BaseConfig.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.Configuration
{
    [DataContract]
    public class ServiceConfig : BaseConfig
    {
        [DataMember]
        public Int32 FindDefaultMaximumItems { get; set; }
    }
}
