/*
 * Holds the string keys for a client's identity-check attribute and its fields (verification type,
 * verifier, date verified, identity documents, details and expiry), used as schema-driven AML
 * metadata.
 */
namespace CMS.DueDiligence.Shared
{
    ///<Summary>
    /// Schema drive metadata for AML checks for identity
    ///</Summary>
    public class ClientIdentityRoles
    {
        public static string CLIENTATTRIBUTE = "CDDIdentity";
        public const string ClientID = "ClientID";
        public const string VerificationType = "verificationtype";
        public const string VerifiedBy = "verifiedby";
        public const string VerifiedDate = "dateverified";
        public const string IdentityDocuments = "identitydocuments";
        public const string Details = "verificationdetails";
        public const string Expiry = "cddexpiry";
    }
}
