/*
 * Reads and writes rows of the oe_scheduled_job table, one row per job holding an id, a type, a
 * settings string and a start time. Each public method opens its own connection from
 * ConnectionManager, runs one parameterised command, and releases everything through using blocks.
 * Start times are stored as decimal(18,0): DateTimeUtil.ToDecimal converts them on write, and
 * ToDateTime plus AsUtcDt convert them back to UTC-marked values on read. GetTableDescriptors
 * supplies the table's CREATE statement to the ASqlDataTier base.
 */
using System;
using System.Collections.Generic;
using CMS.Data;
using System.Data.SqlClient;
using CMS.Business.Util;

namespace CMS.Business.Job
{
    public class OEScheduledJobDataSession : ASqlDataTier
    {
        /// <summary>
        /// Deleting an id that has no row affects nothing and raises no error.
        /// </summary>
        public void DeleteJob(int jobId)
        {
            var sqlCommand = new SqlCommand();
            sqlCommand.CommandText = "DELETE FROM [dbo].[oe_scheduled_job] WHERE [id]=@id";
            sqlCommand.Parameters.Add(new SqlParameter("@id", jobId));

            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (sqlCommand)
                {
                    sqlCommand.Connection = conn;
                    sqlCommand.Connection.Open();

                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns null when no row has the id; because id is the primary key, at most one row can
        /// match.
        /// </summary>
        public IOEScheduledJob GetJob(int id)
        {
            var sqlCommand = new SqlCommand();
            sqlCommand.CommandText = "SELECT [id], [job_type], [additional_information], [start_time] FROM [dbo].[oe_scheduled_job] WHERE [id] = @id";
            sqlCommand.Parameters.Add(new SqlParameter("@id", id));

            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (sqlCommand)
                {
                    sqlCommand.Connection = conn;
                    sqlCommand.Connection.Open();

                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        var jobList = MakeJobs(reader);
                        return jobList.Count > 0 ? jobList[0] : null;
                    }
                }
            }
            
        }

        /// <summary>
        /// Consumes every remaining row of the reader. The casts rely on all four columns being
        /// non-null, which the table definition enforces, and on start_time being a decimal.
        /// </summary>
        private List<IOEScheduledJob> MakeJobs(SqlDataReader reader)
        {
            var jobs = new List<IOEScheduledJob>();
            while (reader.Read())
            {
                var id = (int)reader["id"];
                var type = (string)reader["job_type"];
                var additionalInformation = (string)reader["additional_information"];
                // Converts the stored decimal back to a DateTime and marks it as UTC, mirroring
                // the ToDecimal conversion in Update and Create.
                var startTimeUtc = DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime((decimal)reader["start_time"]));
                jobs.Add(new OEScheduledJob(id, type, additionalInformation, startTimeUtc));
            }
            return jobs;
        }

        /// <summary>
        /// Returns every job of every type. SELECT * works here because MakeJobs reads columns by
        /// name.
        /// </summary>
        public List<IOEScheduledJob> GetJobs()
        {
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand sqlCommand = new SqlCommand("SELECT * FROM [dbo].[oe_scheduled_job]", conn))
                {
                    sqlCommand.Connection.Open();

                    using (SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        return MakeJobs(reader); 
                    }//end using sqlReader
                }//end using sqlCommand
            }//end using sqlConnection
        }

        /// <summary>
        /// Rewrites type, settings and start time for the row with job.ID. If no row has that id,
        /// nothing changes and no error is raised.
        /// </summary>
        public void Update(IOEScheduledJob job)
        {
            var sqlCommand = new SqlCommand();
            sqlCommand.CommandText = @"UPDATE [dbo].[oe_scheduled_job] SET [job_type]=@jobType, [additional_information]=@additionalInformation,
                [start_time]=@startTime WHERE [id]=@id";
            sqlCommand.Parameters.Add(new SqlParameter("@id", job.ID));
            sqlCommand.Parameters.Add(new SqlParameter("@jobType", job.Type));
            sqlCommand.Parameters.Add(new SqlParameter("@additionalInformation", job.AdditionalInformation));
            sqlCommand.Parameters.Add(new SqlParameter("@startTime", DateTimeUtil.ToDecimal(job.StartTimeUtc)));

            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (sqlCommand)
                {
                    sqlCommand.Connection = conn;
                    sqlCommand.Connection.Open();

                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The id is written as given, because the id column has no identity;
        /// ScheduledJobMgmtSession assigns one beforehand when it is -1. Inserting an id that
        /// already exists fails on the primary key with a SqlException.
        /// </summary>
        public void Create(IOEScheduledJob job)
        {
            var sqlCommand = new SqlCommand();
            sqlCommand.CommandText = @"INSERT INTO [dbo].[oe_scheduled_job]
           ([id]
           ,[job_type]
           ,[additional_information]
           ,[start_time])
            VALUES
           (@id
           ,@jobType
           ,@additionalInfo
           ,@startTime)";
            sqlCommand.Parameters.Add(new SqlParameter("@id", job.ID));
            sqlCommand.Parameters.Add(new SqlParameter("@jobType", job.Type));
            sqlCommand.Parameters.Add(new SqlParameter("@additionalInfo", job.AdditionalInformation));
            sqlCommand.Parameters.Add(new SqlParameter("@startTime",DateTimeUtil.ToDecimal(job.StartTimeUtc)));

            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using(sqlCommand)
                {
                    sqlCommand.Connection = conn;
                    sqlCommand.Connection.Open();

                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        #region Abstract methods
        /// <summary>
        /// The single descriptor holds the full CREATE TABLE text for oe_scheduled_job and an empty
        /// column list. In that table, id is the clustered primary key and both text columns use a
        /// case-insensitive collation.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            string create_oe_sched_job_sql =
            @"CREATE TABLE [dbo].[oe_scheduled_job](
	            [id] [int] NOT NULL,
	            [job_type] [NVarChar](500) COLLATE Latin1_General_CI_AS NOT NULL,
	            [additional_information] [NVarChar](1000) COLLATE Latin1_General_CI_AS NOT NULL,
	            [start_time] [decimal](18, 0) NOT NULL,
             CONSTRAINT [PK_oe_scheduled_job] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
            ) ON [PRIMARY]";

            var oeSchedJobTableDesc = new TableDescriptor("oe_scheduled_job",
                create_oe_sched_job_sql,
                new List<TableDescriptor.ColumnDescriptor>());

            return new List<TableDescriptor>() { oeSchedJobTableDesc };
        }
        #endregion
    }
}
