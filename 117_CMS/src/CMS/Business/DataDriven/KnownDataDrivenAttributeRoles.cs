/*
 * Attribute role names shared by all data-driven entities, plus two lists of roles withheld from
 * external update and from external read.
 */
namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Class KnownDataDrivenAttributeRoles Summary.
    /// </summary>
    public class KnownDataDrivenAttributeRoles
    {
        public KnownDataDrivenAttributeRoles() { }

        public static readonly string CREATED_BY = "createdby";
        public static readonly string MODIFIED_BY = "modifiedby";
        public static readonly string CREATED_DATE = "createddate";
        public static readonly string MODIFIED_DATE = "modifieddate";
        public static readonly string ACL = "acl";
        public static readonly string TIMESTAMP = "oe.timestamp";
		public static readonly string ID = "id";
		public static readonly string FKID = "fkid";
        public static readonly string PKID = "pkid";
        public static readonly string UNIQUE_ID = "cloud.uniqueid";
        public static readonly string NAME = "name";

		/// <summary>
		/// Static fields initialize in textual order, so these arrays must stay below the strings
		/// they list or they would hold nulls. The read list omits the created and modified roles,
		/// so "createdby", for example, is in the update list but not the read list.
		/// </summary>
		public static readonly string[] UNAVAILABLE_TO_EXTERNAL_UPDATE = new string[] { CREATED_BY, MODIFIED_BY, CREATED_DATE, MODIFIED_DATE, ACL, TIMESTAMP, FKID, PKID, ID };
		public static readonly string[] UNAVAILABLE_TO_EXTERNAL_READ = new string[] { ACL, TIMESTAMP, FKID, PKID, ID};
    }
}
