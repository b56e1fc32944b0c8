using System.Data.SqlClient;
using System.Collections;
using System.Threading;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Business.Case;

namespace CMS.Data.DeletedCase
{
    /// <summary>
    /// Singleton
    /// </summary>
    public class DeletedCaseDataSession : IDeletedCaseDataSession
    {
        /// <summary>
        /// Singleton. 
        /// </summary>
        private static readonly DeletedCaseDataSession instance = new DeletedCaseDataSession();

        /// <summary>
        /// Instance of singleton.
        /// </summary>
        public static DeletedCaseDataSession Instance
        {
            get
            {
                return instance;
            }
        }

        #region Methods

        /// <summary>
        /// Constructor. Initialize the data session and setup cache.
        /// </summary>
        protected DeletedCaseDataSession()
        {
            this.innerSession = new DeletedCaseSqlDataSession();
            this.deletedCasesCache = new Hashtable();

            // The cache is primed before the lock exists; this is possible only because nothing
            // else can reach the instance until the constructor has finished.
            this.PrimeCache();

            this.readWriteLock = new ReaderWriterLock();
        }

        /// <summary>
        /// Set the case from database in the cache
        /// </summary>
        protected void PrimeCache()
        {
            this.deletedCasesCache = new Hashtable();
            foreach (CaseInfo caseInfo in this.innerSession.FindAll())
            {
                // Hashtable.Add throws on a duplicate ID, so two rows with the same id stop
                // construction of the singleton.
                this.deletedCasesCache.Add(caseInfo.ID, caseInfo);
            }
        }

        /// <summary>
        /// Delete a case from both database and cache
        /// </summary>
        /// <param name="id">id of the case</param>
        /// <param name="sqlTableName">dedicated table name of the case</param>
        public void Delete(int id, string sqlTableName)
        {
            try
            {
                this.readWriteLock.AcquireWriterLock(-1);
                // The cache entry is removed only when the database delete succeeds; on an
                // exception the entry is kept.
                this.innerSession.Delete(id, sqlTableName);
                this.deletedCasesCache.Remove(id);
            }
            finally
            {
                this.readWriteLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Find all the cases.
        /// </summary>
        /// <returns>return all deleted cases</returns>
        public ArrayList FindAll()
        {
            try
            {
                this.readWriteLock.AcquireWriterLock(-1);
                // The cache is rebuilt from the database on every call, so the result reflects
                // cases marked deleted elsewhere; the cache is replaced while the writer lock
                // is held.
                this.PrimeCache();
                return new ArrayList(this.deletedCasesCache.Values);
            }
            finally
            {
                this.readWriteLock.ReleaseWriterLock();
            }
        }
        #endregion Methods

        #region Attributes

        /// <summary>
        /// The data session of sql database.
        /// </summary>
        private IDeletedCaseDataSession innerSession = null;

        /// <summary>
        /// The cache class for case.
        /// </summary>
        private Hashtable deletedCasesCache = null;

        /// <summary>
        /// Reader writer lock for the cache. 
        /// </summary>
        private ReaderWriterLock readWriteLock = null;

        #endregion Attributes
    }
}
