/*
 * Attribute role names for cases.
 */
namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Class KnownCaseAttributeRoles Summary.
    /// </summary>
    public class KnownCaseAttributeRoles
    {
        public KnownCaseAttributeRoles() { }

        /// <summary>
        /// Reuses the generic name role, so both classes hold the same value.
        /// </summary>
        public static readonly string NAME = KnownDataDrivenAttributeRoles.NAME;
        public static readonly string MATTERNAME = "matterName";
        public static readonly string STATUS = "accounts.status";
    }
}
