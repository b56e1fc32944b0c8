using System.Data.SqlClient;
using System.Collections;
using System.Threading;
using CMS.Business.Deed;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Business.DataDriven;

namespace CMS.Data.Deed
{
	/// <summary>
	/// Summary description for DeedDataSession.
	/// </summary>
	public class DeedDataSession : IDeedDataSession
	{
        /// <summary>
        /// private singleton instance
        /// </summary>
        private static DeedDataSession instance = new DeedDataSession();
		
		/// <summary>
		/// singleton accessor
		/// </summary>
		public static DeedDataSession Instance
		{
			get
			{
				return instance;
			}
		}
		#region Methods
		
		/// <summary>
		/// Default constructor
		/// </summary>
		protected DeedDataSession()
		{
			this.innerSession = new DeedSqlDataSession();			
			this.deedCache = new Hashtable();
			
			// Priming happens before the lock is created; this is possible only because the
			// constructor runs before any caller can reach the instance.
			this.PrimeCache();

			this.readWriteLock = new ReaderWriterLock();
		}


		/// <summary>
		/// Prime the Deed cache
		/// </summary>
		protected void PrimeCache()
		{
            // The deed table is created on first use if it is missing, so startup works on a
            // database without it.
            if (SqlUtil.VerifyTableExists("deed") == false)
            {
                SqlUtil.ExecuteAlter("CREATE TABLE [dbo].[DEED](\r\n" +
                                    "\t                    [id] [int] NOT NULL,\r\n" +
                                    "\t                    [clientid] [int] NOT NULL,\r\n" +
                                    "\t                    [name] [nvarchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,\r\n" +
                                    "\t                    [instructiondate] [smalldatetime] NOT NULL,\r\n" +
                                    "\t                    [registrationdate] [smalldatetime] NOT NULL,\r\n" +
                                    "\t                    [transferorname] [nvarchar](100) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,\r\n" +
                                    "\t                    [lodgmentdate] [smalldatetime] NOT NULL,\r\n" +
                                    "\t                    [stampduty] [nvarchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,\r\n" +
                                    "\t                    [registrationfees] [nvarchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,\r\n" +
                                    "\t                    [notes] [nvarchar](250) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,\r\n" +
                                    "\t                    [documentdisposal] [nvarchar](150) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,\r\n" +
                                    "\t                    [storage] [nvarchar](150) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,\r\n" +
                                    "\t                    [documentname] [nvarchar](150) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,\r\n" +
                                    "                        CONSTRAINT [PK_DEED] PRIMARY KEY CLUSTERED \r\n" +
                                    "                    (\r\n" +
                                    "\t                    [id] ASC\r\n" +
                                    "                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]\r\n" +
                                    "                    ) ON [PRIMARY]");
            }

			foreach (DeedInfo deedInfo in this.innerSession.FindAll())
			{
				// A duplicate id throws here and stops creation of the singleton.
				this.deedCache.Add(deedInfo.ID, deedInfo);
			}
		}


		/// <summary>
		/// Create a new Deed
		/// </summary>
		/// <param name="deedInfo">ref param containing new info about the Deed</param>
		public void Create(ref DeedInfo deedInfo)
		{
			try
			{
				readWriteLock.AcquireWriterLock(-1);
				// The cache is updated only after the database write succeeds, so a failed create
				// leaves the cache unchanged.
				this.innerSession.Create(ref deedInfo);

				this.deedCache.Add(deedInfo.ID, deedInfo);
			}
			finally
			{
				readWriteLock.ReleaseWriterLock();
			}
		}
		
		/// <summary>
		/// Update the Deed
		/// </summary>
		/// <param name="deedinfo">ref param containing info about the Deed</param>
		public void Update(ref DeedInfo deedInfo)
		{
			try
			{
				readWriteLock.AcquireWriterLock(-1);
				this.innerSession.Update(ref deedInfo);
				
				// The indexer adds the entry if it is missing, unlike Add, which would throw.
				this.deedCache[deedInfo.ID] = deedInfo;
			}
			finally
			{
				readWriteLock.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Delete a Deed
		/// </summary>
		/// <param name="id">primary key for the Deed to delete</param>
		public void Delete(int id)		 		
		{
			try
			{
				readWriteLock.AcquireWriterLock(-1);
				this.innerSession.Delete(id);
				
				this.deedCache.Remove(id);
			}
			finally
			{
				readWriteLock.ReleaseWriterLock();
			}
	
		}

		/// <summary>
		/// Find a Deed using its primary key
		/// </summary>
		/// <param name="id">primary key</param>
		/// <returns>the Deed if found, null otherwise</returns>
		public DeedInfo FindDeedByPrimaryKey(int id)
		{
			
			try
			{
				readWriteLock.AcquireReaderLock(-1);
				// Reads come only from the cache, never from the database; the as cast gives null
				// for an unknown id.
				return this.deedCache[id] as DeedInfo;
			}
			finally
			{
				readWriteLock.ReleaseReaderLock();
			}	
		}

		/// <summary>
		/// Find Deeds associated with this Client
		/// </summary>
		/// <param name="clientID">primary key of the Client</param>
		/// <returns>collection of Deed objects</returns>
		public ArrayList FindDeedsByClientID(int clientID)		 		
		{	
			
			try
			{
				readWriteLock.AcquireReaderLock(-1);
				ArrayList deedInfos = new ArrayList();
				
				// This is a linear scan of every cached deed, and an unmatched client gives an
				// empty list.
				foreach (DeedInfo deedInfo in this.deedCache.Values)
				{
					if (deedInfo.ClientID == clientID)
					{
						deedInfos.Add(deedInfo);
					}
				}
				
				return deedInfos;
			}
			finally
			{
				readWriteLock.ReleaseReaderLock();
			}	
			
		}
		
		/// <summary>
		/// Find all Deeds
		/// </summary>
		/// <returns>collection of Deed objects</returns>
		public ArrayList FindAll()			 		
		{	
			
			try
			{
				readWriteLock.AcquireReaderLock(-1);
				// A copy is returned so that callers can enumerate it after the lock is released.
				return new ArrayList(this.deedCache.Values);				
			}
			finally
			{
				readWriteLock.ReleaseReaderLock();
			}	
		}
		
		#endregion
		
		#region Attributes
		
		/// <summary>
		/// The data session of sql database.
		/// </summary>
        private IDeedDataSession innerSession = null;

		/// <summary>
		/// The cache class for Deed
		/// </summary>
        private Hashtable deedCache = null;
		
		/// <summary>
		/// Reader writer lock for the cache. 
		/// </summary>
        private ReaderWriterLock readWriteLock = null;
		
		#endregion Attributes
	}
}
