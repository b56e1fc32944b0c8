/*
 * Reads and writes reminder (task) rows and task priority styles in SQL Server through ADO.NET,
 * and holds the schema upgrade steps for both tables. Each public method opens its own connection
 * from ConnectionManager, runs its statement or query and closes it, so calls share no connection
 * or transaction. Reminder queries select reminder rows left-joined to InfoScheduledTask and pass
 * the reader to MakeReminders. MakeReminders turns each row into a ReminderInfo, resolving the
 * attached item through GetAttachment, both users through UserDataSession and follow-up data
 * through FollowUpDataSession. Create and Update derive the attachment moniker and the info_id_fk
 * and info_modelid columns from the reminder's Info. The upgrade helpers fill those columns for
 * rows that only carry the older attachment or infoid values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using CMS.Business.DataDriven;
using CMS.Business.Reminder;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.FollowUp;
using CMS.Business.Security.Shared;
using CMS.Business.Exceptions;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Doc;
using System.Linq;
using System.Threading;
using CMS.Util;
using CMS.Config;
using CMS.Data.User;

namespace CMS.Data.Reminder
{
	/// <summary>
	/// ReminderDataSession is the base class for Reminder Data related classes for use by the CMSServer.
	/// </summary>
	public class ReminderDataSession : ASqlDataTier
	{
		#region instance

		/// <summary>
		/// Created once, when the class is first used. Together with the private constructor, this
		/// makes Instance the only object of this type, shared by every caller. The class declares
		/// no instance fields, so its methods keep no state between calls beyond what the base
		/// class holds.
		/// </summary>
		private static ReminderDataSession instance = new ReminderDataSession();

		/// <summary>
		/// The ReminderDataSession instance.
		/// </summary>
		public static ReminderDataSession Instance
		{
			get
			{
				return instance;
			}
		}

		#endregion

		/// <summary>
		/// Largest number of monikers that FindForAttachments puts into one IN list. Longer lists
		/// are split into batches of this size, and each batch runs as its own query. For example,
		/// 5000 monikers give three queries, with 2098, 2098 and 804 parameters.
		/// </summary>
		private const int MAX_ATTACHMENT_PARAMETER_COUNT = 2098;

		#region constructors

		/// <summary>
		/// Private, so callers can only reach the class through Instance.
		/// </summary>
		private ReminderDataSession(){}

		#endregion

        /// <summary>
        /// Validates the database and then initialises the info model columns of existing reminders on a background thread.
        /// </summary>
        /// <returns>False if the base validation failed, otherwise true.</returns>
        protected override bool ValidateDatabase()
        {
            // The base check runs first. If it fails, the info model fill is never started and
            // false is returned.
            if (!base.ValidateDatabase())
                return false;

            // The fill runs on a new thread, and this method returns true without waiting for it.
            // Callers may therefore read reminders before info_id_fk and info_modelid have been
            // filled. Errors inside the thread are only logged by _ValidateInfoModelColumns and
            // are never reported back here.
            var nullInfoModelIdThread = new Thread(_ValidateInfoModelColumns);
            nullInfoModelIdThread.Start();

            return true;
        }

        /// <summary>
        /// To handle upgrading the reminder attachment column that referred to placeholders such as client info edit id "6=1" and cases "4=1" to the new monikers approach.
        /// </summary>
        public void UpgradeAttachmentColumn()
        {
            // The nested upgrade checks for itself whether the old infoid column still exists.
            // Calling this again after a finished upgrade therefore does nothing.
            var upgrade = new ReminderAttachmentUpgrade();
            upgrade.Run();
        }

        /// <summary>
        /// Checks the data type of the reminder name column and converts it to nvarchar when it is not already nvarchar.
        /// </summary>
        public void CheckThenRunNameColumnNvarcharUpgrade()
        {
            // Despite its name, this flag ends up true when the column is already nvarchar. The
            // ALTER below runs when the flag is false, and that includes the case where the query
            // returns no row at all.
            bool runUpgrade = false;

            // One connection serves both the type check and the ALTER, which is why the reader is
            // closed before the second command is created.
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();
                // INFORMATION_SCHEMA.COLUMNS gives the base type name without its length, such as
                // nvarchar or varchar. If several rows come back, the last one read decides the
                // flag.
                using (SqlCommand sqlCommand = new SqlCommand("SELECT DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS where TABLE_NAME = 'REMINDER' and COLUMN_NAME = 'name'", conn))
                {
                    using (SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The comparison ignores case, so a type reported as NVARCHAR also
                            // counts as already upgraded.
                            runUpgrade = string.Compare((string)reader[0], "nvarchar", true) == 0;
                        }
                        // The reader has to be closed before the same connection can run the ALTER
                        // command below.
                        reader.Close();
                    }
                }

                if (!runUpgrade)
                {
                    // Sets the column to NVarChar(500). This is the size GetCreateSqlText uses and
                    // the size Create and Update declare for @name.
                    using (SqlCommand sqlCommand = new SqlCommand("ALTER TABLE [reminder] ALTER COLUMN [name] [NVarChar](500)", conn))
                    {
                        CMSLogger.Logger.Info("Running Reminder name column upgrade");
                        sqlCommand.ExecuteNonQuery();
                        CMSLogger.Logger.Info("Reminder name column upgrade completed");
                    }
                }
                else
                {
                    CMSLogger.Logger.Debug("Reminder name column upgrade already completed");
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Gets intialisation/upgrade sequence for the table and collates the lot together in a single task.
        /// Note; these are only to be used when there's an existing database and you require some changes that can't be easily dummy proofed during a standard install.
        /// </summary>
        /// <returns></returns>
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            // Column descriptors for the REMINDER table. Each pairs a column name with the ALTER
            // TABLE statement that adds it and a tag string, and all of them go to the base class
            // inside the returned TableDescriptor. Every added column is NOT NULL with a default,
            // so rows that already exist get a value: -1 for requestid, handledby and info_id_fk,
            // 0 for the date, priority, completed and keydate columns, and an empty string for
            // attachment and info_modelid.
            List<TableDescriptor.ColumnDescriptor> createDateColumnDescList = new List<TableDescriptor.ColumnDescriptor>();
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("createdate", "ALTER TABLE reminder ADD createdate decimal(18, 0) not null DEFAULT(0)", "2007.6"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("modifydate", "ALTER TABLE reminder ADD modifydate decimal(18, 0) not null DEFAULT(0)", "2007.6"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("requestid", "ALTER TABLE reminder ADD requestid int not null DEFAULT(-1)", "2008.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("attachment", "ALTER TABLE reminder ADD attachment [NVarChar](30) not null DEFAULT('')", "2010.4")); // bug 11580
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("priority", "ALTER TABLE reminder ADD [priority] int not null DEFAULT('0')", "2016.9"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("completed", "ALTER TABLE reminder ADD [completed] int not null DEFAULT('0')", "2016.9"));
            // Only the keydate descriptor carries a post-create hook. It is
            // PostKeyDateColumnCreated, which marks existing reminders that have an
            // InfoScheduledTask row.
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("keydate", "ALTER TABLE reminder ADD [keydate] bit not null DEFAULT('0')", "2016.9", null, new TableDescriptor.ColumnDescriptor._PostColumnCreateHook(PostKeyDateColumnCreated)));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("handledby", "ALTER TABLE reminder ADD [handledby] int not null DEFAULT('-1')", "2016.9"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("info_id_fk", "ALTER TABLE reminder ADD [info_id_fk] int not null DEFAULT('-1')", "2017.9"));
            // info_id_fk and info_modelid together describe the attached item. FindByInfo,
            // FindByInfoAndStatus and GetReminderActivities filter on them, and MakeReminders
            // rebuilds the attachment moniker from them rather than from the attachment column.
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("info_modelid", "ALTER TABLE reminder ADD [info_modelid] [NVarChar](30) not null DEFAULT('')", "2017.9"));

            List<TableDescriptor> descriptors = new List<TableDescriptor>();
            // The REMINDER descriptor pairs the full CREATE TABLE text with the column list built
            // above.
            TableDescriptor table = new TableDescriptor("REMINDER", GetCreateSqlText(), createDateColumnDescList);
            descriptors.Add(table);

            // A new list is created for the second table, so the REMINDER descriptor keeps its own
            // column list.
            createDateColumnDescList = new List<TableDescriptor.ColumnDescriptor>();
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("id", @"alter table [dbo].[task_priority_style] add [id] [int] NOT NULL ", "5.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("name", @"alter table [dbo].[task_priority_style] add [name] [NVarChar](100) COLLATE Latin1_General_CI_AS NOT NULL", "5.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("normal_bold", @"alter table [dbo].[task_priority_style] add [normal_bold] [bit] NOT NULL DEFAULT ((0))", "5.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("normal_italic", @"alter table [dbo].[task_priority_style] add [normal_italic] [bit] NOT NULL DEFAULT ((0))", "5.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("normal_forecolour", @"alter table [dbo].[task_priority_style] add [normal_forecolour] [int] NOT NULL DEFAULT ((0))", "5.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("normal_backcolour", @"alter table [dbo].[task_priority_style] add [normal_backcolour] [int] NOT NULL DEFAULT ((0))", "5.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("overdue_bold", @"alter table [dbo].[task_priority_style] add [overdue_bold] [bit] NOT NULL DEFAULT ((0))", "5.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("overdue_italic", @"alter table [dbo].[task_priority_style] add [overdue_italic] [bit] NOT NULL DEFAULT ((0))", "5.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("overdue_forecolour", @"alter table [dbo].[task_priority_style] add [overdue_forecolour] [int] NOT NULL DEFAULT ((0))", "5.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("overdue_backcolour", @"alter table [dbo].[task_priority_style] add [overdue_backcolour] [int] NOT NULL DEFAULT ((0))", "5.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("handled_bold", @"alter table [dbo].[task_priority_style] add [handled_bold] [bit] NOT NULL DEFAULT ((0))", "5.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("handled_italic", @"alter table [dbo].[task_priority_style] add [handled_italic] [bit] NOT NULL DEFAULT ((0))", "5.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("handled_forecolour", @"alter table [dbo].[task_priority_style] add [handled_forecolour] [int] NOT NULL DEFAULT ((0))", "5.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("handled_backcolour", @"alter table [dbo].[task_priority_style] add [handled_backcolour] [int] NOT NULL DEFAULT ((0))", "5.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("handled_strikethrough", @"alter table [dbo].[task_priority_style] add [handled_strikethrough] [bit] NOT NULL DEFAULT ((0))", "5.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("order", @"alter table [dbo].[task_priority_style] add [order] [int] NOT NULL DEFAULT ((0))", "5.3"));
            createDateColumnDescList.Add(new TableDescriptor.ColumnDescriptor("deleted", @"alter table [dbo].[task_priority_style] add [deleted] [bit] NOT NULL DEFAULT ((0))", "5.3"));
            // task_priority_style is described the same way, with
            // GetCreateTaskPriorityStyleSqlText as its create text.
            table = new TableDescriptor("task_priority_style", GetCreateTaskPriorityStyleSqlText(), createDateColumnDescList);
            descriptors.Add(table);

            return descriptors;
        }

        /// <summary>
        /// Method to hook into post data migration.
        /// </summary>
        public void PostKeyDateColumnCreated()
        {
            // Sets keydate to 1 for every reminder whose id appears as fk_task_id in
            // InfoScheduledTask. Any failure is logged and swallowed, so the caller is not told
            // and the rows keep the default 0.
            try
            {
                using (SqlConnection sqlConn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand sqlCommand = new SqlCommand("UPDATE [reminder] SET [keydate]=1 WHERE [id] IN (SELECT [fk_task_id] FROM [InfoScheduledTask])", sqlConn))
                    {
                        CMSLogger.Logger.Debug("Initialising Reminder.KeyDate with InfoScheduledTask");
                        // Gives the single UPDATE up to 360 seconds instead of the ADO.NET default
                        // of 30.
                        sqlCommand.CommandTimeout = 360;
                        sqlCommand.Connection.Open();
                        sqlCommand.ExecuteNonQuery();
                        sqlCommand.Connection.Close();
                        CMSLogger.Logger.Debug("Initialising Reminder.KeyDate with InfoScheduledTask:Done");
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Fills the info_id_fk and info_modelid columns from the legacy attachment values of existing reminders.
        /// </summary>
        private void _ValidateInfoModelColumns()
        {
            // Runs on the thread started by ValidateDatabase. It selects only rows whose
            // attachment is set but whose info_id_fk is still -1. Once a row has been filled it is
            // never selected again, so repeated runs only handle rows left unconverted.
            try
            {
                using (SqlConnection sqlConn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand sqlCommand = new SqlCommand("SELECT [id],[attachment] FROM [Reminder] WHERE [attachment]!='' AND info_id_fk=-1", sqlConn))
                    {
                        CMSLogger.Logger.Debug("Initialising Reminder.info_id_fk and Reminder.info_modelid");
                        // The 1800-second timeout stays on the command. It applies to this SELECT
                        // and to every UPDATE sent through the same command below.
                        sqlCommand.CommandTimeout = 1800;
                        sqlCommand.Connection.Open();
                        SqlDataReader reader = sqlCommand.ExecuteReader();


                        // All rows are read into memory first, because the connection cannot run
                        // the UPDATE commands while this reader is still open. Keys are reminder
                        // ids, so each reminder is handled once.
                        Dictionary<int, string> preUpgradeAttachmentDict = new Dictionary<int, string>();
                        while (reader.Read())
                        {
                            preUpgradeAttachmentDict[(int)reader["id"]] = (string)reader["attachment"];
                        }
                        reader.Close();

                        // The same command object is reused for every update. Its text is replaced
                        // for each row, and this one parameter gets a new value each time.
                        sqlCommand.Parameters.Add("@modelid", SqlDbType.NVarChar, 30);

                        foreach (int id in preUpgradeAttachmentDict.Keys)
                        {
                            // The legacy attachment text is split at its first '=', and text
                            // without one is skipped. For example, 'oe.case=42' gives the model id
                            // 'oe.case' and info_id_fk 42.
                            int eqIdx = preUpgradeAttachmentDict[id].IndexOf("=");
                            if (eqIdx == -1)
                            {
                                continue;
                            }

                            string modelid = preUpgradeAttachmentDict[id].Substring(0, eqIdx);
                            int info_id_fk = InfoBase.INVALID_ID;

                            int.TryParse(preUpgradeAttachmentDict[id].Substring(eqIdx + 1, (preUpgradeAttachmentDict[id].Length - (eqIdx + 1))), out info_id_fk);
                            // A row whose parsed number equals InfoBase.INVALID_ID is left
                            // untouched, so it is selected again on the next run.
                            if (info_id_fk == InfoBase.INVALID_ID)
                            {
                                continue;
                            }

                            // The integer ids are formatted into the text. The model id goes
                            // through @modelid, which is sized to the NVarChar(30) of the
                            // info_modelid column.
                            sqlCommand.CommandText = string.Format("UPDATE [reminder] SET [info_modelid]=@modelid, [info_id_fk]={0} WHERE [id]={1}", info_id_fk, id);
                            sqlCommand.Parameters["@modelid"].Value = modelid;
                            sqlCommand.ExecuteNonQuery();
                        }

                        sqlCommand.Connection.Close();
                        CMSLogger.Logger.Debug("Initialising Reminder.:Done");
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

		#region ASqlDataTier implementation

		/// <summary>
		/// Full CREATE TABLE text for REMINDER. The id column has no identity, because Create
		/// supplies the id from UidGenerater. Dates are decimal(18,0) values written with
		/// DateTimeUtil.ToDecimal and read back with DateTimeUtil.ToDateTime.
		/// </summary>
		private string GetCreateSqlText()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("CREATE TABLE REMINDER (");
			sb.Append("id int not null primary key, ");
			sb.Append("name [NVarChar](500) not null, ");
			sb.Append("reminderdate decimal(18, 0) not null, ");
			sb.Append("messagebody [NVarChar](2500) not null, ");
			sb.Append("toid int not null, ");
			sb.Append("fromid int not null, ");
			sb.Append("infoid_deprc int not null, ");
			sb.Append("reminderstatus int not null, ");
			sb.Append("createdate decimal(18, 0) not null, ");
			sb.Append("modifydate decimal(18, 0) not null,");
			sb.Append("requestid int not null,");
            sb.Append("[priority] int not null,");
            sb.Append("[completed] int not null,");
            sb.Append("[keydate] bit not null,");
            sb.Append("[info_id_fk] int not null,");
            sb.Append("[info_modelid] [NVarChar](30) not null)");
			return sb.ToString();
		}

		/// <summary>
		/// The id column is an identity here. That is why AddTaskPriorityStyle leaves it out of the
		/// INSERT and reads the new value back with SCOPE_IDENTITY().
		/// </summary>
		private string GetCreateTaskPriorityStyleSqlText()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("CREATE TABLE task_priority_style (");
            sb.Append("[id] int not null identity primary key, ");
            sb.Append("[name] NVarChar(100) not null, ");
            sb.Append("[normal_bold] bit not null, ");
            sb.Append("[normal_italic] bit not null, ");
            sb.Append("[normal_forecolour] int not null, ");
            sb.Append("[normal_backcolour] int not null, ");
            sb.Append("[overdue_bold] bit not null,");
            sb.Append("[overdue_italic] bit not null,");
            sb.Append("[overdue_forecolour] int not null, ");
            sb.Append("[overdue_backcolour] int not null, ");
            sb.Append("[handled_bold] bit not null, ");
            sb.Append("[handled_italic] bit not null, ");
            sb.Append("[handled_forecolour] int not null, ");
            sb.Append("[handled_backcolour] int not null, ");
            sb.Append("[handled_strikethrough] bit not null, ");
            sb.Append("[order] int not null,");
			sb.Append("[deleted] bit not null)");

			return sb.ToString();
		}
		#endregion
	
		#region logging

		/// <summary>
		/// Writes the statement text to the Info log after a fixed prefix.
		/// </summary>
		private void logSql(string sql)
		{
			CMSLogger.Logger.Info("About to execute SQL - " + sql);
		}
		#endregion

        /// <summary>
        /// Changes only the priority column of one reminder; modifydate and every other column keep
        /// their values. Both values are integers formatted into the statement. An unknown taskId
        /// simply updates no row.
        /// </summary>
        public void SavePriority(int taskId, int priority)
        {
            using (SqlConnection sqlConn = ConnectionManager.NewConnection)
            {
                using (SqlCommand sqlCommand = new SqlCommand(string.Format("UPDATE [reminder] SET [priority]={0} WHERE id={1}", priority, taskId), sqlConn))
                {
                    sqlCommand.Connection.Open();
                    sqlCommand.ExecuteNonQuery();
                    sqlCommand.Connection.Close();
                }
            }
        }
		#region public methods

		/// <summary>
		/// Creates a new Reminder in the database.
		/// </summary>
		/// <param name="taskInfo">The ReminderInfo to create in the database.</param>
		public void Create(ref ReminderInfo taskInfo)
		{
			// Checked before any database work. A null reminder, or one whose sender or recipient
			// has an invalid id, raises ArgumentException. The null test comes first, so the user
			// properties are never read on a null reminder.
			if (null == taskInfo ||
				InfoBase.INVALID_ID == taskInfo.FromUser.ID ||
				InfoBase.INVALID_ID == taskInfo.ToUser.ID)
			{
				throw new ArgumentException("Cannot create reminder. Invalid. " + taskInfo);
			}

			try
			{
				CMSLogger.Logger.Debug(string.Format("Creating Reminder {0}", taskInfo));

				// Create and Update share one column mapping. Create alone writes fromid and
				// createdate, and alone may assign a new id.
				using (SqlConnection sqlConn = ConnectionManager.NewConnection)
				using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConn))
				{
					// Priority, Completed and KeyDate are written as literals in the statement
					// text, with KeyDate as 1 or 0. Every other value goes through a typed
					// parameter added below.
					sqlCommand.CommandText = string.Format("INSERT INTO reminder (id, name, reminderdate, messagebody, toid, fromid, infoid_deprc, reminderstatus, createdate, modifydate, requestid, attachment, [priority], [completed], [keydate], handledby, info_id_fk, info_modelid) VALUES (@id, @name, @reminderdate, @messagebody, @toid, @fromid, @infoid, @reminderstatus, @createdate, @modifydate, @requestid, @attachment, {0}, {1}, {2}, @handledby, @info_id_fk, @info_modelid)", taskInfo.Priority, taskInfo.Completed, taskInfo.KeyDate ? "1" : "0");
					// An id the caller has already set is kept; only the invalid id is replaced
					// with the next generated one. Because taskInfo is passed by ref, the caller
					// sees the new id and the LastModifiedDate set on the next line.
					if (taskInfo.ID == ReminderInfo.INVALID_REMINDER_ID)
					{
						taskInfo.ID = UidGenerater.Instance.Next;
					}

					// The local time from DateTime.Now is stored as both createdate and
					// modifydate, so a new row starts with equal values.
					taskInfo.LastModifiedDate = DateTime.Now;

					sqlCommand.Parameters.Add("@id", SqlDbType.Int).Value = taskInfo.ID;
					sqlCommand.Parameters.Add("@name", SqlDbType.NVarChar, 500).Value = taskInfo.Subject;
					sqlCommand.Parameters.Add("@reminderdate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(taskInfo.When);
					sqlCommand.Parameters.Add("@messagebody", SqlDbType.NVarChar, 2500).Value = taskInfo.MessageBody;
					sqlCommand.Parameters.Add("@toid", SqlDbType.Int).Value = taskInfo.ToUser.ID;
					sqlCommand.Parameters.Add("@fromid", SqlDbType.Int).Value = taskInfo.FromUser.ID;
					sqlCommand.Parameters.Add("@reminderstatus", SqlDbType.Int).Value = (int)taskInfo.Status;
					sqlCommand.Parameters.Add("@createdate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(taskInfo.LastModifiedDate);
					sqlCommand.Parameters.Add("@modifydate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(taskInfo.LastModifiedDate);
					sqlCommand.Parameters.Add("@requestid", SqlDbType.Int).Value = taskInfo.RequestId;
					// handledby is the logged-on user only while the status is Handled. Otherwise
					// it is the empty user's id.
					sqlCommand.Parameters.Add("@handledby", SqlDbType.Int).Value = (taskInfo.Status == ReminderStatus.Handled) ? UserLogonContextHelper.LogonContext.UserId : UserInfo.EmptyUser.ID;
					// attachment and info_modelid start empty and both info id columns start at
					// -1. They are filled only when the reminder has an Info with a valid id.
					sqlCommand.Parameters.Add("@attachment", SqlDbType.NVarChar, 30).Value = string.Empty;
					int infoIdDeprc = -1;
                    string modelId = string.Empty;
					if (taskInfo.Info != null && taskInfo.Info.ID != InfoBase.INVALID_ID)
					{
                        modelId = ModelIdHelper.Instance.GetModeId(taskInfo.Info);
						// If ModelIdHelper returns no model id, attachment and info_modelid stay
						// empty, but infoid_deprc and info_id_fk still receive the Info's id.
						sqlCommand.Parameters["@attachment"].Value = string.IsNullOrEmpty(modelId) ? string.Empty : MonikerHelper.GetMoniker(modelId, taskInfo.Info.ID);
						infoIdDeprc = taskInfo.Info.ID;
					}
					// infoid_deprc and info_id_fk always receive the same value: either the Info's
					// id or -1.
					sqlCommand.Parameters.Add("@infoid", SqlDbType.Int).Value = infoIdDeprc;
                    sqlCommand.Parameters.Add("@info_id_fk", SqlDbType.Int).Value = infoIdDeprc;
                    sqlCommand.Parameters.Add("@info_modelid", SqlDbType.NVarChar, 30).Value = modelId;

					sqlCommand.Connection.Open();
					sqlCommand.ExecuteNonQuery();
					sqlCommand.Connection.Close();

                    // A key-date reminder is passed to ScheduleTaskHook.VerifyInfoExists only
                    // after its row has been written. Reads take KeyDate from whether an
                    // InfoScheduledTask row exists, not from the keydate column written here.
                    if (taskInfo.KeyDate)
                    {
                        CMS.Business.Hooks.ScheduleTaskHook.VerifyInfoExists(taskInfo, true);
                    }
				}
				CMSLogger.Logger.Debug("Reminder Created");
			}
			catch (Exception e)
			{
				// Errors are logged and rethrown unchanged. An error from the hook call arrives
				// here after the row has already been inserted.
				CMSLogger.Logger.Error(e);
				throw;
			}

		}

		/// <summary>
		/// Updates Reminder information in the the database.
		/// </summary>
		/// <param name="taskInfo">The TaskInfo to update in the database.</param>
		public void Update(ref ReminderInfo taskInfo)
		{
			// Unlike Create, only a null reminder is rejected, with UpdateException; the user ids
			// are not checked.
			if (null == taskInfo)
			{
				throw new UpdateException("A valid Reminder must be supplied.");
			}
			try
			{
				CMSLogger.Logger.Debug(string.Format("Updating Reminder {0}", taskInfo.ID));

				using (SqlConnection sqlConn = ConnectionManager.NewConnection)
				using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConn))
				{
					// Same column mapping as Create, except that an update never changes fromid or
					// createdate. The row is matched on id and the affected-row count is not
					// checked, so an unknown id silently changes nothing.
					sqlCommand.CommandText = string.Format("UPDATE reminder SET name=@name, reminderdate=@reminderdate, messagebody=@messagebody, requestid=@requestid, toid=@toid, infoid_deprc=@infoid, reminderstatus=@reminderstatus, modifydate=@modifydate, attachment=@attachment, [priority]={0}, [completed]={1}, [keydate]={2}, handledby=@handledby, info_id_fk=@info_id_fk, info_modelid=@info_modelid WHERE id=@id", taskInfo.Priority, taskInfo.Completed, taskInfo.KeyDate ? "1" : "0");

					// The new modification time reaches the caller's object through the ref
					// parameter as well as the modifydate column.
					taskInfo.LastModifiedDate = DateTime.Now;

					sqlCommand.Parameters.Add("@name", SqlDbType.NVarChar, 500).Value = taskInfo.Subject;
					sqlCommand.Parameters.Add("@reminderdate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(taskInfo.When);
					sqlCommand.Parameters.Add("@messagebody", SqlDbType.NVarChar, 2500).Value = taskInfo.MessageBody;
					sqlCommand.Parameters.Add("@toid", SqlDbType.Int).Value = taskInfo.ToUser.ID;
					sqlCommand.Parameters.Add("@reminderstatus", SqlDbType.Int).Value = (int)taskInfo.Status;
					sqlCommand.Parameters.Add("@modifydate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(taskInfo.LastModifiedDate);
					sqlCommand.Parameters.Add("@id", SqlDbType.Int).Value = taskInfo.ID;
					sqlCommand.Parameters.Add("@requestid", SqlDbType.Int).Value = taskInfo.RequestId;
					// Saving with any status other than Handled writes the empty user's id to
					// handledby. The recorded handler is therefore cleared once a reminder is
					// saved outside that status.
					sqlCommand.Parameters.Add("@handledby", SqlDbType.Int).Value = taskInfo.Status == ReminderStatus.Handled ? UserLogonContextHelper.LogonContext.UserId : UserInfo.EmptyUser.ID;
					sqlCommand.Parameters.Add("@attachment", SqlDbType.NVarChar, 30).Value = string.Empty;
					int infoIdDeprc = -1;
                    string modelId = string.Empty;
					if (taskInfo.Info != null && taskInfo.Info.ID != InfoBase.INVALID_ID)
					{
                        modelId = ModelIdHelper.Instance.GetModeId(taskInfo.Info);
                        sqlCommand.Parameters["@attachment"].Value = string.IsNullOrEmpty(modelId) ? string.Empty : MonikerHelper.GetMoniker(modelId, taskInfo.Info.ID);
						infoIdDeprc = taskInfo.Info.ID;
					}
					sqlCommand.Parameters.Add("@infoid", SqlDbType.Int).Value = infoIdDeprc;
                    sqlCommand.Parameters.Add("@info_id_fk", SqlDbType.Int).Value = infoIdDeprc;
                    sqlCommand.Parameters.Add("@info_modelid", SqlDbType.NVarChar, 30).Value = modelId;

					sqlCommand.Connection.Open();
					sqlCommand.ExecuteNonQuery();
					sqlCommand.Connection.Close();

                    // As in Create, a key date only triggers ScheduleTaskHook.VerifyInfoExists.
                    // Saving with KeyDate off makes no call here.
                    if (taskInfo.KeyDate)
                    {
                        CMS.Business.Hooks.ScheduleTaskHook.VerifyInfoExists(taskInfo, true);
                    }
				}

				CMSLogger.Logger.Debug("Reminder successfully updated");
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				throw;
			}
		}

        /// <summary>
        /// Deletes Reminder information from the database for the supplied taskId.
        /// </summary>
        /// <param name="taskId">The Reminder ID to remove in the database.</param>
        public void Delete(int taskId)
        {
            // The reminder row is deleted first and its follow-up, stored under the model id
            // 'oe.task', second. These are separate steps with no shared transaction. If the
            // follow-up delete throws, the reminder row is already gone, and the error is logged
            // and rethrown.
            try
            {
                CMSLogger.Logger.Debug(string.Format("Deleting Task {0}", taskId));

                using (SqlConnection sqlConn = ConnectionManager.NewConnection)
                using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConn))
                {
                    sqlCommand.CommandText = string.Format("DELETE FROM reminder WHERE id={0}", taskId);
                    sqlCommand.Connection.Open();
                    sqlCommand.ExecuteNonQuery();
                    sqlCommand.Connection.Close();
                }

                FollowUp.FollowUpDataSession.Instance.Delete(taskId, "oe.task");

                CMSLogger.Logger.Debug("Reminder Task");
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw;
            }
        }

		/// <summary>
		/// Finds a Reminder with the supplied ID.
		/// </summary>
		/// <param name="id">The Reminder ID.</param>		
		/// <returns>A ReminderInfo object if found, else null.</returns>
		public ReminderInfo FindByPrimaryKey(int id)
		{
			// Returns the single matching reminder, or null when the query gives no row or more
			// than one. Because of the LEFT JOIN, a reminder with two InfoScheduledTask rows
			// yields two rows; list.Count is then 2 and null is returned.
			try
			{
				CMSLogger.Logger.Debug(string.Format("Querying for Reminder by {0}", id));
				using (SqlConnection sqlConn = ConnectionManager.NewConnection)
				using (SqlCommand sqlCommand = new SqlCommand(String.Format("SELECT * FROM reminder LEFT JOIN InfoScheduledTask on reminder.id = InfoScheduledTask.fk_task_id WHERE reminder.id={0}", id), sqlConn))
				{
					sqlCommand.Connection.Open();
					using (SqlDataReader reader = sqlCommand.ExecuteReader())
					{
						ArrayList list = MakeReminders(reader);
						if (1 != list.Count)
						{
							CMSLogger.Logger.Debug("Reminder not found");
							return null;
						}
						reader.Close();
						sqlCommand.Connection.Close();
						return list[0] as ReminderInfo;
					}
				}
			}
			catch (Exception sqlEx)
			{
				CMSLogger.Logger.Error("Quernying for Reminder by " + id, sqlEx);
				// Any failure, not only a SQL error, is logged and replaced by a FindException.
				// Its message carries the original exception's text, but the original exception
				// object itself is not attached.
				throw new FindException("Failed to find Reminder by " + id + " due to: " + sqlEx);
			}
		}

        /// <summary>
        /// Maps reminder id to reminder date for every reminder attached to the given item, with
        /// each date given the Utc kind through DateTimeUtil.AsKind. infoDes must not be null.
        /// Errors are not caught here, so they reach the caller unlogged.
        /// </summary>
        public Dictionary<int, DateTime> GetReminderActivities(IDDInfoDescriptor infoDes)
        {
            Dictionary<int, DateTime> activityDict = new Dictionary<int, DateTime>();

            using (SqlConnection sqlConn = ConnectionManager.NewConnection)
            using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConn))
            {
                sqlCommand.CommandText = string.Format("SELECT [id], [reminderdate] FROM [reminder] LEFT JOIN InfoScheduledTask on reminder.id = InfoScheduledTask.fk_task_id  WHERE reminder.[info_id_fk]={0} AND reminder.[info_modelid]=@info_modelid", infoDes.ID);
                
                // Case descriptors are matched under the fixed model id 'oe.case' instead of their
                // own ModelId; FindByInfoAndStatus applies the same rule. The item's id goes into
                // the text and the model id goes through the parameter.
                sqlCommand.Parameters.Add("@info_modelid", SqlDbType.NVarChar, 30).Value = (infoDes is ICaseInfoDescriptor) ? "oe.case" : infoDes.ModelId;
                sqlCommand.Connection.Open();
                SqlDataReader reader = sqlCommand.ExecuteReader();
                while (reader.Read())
                {
                    // Rows repeated by the join overwrite the same key, so each reminder id
                    // appears once.
                    activityDict[(int)reader["id"]] = DateTimeUtil.AsKind(DateTimeUtil.ToDateTime((decimal)reader["reminderdate"]), DateTimeKind.Utc);
                }
                reader.Close();
                sqlCommand.Connection.Close();
            }

            return activityDict;
        }
            

        /// <summary>
        /// Find reminders with matching IDs
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public List<ReminderInfo> FindByPrimaryKeys(List<int> ids)
        {
            // Ids are joined into a plain comma-separated list, so [3, 7] gives IN (3,7). The
            // result order is not tied to the order of the ids, and ids with no row are simply
            // absent from the result.
            using (SqlConnection sqlConn = ConnectionManager.NewConnection)
            using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConn))
            {
                StringBuilder idsBuilder = new StringBuilder();
                foreach (int taskID in ids)
                {
                    if (idsBuilder.Length > 0)
                        idsBuilder.Append(",");
                    idsBuilder.Append(taskID);
                }
                sqlCommand.CommandText = string.Format("SELECT * FROM reminder LEFT JOIN InfoScheduledTask on reminder.id = InfoScheduledTask.fk_task_id WHERE reminder.id IN ({0})", idsBuilder);
                sqlCommand.Connection.Open();
                var reader = sqlCommand.ExecuteReader();

                var reminders = new List<ReminderInfo>();
                foreach (ReminderInfo reminder in MakeReminders(reader))
                {
                    reminders.Add(reminder);
                }
                reader.Close();
                sqlCommand.Connection.Close();

                return reminders;
            }
        }
        
        /// <summary>
		/// Fidn Reminders for a specific User.
		/// </summary>
		/// <param name="userInfo">The user info to get reminders for.</param>
		/// <returns>The ArrayList of found Reminders. Empty ArrayList if none were found.</returns>
		public ArrayList FindByUser(IUserInfo userInfo)
		{
			// A null user gives an empty list instead of an error. Reminders of every status sent
			// to the user are returned.
			if (null == userInfo)
			{
				return new ArrayList(0);
			}
			try
			{
				using (SqlConnection sqlConn = ConnectionManager.NewConnection)
				using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConn))
				{
					sqlCommand.CommandText = string.Format("SELECT * FROM reminder LEFT JOIN InfoScheduledTask on reminder.id = InfoScheduledTask.fk_task_id WHERE toid={0}", userInfo.ID);
					sqlCommand.Connection.Open();
					SqlDataReader reader = sqlCommand.ExecuteReader();
					ArrayList reminders = MakeReminders(reader);
					reader.Close();
					sqlCommand.Connection.Close();
					return reminders;
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				throw;
			}
		}

        /// <summary>
        /// Find Reminders for a specified request ID
        /// </summary>
        /// <param name="requestId"></param>
        /// <returns></returns>
        public List<ReminderInfo> FindByRequestId(int requestId)
        {
            try
            {
                // MakeReminders returns an ArrayList, which is copied here into a typed list
                // through a ReminderInfo array.
                ArrayList reminders;
                using (SqlConnection sqlConn = ConnectionManager.NewConnection)
                using (SqlCommand sqlCommand = new SqlCommand(string.Format("SELECT * FROM reminder LEFT JOIN InfoScheduledTask on reminder.id = InfoScheduledTask.fk_task_id WHERE requestid={0}", requestId), sqlConn))
                {
                    sqlConn.Open();
                    SqlDataReader reader = sqlCommand.ExecuteReader();
                    reminders = MakeReminders(reader);
                    reader.Close();
                    sqlConn.Close();
                }
                return new List<ReminderInfo>((ReminderInfo[])reminders.ToArray(typeof(ReminderInfo)));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw;
            }
        }

		/// <summary>
		/// Find Reminders for a specific User and ReminderStatus
		/// </summary>
		/// <param name="userInfo">The user info to get reminders for.</param>
		/// <param name="status">ReminderStatus to get reminders for.</param>
		/// <returns>The ArrayList of found Reminders. Empty ArrayList if none were found.</returns>
		public ArrayList FindByUserAndStatus(IUserInfo userInfo, ReminderStatus status)
		{
			// A null user gives an empty list without querying.
			if (null == userInfo)
			{
				return new ArrayList(0);
			}
			try
			{
				using (SqlConnection sqlConn = ConnectionManager.NewConnection)
				using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConn))
				{
                    // The parameters are added after the connection is opened. That works because
                    // they are only sent when the reader is executed.
                    sqlCommand.CommandText = "SELECT * FROM reminder LEFT JOIN InfoScheduledTask on reminder.id = InfoScheduledTask.fk_task_id WHERE toid=@toid AND reminderstatus=@status";
                    sqlCommand.Connection.Open();
                    sqlCommand.Parameters.AddWithValue("@toid", userInfo.ID);
                    sqlCommand.Parameters.AddWithValue("@status", (int)status);
                    SqlDataReader reader = sqlCommand.ExecuteReader();
                    ArrayList reminders = MakeReminders(reader);
                    reader.Close();
                    sqlCommand.Connection.Close();
                    return reminders;
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				throw;
			}
		}

		/// <summary>
		/// Find Reminders which match the criteria
		/// </summary>
		/// <param name="userInfo">User to find Reminder for</param>
		/// <param name="start">Start DateTime of appointment</param>
		/// <param name="end">End DateTime of appointment</param>
		/// <param name="status">ReminderStatus to get reminders for.</param>
		/// <returns>The ArrayList of found Reminders. Empty ArrayList if none were found.</returns>
		public ArrayList Find(IUserInfo userInfo, DateTime start, DateTime end, ReminderStatus status)
		{
			// Both ends of the date range are inclusive. userInfo must not be null here, unlike
			// FindByUser and FindByUserAndStatus, which return an empty list for it.
			try
			{
				using (SqlConnection sqlConn = ConnectionManager.NewConnection)
				using (SqlCommand sqlCommand = new SqlCommand(string.Empty,sqlConn))
				{
					// The filter is on recipient, status and reminder date together. The dates are
					// compared as the decimal values produced by DateTimeUtil.ToDecimal.
					sqlCommand.CommandText = @"SELECT * FROM reminder LEFT JOIN InfoScheduledTask on reminder.id = InfoScheduledTask.fk_task_id WHERE reminderdate>=@startdate AND reminderdate<=@enddate AND toid=@toid AND reminderstatus=@reminderstatus";
					sqlCommand.Parameters.Add("@startdate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(start);
					sqlCommand.Parameters.Add("@enddate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(end);
					sqlCommand.Parameters.Add("toid", SqlDbType.Int).Value = userInfo.ID;
					sqlCommand.Parameters.Add("reminderstatus", SqlDbType.Int).Value = status;
					sqlCommand.Connection.Open();
					SqlDataReader reader = sqlCommand.ExecuteReader();
					ArrayList list = MakeReminders(reader);
					reader.Close();
					sqlCommand.Connection.Close();
					return list;
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				throw;
			}
			
		}

		/// <summary>
		/// Find Reminders for Users that are in a particular group, that match the specified criteria
		/// </summary>
		/// <param name="groupInfo">User group</param>
		/// <param name="start">Start DateTime of appointment</param>
		/// <param name="end">End DateTime of appointment</param>
		/// <param name="status">ReminderStatus to get reminders for.</param>
		/// <returns>The ArrayList of found Reminders. Empty ArrayList if none were found.</returns>
		public ArrayList FindByUserGroup(IUserGroupInfo groupInfo, DateTime start, DateTime end, ReminderStatus status)
		{
			// Recipients are found by group name through USER_USERGROUP and USER_GROUP. Members of
			// every group with that name count, and a name that matches no group gives an empty
			// list.
			try
			{
				using (SqlConnection sqlConn = ConnectionManager.NewConnection)
				using (SqlCommand sqlCommand = new SqlCommand(string.Empty,sqlConn))
				{
                    sqlCommand.CommandText = @"SELECT * FROM reminder LEFT JOIN InfoScheduledTask on reminder.id = InfoScheduledTask.fk_task_id WHERE reminderdate>=@startdate AND reminderdate<=@enddate AND reminderstatus=@reminderstatus AND toid IN (select userid from USER_USERGROUP WHERE usergroupid IN (select id from USER_GROUP WHERE name = @groupName))";
					sqlCommand.Parameters.Add("@startdate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(start);
					sqlCommand.Parameters.Add("@enddate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(end);
					sqlCommand.Parameters.Add("@groupName", SqlDbType.NVarChar).Value = groupInfo.Name;
					sqlCommand.Parameters.Add("reminderstatus", SqlDbType.Int).Value = status;
					sqlCommand.Connection.Open();
					SqlDataReader reader = sqlCommand.ExecuteReader();
					ArrayList list = MakeReminders(reader);
					reader.Close();
					sqlCommand.Connection.Close();
					return list;
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				throw;
			}
		}

		/// <summary>
		/// Finds Reminders based on date.
		/// </summary>
		/// <param name="startDate">Start Date of reminders.</param>
		/// <param name="endDate">End Date of Reminders.</param>
		/// <returns></returns>
		public ArrayList FindByDate(DateTime startDate, DateTime endDate)
		{
			// Returns reminders for every user and every status whose date lies in the inclusive
			// range.
			try
			{
				using (SqlConnection sqlConn = ConnectionManager.NewConnection)
				using (SqlCommand sqlCommand = new SqlCommand(string.Empty,sqlConn))
				{
					sqlCommand.CommandText = @"SELECT * FROM reminder LEFT JOIN InfoScheduledTask on reminder.id = InfoScheduledTask.fk_task_id WHERE reminderdate>=@startdate AND reminderdate<=@enddate";
					sqlCommand.Parameters.Add("@startdate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(startDate);
					sqlCommand.Parameters.Add("@enddate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(endDate);
					sqlCommand.Connection.Open();
					SqlDataReader reader = sqlCommand.ExecuteReader();
					ArrayList reminders = MakeReminders(reader);
					reader.Close();
					sqlCommand.Connection.Close();
					return reminders;
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				throw;
			}
		}

		/// <summary>
		/// Finds Reminders based on date and a user.
		/// </summary>
		/// <param name="startDate">Start Date of reminders.</param>
		/// <param name="endDate">End Date of Reminders.</param>
		/// <param name="userId">The user we are searching for reminders.</param>
		/// <returns></returns>
		public ArrayList FindByDateAndUser(DateTime startDate, DateTime endDate, int userId)
		{
			// FindDatesForMonth calls this with the start and end of a month. The range is
			// inclusive at both ends and covers every status.
			try
			{
				using (SqlConnection sqlConn = ConnectionManager.NewConnection)
				using (SqlCommand sqlCommand = new SqlCommand(string.Empty,sqlConn))
				{
					sqlCommand.CommandText = @"SELECT * FROM reminder LEFT JOIN InfoScheduledTask on reminder.id = InfoScheduledTask.fk_task_id WHERE reminderdate>=@startdate AND reminderdate<=@enddate AND toid=@toid";
					sqlCommand.Parameters.Add("@startdate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(startDate);
					sqlCommand.Parameters.Add("@enddate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(endDate);
					sqlCommand.Parameters.Add("toid", SqlDbType.Int).Value = userId;
					sqlCommand.Connection.Open();
					SqlDataReader reader = sqlCommand.ExecuteReader();
					ArrayList reminders = MakeReminders(reader);
					reader.Close();
					sqlCommand.Connection.Close();
					return reminders;
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				throw;
			}
		}

		/// <summary>
		/// Finds Reminders on date and a group.
		/// </summary>
		/// <param name="startDate">Start Date of reminders.</param>
		/// <param name="endDate">End Date of Reminders.</param>
		/// <param name="groupName">The group name of users we are searching for reminders.</param>
		/// <returns></returns>
		public ArrayList FindByDateAndGroup(DateTime startDate, DateTime endDate, string groupName)
		{
			// Same group-name lookup as FindByUserGroup, but without a status filter.
			try
			{
				using (SqlConnection sqlConn = ConnectionManager.NewConnection)
				using (SqlCommand sqlCommand = new SqlCommand(string.Empty,sqlConn))
				{
					sqlCommand.CommandText = @"SELECT * FROM reminder LEFT JOIN InfoScheduledTask on reminder.id = InfoScheduledTask.fk_task_id WHERE reminderdate>=@startdate AND reminderdate<=@enddate AND  toid IN (select userid from USER_USERGROUP WHERE usergroupid IN (select id from USER_GROUP WHERE name = @groupName))";
					sqlCommand.Parameters.Add("@startdate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(startDate);
					sqlCommand.Parameters.Add("@enddate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(endDate);
					sqlCommand.Parameters.Add("@groupName", SqlDbType.NVarChar).Value = groupName;
					sqlCommand.Connection.Open();
					SqlDataReader reader = sqlCommand.ExecuteReader();
					ArrayList reminders = MakeReminders(reader);
					reader.Close();
					sqlCommand.Connection.Close();
					return reminders;
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				throw;
			}
		}

		/// <summary>
		/// Search for Reminders
		/// </summary>
		/// <param name="userInfo">User to search for Reminders for</param>
		/// <param name="start">Start DateTime of Reminders.</param>
		/// <param name="end">End DateTime of Reminders.</param>
		/// <param name="status">ReminderStatus to get reminders for.</param>
		/// <param name="searchText">Search criteria</param>
		/// <returns>The Reminders that match the search criteria for the specified user</returns>
		public List<ReminderInfo> SearchReminders(IUserInfo userInfo, DateTime start, DateTime end, List<ReminderStatus> status, string searchText)
		{
            // Null, empty or whitespace-only search text returns an empty list without a query.
            List<ReminderInfo> reminders = new List<ReminderInfo>();
            if (string.IsNullOrWhiteSpace(searchText))
                return reminders;

			List<string> searches = new List<string>();
			
			#region Parse search text

			// Quoted phrases are taken out first and kept whole. The rest is then split on single
			// spaces, and empty pieces and repeats are dropped. For example, the text invoice
			// "late fee" smith gives the terms late fee, invoice and smith, in that order. A lone,
			// unpaired quote is not matched and stays part of its word.
			string st = searchText.Trim();
			// The lazy pattern matches each quoted run separately, so two phrases on one line are
			// not merged into one. The regex timeout comes from
			// CMSConfigurationSettings.RegexTimeout.
			MatchCollection mc = new Regex("\".*?\"", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Matches(st);
			foreach (Match m in mc)
			{
				// Replace removes every copy of the phrase, so a phrase given twice is removed in
				// one pass, and its second match adds nothing because it is already in the list.
				st = st.Replace(m.Value, string.Empty);
				string value = m.Value.Trim(new char[] { '"' }).Trim();
				if (!searches.Contains(value) &&
					!string.IsNullOrEmpty(value))
				{
					searches.Add(value);
				}
			}
			string[] words = st.Split(new char[] { ' ' });
			foreach (string w in words)
			{
				string word = w.Trim();
				if (!searches.Contains(word) &&
					!string.IsNullOrEmpty(word))
				{
					searches.Add(word);
				}
			}
			// Text made only of quotes and spaces, such as two empty quotes, leaves no terms and
			// gives an empty list.
			if (0 == searches.Count)
			{
				return reminders;
			}

			#endregion

			// Dynamically build the 'WHERE' clause, as we may be searching
			// for more than one text item. Also don't forget that we need 
			// to include the rest of the search constraints as well.
			List<string> columns = new List<string> { "name", "messagebody" };
			using (SqlConnection sqlConn = ConnectionManager.NewConnection)
			using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConn))
			{
				// Each term is tested against both name and messagebody, and all the tests are
				// joined with OR, so a reminder matches when any term occurs in either column.
				// With two terms the clause reads: name like @value0 OR messagebody like @value0
				// OR name like @value1 OR messagebody like @value1.
				StringBuilder searchValue = new StringBuilder();
				for (int valueIndex=0; valueIndex < searches.Count; valueIndex++)
				{
					foreach (string c in columns)
					{
						if (0 != searchValue.Length)
						{
							searchValue.Append(" OR ");
						}
						searchValue.Append(string.Format("{0} like @value{1}", c, valueIndex));
					}
				}
				searchValue.Insert(0, "SELECT distinct * FROM reminder LEFT JOIN InfoScheduledTask on reminder.id = InfoScheduledTask.fk_task_id WHERE (");
				// The OR group is wrapped in brackets, so the date and recipient conditions apply
				// to every term. userInfo must not be null.
				searchValue.Append(string.Format(") AND reminderdate>=@startdate AND reminderdate<=@enddate AND toid={0}", userInfo.ID));
				sqlCommand.Parameters.Add("@startdate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(start);
				sqlCommand.Parameters.Add("@enddate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(end);
                // A status filter is added only when exactly one status is given. With none, or
                // with several, reminders of every status are returned. status must not be null.
                if (1 == status.Count)
                {
                    searchValue.Append(string.Format(" AND reminderstatus={0}", ((int)status[0]).ToString()));
                }

				for (int valueIndex = 0; valueIndex < searches.Count; valueIndex++)
				{
					// Each term is wrapped in % on both sides for a contains match, so smith
					// becomes %smith%. The parameter numbers match the @valueN names used when the
					// clause was built.
					sqlCommand.Parameters.Add(string.Format("@value{0}", valueIndex), SqlDbType.NVarChar, 2500).Value = string.Format("%{0}%", searches[valueIndex]);
				}
				sqlCommand.CommandText = searchValue.ToString();
				
				try
				{
					sqlCommand.Connection.Open();
					SqlDataReader reader = sqlCommand.ExecuteReader();
					// On failure the error is logged and the empty list created at the start is
					// returned, because reminders is only replaced after the query has succeeded.
					reminders = new List<ReminderInfo>((ReminderInfo[])MakeReminders(reader).ToArray(typeof(ReminderInfo)));
					reader.Close();
					sqlCommand.Connection.Close();
				}
				catch (Exception e)
				{
					// Don't need to rethrow the exception here - just return the empty list
					CMSLogger.Logger.Error(e);
				}
			}
			return reminders;
		}


		/// <summary>
		/// Finds Reminders for a specified senders and dates.
		/// </summary>
		/// <param name="startDate">The date from of Reminders.</param>
		/// <param name="endDate">The date to of Reminders.</param>
		/// <param name="userID">UserID of the people who sent the reminders.</param>
		/// <returns>The Reminders based on the search criteria.</returns>
		public ArrayList FindByDateAndSender(DateTime startDate, DateTime endDate, int userID)
		{
			// Wraps the single sender id in an array and delegates to the array overload.
			return FindByDateAndSender(startDate, endDate, new int[] { userID });
		}

		/// <summary>
		/// Finds Reminders for a array of specified senders and dates.
		/// </summary>
		/// <param name="startDate">The date from of Reminders.</param>
		/// <param name="endDate">The date to of Reminders.</param>
		/// <param name="userIDs">A list of UserIDs of the people who sent the reminders.</param>
		/// <returns>The Reminders based on the search criteria.</returns>
		public ArrayList FindByDateAndSender(DateTime startDate, DateTime endDate, int[] userIDs)
		{
			// A null or empty id array returns an empty list without querying.
			if (null == userIDs || 0 == userIDs.Length)
			{
				return new ArrayList(0);
			}
			try
			{
				using (SqlConnection sqlConn = ConnectionManager.GetInstance().MakeSqlConnection())
				using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConn))
				{
					// One parameter is created per sender id. For example, ids [5, 9] give fromid
					// in (@fromID0,@fromID1), with @fromID0 = 5 and @fromID1 = 9.
					var paramNames = userIDs.Select((userID, index) => "@fromID" + index).ToList();
					sqlCommand.CommandText = string.Format(@"SELECT * FROM reminder LEFT JOIN InfoScheduledTask on reminder.id = InfoScheduledTask.fk_task_id WHERE reminderdate>=@start AND reminderdate<=@end AND fromid in ({0})", string.Join(",", paramNames));
					sqlCommand.Parameters.AddWithValue("@start", DateTimeUtil.ToDecimal(startDate));
					sqlCommand.Parameters.AddWithValue("@end", DateTimeUtil.ToDecimal(endDate));
					for (int i = 0; i < paramNames.Count; i++)
					{
						sqlCommand.Parameters.AddWithValue(paramNames[i], userIDs[i]);
					}

					sqlCommand.Connection.Open();

					using (SqlDataReader reader = sqlCommand.ExecuteReader())
					{
						// Returning from inside the using blocks still disposes the reader,
						// command and connection.
						return MakeReminders(reader);
					}
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw;
			}
		}

		/// <summary>
		/// Finds Reminders for a specified users groups and dates.
		/// </summary>
		/// <param name="startDate">The date from of Reminders.</param>
		/// <param name="endDate">The date to of Reminders.</param>
		/// <param name="groupName">The UserGroup the reminders have been sent to.</param>
		/// <returns>The Reminders based on the search criteria.</returns>
		public ArrayList FindByDateAndSenderGroup(DateTime startDate, DateTime endDate, string groupName)
		{
			// Like FindByDateAndGroup, but matches the sender (fromid) against the group's members
			// instead of the recipient, and covers every status.
			try
			{
				using (SqlConnection sqlConn = ConnectionManager.GetInstance().MakeSqlConnection())
				using (SqlCommand sqlCommand = new SqlCommand(@"SELECT * FROM reminder LEFT JOIN InfoScheduledTask on reminder.id = InfoScheduledTask.fk_task_id WHERE reminderdate>=@start AND reminderdate<=@end AND fromid IN (select userid from USER_USERGROUP WHERE usergroupid IN (select id from USER_GROUP WHERE name = @groupName))", sqlConn))
				{
					sqlCommand.Parameters.AddWithValue("@start", DateTimeUtil.ToDecimal(startDate));
					sqlCommand.Parameters.AddWithValue("@end", DateTimeUtil.ToDecimal(endDate));
					sqlCommand.Parameters.Add("@groupName", SqlDbType.NVarChar).Value = groupName;

					sqlCommand.Connection.Open();

					using (SqlDataReader reader = sqlCommand.ExecuteReader())
					{
						return MakeReminders(reader);
					}
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				throw;
			}
		}

		/// <summary>
		/// Finds all taks reminder dates between two target dates
		/// </summary>
		/// <param name="startDate">Date from</param>
		/// <param name="endDate">Date to</param>
		/// <param name="userId">User Id</param>
		/// <returns></returns>
		public List<DateTime> FindTaskDates(DateTime startDate, DateTime endDate, int userId)
		{
			// Returns at most one reminder time per calendar day for the user, so reminders at
			// 09:00 and 14:30 on the same day give a single entry. The query has no ORDER BY, so
			// neither the time kept for a day nor the order of the returned list is fixed.
			try
			{
				using (SqlConnection sqlConn = ConnectionManager.NewConnection)
				using (SqlCommand sqlCommand = new SqlCommand(string.Empty,sqlConn))
				{
					// This query neither joins InfoScheduledTask nor builds ReminderInfo objects;
					// only the date column is read.
					sqlCommand.CommandText = "SELECT distinct [reminderdate] FROM reminder WHERE reminderdate>=@startdate AND reminderdate<=@enddate AND toid=@toid";
					sqlCommand.Parameters.Add("@startdate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(startDate);
					sqlCommand.Parameters.Add("@enddate", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(endDate);
					sqlCommand.Parameters.Add("toid", SqlDbType.Int).Value = userId;
					sqlCommand.Connection.Open();
					Dictionary<DateTime, DateTime> activeDays = new Dictionary<DateTime, DateTime>();
					SqlDataReader reader = sqlCommand.ExecuteReader();
					while (reader.Read())
					{
						// The day key is date.Date, the converted value with its time of day set
						// to midnight.
						DateTime date = DateTimeUtil.ToDateTime((decimal)reader["reminderdate"]);
						// Only hold one entry per day
						if (!activeDays.ContainsKey(date.Date))
						{
							activeDays[date.Date] = date;
						}
					}
					reader.Close();
					sqlCommand.Connection.Close();
					return new List<DateTime>(activeDays.Values);
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				throw;
			}
		}

        /// <summary>
        /// Find all reminders relating to any of the specified attachment monikers
        /// </summary>
        /// <param name="attachmentMonikers"></param>
        /// <returns></returns>
        public List<ReminderInfo> FindForAttachments(List<string> attachmentMonikers)
        {
            // An empty moniker list runs no query and returns an empty list.
            List<ReminderInfo> reminders = new List<ReminderInfo>();

            for (int i = 0; i < attachmentMonikers.Count; i += MAX_ATTACHMENT_PARAMETER_COUNT)
            {
                // Each batch gets its own command, its own connection and parameters numbered from
                // @tag0, so the numbering starts again in every batch.
                var subsetOfMonikers = attachmentMonikers.Skip(i).Take(MAX_ATTACHMENT_PARAMETER_COUNT).ToList();

                SqlCommand sqlCommand = new SqlCommand();

                // build the select command using a parameterised list
                var paramNames = subsetOfMonikers.Select((s, count) => "@tag" + count).ToList();
                var param = string.Join(",", paramNames.ToArray());
                // Matches on the attachment moniker column, not on info_id_fk and info_modelid as
                // FindByInfo does.
                sqlCommand.CommandText = string.Format("SELECT * FROM [reminder] LEFT JOIN InfoScheduledTask on [reminder].[id] = InfoScheduledTask.fk_task_id WHERE [reminder].[attachment] IN ({0})", param);

                for (int j = 0; j < paramNames.Count; j++)
                {
                    sqlCommand.Parameters.AddWithValue(paramNames[j], subsetOfMonikers[j]);
                }

                using (var sqlConn = ConnectionManager.NewConnection)
                using (sqlCommand)
                {
                    sqlCommand.Connection = sqlConn;
                    sqlConn.Open();
                    var reader = sqlCommand.ExecuteReader();
                    var fndReminders = MakeReminders(reader);
                    foreach (ReminderInfo fndReminder in fndReminders)
                    {
                        if (fndReminder != null)
                            reminders.Add(fndReminder);
                    }
                    reader.Close();
                    sqlConn.Close();
                }
            }

            return reminders;
        }

        /// <summary>
        /// Finds Reminders for a specified attachment.
        /// </summary>
        /// <param name="infoId">The ID of the attachment</param>
        /// <param name="modelId">Attachment model Id</param>
        /// <returns>All Reminders for the specified attachment</returns>
        public ArrayList FindByInfo(int infoId, string modelId)
        {
            // An invalid info id returns an empty list without a query. modelId is compared
            // exactly as given; the 'oe.case' mapping used by FindByInfoAndStatus is not applied
            // here.
            if (infoId == InfoBase.INVALID_ID)
                return new ArrayList(0);

            try
            {
                using (SqlConnection sqlConn = ConnectionManager.NewConnection)
                using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConn))
                {
                    sqlCommand.CommandText = string.Format("SELECT * FROM reminder LEFT JOIN InfoScheduledTask on reminder.id = InfoScheduledTask.fk_task_id WHERE reminder.info_id_fk={0} AND reminder.info_modelid=@info_modelid", infoId);
                    sqlCommand.Parameters.Add("info_modelid", SqlDbType.NVarChar, 30).Value = modelId;
                    sqlCommand.Connection.Open();
                    SqlDataReader reader = sqlCommand.ExecuteReader();
                    ArrayList list = MakeReminders(reader);
                    reader.Close();
                    sqlCommand.Connection.Close();
                    return list;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw;
            }
        }

		/// <summary>
		/// Find Reminders for a specified attachment and ReminderStatus
		/// </summary>
        /// <param name="infoDes">IDDInfoDescriptor for attachment (Task, Contact, Document, or HR8)</param>
		/// <param name="status">ReminderStatus to get reminders for.</param>
		/// <returns>The ArrayList of found Reminders. Empty ArrayList if none were found.</returns>
        public ArrayList FindByInfoAndStatus(IDDInfoDescriptor infoDes, ReminderStatus status)
		{
            // A null descriptor gives an empty list without querying.
            if (null == infoDes)
			{
				return new ArrayList(0);
			}
			try
			{
				using (SqlConnection sqlConn = ConnectionManager.NewConnection)
				using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConn))
				{
					sqlCommand.CommandText = string.Format("SELECT * FROM reminder LEFT JOIN InfoScheduledTask on reminder.id = InfoScheduledTask.fk_task_id WHERE reminder.info_id_fk={0} AND reminder.info_modelid=@info_modelid AND reminderstatus=@reminderstatus", infoDes.ID);
					// Case descriptors use the fixed 'oe.case' model id, as in
					// GetReminderActivities.
					sqlCommand.Parameters.Add("@info_modelid", SqlDbType.NVarChar, 30).Value = (infoDes is ICaseInfoDescriptor) ? "oe.case" : infoDes.ModelId;
					sqlCommand.Parameters.Add("reminderstatus", SqlDbType.Int).Value = status;
					sqlCommand.Connection.Open();
					SqlDataReader reader = sqlCommand.ExecuteReader();
					ArrayList list = MakeReminders(reader);
					reader.Close();
					sqlCommand.Connection.Close();
					return list;
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				throw;
			}
		}

        /// <summary>
        /// Returns a dictionary of all synced reminders and their associated statuses
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, ReminderStatus> GetSyncedReminderStatuses()
        {
            // Maps the external reference of each synced reminder to that reminder's current
            // status. The inner join leaves out sync rows whose reminder no longer exists. When
            // one external reference occurs more than once, the first row read wins.
            var syncedStatusChanges = new Dictionary<string, ReminderStatus>();

            using (var sqlConn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                const string selectRemindersWileRemindersAreSynced =
                    "select diarysync.externalref, reminder.reminderstatus from diarysync inner join reminder on reminder.id = diarysync.diaryentityid where diarysync.diaryentity='REMINDER'";

                using (var sqlCommand = new SqlCommand(selectRemindersWileRemindersAreSynced, sqlConn))
                {
                    sqlCommand.Connection.Open();

                    using (SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var externalref = (string)reader["externalref"];
                            // The stored integer is cast straight to ReminderStatus, so a value
                            // with no named member is kept as it is.
                            var reminderstatus = (ReminderStatus)(int)reader["reminderstatus"];

                            if (!syncedStatusChanges.ContainsKey(externalref))
                                syncedStatusChanges.Add(externalref, reminderstatus);
                        }

                        reader.Close();
                    }

                    sqlCommand.Connection.Close();
                }
            }

            return syncedStatusChanges;
        }

		/// <summary>
		/// Find Reminders for a given User based on the current month and year specified.
		/// </summary>
		/// <param name="userInfo">User to find Reminder for</param>
        /// <param name="date">The date/time indicating the month to search.</param>
		/// <returns>An ArrayList of Reminders. Empty Arrray if none found.</returns>
        public ArrayList FindDatesForMonth(IUserInfo userInfo, DateTime date)
		{
			try
			{
                // Returns full reminders, not just dates, for the inclusive range from the start
                // to the end of the month containing date. A null userInfo fails with an exception
                // that is logged and rethrown.
                return FindByDateAndUser(DateTimeUtil.StartOfMonth(date), DateTimeUtil.EndOfMonth(date), userInfo.ID);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				throw;
			}
		}

        /// <summary>
        /// Persist Follow Up details in the database.
        /// </summary>
        /// <param name="followUpInfo">The FollowUpInfo to persist</param>
        /// <returns>True if the follow up details were successfully persisted, otherwise false.</returns>
        public bool SetFollowUp(IFollowUpInfo followUpInfo)
        {
            // Complete and None delete the stored follow-up instead of saving one. The
            // result is whatever FollowUpDataSession returns. followUpInfo must not be null.
            if (followUpInfo.FollowUp == FollowUpType.Complete
                || followUpInfo.FollowUp == FollowUpType.None)
            {
                //For completed and cancelled, don't create a row, just delete row
                return FollowUp.FollowUpDataSession.Instance.Delete(followUpInfo);
            }

            // Every other follow-up type is stored through FollowUpDataSession.Create, and its
            // result is returned.
            return FollowUp.FollowUpDataSession.Instance.Create(followUpInfo);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Gets the IDDInfoDescriptor attachment for the supplied moniker.
        /// Cases, clients and documents are looked up in their own sessions, all other models through the data driven entities.
        /// </summary>
        /// <param name="moniker">The attachment moniker.</param>
        /// <returns>An IDDInfoDescriptor attachment.</returns>
        private IDDInfoDescriptor GetAttachment(string moniker)
        {
            // An empty moniker, an invalid id or an empty model id each give null, which callers
            // treat as no attachment.
            if (string.IsNullOrEmpty(moniker)) return null;
            try
            {
                var id = MonikerHelper.GetId(moniker);
                string modelId = MonikerHelper.GetModelId(moniker);
                if (id == InfoBase.INVALID_ID || string.IsNullOrEmpty(modelId)) return null;

                // Case, client and document monikers are routed to their own sessions by exact,
                // case-sensitive model id. Any other model id goes to the data-driven entity
                // session.
                if (string.Compare(modelId, "oe.case", StringComparison.CurrentCulture) == 0)
                {
                    return DDCaseMgmtSession.Session.GetCaseDescriptorById(id);
                }
                else if (string.Compare(modelId, "oe.client", StringComparison.CurrentCulture) == 0)
                {
                    return ClientMgmtSession.Session.GetClientDescriptor(id);
                }
                else if (string.Compare(modelId, "oe.doc", StringComparison.CurrentCulture) == 0)
                {
                    return DocumentMgmtSessionSingleton.MasterSession.GetDocumentDescriptor(id);
                }

                // The data-driven session looks the item up by the model id and id taken from the
                // moniker.
                return EntityUtil.Instance.Session.FindDescriptorByPrimaryKey(modelId, id);
            }
            catch (Exception e)
            {
                // A failed lookup is logged and treated as no attachment, so one bad attachment
                // does not stop the reminder from being read.
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Transverse the Reader instance and construct an ArrayList of ReminderInfo objects.
        /// </summary>
        /// <param name="reader">A DataReader instance with Reminder information.</param>
        /// <returns>An ArrayList of ReminderInfo objects or empty ArrayList if there is no data.</returns>
        private ArrayList MakeReminders(SqlDataReader reader)
        {
            // Reads rows until the reader is exhausted and returns the reminders in row order.
            // Every reader passed in must expose the reminder columns and fk_task_id, which is why
            // callers select reminder rows left-joined to InfoScheduledTask. Each row costs two
            // user lookups and one follow-up lookup in other sessions, while attachment lookups
            // are shared across the call.
            long startTicks = DateTime.Now.Ticks;

            var rems = new ArrayList();
            // Attachment cache for this call only, keyed by moniker without regard to case. Null
            // results are cached too, so a moniker that failed to resolve is not looked up again
            // for later rows.
            var attachments = new Dictionary<string, IDDInfoDescriptor>(StringComparer.OrdinalIgnoreCase);
            while (reader.Read())
            {
                // The moniker is rebuilt from info_modelid and info_id_fk rather than read from
                // the attachment column.
                string moniker = MonikerHelper.GetMoniker((string)reader["info_modelid"], (int)reader["info_id_fk"]);
                IDDInfoDescriptor attachment = null;
                // A moniker equal to "=" is treated as no attachment and is not looked up.
                if (string.Compare(moniker, "=") != 0)
                {
                    attachment = attachments.ContainsKey(moniker) ? attachments[moniker] : GetAttachment(moniker);
                    attachments[moniker] = attachment;
                }

                // The stored decimal date is converted back by DateTimeUtil.ToDateTime, the
                // counterpart of the ToDecimal calls used on writes.
                var due = DateTimeUtil.ToDateTime((decimal)reader["reminderdate"]);

                // Sender and recipient are loaded through UserDataSession for each row; they are
                // not cached here.
                var reminder = new ReminderInfo((int)reader["id"],
                    (string)reader["name"],
                    due,
                    (string)reader["messagebody"],
                    UserDataSession.Instance.FindByPrimaryKey((int)reader["fromid"]),
                    UserDataSession.Instance.FindByPrimaryKey((int)reader["toid"]),
                    (ReminderStatus)((int)reader["reminderstatus"]),
                    attachment);
                reminder.LastModifiedDate = DateTimeUtil.ToDateTime((decimal)reader["modifydate"]);
                reminder.RequestId = (int)reader["requestid"];
                reminder.Priority = (int)reader["priority"];
                reminder.Completed = (int)reader["completed"];
                // KeyDate is true when the joined InfoScheduledTask row exists, that is, when
                // fk_task_id is not NULL. The reminder's own keydate column is not read.
                reminder.KeyDate = reader["fk_task_id"] is DBNull == false ;
                reminder.HandledBy = (int)reader["handledby"];

                // Set follow up details
                reminder.CopyFollowUp(FollowUp.FollowUpDataSession.Instance.GetFollowUpByID(reminder.ID, reminder.ModelId));
                // Follow-up details are looked up by the reminder's id and model id and copied in.
                // When the copied follow-up has no reminder, FollowUpDueDate is set to
                // DateTimeUtil.MIN_VALUE in UTC.
                if (reminder.FollowUpReminder == FollowUpInfoBase.NO_REMINDER)
                {
                    reminder.FollowUpDueDate = DateTimeUtil.MIN_VALUE.ToUniversalTime();
                }

                rems.Add(reminder);
            }

            // Conversion time is measured from the start of this method and logged only when debug
            // logging is enabled.
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("MakeReminders:Converted ");
                sb.Append(rems.Count);
                sb.Append(" tasks in ");
                sb.Append(new TimeSpan(DateTime.Now.Ticks - startTicks).ToString());
                CMSLogger.Logger.Debug(sb.ToString());
            }

            return rems;
        }

        /// <summary>
        /// Exports CMS Info objects for a user that are yet to be syncd to the local Platform diary database
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <returns>List of CMS info objects</returns>
        public List<IInfo> FindUnSynchronised(int userId)
        {
            // Returns the user's reminders that have no diarysync row with a matching
            // diaryentityid. They are built through MakeReminders and returned as IInfo items.
            List<IInfo> reminders = new List<IInfo>();
            try
            {
                // The filter on T2.diaryentityid IS NULL keeps only rows for which the LEFT JOIN
                // found no diarysync row. The third join supplies fk_task_id for MakeReminders.
                const string getTasksWithDiarySync = "SELECT * FROM [reminder] T1 LEFT JOIN [diarysync] T2 ON T1.ID = T2.diaryentityid LEFT JOIN InfoScheduledTask T3 ON T1.id = T3.fk_task_id WHERE T2.diaryentityid IS NULL AND T1.toid=@userid";
                using (SqlConnection sqlConn = ConnectionManager.NewConnection)
                using (SqlCommand sqlCommand = new SqlCommand(getTasksWithDiarySync, sqlConn))
                {
                    sqlCommand.Parameters.Add("@userid", SqlDbType.Int).Value = userId;
                    sqlCommand.Connection.Open();
                    using (SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        ArrayList remArray = MakeReminders(reader);
                        reminders.AddRange(remArray.Cast<ReminderInfo>().ToList());
                        reader.Close();
                    }
                    sqlCommand.Connection.Close();
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw;
            }

            return reminders;
        }
        
        /// <summary>
        /// Lightweight lookup that returns only the id and name, or null when no row has that id.
        /// No join is made, and no users, attachment or follow-up are loaded.
        /// </summary>
        public ITaskInfoDescriptor GetDescriptor(int id)
        {
            using (SqlConnection sqlConn = ConnectionManager.NewConnection)
            using (SqlCommand sqlCommand = new SqlCommand(string.Format("SELECT * FROM reminder WHERE id={0}", id), sqlConn))
            {
                sqlCommand.Connection.Open();
                using (SqlDataReader reader = sqlCommand.ExecuteReader())
                {
                    // Only the first row is read; the id is the primary key, so at most one row
                    // can match.
                    ITaskInfoDescriptor descriptor = reader.Read() ? new TaskInfoDescriptor((int)reader["id"], (string)reader["name"]) : null;
                    reader.Close();
                    sqlCommand.Connection.Close();
                    return descriptor;
                }
            }
        }

        /// <summary>
        /// Get any Reminder Follow Ups that are connected to the specified user within the specified time frame for display.
        /// </summary>
        /// <param name="userInfo">The user the follow ups belong to.</param>
        /// <param name="start">Start of the time frame.</param>
        /// <param name="end">End of the time frame.</param>
        /// <returns></returns>
        public ArrayList FindReminderFollowUps(IUserInfo userInfo, DateTime start, DateTime end)
        {
            // Builds reminders for which the user has a follow-up row and whose reminder date lies
            // in the inclusive range. Columns are aliased with a reminder_ prefix, so they cannot
            // clash with followup columns. A reminder with several follow-up rows for the user
            // appears once per row.
            ArrayList followUps = new ArrayList();
            var sql = new StringBuilder();
            sql.Append("select reminder.id as 'reminder_id', ");
            sql.Append("reminder.name as 'reminder_name', ");
            sql.Append("reminder.reminderdate as 'reminder_reminderdate', ");
            sql.Append("reminder.messagebody  as 'reminder_messagebody', ");
            sql.Append("reminder.toid as 'reminder_toid', ");
            sql.Append("reminder.fromid as 'reminder_fromid', ");
            sql.Append("reminder.reminderstatus as 'reminder_reminderstatus', ");
            sql.Append("reminder.createdate as 'reminder_createdate', ");
            sql.Append("reminder.modifydate as 'reminder_modifydate', ");
            sql.Append("reminder.requestid as 'reminder_requestid', ");
            sql.Append("reminder.infoid_deprc as 'reminder_infoid', ");
            sql.Append("reminder.attachment as 'reminder_attachment', ");
            sql.Append("reminder.info_id_fk as 'reminder_info_id_fk', ");
            sql.Append("reminder.info_modelid as 'reminder_modelid' ");
            sql.Append("from reminder, followup ");
            sql.Append("where reminder.id = followup.info_id ");
            sql.Append("and followup.userid = @userid ");
            sql.Append("and reminder.reminderdate>=@start and reminder.reminderdate<=@end");
            // Same per-call attachment cache as MakeReminders, with null results cached as well.
            Dictionary<string, IDDInfoDescriptor> attachments = new Dictionary<string, IDDInfoDescriptor>(StringComparer.OrdinalIgnoreCase);

            try
            {
                using (SqlConnection sqlConn = ConnectionManager.NewConnection)
                using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConn))
                {
                    sqlCommand.CommandText = sql.ToString();
                    sqlCommand.Parameters.Add("@userid", SqlDbType.Int).Value = userInfo.ID;
                    sqlCommand.Parameters.Add("@start", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(start);
                    sqlCommand.Parameters.Add("@end", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(end);

                    sqlCommand.Connection.Open();
                    SqlDataReader reader = sqlCommand.ExecuteReader();
                    while (reader.Read())
                    {
                        // As in MakeReminders, the moniker comes from info_modelid and info_id_fk,
                        // and "=" means no attachment.
                        string moniker = MonikerHelper.GetMoniker((string)reader["reminder_modelid"], (int)reader["reminder_info_id_fk"]);
                        IDDInfoDescriptor attachment = null;
                        if (string.Compare(moniker, "=") != 0)
                        {
                            attachment = attachments.ContainsKey(moniker) ? attachments[moniker] : GetAttachment(moniker);
                            attachments[moniker] = attachment;
                        }
                        var activity = new ReminderInfo(
                            (int)reader["reminder_id"],
                            (string)reader["reminder_name"],
                            DateTime.Now,
                            (string)reader["reminder_messagebody"],
                            UserDataSession.Instance.FindByPrimaryKey((int)reader["reminder_fromid"]),
                            UserDataSession.Instance.FindByPrimaryKey((int)reader["reminder_toid"]),
                            (ReminderStatus)((int)reader["reminder_reminderstatus"]),
                            attachment);
                        // Replaces the DateTime.Now passed to the constructor with the stored
                        // reminder date. This query does not read Priority, Completed, KeyDate or
                        // HandledBy, so they keep whatever the constructor sets.
                        activity.When = DateTimeUtil.ToDateTime((decimal)reader["reminder_reminderdate"]);
                        activity.LastModifiedDate = DateTimeUtil.ToDateTime((decimal)reader["reminder_modifydate"]);
                        activity.RequestId = (int)reader["reminder_requestid"];

                        // Set follow up details
                        activity.CopyFollowUp(FollowUp.FollowUpDataSession.Instance.GetFollowUpByID(activity.ID, activity.ModelId));

                        followUps.Add(activity);
                    }
                    reader.Close();
                    sqlCommand.Connection.Close();
                }
            }
            catch (SqlException sqlEx)
            {
                // Errors are logged, not thrown, and the reminders built before the failure are
                // still returned. A failure partway through therefore gives a partial list.
                CMSLogger.Logger.Error("Failed to retrieve Reminder Follow Ups", sqlEx);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to retrieve Reminder Follow Ups", e);
            }
            
            return followUps;
        }

        /// <summary>
        /// Retrieves all the Task Priority Styles in the database
        /// </summary>
        /// <param name="userInfo">Get task priority styles for the current user</param>
        /// <returns>List of TaskPriorityStyleItem</returns>
        public List<TaskPriorityStyleItem> GetAllTaskPriorityStyles(IUserInfo userInfo)
        {
            // A null user gives an empty list without querying; userInfo is used only for this
            // check. Otherwise every style is returned, including logically deleted ones with
            // Deleted set, ordered by the order column.
            var items = new List<TaskPriorityStyleItem>();

            if (null != userInfo)
            {
                try
                {
                    using (SqlConnection sqlConn = ConnectionManager.NewConnection)
                    using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConn))
                    {
                        sqlCommand.CommandText = @"SELECT * FROM task_priority_style ORDER BY [order] ASC";

                        sqlCommand.Connection.Open();
                        SqlDataReader reader = sqlCommand.ExecuteReader();

                        while (reader.Read())
                        {
                            // Each loaded item is marked Existing in its Status, and every column
                            // maps straight onto a property.
                            items.Add(new TaskPriorityStyleItem
                            {
                                Id = (int)reader["id"],
                                Name = (string)reader["name"],
                                NormalBold = (bool)reader["normal_bold"],
                                NormalItalics = (bool)reader["normal_italic"],
                                NormalForeColour = (int)reader["normal_forecolour"],
                                NormalBackColour = (int)reader["normal_backcolour"],
                                OverdueBold = (bool)reader["overdue_bold"],
                                OverdueItalics = (bool)reader["overdue_italic"],
                                OverdueForeColour = (int)reader["overdue_forecolour"],
                                OverdueBackColour = (int)reader["overdue_backcolour"],
                                HandledBold = (bool)reader["handled_bold"],
                                HandledItalics = (bool)reader["handled_italic"],
                                HandledForeColour = (int)reader["handled_forecolour"],
                                HandledBackColour = (int)reader["handled_backcolour"],
                                HandledStrikethrough = (bool)reader["handled_strikethrough"],
                                Order = (int)reader["order"],
                                Deleted = (bool)reader["deleted"],
                                Status = TaskPriorityStyleItem.TaskPriorityStatus.Existing,
                            });
                        }
                        reader.Close();
                        sqlCommand.Connection.Close();
                    }
                }
                catch (SqlException sqlEx)
                {
                    CMSLogger.Logger.Error("Failed to retrieve Task Priority Styles", sqlEx);
                    throw;
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to retrieve Task Priority Styles", e);
                    throw;
                }
            }

            return items;
        }

        /// <summary>
        /// Adds a new Task Priority Style to the database
        /// </summary>
        /// <param name="tpsi">TaskPriorityStyleItem to be created in the database.</param>
        /// <returns>The id of the newly created Task Priority Style.</returns>
        public int AddTaskPriorityStyle(IUserInfo userInfo, TaskPriorityStyleItem tpsi)
        {
            var newId = 0;

            // A null item raises CreateException before any database work.
            if (tpsi == null)
            {
                throw new CreateException("A valid Task Priority Style item must be supplied.");
            }
            try
            {
                CMSLogger.Logger.Debug("Inserting TaskPriorityStyle called '" + tpsi.Name + "'");

                using (SqlConnection sqlConn = ConnectionManager.NewConnection)
                using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConn))
                {
                    // The flags and colours go into the text as quoted values: a bool formats as
                    // 'True' or 'False' and an int as its digits, and SQL Server converts these
                    // strings to the bit and int column types. Only the name is a parameter. The
                    // batch ends with SELECT SCOPE_IDENTITY(), which returns the identity created
                    // by this INSERT.
                    sqlCommand.CommandText =
                        @"INSERT INTO [task_priority_style] ([name], [normal_bold], [normal_italic], [normal_forecolour], [normal_backcolour], [overdue_bold], [overdue_italic], [overdue_forecolour], [overdue_backcolour], [handled_bold], [handled_italic], [handled_forecolour], [handled_backcolour], [handled_strikethrough], [order], [deleted]) " +
                        string.Format(@"VALUES (@name, '{0}', '{1}', ", tpsi.NormalBold, tpsi.NormalItalics) +
                        string.Format(@"'{0}', '{1}', ", tpsi.NormalForeColour, tpsi.NormalBackColour) +
                        string.Format(@"'{0}', '{1}', '{2}', ", tpsi.OverdueBold, tpsi.OverdueItalics, tpsi.OverdueForeColour) +
                        string.Format(@"'{0}', '{1}','{2}', '{3}', ", tpsi.OverdueBackColour, tpsi.HandledBold, tpsi.HandledItalics, tpsi.HandledForeColour) +
                        string.Format(@"'{0}', '{1}', '{2}', '{3}');", tpsi.HandledBackColour, tpsi.HandledStrikethrough, tpsi.Order, tpsi.Deleted)
                        + @"; SELECT SCOPE_IDENTITY();";
                    // A null name is stored as an empty string, because the column is NOT NULL.
                    sqlCommand.Parameters.Add("@name", SqlDbType.NVarChar, 100).Value = (object)tpsi.Name ?? string.Empty;

                    sqlCommand.Connection.Open();
                    // ExecuteScalar returns the SCOPE_IDENTITY value as a decimal, which
                    // Convert.ToInt32 turns into the id that is returned.
                    newId = Convert.ToInt32(sqlCommand.ExecuteScalar());
                    sqlCommand.Connection.Close();
                }
                
                CMSLogger.Logger.Debug("TaskPriorityStyle successful insert");
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw;
            }

            return newId;
        }

        /// <summary>
        /// Updates a TaskPriorityStyleItem in the database.
        /// </summary>
        /// <param name="tpsi">The TaskPriorityStyleItem to update in the database.</param>
        public void UpdateTaskPriorityStyle(IUserInfo userInfo, TaskPriorityStyleItem tpsi) 
        {
            // A null item raises CreateException here too, even though this is an update.
            if (null == tpsi)
            {
                throw new CreateException("A valid Task Priority Style item must be supplied.");
            }
            try
            {
                CMSLogger.Logger.Debug("Updating TaskPriorityStyle called '" + tpsi.Name + "'");

                using (SqlConnection sqlConn = ConnectionManager.NewConnection)
                using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConn))
                {
                    // Updates every column except deleted, which only LogicDeleteTaskPriorityStyle
                    // changes. Values are quoted the same way as in AddTaskPriorityStyle, and the
                    // row is chosen by tpsi.Id. An id with no row changes nothing and raises no
                    // error.
                    sqlCommand.CommandText =
                            @"UPDATE [task_priority_style] " +
                            string.Format(@"SET [name] = @name, [normal_bold] = '{0}'", tpsi.NormalBold) +
                            string.Format(@", [normal_italic] = '{0}', [normal_forecolour] = '{1}'", tpsi.NormalItalics, tpsi.NormalForeColour) +
                            string.Format(@", [normal_backcolour] = '{0}', [overdue_bold] = '{1}'", tpsi.NormalBackColour, tpsi.OverdueBold) +
                            string.Format(@", [overdue_italic] = '{0}', [overdue_forecolour] = '{1}'", tpsi.OverdueItalics, tpsi.OverdueForeColour) +
                            string.Format(@", [overdue_backcolour] = '{0}', [handled_bold] = '{1}'", tpsi.OverdueBackColour, tpsi.HandledBold) +
                            string.Format(@", [handled_italic] = '{0}', [handled_forecolour] = '{1}'", tpsi.HandledItalics, tpsi.HandledForeColour) +
                            string.Format(@", [handled_backcolour] = '{0}', [handled_strikethrough] = '{1}'", tpsi.HandledBackColour, tpsi.HandledStrikethrough) +
                            string.Format(@", [order] = '{0}' ", tpsi.Order) +
                            string.Format(@"WHERE [id] = {0}", tpsi.Id);
                    sqlCommand.Parameters.Add("@name", SqlDbType.NVarChar, 100).Value = (object)tpsi.Name ?? string.Empty;

                    sqlCommand.Connection.Open();
                    sqlCommand.ExecuteNonQuery();
                    sqlCommand.Connection.Close();
                }

                CMSLogger.Logger.Debug("TaskPriorityStyle successfully updated");
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Logically deletes a TaskPriorityStyleItem in the database.
        /// </summary>
        /// <param name="tpsi">The TaskPriorityStyleItem to logically delete in the database.</param>
        public void LogicDeleteTaskPriorityStyle(IUserInfo userInfo, TaskPriorityStyleItem tpsi) 
        {
            if (null == tpsi)
            {
                throw new CreateException("A valid Task Priority Style item must be supplied.");
            }
            try
            {
                CMSLogger.Logger.Debug("Logically deleting TaskPriorityStyle called '" + tpsi.Name + "'");

                using (SqlConnection sqlConn = ConnectionManager.NewConnection)
                using (SqlCommand sqlCommand = new SqlCommand(string.Empty, sqlConn))
                {
                    // Writes tpsi.Deleted as it stands, so the same call restores a style when
                    // Deleted is false. No other column changes.
                    sqlCommand.CommandText =
                            string.Format(@"UPDATE [task_priority_style] SET [deleted] = '{0}' WHERE [id] = {1}", 
                                                tpsi.Deleted, tpsi.Id);

                    sqlCommand.Connection.Open();
                    sqlCommand.ExecuteNonQuery();
                    sqlCommand.Connection.Close();
                }

                CMSLogger.Logger.Debug("TaskPriorityStyle successfully logically deleted");
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw;
            }
        }

        #endregion

        /// <summary>
        /// To handle upgrading the reminder attachment column that referred to placeholders such as client info edit id "6=1" and cases "4=1" to the new monikers approach.
        /// </summary>
        private class ReminderAttachmentUpgrade
        {
            /// <summary>
            /// Run the upgrade.
            /// </summary>
            public void Run()
            {
                // if this column has been removed, then the conversion is already completed.
                if (!SqlUtil.VerifyColumnExists("reminder", "infoid")) { return; }

                // Runs once: the early return fires as soon as infoid no longer exists, and the
                // column is renamed to infoid_deprc after the loop. If reading the ids throws, Run
                // exits before the rename, and the next call starts over.
                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug("Starting reminder attachment upgrade");
                }
                
                // create a list of all reminders and each reminders current attachment id.
                var existingAttachmentIds = GetExistingAttachmentIds();

                // iterate over all reminders
                foreach (var kvp in existingAttachmentIds)
                {
                    // ignore reminders with no attachment    
                    if (kvp.Value == -1) continue;

                    // lookup the attachment
                    IDDInfoDescriptor attachment = LookupAttachment(kvp.Value);

                    // should never happen unless data was incorrect.
                    if (attachment == null)
                    {
                        // A reminder whose old id resolves to nothing is logged and keeps its
                        // current attachment value.
                        CMSLogger.Logger.Warn(string.Format("Reminder attachment update: could not find attachment {0} for reminder {1}", kvp.Value, kvp.Key));
                        continue;
                    }
                    
                    string modelId = attachment.ModelId;
                    if (string.IsNullOrEmpty(modelId))
                    {
                        CMSLogger.Logger.Warn(string.Format("Reminder attachment update: model id is null or empty for attachment {0} for reminder {1}", kvp.Value, kvp.Key));
                        continue;
                    }

                    // Client and case model ids, whether the helper's own ids or already the short
                    // form, are normalised to 'oe.client' and 'oe.case'. Any other model id is
                    // used unchanged in the moniker.
                    if (string.Compare(attachment.ModelId, ModelIdHelper.Instance.ClientModelId) == 0 || string.Compare(attachment.ModelId, "oe.client", StringComparison.CurrentCulture) == 0)
                    {
                        modelId = "oe.client";
                    }
                    else if (ModelIdHelper.Instance.CaseModelIds.Contains((attachment.ModelId)) || string.Compare(attachment.ModelId, "oe.case", StringComparison.CurrentCulture) == 0)
                    {
                        modelId = "oe.case";
                    }
                    
                    // create a moniker for the new format attachment for this reminder
                    var moniker = MonikerHelper.GetMoniker(modelId, attachment.ID);
                    // A failed update is logged inside UpdateAttachmentMoniker and the loop goes
                    // on. The column rename after the loop therefore still runs even if some rows
                    // were not converted.
                    UpdateAttachmentMoniker(kvp.Key, moniker);
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        CMSLogger.Logger.Debug(string.Format("Reminder attachment update: updated reminder {0} attachment {1} to {2}", kvp.Key, kvp.Value, moniker));
                    }
                }

                // rename the infoid column to prevent it from being used anymore
                SqlUtil.ExecuteAlterTable("sp_rename '[reminder].[infoid]', 'infoid_deprc', 'COLUMN'");

                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug("Reminder attachment upgrade complete");
                }
            }

            /// <summary>
            /// Updates the new attachment moniker column in the database with the new moniker.
            /// </summary>
            /// <param name="id"></param>
            /// <param name="moniker"></param>
            private void UpdateAttachmentMoniker(int id, string moniker)
            {
                try
                {
                    // Writes the moniker into attachment for one reminder. The id is formatted
                    // into the text, and the moniker goes through a parameter sized to the
                    // NVarChar(30) column, with null stored as an empty string. Errors are logged
                    // and swallowed.
                    var sqlText = string.Format("UPDATE [reminder] SET [attachment] = @attachment WHERE id = {0}", id);
                    using (var sqlConn = ConnectionManager.GetInstance().MakeSqlConnection())
                    using (var sqlCommand = new SqlCommand(sqlText, sqlConn))
                    {
                        sqlCommand.Parameters.Add("@attachment", SqlDbType.NVarChar, 30).Value = (object)moniker ?? string.Empty;
                        sqlConn.Open();
                        sqlCommand.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                }
            }

            /// <summary>
            /// Lookup the attachement
            /// </summary>
            /// <param name="id">the attachment to lookup.</param>
            /// <returns></returns>
            private IDDInfoDescriptor LookupAttachment(int id)
            {
                // -1 means no attachment. Otherwise the id is tried as a case, a client, a contact
                // and a document, in that order, and the first hit wins, so an id found in more
                // than one of them resolves to the earliest kind. Each later lookup runs only
                // while nothing has been found, so an exception is logged and null is returned.
                if (id == -1) return null;

                IDDInfoDescriptor attachment = null;

                // Try cases, clients, contacts and documents in turn.
                try
                {
                    attachment = DDCaseMgmtSession.Session.GetCaseDescriptorById(id);
                    if (attachment == null)
                    {
                        attachment = ClientMgmtSession.Session.GetClientDescriptor(id);
                        if (attachment == null)
                        {
                            attachment = EntityUtil.Instance.Session.FindDescriptorByPrimaryKey(KnownDataDrivenEntities.CONTACT, id);
                            if (attachment == null)
                            {
                                attachment = DocumentMgmtSessionSingleton.MasterSession.GetDocumentDescriptor(id);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                }

                return attachment;
            }

            /// <summary>
            /// Gets a list of all reminders along with their current attachment ids.
            /// </summary>
            /// <returns>the dictionary with key as the reminder id, and the value as the attachment id.</returns>
            private Dictionary<int, int> GetExistingAttachmentIds()
            {
                // Maps each reminder id to its old infoid value; if an id appears twice, the first
                // row read is kept. This has to run before the rename in Run, because it reads
                // infoid by name.
                var ids = new Dictionary<int, int>();

                using (SqlConnection sqlConn = ConnectionManager.GetInstance().MakeSqlConnection())
                using (SqlCommand sqlCommand = new SqlCommand("SELECT [id], [infoid] FROM [reminder]", sqlConn))
                {
                    sqlConn.Open();
                    SqlDataReader reader = sqlCommand.ExecuteReader();
                    while (reader.Read())
                    {
                        int reminderId = (int)reader["id"];
                        int attachmentId = (int)reader["infoid"];

                        if (!ids.ContainsKey(reminderId))
                        {
                            ids.Add(reminderId, attachmentId);
                        }
                    }
                }

                return ids;
            }
        }

    }
}
