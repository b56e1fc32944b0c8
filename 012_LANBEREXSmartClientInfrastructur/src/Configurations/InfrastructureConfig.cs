/*
 * Data-contract settings record extending BaseConfig. It holds the last server, endpoint and URI
 * used, the last login name and authentication mode, SMTP settings, the dictionary culture and
 * dashboard preferences.
 */
using System;
using System.Net;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Configurations
{
	[DataContract]
	public class InfrastructureConfig : BaseConfig
	{
        [DataMember]
        public ServiceDescriptor LastUsedServer { get; set; }

        /// <summary>
        /// This is still a DataMember, so serialization writes and reads it even though it is
        /// marked obsolete.
        /// </summary>
        [DataMember]
        [Obsolete("Using URI instead")]
        public IPEndPoint LastUsedEndPoint { get; set; }

        [DataMember]
        public Uri LastUsedUri { get; set; }

        [DataMember]
        public string LastLoginUserName { get; set; }

        [DataMember]
        public bool LastUsedWindowsSecurity { get; set; }

        [DataMember]
        public bool LastUsedOAuth { get; set; }

        [DataMember]
        public string SmtpServer { get; set; }

        [DataMember]
        public string SmtpUserName { get; set; }

        [DataMember]
        public string SmtpPassword { get; set; }

        [DataMember]
        public bool SmtpUseSsl { get; set; }

        [DataMember]
        public string DictionaryCulture { get; set; }

        /// <summary>
        /// Both nullable flags have three states: null means no value has been stored, which code
        /// can tell apart from an explicit false.
        /// </summary>
        [DataMember]
        public bool? AutoLoginForWinAuth { get; set; }

        [DataMember]
        public bool? OpenDashboardOnLogIn { get; set; }

        [DataMember]
        public string LastUsedDashboardCaption { get; set; }
    }
}
