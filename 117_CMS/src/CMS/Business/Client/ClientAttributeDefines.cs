/*
 * Holds the string keys and labels used for client data: attribute roles, attribute ids, the
 * legal-client role and display labels. Only the string values carry meaning at run time.
 */
namespace CMS.Business.Client
{
    public static class ClientAttributeDefines
    {
        public static string SHORT_ADDRESS = "Address";
    }

    public static class ClientAttributeRoles
    {
        /// <summary>
        /// Role names for client attributes; these are plain static fields, so unlike the const
        /// members below they can be reassigned at run time.
        /// </summary>
        public static string NAME = "name";
        public static string EMAIL = "email";
        public static string FIRST_NAME = "firstname";
        public static string SUR_NAME = "surname";
        public static string PHONE_SUMMARY = "phonesummary";
        public static string REFERENCE = "reference";
        public static string ARCHIVE = "archive";
        public static string CREATED_DATE = "createddate";
        public static string MODIFIED_DATE = "modifieddate";
        public static string ENTITY = "entity";
        public static string DUEDILIGENCE = "duediligence";
        /// <summary>
        /// As const fields these values are copied into each referencing assembly at compile time,
        /// so changing them needs those assemblies rebuilt.
        /// </summary>
        public const string DUEDILIGENCECOMPLETED = "duediligencecompleteddate";
        public const string DUEDILIGENCECOMPLETEDBY = "duediligencecompletedby";
    }

    public static class ClientAttributeIds
    {
        /// <summary>
        /// Attribute ids carry the oe.client prefix, unlike the bare role names above.
        /// </summary>
        public static string REF_ID = "oe.client.ref";
        public static string NAME_ID = "oe.client.name";
        public static string ARCHIVE_ID = "oe.client.archived";
    }

    public static class LegalClientAttributeRoles
    {
        public static string PPS = "pps";
    }

    public static class ClientConstants 
    {
        /// <summary>
        /// Entity title for clients and the tag marking a client-to-client association.
        /// </summary>
        public static string CLIENT = "Client";
		public const string CLIENT_TO_CLIENT_ASSOCIATION_TAG = "toClient";
        public static string EMPTYSTRING_ALIAS = "EmptyString";
        public static string LEGAL_CLIENT_TITLE = "Title";
        /// <summary>
        /// Display labels for the legal client fields, written as readable captions.
        /// </summary>
        public static string LEGAL_CLIENT_FRIENDLYNAME = "Friendly Name";
        public static string LEGAL_CLIENT_PPS = "PPS Number";
        public static string LEGAL_CLIENT_DOB = "Date of Birth";
        public static string LEGAL_CLIENT_PHONEHOME = "Phone Number (Home)";
        public static string LEGAL_CLIENT_PHONEWORK = "Phone Number (Work)";
        public static string LEGAL_CLIENT_PHONEMOBILE = "Phone Number (Mobile)";
        public static string LEGAL_CLIENT_FAX = "Fax Number";
        public static string LEGAL_CLIENT_ADDRESS1 = "Address 1";
        public static string LEGAL_CLIENT_ADDRESS2 = "Address 2";
        public static string LEGAL_CLIENT_ADDRESS3 = "Address 3";
        public static string LEGAL_CLIENT_ADDRESS4 = "Address 4";
        public static string LEGAL_CLIENT_ADDRESS5 = "Address 5";
        public static string LEGAL_CLIENT_NOTES = "Notes";
    }
}
