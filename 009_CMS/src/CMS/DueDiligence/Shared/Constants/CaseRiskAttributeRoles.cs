namespace CMS.DueDiligence.Shared.Constants
{
    /// <summary>
    /// This constant represents all the ATTRIBUTE ROLES on the case risk dd object
    /// </summary>
    public class CaseRiskAttributeRoles
    {
        /// <summary>
        /// This will store the case id
        /// </summary>
        public const string CASEID = "caseid";
        /// <summary>
        /// This will store the client id
        /// </summary>
        public const string CLIENTID = "clientid";
        /// <summary>
        /// This will store the aml cdd assessment level
        /// </summary>
        public const string CDDLEVEL = "assessmentlevel";
        /// <summary>
        /// This will store the justification for the aml level justification
        /// </summary>
        public const string CDDLEVELJUSTIFICATION = "assessmentjustification";
        /// <summary>
        /// This will store who set the aml assessment level for the case
        /// </summary>
        public const string CDDLEVELBY = "assessmentby";
        /// <summary>
        /// This will store when the CDD level was set on a client
        /// </summary>
        public const string CDDLEVELON = "assessmenton";
        /// <summary>
        /// This will store whether the aml assessment leve was verified on the client
        /// </summary>
        public const string CDDLEVELVERIFIED = "assmntlevelver";
        /// <summary>
        /// This will store for a given assessment level what the justification for verification was
        /// </summary>
        public const string CDDLEVELVERIFIEDJUSTIFICATION = "assmntlevelverjustification";
        /// <summary>
        /// This will store first user who verified a given case's cdd level
        /// </summary>
        public const string CDDLEVELVERIFIEDBY = "assmntlevelverby";
        /// <summary>
        /// This will store the date a user verified the cdd level for a case
        /// </summary>
        public const string CDDLEVELVERIFIEDON = "assmntlevelveron";
        /// <summary>
        /// This will store the peps risk level for a client
        /// </summary>
        public const string PEPLEVEL = "peplevel";
        /// <summary>
        /// This will be a onetomany whereby each entry represents a persons pep info
        /// </summary>
        public const string PEPDETAILS = "oe.ent.pepdetails";
        /// <summary>
        /// This will store the source of wealth
        /// </summary>
        public const string SOURCEOFWEALTH = "sourceofwealth";
        /// <summary>
        /// This will store the source of wealth info
        /// </summary>
        public const string SOURCEOFWEALTHINFO = "oe.ent.sourceofwealthinfo";
        /// <summary>
        /// This will store the source of funds level
        /// </summary>
        public const string SOURCEOFFUNDS = "sourceoffunds";
        /// <summary>
        /// This will store the source of funds info
        /// </summary>
        public const string SOURCEOFFUNDSINFO = "sourceoffundsinfo";
        /// <summary>
        /// This will store the mra document id
        /// </summary>
        public const string MRADOCID = "oe.aml.mradoclink";
        /// <summary>
        /// This will store the beneficial owner id
        /// </summary>
        public const string BENEFICIALOWNER = "beneficialowner";
        /// <summary>
        /// This will store the mra risk level
        /// </summary>
        public const string MRALEVEL = "mra.risklevel";
        /// <summary>
        /// This will store the justification for a mra risk level
        /// </summary>
        public const string MRALEVELJUSTIFICATION = "mra.risklevel.justification";
        /// <summary>
        /// This will store who created the justification
        /// </summary>
        public const string MRALEVELJUSTIFIEDBY = "mra.risklevel.justifiedby";
        /// <summary>
        /// This will store the date the justification was created
        /// </summary>
        public const string MRALEVELJUSTIFIEDON = "mra.risklevel.justifiedon";
        /// <summary>
        /// This will store the cra risk level
        /// </summary>
        public const string CRALEVEL = "cra.risklevel";
        /// <summary>
        /// This will store the justification for the cra risk level detailed
        /// </summary>
        public const string CRALEVELJUSTIFICATION = "cra.risklevel.justification";
        /// <summary>
        /// This will store who created the justification
        /// </summary>
        public const string CRALEVELJUSTIFIEDBY = "cra.risklevel.justifiedby";
        /// <summary>
        /// This will store when the cra level was set
        /// </summary>
        public const string CRALEVELJUSTIFIEDON = "cra.risklevel.justifiedon";
        /// <summary>
        /// This will store the cra document id
        /// </summary>
        public const string CRADOCID = "cra.risklevel.cradoclink";
        /// <summary>
        /// This will store the completed status
        /// </summary>
        public const string COMPLETEDSTATUS = "status";
        /// <summary>
        /// This will store who set the completedstatus justification
        /// </summary>
        public const string COMPLETEDSTATUSJUSTIFIEDBY = "completedby";
        /// <summary>
        /// This will store when the completed status justification was completed
        /// </summary>
        public const string COMPLETEDSTATUSJUSTIFIEDON = "completedon";
        /// <summary>
        /// This will store the justification for the client's assessment status being set
        /// </summary>
        public const string COMPLETEDSTATUSJUSTIFICATION = "completedjustification";
        /// <summary>
        /// This will store whether a given case's status has been verified
        /// </summary>
        public const string STATUSVERIFIED = "statusver";
        /// <summary>
        /// This will store the justification for their verification of the status
        /// </summary>
        public const string STATUSVERIFIEDJUSTIFICATION = "statusverjustification";
        /// <summary>
        /// This will store who verified the case status
        /// </summary>
        public const string STATUSVERIFIEDBY = "statusverby";
        /// <summary>
        /// This will store when the case status was verified
        /// </summary>
        public const string STATUSVERIFIEDON = "statusveron";
        /// <summary>
        /// This is a one to many which has all the people on the case which are excluded
        /// </summary>
        public const string VOIEXCLUSIONS = "voiexclusions";
        /// <summary>
        /// This is a one to many which has all the guys and their voi info
        /// </summary>
        public const string VOIINFO = "oe.ent.voiinfo";
    }
}
