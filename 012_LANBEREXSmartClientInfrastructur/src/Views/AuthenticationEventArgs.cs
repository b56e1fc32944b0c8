/*
 * Carries a login request and its outcome: where to connect, which credentials or security mode to
 * use, and results such as Succeeded, Message and Offline. Members marked DataMember are included
 * when the object is serialized with a data contract serializer.
 */
using System;
using System.Net;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;
namespace LANBEREX.SmartClient.Infrastructure.Interface.Views
{
    [DataContract]
    public class AuthenticationEventArgs : EventArgs
    {
        /// <summary>
        /// One shared instance whose properties are all settable, so a change made through Empty is
        /// seen by every other user of it.
        /// </summary>
        public static readonly AuthenticationEventArgs Empty = new AuthenticationEventArgs();

        public AuthenticationEventArgs()
        {
        }

        /// <summary>
        /// Fills EndPoint and leaves ServiceUri null; the Uri constructor does the reverse.
        /// </summary>
        [Obsolete("Now using URI")]
        public AuthenticationEventArgs(IPEndPoint endpoint, string userName, string password, bool useWindowsSecurity)
        {
            this.EndPoint = endpoint;
            this.UserName = userName;
            this.Password = password;
            this.UseWindowsSecurity = useWindowsSecurity;
        }

        public AuthenticationEventArgs(Uri endpoint, string userName, string password, bool useWindowsSecurity)
        {
            this.ServiceUri = endpoint;
            this.UserName = userName;
            this.Password = password;
            this.UseWindowsSecurity = useWindowsSecurity;
        }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        [Obsolete("Now using URI")]
        public IPEndPoint EndPoint { get; set; }

        [DataMember]
        public Uri ServiceUri { get; set; }

        [DataMember]
        public bool UseWindowsSecurity { get; set; }

        [DataMember]
        public bool UseOAuth { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public ServiceDescriptor Service { get; set; }

        [DataMember]
        public bool Offline { get; set; }

        [DataMember]
        public bool Succeeded { get; set; }

        [DataMember]
        public string Message { get; set; }

    }
}
