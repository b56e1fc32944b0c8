/*
 * Names the undertakings model, the role and the attribute keys shared across the undertaking
 * code.
 */
namespace CMS.Business.Undertaking.Shared
{
	public static class UndertakingConstants
	{
		public const string MODEL_ID = "le.undertakings";
        public const string ROLE = "undertakings";
		/// <summary>
		/// UndertakingInfoDescriptor reads this key and DOCUMENT_ID_NAME from the summary
		/// attributes and converts them to ints to load the case and the document.
		/// </summary>
		public const string INFO_ID_ATTR_NAME = "Info ID";
		public const string INFO_MODEL_ATTR_NAME = "Info Model";
		public const string DOCUMENT_ID_NAME = "Document ID";
		
        public const string UNDERTAKING_STATUS_ATTR_NAME = "Status";
        public const string GIVEN_RECEIVED_ATTR_NAME = "Given/Received";
        public const string FLAGGED_DATE_ATTR_NAME = "Flagged Date";
        public const string ACTIONED_DATE_ATTR_NAME = "Actioned Date";        
    }
}
