/*
 * Data contracts for moving assemblies and licences. AssemblyInfo describes an assembly by ID,
 * name, directory, version and friendly name. AssemblyData pairs that description with the raw
 * bytes in Data, and ApplicationLicense pairs an application ID with a licence key string. All
 * three have only settable members and empty constructors.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.Services
{
    [DataContract]
    public class AssemblyInfo
    {
        [DataMember]
        public Guid AssemblyID { get; set; }

        [DataMember]
        public string AssemblyName { get; set; }

        [DataMember]
        public string Directory { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string FriendlyName { get; set; }

        public AssemblyInfo()
        {
        }
    }

    [DataContract]
    public class AssemblyData
    {
        [DataMember]
        public AssemblyInfo Info { get; set; }

        [DataMember]
        public byte[] Data { get; set; }

        public AssemblyData()
        {
        }
    }

    [DataContract]
    public class ApplicationLicense
    {
        [DataMember]
        public string ApplicationID { get; set; }

        [DataMember]
        public string LicenseKey { get; set; }

        public ApplicationLicense()
        {
        }
    }
}
