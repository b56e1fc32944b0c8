using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using CMS.Business.Diary;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.DataDriven;

namespace CMS.Data.Diary
{
	/// <summary>
	/// Stores sync data for replicate diary entries held in an external diary.
	/// The sync data stored are:
	/// <ul>
	/// <li>CMS user</li>
	/// <li>Evolve diary entity type</li>
	/// <li>Evolve diary entity id</li>
	/// <li>External system's diary entity id</li>
	/// <li>Last time the entity was updated in the local system</li>
	/// <li>Last time the entity was updated in the remote system</li>
	/// </ul>
	/// This class implements the singleton pattern .
	/// 
	/// </summary>
	/// <stereotype>session</stereotype>
	
	public class DiarySyncDataSession : ASqlDataTier
	{
		/// <summary>
		/// Created during type initialisation. If the constructor throws, the first access to
		/// Instance fails with a TypeInitializationException and every later access fails the same
		/// way.
		/// </summary>
		private static DiarySyncDataSession instance = new DiarySyncDataSession();
		public static DiarySyncDataSession Instance
		{
			get{return instance;}
		}

    private string contactTableName = string.Empty;

		private DiarySyncDataSession() : base()
		{
      IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CONTACT);
      
      // If the model doesn't exist we're always going to be in trouble
      if (null == model)
      {
        CMSLogger.Logger.Error("The Diary Sync Data Session needs to find the Contact Model in order to determine the contact table");
        throw new CMSException("The Diary Sync Data Session needs to find the Contact Model in order to determine the contact table");
      }

      // Read once, so the table name stays fixed for the life of the process.
      contactTableName = model.SqlName;
      
      // Runs before any query, because GetDirtyContacts calls dbo.DateTimeToTicks.
      CreateRequiredFunctions();
    }

    /// <summary>
    /// Hookfor function used to create the required (Sql Server) functions
    /// e.g. MonthToDays, DateToTicks, DateTimeToTicks, etc
    /// </summary>
    private void CreateRequiredFunctions()
    {
        // Each function is created only when no function of that name exists. An existing one is
        // never altered, so a changed body here has no effect on a database that already has it.
        if ( !SqlUtil.VerifyFunctionExists("MonthToDays365") )
        {
			//Must execute this first as it is used to build other functions
			SqlUtil.ExecuteAlter(@"CREATE FUNCTION [dbo].[MonthToDays365] (@month int)
                        RETURNS int
                        WITH SCHEMABINDING
                        AS
                        -- converts the given month (0-12) to the corresponding number of days into the year (by end of month)
                        -- this function is for non-leap years
                        BEGIN 
                        RETURN
                            CASE @month
                                WHEN 0 THEN 0
                                WHEN 1 THEN 31
                                WHEN 2 THEN 59
                                WHEN 3 THEN 90
                                WHEN 4 THEN 120
                                WHEN 5 THEN 151
                                WHEN 6 THEN 181
                                WHEN 7 THEN 212
                                WHEN 8 THEN 243
                                WHEN 9 THEN 273
                                WHEN 10 THEN 304
                                WHEN 11 THEN 334
                                WHEN 12 THEN 365
                                ELSE 0
                            END
                        END");
            
        }

        if ( !SqlUtil.VerifyFunctionExists("MonthToDays366") )
        {
			SqlUtil.ExecuteAlter(@"CREATE FUNCTION [dbo].[MonthToDays366] (@month int)
                    RETURNS int 
                    WITH SCHEMABINDING
                    AS
                    -- converts the given month (0-12) to the corresponding number of days into the year (by end of month)
                    -- this function is for leap years
                    BEGIN 
                    RETURN
                        CASE @month
                            WHEN 0 THEN 0
                            WHEN 1 THEN 31
                            WHEN 2 THEN 60
                            WHEN 3 THEN 91
                            WHEN 4 THEN 121
                            WHEN 5 THEN 152
                            WHEN 6 THEN 182
                            WHEN 7 THEN 213
                            WHEN 8 THEN 244
                            WHEN 9 THEN 274
                            WHEN 10 THEN 305
                            WHEN 11 THEN 335
                            WHEN 12 THEN 366
                            ELSE 0
                        END
                    END");
        }

        if ( !SqlUtil.VerifyFunctionExists("MonthToDays") )
        {
			// Picks the table by the Gregorian leap rule. 2024 and 2000 use MonthToDays366, 1900
			// uses MonthToDays365.
			SqlUtil.ExecuteAlter(@"CREATE FUNCTION [dbo].[MonthToDays] (@year int, @month int)
                    RETURNS int
                    WITH SCHEMABINDING
                    AS
                    -- converts the given month (0-12) to the corresponding number of days into the year (by end of month)
                    -- this function is for non-leap years
                    BEGIN 
                    RETURN 
                        -- determine whether the given year is a leap year
                        CASE 
                            WHEN (@year % 4 = 0) and ((@year % 100  != 0) or ((@year % 100 = 0) and (@year % 400 = 0))) THEN dbo.MonthToDays366(@month)
                            ELSE dbo.MonthToDays365(@month)
                        END
                    END");
        }

        if ( !SqlUtil.VerifyFunctionExists("TimeToTicks") )
        {
			// 10,000,000 ticks per second. 01:00:00 gives 3600 * 10^7 = 36,000,000,000.
			SqlUtil.ExecuteAlter(@"CREATE FUNCTION [dbo].[TimeToTicks] (@hour int, @minute int, @second int)  
                    RETURNS bigint 
                    WITH SCHEMABINDING
                    AS 
                    -- converts the given hour/minute/second to the corresponding ticks
                    BEGIN 
                    RETURN (((@hour * 3600) + CONVERT(bigint, @minute) * 60) + CONVERT(bigint, @second)) * 10000000
                    END
                    ");
        }

        if ( !SqlUtil.VerifyFunctionExists("DateToTicks") )
        {
			// Dependant on MonthToDays365 and MonthToDays366
			SqlUtil.ExecuteAlter(@"
                    CREATE FUNCTION [dbo].[DateToTicks] (@year int, @month int, @day int)
                    RETURNS bigint
                    WITH SCHEMABINDING
                    AS
                    -- converts the given year/month/day to the corresponding ticks
                    BEGIN 
                    RETURN CONVERT(bigint, (((((((@year - 1) * 365) + ((@year - 1) / 4)) - ((@year - 1) / 100)) + ((@year - 1) / 400)) + dbo.MonthToDays(@year, @month - 1)) + @day) - 1) * 864000000000;
                    END");
        }

        if ( !SqlUtil.VerifyFunctionExists("DateTimeToTicks") )
        {
			// Dependant on MonthToDays365 and MonthToDays366
			SqlUtil.ExecuteAlter(@"
                    CREATE FUNCTION [dbo].[DateTimeToTicks] (@d datetime)
                    RETURNS bigint
                    WITH SCHEMABINDING
                    AS
                    -- converts the given datetime to .NET-compatible ticks
                    -- see http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpref/html/frlrfsystemdatetimeclasstickstopic.asp
                    BEGIN 
                    RETURN 
                        dbo.DateToTicks(DATEPART(yyyy, @d), DATEPART(mm, @d), DATEPART(dd, @d)) +
                        dbo.TimeToTicks(DATEPART(hh, @d), DATEPART(mi, @d), DATEPART(ss, @d)) +
                        (CONVERT(bigint, DATEPART(ms, @d)) * CONVERT(bigint,10000));
                    END");
        }
    }

    protected override List<TableDescriptor> GetTableDescriptors()
		{
			List<TableDescriptor.ColumnDescriptor> columns = new List<TableDescriptor.ColumnDescriptor>();

            // The column list is empty. The create script supplies the columns, and
            // UpgradeExternalRefColumn is passed as the post-verify hook.
            TableDescriptor table = new TableDescriptor("diarysync", getCreateSqlText(), columns, new TableDescriptor.PostTableVerifyHookMethod(UpgradeExternalRefColumn));

			List<TableDescriptor> tables = new List<TableDescriptor>();
			tables.Add(table);

			return tables;
		}

    private void UpgradeExternalRefColumn()
    {
        // Widens externalref from the 200 in the create script to 300, matching the parameter size
        // used by the insert and update commands.
        SqlCommand cmd = new SqlCommand("ALTER TABLE [diarysync] ALTER COLUMN [externalref] [NVarChar](300)", CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection());
        cmd.Connection.Open();
        cmd.ExecuteNonQuery();
        cmd.Connection.Close();
    }

    private string getCreateSqlText()
    {
      StringBuilder sql = new StringBuilder();
      sql.Append("CREATE TABLE DIARYSYNC (");
      // There is no key or unique constraint, so the same user/entity pair can be stored more than
      // once. The sync dates default to 0, which is older than any modification date, so such a
      // row counts as dirty.
      sql.Append(
          "[userid] [int] NOT NULL"
          + ", [diaryentityid] [int] NOT NULL"
          + ", [diaryentity] [nvarchar] (20) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL"
          + ", [externalref] [nvarchar] (200) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL"
          + ", [localsyncdate] [DECIMAL] (18) NOT NULL DEFAULT(0)"
          + ", [extsyncdate] [DECIMAL] (18) NOT NULL DEFAULT(0))"
          );
      return sql.ToString();
    }

    private void logSql(string sql)
    {
        CMSLogger.Logger.Info("About to execute SQL - " + sql);
    }


		/// <summary>
		/// Gets synchronisation info for the given user and entity ID.
		/// </summary>
		/// <param name="evolveId">The entity id</param>
		public DiarySyncInfo GetSyncInfo(int userId, int evolveId)
		{
			
			// Creates the command to execute, and adds the parameters that the command can take.
			using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
			using (SqlCommand command = new SqlCommand("select * from diarysync where userid=@userId and diaryentityid=@evolveId", conn))
			{
				// Matches on id alone, not on diaryentity. A reminder and an appointment sharing
				// an id can both match. Only the first row is used, and without ORDER BY which row
				// that is is not defined.
				command.Parameters.AddWithValue("@userId", userId);
				command.Parameters.AddWithValue("@evolveId", evolveId);

				command.Connection.Open();

				using (SqlDataReader reader = command.ExecuteReader()) 
				{
					List<DiarySyncInfo> syncData = MakeSyncData(reader);
					// Returns null when no row matches.
					return syncData.Count > 0 ? syncData[0] : null;
				}
			}
		}

		/// <summary>
		/// Gets synchronisation info for the given entity user and ID
		/// </summary>
		/// <param name="userId">The user's id</param>
		/// <param name="outlookId">The external outlook id</param>
		/// <returns>A <code>DiarySyncInfo</code> object</returns>
		public DiarySyncInfo GetSyncInfo(int userId, string outlookId)
		{
			// Creates the command to execute, and adds the parameters that the command can take.
			using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
			using (SqlCommand command = new SqlCommand("select * from diarysync where userid=@userId and externalref=@outlookId", conn))
			{
				command.Parameters.AddWithValue("@userId", userId);
				// externalref uses a case-insensitive collation, so the lookup ignores case.
				command.Parameters.AddWithValue("@outlookId", outlookId);

				command.Connection.Open();

				using (SqlDataReader reader = command.ExecuteReader()) 
				{
					List<DiarySyncInfo> syncData = MakeSyncData(reader);
					return syncData.Count > 0 ? syncData[0] : null;
				}
			}
		}

		/// <summary>
		/// Checks for any contacts that are not in the diary-sync table
		/// </summary>
		/// <param name="userId">The current user</param>
		/// <returns>A collection of contacts that need to be added</returns>
		public List<IInfo> FindUnSynchronisedContacts(int userId) 
		{
			try
			{
				// Get the contact model to use
				IDataDrivenModel contactModel = DDMdlCache.Instance.GetModelByRole(KnownDataDrivenEntities.CONTACT);

				// Joins on the id, the user and the Contact entity type. A contact is left out
				// only if this user already has a contact sync row with the same id. Each id
				// found is then loaded with its own FindByPrimaryKey call.
				using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
				using (SqlCommand command = new SqlCommand(string.Format
						("SELECT [id] FROM [{0}] T1 LEFT JOIN [diarysync] T2 ON T1.ID = T2.diaryentityid AND T2.userid=@userid AND T2.diaryentity='Contact' WHERE T2.diaryentityid IS NULL", 
						contactModel.SqlName), conn))
				{
					command.Parameters.Add("@userid", SqlDbType.Int).Value = userId;
					command.Connection.Open();
					using (SqlDataReader reader = command.ExecuteReader())
					{
						List<IInfo> results = new List<IInfo>();
						while (reader.Read())
						{
							results.Add(EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT, (int)reader["id"]));
						}

						reader.Close();
						return results;
					}
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error("FindUnSynchronised contacts", e);
				// All failures, including a missing contact model, reach the caller as
				// FindException. The original exception is kept only in the log.
				throw new FindException("Failed to find UnSynchronised contacts due to: " + e.ToString());
			}
		}

		/// <summary>
		/// Creates a new Diary Sync record in SQL
		/// </summary>
		/// <param name="diarySync">The Diary Sync record to create</param>
		public void CreateDiarySync(DiarySyncInfo diarySync)
		{
			if (null == diarySync)
			{
				throw new ArgumentNullException("diarySync cannot be null");
			}

      using (SqlConnection connection = CMS.Business.Util.ConnectionManager.NewConnection)
      using (SqlCommand command = new SqlCommand(string.Empty, connection))
			{
				// Calling this twice for the same pair inserts two rows.
				command.CommandText = "INSERT INTO [DIARYSYNC] ([userid], [diaryentityid], [diaryentity], [externalref], [localsyncdate], [extsyncdate]) VALUES (@userid, @diaryentityid, @diaryentity, @externalref, @localsyncdate, @extsyncdate)";

				command.Parameters.Add("@userid", SqlDbType.Int).Value = diarySync.UserId;
				command.Parameters.Add("@diaryentityid", SqlDbType.Int).Value = diarySync.DiaryEntityId;
				command.Parameters.Add("@diaryentity", SqlDbType.NVarChar, 20).Value = diarySync.DiaryEntity;
				command.Parameters.Add("@externalref", SqlDbType.NVarChar, 300).Value = diarySync.ExternalReference;

				command.Parameters.Add("@localsyncdate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(diarySync.LocalSyncDate);
				command.Parameters.Add("@extsyncdate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(diarySync.ExternalSyncDate);

				command.Connection.Open();
				command.ExecuteNonQuery();
				command.Connection.Close();	
			}
		}

		/// <summary>
		/// Updates the sync info for an entity
		/// </summary>
		/// <param name="diarySync">The sync info</param>
		public void UpdateDiarySyncInfo(DiarySyncInfo diarySync)
		{
			// Creates the command to execute, and adds the parameters that the command can take.
			using (SqlConnection conn = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection())
			using (SqlCommand command = new SqlCommand("update diarysync set localsyncdate=@localSyncDate, extsyncdate=@extsyncdate where userid=@userId AND diaryentityId=@evolveId", conn))
			{
				// Sets both dates on every row with this user and entity id, whatever the entity
				// type. A null argument throws NullReferenceException, and zero matching rows is
				// not reported.
				command.Parameters.AddWithValue("@localSyncDate", DateTimeUtil.ToDecimal(diarySync.LocalSyncDate));
				command.Parameters.AddWithValue("@extsyncdate", DateTimeUtil.ToDecimal(diarySync.ExternalSyncDate));
				command.Parameters.AddWithValue("@userId", diarySync.UserId);
				command.Parameters.AddWithValue("@evolveId", diarySync.DiaryEntityId);

				command.Connection.Open();
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Updates the <c>localsyncdate</c> field for a given Diary Sync record in SQL
		/// </summary>
		/// <param name="diarySync">The Diary Sync record to update</param>
		public void UpdateLocalDiarySyncDate(DiarySyncInfo diarySync)
		{
			if (null == diarySync)
			{
				throw new ArgumentNullException("diarySync cannot be null");
			}

      using (SqlConnection connection = CMS.Business.Util.ConnectionManager.NewConnection)
      using (SqlCommand command = new SqlCommand(string.Empty, connection))
			{
				// Matches on externalref, case-insensitively, rather than on the entity id.
				command.CommandText = "UPDATE [DIARYSYNC] SET [localsyncdate]=@localsyncdate WHERE [userid]=@userid AND [externalref]=@externalref";
				command.Parameters.Add("@localsyncdate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(diarySync.LocalSyncDate);
				command.Parameters.Add("@userid", SqlDbType.Int).Value = diarySync.UserId;
				command.Parameters.Add("@externalref", SqlDbType.NVarChar, 300).Value = diarySync.ExternalReference;

				command.Connection.Open();
				command.ExecuteNonQuery();
				command.Connection.Close();	
			}
		}

		/// <summary>
		/// Deletes a DIARYSYNC record in SQL
		/// </summary>
		/// <param name="diarySync">The Diary Sync record to delete</param>
		public void DeleteDiarySync(DiarySyncInfo diarySync)
		{
			if (null == diarySync)
			{
				throw new ArgumentNullException("diarySync cannot be null");
			}

      using (SqlConnection connection = CMS.Business.Util.ConnectionManager.NewConnection)
      using (SqlCommand command = new SqlCommand("DELETE FROM [diarysync] WHERE [userid]=@userid AND [diaryentityid]=@diaryentityid", connection))
			{	
				// Deletes every row for this user and entity id, of any entity type.
				command.Parameters.Add("@userid", SqlDbType.Int).Value = diarySync.UserId;
				command.Parameters.Add("@diaryentityid", SqlDbType.Int).Value = diarySync.DiaryEntityId;

				command.Connection.Open();
				command.ExecuteNonQuery();
				command.Connection.Close();	
			}
		}

		/// <summary>
		/// Finds dirty reminders for the given user
		/// </summary>
		/// <param name="userId">The current user</param>
		/// <returns>A collection of dirty reminders</returns>
		public List<DiarySyncInfo> GetDirtyReminders(int userId)
		{
			// Dirty reminders are reminders that are to be exported/updated
			// to the external system
			string sql = @"SELECT userid,diaryentityid,diaryentity,externalref,localsyncdate,extsyncdate FROM [diarysync]
                    RIGHT JOIN [reminder] ON ([diarysync].localsyncdate<[reminder].modifydate)
                    WHERE [diarysync].userid=@userid and [diarysync].diaryentityid=[reminder].id";

			using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
			using (SqlCommand command = new SqlCommand(sql, conn))
			{
				command.Parameters.Add("@userid", SqlDbType.Int).Value = -1;
				command.Parameters["@userid"].Value = userId;

				command.Connection.Open();

				using (SqlDataReader reader = command.ExecuteReader())
				{
					return MakeSyncData(reader);
				}
			}
		}

		/// <summary>
		/// Finds dirty appointments for the given user
		/// </summary>
		/// <param name="userId">The current user</param>
		/// <returns>A collection of dirty appointments</returns>
		public List<DiarySyncInfo> GetDirtyAppointments(int userId)
		{
			SqlCommand command = new SqlCommand();

			// Dirty appointments are appointments that are to be exported/updated
			// to the external system
			command.CommandText = "SELECT [diarysync].userid,diaryentityid,diaryentity,externalref,localsyncdate,extsyncdate FROM [diarysync] RIGHT JOIN [diary_appointment] ON ([diarysync].localsyncdate<[diary_appointment].modified_date) WHERE [diarysync].userid=@userid and [diarysync].diaryentityid=[diary_appointment].id AND [diary_appointment].[deleted]=0";

			command.Parameters.Add(new SqlParameter("@userid", userId));

			using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
			using (command)
			{
				command.Connection = conn;
				command.Connection.Open();

				using (SqlDataReader reader = command.ExecuteReader())
				{
					return MakeSyncData(reader);
				}
			}
		}

		/// <summary>
		/// Finds dirty contacts for the given user
		/// </summary>
		/// <param name="userId">The current user</param>
		/// <returns>A collection of dirty contacts</returns>
		public List<DiarySyncInfo> GetDirtyContacts(int userId)
		{
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {

                // RIGHT JOIN with WHERE on a [diarysync] column drops the null-extended rows, so
                // only contacts that already have a sync row are returned. Contacts never synced
                // come from FindUnSynchronisedContacts. Each matching dd_entity row gives one
                // result row, so a contact can appear more than once. Only rows of the given
                // user are returned.
                string sql = string.Format(@"
                    SELECT [diarysync].userid,diaryentityid,diaryentity,externalref,localsyncdate,extsyncdate FROM [diarysync]
                    RIGHT JOIN dd_contact ON [diarysync].diaryentityid=dd_contact.id
					INNER JOIN dd_manytomany on dd_manytomany.fkid = dd_contact.fk_entity
                    INNER JOIN [dd_entity] ON dd_entity.id = dd_manytomany.pkid 
                    WHERE [diarysync].localsyncdate<dbo.DateTimeToTicks([dd_entity].modified) AND [diarysync].userid=@userid", contactTableName);
                
                using (SqlCommand command = new SqlCommand(sql, conn))
                {
                    command.Parameters.Add("@userid", SqlDbType.Int).Value = userId;
                    command.Connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        return MakeSyncData(reader);
                    }
                }
            }
		}

		/// <summary>
		/// Tries to find an outlook ID from a given evolve ID
		/// </summary>
		/// <param name="evolveId">The evolve ID</param>
		/// <returns>The outlook ID or string.empty if not found</returns>
		public string GetOutlookId(int evolveId)
		{
			// Creates the command to execute, and adds the parameters that the command can take.
			using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
			using (SqlCommand command = new SqlCommand("SELECT [externalref] FROM [diarysync] WHERE [diaryentityid]=@evolveId", conn))
			{
				command.Connection.Open();
				command.Parameters.Add(new SqlParameter("@evolveId", evolveId));

				using (SqlDataReader reader = command.ExecuteReader()) 
				{
					while (reader.Read())
					{
						return (string)reader["externalref"];
					}
				}
			}

			return string.Empty;
		}

    public Dictionary<string, int> GetDiaryEntityLinks(int userId)
    {
      // OrdinalIgnoreCase mirrors the case-insensitive collation of externalref. When references
      // differ only in case, the later row overwrites the earlier one.
      Dictionary<string, int> links = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

      try
      {
        using (SqlConnection conn = CMS.Business.Util.ConnectionManager.NewConnection)
        using (SqlCommand command = new SqlCommand("select [externalref],[diaryentityid] from [diarysync] where [userid]=@userid", conn))
        {
          command.Parameters.Add("@userid", SqlDbType.Int).Value = userId;
          command.Connection.Open();
          SqlDataReader reader = command.ExecuteReader();

            while (reader.Read())
            {
			  links[(string)reader["externalref"]] = (int)reader["diaryentityid"];
            }
        }
      }
      catch(Exception e)
      {
        // Errors are logged, not thrown, so the caller gets the links read so far, or an empty
        // dictionary.
        CMSLogger.Logger.Error(e);
      }

      return links;
    }

    /// <summary>
    /// Gets the entity ID based on the external reference provided
    /// </summary>
    /// <param name="externalReference">The external reference (e.g. the outlook ID)</param>
    /// <returns>The entity ID if found; -1 otherwise</returns>
    public int GetDiaryEntityId(string externalReference)
    {
      using (SqlConnection connection = CMS.Business.Util.ConnectionManager.NewConnection)
      using (SqlCommand command = new SqlCommand(string.Empty, connection))
			{			
        // No userid condition. Returns -1 when no row matches.
        command.CommandText = "SELECT [diaryentityid] FROM [diarysync] WHERE [externalref]=@externalref";
        command.Parameters.Add("@externalref", SqlDbType.NVarChar, 300).Value = externalReference;

        command.Connection.Open();
        SqlDataReader reader = command.ExecuteReader();
        int diaryEntityId = reader.Read() ? (int)reader["diaryentityid"] : -1;
        reader.Close();
        command.Connection.Close();	

        return diaryEntityId;
      }
    }

    /// <summary>
    /// Finds reminder diary sync records that need to be deleted due to the underlying
    /// reminder no longer existing
    /// </summary>
    /// <returns>The DiarySyncInfo recrods to delete; an empty collection if none were found</returns>
    public List<DiarySyncInfo> FindReminderDiarySyncForDeletion(int userId, DateTime fromDate)
    {
      using (SqlConnection conn = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection())
      {
        // 'Reminder' must equal the diaryentity text stored on insert, or no row is found. Finds
        // rows whose reminder row no longer exists.
        string sql = "SELECT userid,diaryentityid,diaryentity,externalref,localsyncdate,extsyncdate FROM [diarysync] T1 LEFT JOIN [reminder] T2 ON T1.diaryentityid = T2.ID WHERE T2.ID IS NULL AND T1.userID=@userid AND T1.diaryentity='Reminder'";

        using (SqlCommand command = new SqlCommand(sql, conn))
				{
					command.Parameters.Add("@userid", SqlDbType.Int).Value = -1;
					command.Parameters["@userid"].Value = userId;

					command.Connection.Open();

					using (SqlDataReader reader = command.ExecuteReader())
					{
						return MakeSyncData(reader);
					}
				}
			}
		}


        /// <summary>
        /// Finds appointment diary sync records that need to be deleted due to the underlying
        /// appointment having been deleted
        /// </summary>
        /// <returns>The DiarySyncInfo recrods to delete; an empty collection if none were found</returns>
        public List<DiarySyncInfo> FindAppointmentDiarySyncForDeletion(int userId , DateTime fromDate)
        {      
            using (SqlConnection conn = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection())
		    {
                // Appointments are found by the deleted = 1 flag, not by a missing row, so a row
                // removed from diary_appointment is not reported here.
                string sql = @"SELECT T1.userid,diaryentityid,diaryentity,externalref,localsyncdate,extsyncdate
                    FROM [diarysync] T1 
                    WHERE T1.diaryentity='Appointment' AND T1.diaryentityid IN 
                    (select id from diary_appointment where deleted = 1)
                    AND T1.userID=@userid";

				using (SqlCommand command = new SqlCommand(sql, conn))
				{
					command.Parameters.Add("@userid", SqlDbType.Int).Value = -1;
					command.Parameters["@userid"].Value = userId;

					command.Connection.Open();

					using (SqlDataReader reader = command.ExecuteReader())
					{
						return MakeSyncData(reader);
					}
				}
			}
		}

		/// <summary>
		/// Finds contact diary sync records that need to be deleted due to the underlying
		/// contact no longer existing
		/// </summary>
		/// <returns>The DiarySyncInfo recrods to delete; an empty collection if none were found</returns>
		public List<DiarySyncInfo> FindContactDiarySyncForDeletion(int userId)
		{      
			using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
			{
                // Only rows of the given user are returned. Finds rows
                // whose contact row no longer exists.
                string sql = string.Format(@"SELECT T1.userid,diaryentityid,diaryentity,externalref,localsyncdate,extsyncdate FROM [diarysync] T1 LEFT JOIN [{0}] T2 ON T1.diaryentityid = T2.ID WHERE T2.ID IS NULL AND T1.userid=@userid AND T1.diaryentity='{1}'", contactTableName, "Contact");
				
				using (SqlCommand command = new SqlCommand(sql, conn))
				{
					command.Parameters.Add("@userid", SqlDbType.Int).Value = userId;
					command.Connection.Open();

					using (SqlDataReader reader = command.ExecuteReader())
					{
						return MakeSyncData(reader);
					}
				}
			}
		}

		/// <summary>
		/// Makes a collection of <code>DiarySyncInfo</code> objects from a SQL reader
		/// </summary>
		/// <param name="reader">The reader holding DIARYSYNC fields</param>
		/// <returns>A collection of DiarySyncInfo objects</returns>
		private List<DiarySyncInfo> MakeSyncData(SqlDataReader reader)
		{
			List<DiarySyncInfo> syncData = new List<DiarySyncInfo>();

			while (reader.Read()) 
			{
				DiarySyncInfo info = new DiarySyncInfo();
				// Every query fed to this method must select these six columns by name. A NULL in
				// any of them fails the cast with InvalidCastException.
				info.DiaryEntity = DiaryEntityHelper.ResolveEntity((string)reader["diaryentity"]);
				info.ExternalReference = (string) reader["externalref"];
				info.LocalSyncDate = DateTimeUtil.ToDateTime((decimal)reader["localsyncdate"]);
				info.ExternalSyncDate = DateTimeUtil.ToDateTime((decimal)reader["extsyncdate"]);
				info.UserId = (int) reader["userid"];
				info.DiaryEntityId = (int) reader["diaryentityid"];

				syncData.Add(info);
			}

			return syncData;
		}

		/// <summary>
		/// Makes a collection of ids from a SQL reader
		/// </summary>
		/// <param name="reader">The reader holding an [id] field </param>
		/// <returns>A collection reminder ids</returns>
		private ArrayList MakeIdList(SqlDataReader reader)
		{
			ArrayList reminderIds = new ArrayList();
			try
			{
				while (reader.Read()) 
				{
					// Needs an int column named [id]. A NULL fails the cast.
					reminderIds.Add((int)reader["id"]);
				}
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Error("Failed to read entity id from database", e);
				throw e;
			}

			return reminderIds;
		}
	}
}
