namespace CMS.DueDiligence.Shared
{
    public class ModelNames
    {
        /// <summary>
        /// Case Amlcheck model name
        /// </summary>
        public const string CaseAMLInfo = "oe.caseamlinfo";

        /// <summary>
        /// Entity Identity model name
        /// </summary>
        public const string EntityIdentity = "oe.identity";

        /// <summary>
        /// Identity document model name
        /// </summary>
        public const string IdentityDocument = "oe.identitydocument";

        /// <summary>
        /// Entity pep details model name
        /// </summary>
        public const string PEPDetails = "oe.pepdetails";


        /// <summary>
        /// SOF details model name
        /// </summary>
        public const string SOFDetails = "oe.sourceoffunds";

        /// <summary>
        /// SOW details model name
        /// </summary>
        public const string SOWDetails = "oe.sourceofwealth";


        /// <summary>
        /// A marker name standing for every matter model, used as a schema target instead of one
        /// concrete model.
        /// </summary>
        public const string ALLMATTERS = "--allmatters--";
    }
}
