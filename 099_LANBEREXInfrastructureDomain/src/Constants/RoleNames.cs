using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain.Constants
{
    /// <summary>
    /// Contains the roles allowed for accessing 
    /// </summary>
    public class RoleNames
    {
        /// <summary>
        /// Accountant role
        /// </summary>
        [EnumInfo("Accountant")]
        public const string Accountant = "Accountant";

        /// <summary>
        /// Lawyer role
        /// </summary>
        [EnumInfo("Lawyer")]
        public const string Lawyer = "Lawyer";

        /// <summary>
        /// Administrator role
        /// </summary>
        [EnumInfo("Administrator")]
        public const string Administrator = "Administrator";

        /// <summary>
        /// Partner role
        /// </summary>
        [EnumInfo("Partner")]
        public const string Partner = "Partner";

        /// <summary>
        /// Secretary role
        /// </summary>
        [EnumInfo("Secretary")]
        public const string Secretary = "Secretary";

        /// <summary>
        /// Office Manager role
        /// </summary>
        [EnumInfo("Office Manager")]
        public const string OfficeManager = "OfficeManager";

        /// <summary>
        /// System Administrator role
        /// </summary>
        [EnumInfo("System Administrator")]
        public const string SystemAdmin = "SystemAdmin";
    }
}
