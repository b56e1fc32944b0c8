/*
 * A process-wide singleton that puts an in-memory cache in front of a SQL-backed will session.
 * Building it creates the WILL table if it is missing and loads every will into a Hashtable keyed
 * by ID. Writes go to the database first and only then to the cache, under a writer lock. Reads
 * never touch the database and are served from the cache under a reader lock.
 */
using System.Collections.Generic;
using CMS.Business.Will;
using System.Collections;
using CMS.Business.Util;

namespace CMS.Data.Will
{
    public class WillDataSession: IWillDataSession
    {
        #region --- SINGLETON ---

        public static WillDataSession Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Built in a static initialiser, so the first touch of the class runs the table check and
        /// the full load.
        /// </summary>
        private static WillDataSession instance = new WillDataSession();

        #endregion

        #region --- CONSTRUCTOR -----

        /// <summary>
        /// PrimeCache runs before the lock exists. That is only safe because construction happens
        /// once, in the static initialiser, before any other thread can use the instance.
        /// </summary>
        protected WillDataSession()
        {
            innerSession = new WillSqlDataSession();
            willCache = new Hashtable();
            PrimeCache();
            readWriteLock = new System.Threading.ReaderWriterLock();
        }

        protected void PrimeCache()
        {
            if (!SqlUtil.VerifyTableExists("will"))
            {
                SqlUtil.ExecuteAlter(@"CREATE TABLE [dbo].[WILL](
	                [id] [int] NOT NULL,
	                [clientid] [int] NOT NULL,
	                [name] [nvarchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                [signaturedate] [smalldatetime] NOT NULL,
	                [custodian] [nvarchar](100) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                [probatedate] [smalldatetime] NOT NULL,
	                [notes] [nvarchar](250) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                [storage] [nvarchar](150) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                [documentname] [nvarchar](150) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
                 CONSTRAINT [PK_WILL] PRIMARY KEY CLUSTERED 
                (
	                [id] ASC
                )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                ) ON [PRIMARY]");
            }

            foreach (WillInfo willInfo in innerSession.FindAll())
            {
                // Hashtable.Add throws on a duplicate key, so two rows with the same ID would make
                // construction fail.
                willCache.Add(willInfo.ID, willInfo);
            }
        }

        #endregion

        #region --- IWillDataSession Members ---

        public void Create(ref WillInfo willInfo)
        {
            try
            {
                // A timeout of -1 means wait forever for the lock.
                readWriteLock.AcquireWriterLock(-1);
                // If the database call throws, the cache is left as it was. The ref argument is
                // read back afterwards for the ID that becomes the cache key.
                innerSession.Create(ref willInfo);
                willCache.Add(willInfo.ID, willInfo);
            }
            finally
            {
                readWriteLock.ReleaseWriterLock();
            }
        }

        public void Update(ref WillInfo willInfo)
        {
            try
            {
                readWriteLock.AcquireWriterLock(-1);
                innerSession.Update(ref willInfo);
                // The indexer adds the entry when the ID is not cached yet and replaces it when it
                // is.
                willCache[willInfo.ID] = willInfo;
            } finally
            {
                readWriteLock.ReleaseWriterLock();
            }
        }

        public void Delete(int id)
        {
            try
            {
                readWriteLock.AcquireWriterLock(-1);
                innerSession.Delete(id);
                // Removing a key that is not there does nothing.
                willCache.Remove(id);
            }
            finally
            {
                readWriteLock.ReleaseWriterLock();
            }
        }

        public WillInfo FindWillByPrimaryKey(int id)
        {
            try
            {
                readWriteLock.AcquireReaderLock(-1);
                // Gives null when the ID is not cached, because the Hashtable indexer returns null
                // for a missing key.
                return willCache[id] as WillInfo;
            }
            finally
            {
                readWriteLock.ReleaseReaderLock();
            }
        }

        public ArrayList FindWillsByClientID(int clientID)
        {
            try
            {
                readWriteLock.AcquireReaderLock(-1);
                ArrayList ret = new ArrayList();
                // A linear scan over every cached will. With no match the result is an empty list,
                // not null.
                foreach (WillInfo willInfo in willCache.Values)
                {
                    if (willInfo.ClientID == clientID)
                    {
                        ret.Add(willInfo);
                    }
                }
                return ret;
            }
            finally
            {
                readWriteLock.ReleaseReaderLock();
            }
        }

        public ArrayList FindAll()
        {
            try
            {
                readWriteLock.AcquireReaderLock(-1);
                // The list is new, but it holds the same WillInfo objects as the cache.
                return new ArrayList(this.willCache.Values);
            }
            finally
            {
                readWriteLock.ReleaseReaderLock();
            }
        }

        #endregion

        #region --- PRIVATE MEMBERS ---

        private IWillDataSession innerSession = null;
        private Hashtable willCache = null;
        private System.Threading.ReaderWriterLock readWriteLock = null;

        #endregion
    }
}
