using System;

namespace LANBEREX.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Keys for AppDomain.SetData and GetData. The stored value must be the type each reader
    /// expects.
    /// </summary>
    public class AppDomainDataNames
    {
        /// <summary>
        /// Name for data in the AppDomain with the local side to the current application
        /// </summary>
        public const string LocalEndPointInfo = "LANBEREX.SmartClient.Infrastructure.Interface.Constants.AppDomainDataNames::LocalEndPointInfo";

        /// <summary>
        /// Name for data in the AppDomain with the remote side to the current application
        /// </summary>
        public const string RemoteEndPointInfo = "LANBEREX.SmartClient.Infrastructure.Interface.Constants.AppDomainDataNames::RemoteEndPointInfo";

        /// <summary>
        /// Name for data in the AppDomain with the assembly located version of the EvlaLin application
        /// </summary>
        public const string ApplicationVersion = "appdomain-data://bd.infrastructure.inferface/application-version";

        /// <summary>
        /// The name of the key used to store the string[] of any arguments passed to the startup command
        /// </summary>
        public const string StartupArguments = "appdomain-data://startup-arguments";
    }
}
