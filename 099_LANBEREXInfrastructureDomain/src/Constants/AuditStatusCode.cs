namespace LANBEREX.Infrastructure.Domain.Constants
{
    /// <summary>
    /// Represents the different types of status/severity codes that can be applied to each audit trail item.
    /// </summary>
    public class AuditStatusCode
    {
        /// <summary>
        /// Informational audit trail item.
        /// </summary>
        public const string Information = "Information";

        /// <summary>
        /// Warning audit trail item.
        /// </summary>
        public const string Warning = "Warning";

        /// <summary>
        /// Failure audit trail item.
        /// </summary>
        public const string Failure = "Failure";

        /// <summary>
        /// Security audit trail item.
        /// </summary>
        public const string Security = "Security";
    }
}
