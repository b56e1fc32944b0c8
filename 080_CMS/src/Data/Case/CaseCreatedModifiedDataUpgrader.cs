/*
 * Backfills the created and modified values of rows in the cases table from case history, as a
 * one-time upgrade step run through IUpgrade. Upgrade first makes sure both decimal columns exist,
 * then stops if the completion key in configuration is already true. Otherwise it adds an index on
 * case_history.caseid and loads every case with GetCases. For each case whose stored date is at or
 * below DateTimeUtil.MIN_VALUE, it looks up a replacement in case_history and writes it back with
 * a single-column UPDATE. Each helper opens its own connection, logs its errors and reports
 * failure by returning null or false, so one bad case does not stop the run, and the key is set to
 * true at the end.
 */
using CMS.Business.Configuration;
using CMS.Business.Process;
using CMS.Business.Util;
using CMS.Data.Configuration;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace CMS.Data.Case
{
    public class CaseCreatedModifiedDataUpgrader : IUpgrade
    {
        /// <summary>
        /// Configuration key whose value bool.TrueString marks the backfill as done; Upgrade reads
        /// it before the work and creates or updates it afterwards.
        /// </summary>
        const String KEY = "cms.case.datescript.completed";

        public CaseCreatedModifiedDataUpgrader()
        {

        }

        /// <summary>
        /// Reads id, created and modified for every row of cases, converting each stored decimal
        /// through DateTimeUtil into a UTC DateTime. A row whose values cannot be cast, such as one
        /// with NULL in a date column, is logged and skipped, so the returned list can be shorter
        /// than the table; it is empty when the table has no rows.
        /// </summary>
        private List<CaseDateWrapper> GetCases()
        {
            List<CaseDateWrapper> cases = new List<CaseDateWrapper>();

            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT [id], [created], [modified] FROM [cases]");

            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                // The timeout set below is in seconds, so 72000 lets this single full-table read
                // run for up to 20 hours.
                using (SqlCommand command = new SqlCommand(builder.ToString(), conn))
                {
                     //   Increase the timeout for large data sets:
                    command.CommandTimeout = 72000;

                    conn.Open();
                    SqlDataReader reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        try
                        {
                            int id = (int)reader["id"];
                            DateTime created = DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime((decimal)reader["created"]));
                            DateTime modified = DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime((decimal)reader["modified"]));

                            cases.Add(new CaseDateWrapper(id, created,modified));
                        }
                        catch (Exception ex)
                        {
                            CMSLogger.Logger.Error(ex);
                        }
                    }
                }
            }

            return cases;
        }

        /// <summary>
        /// Returns the timestamp of a 'Created' history entry for the case, or null when none
        /// exists or the query fails. Because the sort is descending, the latest entry wins when a
        /// case has several 'Created' entries.
        /// </summary>
        private DateTime? GetCreatedDateFromHistory(int caseId)
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("SELECT [operationtimestamp] FROM [case_history] WHERE [operationtype]='Created' AND [caseid]=");
                builder.Append(caseId);
                builder.Append(" ORDER BY [operationtimestamp] DESC");

                using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (SqlCommand command = new SqlCommand(builder.ToString(), conn))
                    {
                        conn.Open();
                        SqlDataReader reader = command.ExecuteReader();

                        if (reader.Read())
                        {
                            return DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime((decimal)reader["operationtimestamp"]));
                        }

                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                return null;
            }
        }

        /// <summary>
        /// Returns the most recent timestamp of any history entry for the case, which Upgrade uses
        /// as its modified date. It returns null when the case has no history or the query fails.
        /// Only the first row of the descending sort is read.
        /// </summary>
        private DateTime? GetLatestHistoryEntry(int caseId)
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("SELECT [operationtimestamp] FROM [case_history] WHERE [caseid]=");
                builder.Append(caseId);
                builder.Append(" ORDER BY [operationtimestamp] DESC");

                using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (SqlCommand command = new SqlCommand(builder.ToString(), conn))
                    {
                        conn.Open();
                        SqlDataReader reader = command.ExecuteReader();

                        if (reader.Read())
                        {
                            return DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime((decimal)reader["operationtimestamp"]));
                        }

                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                return null;
            }
        }

        /// <summary>
        /// Writes a new created value for one case, converted back to the stored decimal form by
        /// DateTimeUtil.ToDecimal. True only means the statement ran without an exception: the
        /// affected row count is not checked, so an id with no matching row still returns true.
        /// </summary>
        private bool UpdateCreatedDate(int caseId, DateTime created)
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("UPDATE [cases] SET [created]=");
                builder.Append(DateTimeUtil.ToDecimal(created));
                builder.Append(" WHERE [id]=");
                builder.Append(caseId);

                using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    conn.Open();
                    using (SqlCommand command = new SqlCommand(builder.ToString(), conn))
                    {
                        int rows = command.ExecuteNonQuery();
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                return false;
            }
        }

        /// <summary>
        /// Same pattern as UpdateCreatedDate for the modified column; its true result likewise does
        /// not depend on how many rows matched.
        /// </summary>
        private bool UpdateModifiedDate(int caseId, DateTime modified)
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("UPDATE [cases] SET [modified]=");
                builder.Append(DateTimeUtil.ToDecimal(modified));
                builder.Append(" WHERE [id]=");
                builder.Append(caseId);

                using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    conn.Open();
                    using (SqlCommand command = new SqlCommand(builder.ToString(), conn))
                    {
                        int rows = command.ExecuteNonQuery();
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);

                return false;
            }
        }

        public String Name
        {
            get
            {
                return "Case Created Modified Date Upgrade";
            }
        }

        public void Upgrade()
        {
            try
            {
                 //  1.  Upgrade database if needed
                 //  2.  Grab each table one at a time
                 //  3.  For every item that has the modified date set to "min" time, pull the latest entry in the case history as the modified date.
                 //  4.  Created date - pull the entry in the created history table.

                if (!SqlUtil.VerifyColumnExists("cases", "created"))
                {
                    // The columns are added with default 0 before the completion key is checked,
                    // so they are ensured on every run, even after the backfill has finished.
                    SqlUtil.ExecuteAlterTable("ALTER TABLE [cases] ADD [created] decimal(18,0) NOT NULL DEFAULT(0)");
                }
                if (!SqlUtil.VerifyColumnExists("cases", "modified"))
                {
                    SqlUtil.ExecuteAlterTable("ALTER TABLE [cases] ADD [modified] decimal(18,0) NOT NULL DEFAULT(0)");
                }

                IConfigKey key = ConfigurationDataTier.Instance.ReadKey(KEY);
                // A missing key, or any value other than bool.TrueString ("True"), lets the
                // backfill run again.
                if (key != null && key.Value == bool.TrueString)
                {
                    return;
                }

                CMSLogger.Logger.Info("CaseCreatedModifiedDataUpgrader running..");

                //  Check and add indexes
                if (!SqlUtil.VerifyIndexExists("IX-CASE_HISTORY-CASEID-NC-NU"))
                {
                    // The per-case history queries below filter on caseid, one or two per case,
                    // and this index is put in place before they run.
                    SqlUtil.CreateIndex("CASE_HISTORY", "IX-CASE_HISTORY-CASEID-NC-NU", "caseid", SqlUtil.INDEX_TYPE.NONCLUSTERED, false);
                }


                List<CaseDateWrapper> cases = GetCases();
                foreach (CaseDateWrapper item in cases)
                {
                    if (item == null)
                    {
                        continue;
                    }

                    try
                    {
                        // A date at or below DateTimeUtil.MIN_VALUE counts as unset, and dates
                        // already filled in are never overwritten. For example, a case with an
                        // unset created date and a set modified date gets one history query and at
                        // most one UPDATE.
                        if (item.CreatedDate <= DateTimeUtil.MIN_VALUE)
                        {
                            //  Go copy the data from the history
                            DateTime? result = GetCreatedDateFromHistory(item.Id);
                            if (!result.HasValue)
                            {
                                CMSLogger.Logger.WarnFormat("CaseCreatedModifiedDataUpgrader: failed to get created date for case {0}", item.Id);
                            }
                            else
                            {
                                if (UpdateCreatedDate(item.Id, result.Value))
                                {
                                    CMSLogger.Logger.DebugFormat("CaseCreatedModifiedDataUpgrader: copied created date for case {0}", item.Id);
                                }
                                else
                                {
                                    CMSLogger.Logger.ErrorFormat("CaseCreatedModifiedDataUpgrader: failed to update created date for case {0}", item.Id);
                                }

                            }
                        }

                        // This check is independent of the created one, so a case with both dates
                        // unset gets two history queries and up to two updates.
                        if (item.ModifiedDate <= DateTimeUtil.MIN_VALUE)
                        {
                            //  Go copy the data from the history
                            DateTime? result = GetLatestHistoryEntry(item.Id);
                            if (!result.HasValue)
                            {
                                CMSLogger.Logger.WarnFormat("CaseCreatedModifiedDataUpgrader: failed to get modified date for case {0}", item.Id);
                            }
                            else
                            {
                                if (UpdateModifiedDate(item.Id, result.Value))
                                {
                                    if (CMSLogger.Logger.IsDebugEnabled)
                                    {
                                        CMSLogger.Logger.DebugFormat("CaseCreatedModifiedDataUpgrader: copied modified date for case {0}", item.Id);
                                    }
                                }
                                else
                                {
                                    CMSLogger.Logger.ErrorFormat("CaseCreatedModifiedDataUpgrader: failed to update modified date for case {0}", item.Id);
                                }

                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception for one case is logged and the loop goes on with the next
                        // case.
                        CMSLogger.Logger.Error(string.Format("CaseCreatedModifiedDataUpgrader: error for case {0}", item.Id), ex);
                    }
                }

                CMSLogger.Logger.Info("CaseCreatedModifiedDataUpgrader completed.");

                // The key is written even when some cases were skipped or failed, so later runs do
                // not retry them. Only an exception reaching the outer catch leaves the key unset
                // for the next run.
                if (key == null)
                {
                    ConfigurationDataTier.Instance.CreateKey(UidGenerater.Instance.Next, KEY, bool.TrueString, "server");
                }
                else
                {
                    ConfigurationDataTier.Instance.UpdateKey(KEY, bool.TrueString);
                }


            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("CaseCreatedModifiedDataUpgrader unexpected error", ex);
            }
        }

        /// <summary>
        /// One row from GetCases: the case id and its two dates, already converted to UTC DateTime
        /// values.
        /// </summary>
        private class CaseDateWrapper
        {
            public CaseDateWrapper(int id, DateTime createdDate, DateTime modifiedDate)
            {
                Id = id;
                CreatedDate = createdDate;
                ModifiedDate = modifiedDate;
            }

            public int Id { get; set; }
            public DateTime CreatedDate { get; set; }
            public DateTime ModifiedDate { get; set; }
        }
    }
}
