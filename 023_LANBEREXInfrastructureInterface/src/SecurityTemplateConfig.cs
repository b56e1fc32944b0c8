/*
 * Holds security template settings: an open or closed mode, a flag for aligning entity client
 * permissions, a protected user group name, and client and matter template names.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface
{
    /// <summary>
    /// Settings for Security template
    /// </summary>
    public class SecurityTemplateConfig
    {
        [DataMember]
        public Modes Mode { get; set; }
        [DataMember]
        public bool AlignEntityClientsPermissions { get; set; }
        [DataMember]
        public string ProtectedUserGroup { get; set; }
        [DataMember]
        public string ClientSecurityTemplate { get; set; }
        [DataMember]
        public string MatterSecurityTemplate { get; set; }

        /// <summary>
        /// Closed is 0, so a new config starts in Closed mode.
        /// </summary>
        public enum Modes
        {
            Closed = 0,
            Open = 1
        }
    }
}
