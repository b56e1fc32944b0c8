/*
 * Stores the rules and bookkeeping behind automatic date-driven tasks in two SQL Server tables.
 * auto_date_details holds one rule per model attribute: who receives the task, how far ahead of
 * the date it falls, and an optional follow-up offset. auto_date_task links each created task to
 * the record and attribute date it came from. ComponentStartupPhase1 creates any missing table, so
 * it has to run before the other methods touch them. Every other method opens its own connection
 * from ConnectionManager, runs one parameterised statement and disposes it, so calls share no
 * state. User and role id lists are written as semicolon-separated text and split back into
 * integer lists on read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using CMS.Diary.Calendar.Shared;
using CMS.Data;
using CMS.Business.Util;
using CMS.Config;
using CMS.Business;

namespace CMS.Diary.Calendar.Server
{
	/// <summary>
	/// Server-side session whose Name string is the key DataDrivenDateTaskHook passes to
	/// SessionResolver to reach it through IDataDrivenCalendarDatesMgmtSession.
	/// </summary>
	public class DataDrivenCalendarDatesMgmtSession : AMgmtSession , IDataDrivenCalendarDatesMgmtSession
	{
        public override string Name { get { return "DataDrivenCalendarDatesMgmtSession"; } }

        /// <summary>
        /// Each table is created only when SqlUtil reports it absent, so repeated starts leave
        /// existing tables and their rows alone; the base startup runs only after both checks.
        /// </summary>
        public override bool ComponentStartupPhase1()
        {
            if (!SqlUtil.VerifyTableExists("auto_date_details"))
            {
                // auto_id is a bigint identity, which is why GetAutoDateDetails casts it to long
                // and why inserts never supply it. userIds and userRoles are capped at 100
                // characters, which limits how many joined ids one rule can hold. taskBefore falls
                // back to -1 when an insert omits it.
                string sql = @"CREATE TABLE [dbo].[auto_date_details](
	            [auto_id] [bigint] IDENTITY(1,1) NOT NULL,
	            [modelName] [NVarChar](100) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	            [attributeName] [NVarChar](100) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	            [userIds] [NVarChar](100) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	            [userRoles] [NVarChar](100) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	            [followUp] [int] NOT NULL,
	            [followUpType] [NVarChar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	            [taskBefore] [int] NOT NULL DEFAULT ((-1)),
	            [taskBeforeType] [NVarChar](50) COLLATE Latin1_General_CI_AS NOT NULL,
             CONSTRAINT [PK_auto_id] PRIMARY KEY CLUSTERED 
            (
	            [auto_id] ASC
            )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
            ) ON [PRIMARY]";

                using (SqlConnection dbConnection = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (SqlCommand command = new SqlCommand(sql, dbConnection))
                    {
                        // command.Connection is the dbConnection given to the command, so the
                        // enclosing using block closes it even if ExecuteNonQuery throws.
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                    }
                }
            }

            if (!SqlUtil.VerifyTableExists("auto_date_task"))
            {
                // The primary key on (info_id, task_id) allows a task to be linked to a given
                // record only once. attribute_date keeps the attribute's date as a whole-number
                // decimal produced by DateTimeUtil.ToDecimal in the hook.
                string sql = @"CREATE TABLE [dbo].[auto_date_task](
	                [info_id] [int] NOT NULL,
	                [task_id] [int] NOT NULL,
	                [attribute_name] [NVarChar](200) COLLATE Latin1_General_CI_AS NOT NULL,
	                [attribute_date] [decimal](18, 0) NOT NULL DEFAULT(0),
                 CONSTRAINT [PK_auto_date_task] PRIMARY KEY CLUSTERED 
                (
	                [info_id] ASC,
	                [task_id] ASC
                )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                ) ON [PRIMARY]";

                using (SqlConnection dbConnection = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (SqlCommand command = new SqlCommand(sql, dbConnection))
                    {
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                    }
                }
            }

            // Runs last so the base startup only proceeds once both tables exist.
            return base.ComponentStartupPhase1();
        }

        /// <summary>
        /// Adds a new rule row; the database assigns auto_id, so the ID on the passed object is
        /// ignored here.
        /// </summary>
        public void InsertAutoDateDetails(AutoDateDetails autoDateDetails)
        {
            StringBuilder sbUserIds = new StringBuilder();
            // Each id is followed by ';' and the final one is trimmed below, so UserIds {3, 7}
            // becomes "3;7". An empty list becomes an empty string, which still satisfies the NOT
            // NULL column.
            foreach (int userId in autoDateDetails.UserIds)
            {
                sbUserIds.Append(userId);
                sbUserIds.Append(";");
            }

            StringBuilder sbRoleIds = new StringBuilder();
            foreach (int roleId in autoDateDetails.UserRoles)
            {
                sbRoleIds.Append(roleId);
                sbRoleIds.Append(";");
            }

            using (SqlConnection dbConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand command = new SqlCommand("insert into auto_date_details (modelName, attributeName, userids, userroles, followUp, followUpType, taskBefore, taskBeforeType) values (@modelName, @attributeName, @userIds, @userRoles, @followUp, @followUpType, @taskBefore, @taskBeforeType)", dbConnection))
                {
                    command.Parameters.Add(new SqlParameter("@modelName", autoDateDetails.ModelName));
                    command.Parameters.Add(new SqlParameter("@attributeName", autoDateDetails.AttributeName));
                    // TrimEnd removes only the trailing separators, turning "3;7;" into "3;7" and
                    // leaving "" as "".
                    command.Parameters.Add(new SqlParameter("@userIds", sbUserIds.ToString().TrimEnd(new char[] { ';' })));
                    command.Parameters.Add(new SqlParameter("@userRoles", sbRoleIds.ToString().TrimEnd(new char[] { ';' })));
                    command.Parameters.Add(new SqlParameter("@followUp", autoDateDetails.FollowUp));
                    command.Parameters.Add(new SqlParameter("@followUpType", autoDateDetails.FollowUpType));
                    command.Parameters.Add(new SqlParameter("@taskBefore", autoDateDetails.TaskBefore));
                    command.Parameters.Add(new SqlParameter("@taskBeforeType", autoDateDetails.TaskBeforeType));

                    command.Connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Rewrites recipients and offsets for the row whose auto_id equals the object's ID.
        /// modelName and attributeName are not in the SET list, so a rule cannot be moved to
        /// another attribute this way. If no row matches, nothing changes and no error is raised.
        /// </summary>
        public void UpdateAutoDateDetails(AutoDateDetails autoDateDetails)
        {
            StringBuilder sbUserIds = new StringBuilder();
            // Lists are flattened the same way as in InsertAutoDateDetails, so GetAutoDateDetails
            // can parse rows written by either method.
            foreach (int userId in autoDateDetails.UserIds)
            {
                sbUserIds.Append(userId);
                sbUserIds.Append(";");
            }

            StringBuilder sbRoleIds = new StringBuilder();
            foreach (int roleId in autoDateDetails.UserRoles)
            {
                sbRoleIds.Append(roleId);
                sbRoleIds.Append(";");
            }

            using (SqlConnection dbConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand command = new SqlCommand("update auto_date_details set userIds=@userIds, userRoles=@userRoles, followUp=@followUp, followUpType=@followUpType, taskBefore=@taskBefore, taskBeforeType=@taskBeforeType where auto_id=@id", dbConnection))
                {
                    command.Parameters.Add(new SqlParameter("@id", autoDateDetails.ID));
                    command.Parameters.Add(new SqlParameter("@followUp", autoDateDetails.FollowUp));
                    command.Parameters.Add(new SqlParameter("@followUpType", autoDateDetails.FollowUpType));
                    command.Parameters.Add(new SqlParameter("@userIds", sbUserIds.ToString().TrimEnd(new char[] { ';' })));
                    command.Parameters.Add(new SqlParameter("@userRoles", sbRoleIds.ToString().TrimEnd(new char[] { ';' })));
                    command.Parameters.Add(new SqlParameter("@taskBefore", autoDateDetails.TaskBefore));
                    command.Parameters.Add(new SqlParameter("@taskBeforeType", autoDateDetails.TaskBeforeType));

                    command.Connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creation is the plain insert; no duplicate check is made, so two rules for the same
        /// model and attribute can coexist.
        /// </summary>
        public void CreateAutoDateDetails(AutoDateDetails autoDateDetails)
        {
            InsertAutoDateDetails(autoDateDetails);
        }

        /// <summary>
        /// Returns every rule unfiltered, in whatever order the server yields, and leaves filtering
        /// by model and attribute to the caller.
        /// </summary>
        public List<AutoDateDetails> GetAutoDateDetails()
        {
            List<AutoDateDetails> retVal = new List<AutoDateDetails>();

            using (SqlConnection dbConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand command = new SqlCommand("select auto_id, modelname, attributename, userids, userroles, followUp, followUpType, taskBefore, taskBeforeType from auto_date_details", dbConnection))
                {
                    command.Connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The long cast matches the bigint identity column; the int casts
                            // below match the int columns.
                            long id = (long)reader["auto_id"];
                            string modelname = (string)reader["modelname"];
                            string attributename = (string)reader["attributename"];
                            List<int> userIds = new List<int>();
                            string userIdStr = (string)reader["userids"];
                            // RemoveEmptyEntries turns "" into an empty list and "3;7" back into
                            // [3, 7]. Int32.Parse throws on any segment that is not an integer,
                            // which aborts the whole read.
                            string[] userIdSplits = userIdStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string userIdSplit in userIdSplits)
                            {
                                userIds.Add(Int32.Parse(userIdSplit));
                            }
                            List<int> roleIds = new List<int>();
                            string roleIdStr = (string)reader["userroles"];
                            string[] roleIdSplits = roleIdStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string roleIdSplit in roleIdSplits)
                            {
                                roleIds.Add(Int32.Parse(roleIdSplit));
                            }
                            int followUp = (int)reader["followUp"];
                            string followUpType = (string)reader["followUpType"];
                            int taskBefore = (int)reader["taskBefore"];
                            string taskBeforeType = (string)reader["taskBeforeType"];

                            // One AutoDateDetails per row, built from the parsed lists and raw
                            // column values.
                            retVal.Add(new AutoDateDetails(id, modelname, attributename, userIds, roleIds, followUp, followUpType, taskBefore, taskBeforeType));
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Deletes by task_id alone, so the task's link is removed for every record it is attached
        /// to.
        /// </summary>
        public void RemoveInfoTaskLink(int taskId)
        {
            using (SqlConnection dbConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand command = new SqlCommand("delete from auto_date_task where task_id = @taskId", dbConnection))
                {
                    command.Parameters.Add(new SqlParameter("@taskId", taskId));

                    command.Connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Inserts a link between a task and the information it is a part of
        /// </summary>
        public void LinkTaskToInfo(int taskId, int infoId, string attributeName, decimal attributeDate)
        {
            // Inserting a (task, record) pair that already exists violates the composite primary
            // key and throws SqlException.
            using (SqlConnection dbConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand command = new SqlCommand("insert into auto_date_task (task_id, info_id, attribute_name, attribute_date) values (@taskId, @infoId, @attrName, @attrDate)", dbConnection))
                {
                    command.Parameters.Add(new SqlParameter("@taskId", taskId));
                    command.Parameters.Add(new SqlParameter("@infoId", infoId));
                    command.Parameters.Add(new SqlParameter("@attrName", attributeName));
                    command.Parameters.Add(new SqlParameter("@attrDate", attributeDate));

                    command.Connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Updates the attribute date stored for a task link
        /// </summary>
        public void UpdateInfoTaskLink(int taskId, decimal attributeDate)
        {
            // Matches on task_id only, so every link row for that task receives the new date; no
            // matching row is a silent no-op.
            using (SqlConnection dbConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand command = new SqlCommand("update auto_date_task set attribute_date=@attributeDate where task_id=@taskId", dbConnection))
                {
                    command.Parameters.Add(new SqlParameter("@taskId", taskId));
                    command.Parameters.Add(new SqlParameter("@attributeDate", attributeDate));
                    command.Connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reads the links stored for one record. Each AutoDateTask gets the infoId argument rather
        /// than a column value, and a record with no links yields an empty list. The hook uses this
        /// to choose between creating and moving reminders.
        /// </summary>
        public List<AutoDateTask> GetTasksForInfo(int infoId)
        {
            List<AutoDateTask> retVal = new List<AutoDateTask>();

            using (SqlConnection dbConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand command = new SqlCommand("select task_id, [attribute_name], attribute_date from auto_date_task where info_id = @infoId", dbConnection))
                {
                    command.Parameters.Add(new SqlParameter("@infoId", infoId));
                    command.Connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            AutoDateTask newTask = new AutoDateTask(infoId, (int)reader["task_id"], (string)reader["attribute_name"], (decimal)reader["attribute_date"]);
                            retVal.Add(newTask);
                        }
                    }
                }
            }

            return retVal;
        }
	}
}
