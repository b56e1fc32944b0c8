namespace CMS.DueDiligence.Shared
{
    /// <summary>
    /// Schema Drive meta-data for AML risk meta-data found on Clients.
    /// </summary>
    public class ClientRiskRoles
    {
        /// <summary>
        /// The attribute group name for client risk data; the role keys below use mixed casing and
        /// must be matched exactly.
        /// </summary>
        public const string CLIENTATTRIBUTE = "CDDRisk";
        public const string DateEntered = "dateentered";
        public static string CreatedDate = "Created Date";
        public const string RiskLevel = "RiskLevel";
        public const string EnteredBy = "EnteredBy";
    }
}
