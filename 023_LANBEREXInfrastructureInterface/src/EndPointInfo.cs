/*
 * Describes a network peer as a data contract: the port it listens on, its IP addresses, user and
 * machine names, display and internal names, version strings and time zone ID. It also gives a
 * one-line text form.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Net;

namespace LANBEREX.Infrastructure.Interface
{
    [DataContract]
    public class EndPointInfo
    {
        [DataMember]
        public int ListeningPort { get; set; }

        [DataMember]
        public IPAddress[] NetworkInterfaces { get; set; }

        [DataMember]
        public String UserName { get; set; }

        [DataMember]
        public String ComputerName { get; set; }

        [DataMember]
        public String DisplayName { get; set; }

        [DataMember]
        public String InternalName { get; set; }

        [DataMember]
        public String Version { get; set; }

        [DataMember]
        public String DisplayVersion { get; set; }
        [DataMember]
        public String MinAcceptedVersion { get; set; }

        [DataMember]
        public String TimeZoneID { get; set; }

        public override string ToString()
        {
            // Only the first address is shown. With an empty array the endpoint stays null and
            // string.Format prints it as empty text, e.g. "Endpoint : Peer 1.0".
            var ip = NetworkInterfaces.FirstOrDefault();
            IPEndPoint endPoint = null;

            if (ip != null)
            {
                endPoint = new IPEndPoint(ip, ListeningPort);
            }

            return string.Format("Endpoint {0}: {1} {2}", endPoint, DisplayName, Version);
        }
    }
}
