namespace CMS.Business.Risk
{
    public static class RiskMgmtConstants
    {
        public const string RISK_CUSTOMER_COMPLAINT_ROLE = "custcomplaint";
        public const string RISK_CUSTOMER_CLAIMS_ROLE = "custclaim";
        public const string RISK_AUDIT_ROLE = "riskaudit";
        public const string RISK_AUDIT_LQ_MODEL_ID = "le.lqaudit";

        public const string RISK_AUDIT_COMPLETE_ROLE = "complete";
        public const string RISK_AUDIT_STATUS_ROLE = "status";

		/// <summary>
		/// Attributes whose DataType equals this value are treated as questionnaire questions.
		/// </summary>
		public const string RISK_AUDIT_QUESTION_TYPE = "auditquestion"; //THIS is the DataType in DDAttributeModel for questions in a questionaire
		/// <summary>
		/// Documents linked to questionnaires are filed under this folder name.
		/// </summary>
		public const string AUDIT_LIBRARY_NAME = "Audit Library";//the name of the folder all questionaire related docs are stored in
    }
}
