namespace IxmeVex.Infrastructure.Licensing.Interface.Constants
{
    /// <summary>
    /// Constants that describe the roles of attributes on documents that have special meaning for the purpose of licensing.
    /// </summary>
    public class DocClientLicensingAttributeRoles
    {
        /// <summary>
        /// A document attribute played this role to identify the site on which a version of the document is used.
        /// </summary>
        public const string SiteID = "siteguid";

        /// <summary>
        /// The current version of the document.
        /// </summary>
        public const string CurrentVersion = "currentversion";

        /// <summary>
        /// The version of the document that was reported on.
        /// </summary>
        public const string VersionReportedOn = "VersionReportedOn";
    }
}
