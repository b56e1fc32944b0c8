/*
 * Keeps one process-wide case-reference source that forwards every NextCaseReference request to a
 * CaseReferenceSqlDataSession, which is created once when the static instance is built.
 */
using System.Data.SqlClient;
using CMS.Business.Util;

namespace CMS.Data.CaseReference
{
    /// <summary>
    /// Summary description for CaseReferenceDataSession.
    /// </summary>
    public class CaseReferenceDataSession : ICaseReferenceDataSession
    {
        /// <summary>
        /// Built during type initialization, so the inner SQL session's constructor, which reads
        /// the stored counter from the database, runs at that point, and all callers share this one
        /// object.
        /// </summary>
        private static ICaseReferenceDataSession instance = new CaseReferenceDataSession();

        public static ICaseReferenceDataSession Instance
        {
            get
            {
                return instance;
            }
        }

        private ICaseReferenceDataSession innerSession = null;

        protected CaseReferenceDataSession()
        {
            innerSession = new CaseReferenceSqlDataSession();
        }

        #region ICaseReferenceDataSession Members

        public int NextCaseReference
        {
            get { return innerSession.NextCaseReference; }
        }

        #endregion
    }

}
