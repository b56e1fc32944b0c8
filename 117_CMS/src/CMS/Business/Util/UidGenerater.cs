/*
 * Hands out increasing integer ids for each named counter, backed by a column of row 0 in the
 * [uid] table. One instance exists per key, matched case-insensitively and created on first
 * request; construction adds the column if it is missing and loads its value. GetUid reserves ids
 * in blocks of cacheUidNumber by raising the stored value ahead of use, so most calls need no
 * database write. When another process has already moved the value, it reloads the value and
 * continues from there.
 */
using System;
using System.Collections.Concurrent;

namespace CMS.Business.Util
{
	public class UidGenerater : IUidGenerator
	{
        /// <summary>
        /// One generator per key, with keys compared case-insensitively.
        /// </summary>
        protected static ConcurrentDictionary<string, UidGenerater> instanceDict = 
            new ConcurrentDictionary<string, UidGenerater>( StringComparer.OrdinalIgnoreCase );


        public static UidGenerater Instance
		{
			get
			{
                return GetInstance( "uid" );
			}
		}

        public static UidGenerater GetInstance(string uidKey)
        {
            // Double-checked creation: the lock makes the constructor, which touches the database,
            // run once per key.
            if (!instanceDict.ContainsKey(uidKey))
            {
                lock (instanceDict)
                {
                    if (!instanceDict.ContainsKey(uidKey))
                    {
                        instanceDict[uidKey] = new UidGenerater(uidKey);
                    }
                }
            }

            return instanceDict[uidKey];
        }

        /// <summary>
        /// currentUid is the last id issued and databaseUid the highest id already reserved in the
        /// table; ids up to databaseUid can be issued without a write.
        /// </summary>
        protected int currentUid = 0;
        protected int databaseUid = 0;
        protected int cacheUidNumber = 100;
        private string uidColumn = null;
        /// <summary>
        /// Only raises the stored value, or sets it when null, so if another process already
        /// reserved further the update affects no rows.
        /// </summary>
        private const string UPDATE_TEXT = "UPDATE [uid] SET [{0}]={1} WHERE [id]=0 AND ( [{0}]<{1} OR [{0}] IS NULL )";
        private System.Threading.ReaderWriterLock syncLock = null;
		private System.Collections.Generic.List<int> already = new System.Collections.Generic.List<int>();

		public UidGenerater( string uidKey )
		{
            uidColumn = uidKey;

			VerifyOrCreateUidColumn();

            cacheUidNumber = CMS.Config.CMSConfigurationSettings.GetConfigInt("cms.uid.cache", cacheUidNumber);
			syncLock = new System.Threading.ReaderWriterLock();
			try
			{
				// Timeout is in milliseconds (36 seconds); ReaderWriterLock throws
				// ApplicationException when it expires.
				syncLock.AcquireWriterLock(36000);
				InitialiseLatestUid();
			}
			finally
			{
				syncLock.ReleaseWriterLock();
			}
		}

        private string QuotedColumn
        {
            // Doubles closing brackets so the key stays inside the bracketed identifier it is
            // formatted into.
            get { return (uidColumn ?? string.Empty).Replace("]", "]]"); }
        }

		public int GetUid()
		{
			try
			{
				syncLock.AcquireWriterLock(360000);
				// The increment and issue happen under the writer lock, so concurrent callers in
				// this process get distinct ids.
				int Uid = currentUid = System.Threading.Interlocked.Increment(ref currentUid);

                CMS.Business.Util.CMSLogger.Logger.Debug(Uid.ToString());

				// Loops until the issued id falls within the reserved block. With a block of 100
				// and databaseUid 500, id 501 triggers an update to 600 and databaseUid becomes
				// 600, so ids 502 to 600 need no write. If another process has already stored 600,
				// no row changes: the value is reloaded as 600, the id becomes 601 and the loop
				// reserves up to 700.
				while (currentUid > databaseUid)
				{
					using (System.Data.SqlClient.SqlConnection conn = ConnectionManager.NewConnection)
					{
						conn.Open();
                        using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(string.Format(UPDATE_TEXT, QuotedColumn, databaseUid + cacheUidNumber), conn))
						{
							if (cmd.ExecuteNonQuery() == 0)
							{
								InitialiseLatestUid();
								Uid = currentUid = System.Threading.Interlocked.Increment(ref currentUid);
							}
							else
							{
								databaseUid += cacheUidNumber;
							}
						}
					}
				}
				return Uid;
			} 
			catch (System.ApplicationException e)
			{
                // Lock timeouts arrive as ApplicationException and are logged apart from other
                // failures; both reach the caller as CMSException.
                CMS.Business.Util.CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for UidGenerator:GetUid:{0}:{1}:{2} {3}", databaseUid, uidColumn, currentUid, e.StackTrace), e);
				throw new CMS.Business.Exceptions.CMSException("Failed to generate unique id");
			}
			catch (System.Exception e)
			{
                CMS.Business.Util.CMSLogger.Logger.Error(string.Format("General Problem Encountered for UidGenerator:GetUid:{0}:{1}:{2} {3}", databaseUid, uidColumn, currentUid, e.StackTrace), e);
				throw new CMS.Business.Exceptions.CMSException("Failed to generate unique id");
			}
			finally
			{
				if (syncLock.IsWriterLockHeld)
				{
					syncLock.ReleaseWriterLock();
				}
			}
		}

		public int Next
		{
			get
			{
				return GetUid();
			}
		}

		private void InitialiseLatestUid()
		{
			using (System.Data.SqlClient.SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
			{
				conn.Open();
                using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(string.Format("SELECT [{0}] FROM [uid] WHERE [uid].[id]=0", QuotedColumn), conn))
				{
					System.Data.SqlClient.SqlDataReader rdr = cmd.ExecuteReader();
					// If row 0 is missing, the in-memory values stay unchanged.
					if (rdr.Read())
					{
						currentUid = rdr.GetInt32(0);
						databaseUid = currentUid;
					}
					rdr.Close();
				}
				conn.Close();
			}
		}

		private void VerifyOrCreateUidColumn()
		{
			using (System.Data.SqlClient.SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
			{
                conn.Open();
                using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("sp_columns [uid], @column_name=@column", conn))
				{
                    cmd.Parameters.AddWithValue("@column", (object)uidColumn ?? string.Empty);
					System.Data.SqlClient.SqlDataReader reader = cmd.ExecuteReader();
					// No row from sp_columns means the column does not exist yet, so it is added
					// and then seeded one above the main uid column's value.
					if (!reader.Read())
					{
						reader.Close();
						cmd.CommandText = string.Format("ALTER TABLE [UID] ADD [{0}] [int] DEFAULT(1)", QuotedColumn);
						cmd.ExecuteNonQuery();
                        cmd.CommandText = "SELECT [uid] FROM [uid] WHERE [uid].[id]=0";
                        reader = cmd.ExecuteReader();

                        int uid = 0;

                        if( reader.Read() )
                        {
                            uid = reader.GetInt32(0);
                        }

                        reader.Close();

                        // For a base value of 41 the new column is set to 42, and UPDATE_TEXT only
                        // writes when the column is lower or null.
                        cmd.CommandText = string.Format(UPDATE_TEXT, QuotedColumn, uid+1);

                        cmd.ExecuteNonQuery();
					}
				}
			}	
		}
    }
}
