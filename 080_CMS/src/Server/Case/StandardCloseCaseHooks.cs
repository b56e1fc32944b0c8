/*
 * Fills in storage numbers and the archive date on a case just before it is archived, drawing the
 * numbers from a one-row counter table. The hook class reads a semicolon-separated list of target
 * attributes from configuration. Each target that is empty gets a number from
 * StandardCloseCaseHookDataSession, and all empty targets in one archive share that number. The
 * data session creates and seeds the counter table when it is built and the table is missing, so
 * it is constructed before any number is read. Every other hook returns true without touching its
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Data;

namespace CMS.Server.Case
{
    public class StandardCloseCaseHooks : IDDServerCrudHook
    {
        #region IDDServerCrudHook Members

        /// <summary>
        /// This hook does nothing: it returns true and leaves ddInfo unchanged. The same holds for
        /// every hook in this class except PreArchiveHook.
        /// </summary>
        public bool PostArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        public bool PostCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        public bool PostDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        public bool PostReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        public bool PostUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        public bool PreArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            // Building the session creates and seeds the counter table if it is missing, so this
            // runs on each archive before any number is drawn.
            StandardCloseCaseHookDataSession ds = new StandardCloseCaseHookDataSession();
            // Example: a setting of "Storage;Box" gives two targets, Storage and Box, which are
            // handled in that order.
            List<string> attribs = CMSConfigurationSettings.GetConfigString("cms.case.archivenumber.standard.attributes", string.Empty).Split(';').ToList();
            // Holds the number drawn during this call, so at most one number is taken from the
            // counter: the first empty target draws it and later empty targets reuse it. Example:
            // with the counter at 7 and both Storage and Box empty, both get "7" and the counter
            // becomes 8.
            string assignedStorageNumber = string.Empty;
            foreach (string s in attribs)
            {
                // The Storage entry targets the case header's Storage property rather than an
                // attribute of that name, and it is matched ignoring case.
                if (string.Compare(s, "Storage", true) == 0)
                {
                    string headerStorage = (ddInfo as ICaseInfo).Storage;
                    string attribStorage = String.Empty;
                    // A non-empty Storage Location attribute overrides the header value. A new
                    // number is drawn only when both are empty; otherwise a header value that is
                    // already set is kept.
                    if (ddInfo.AttributePairs.ContainsKey("Storage Location"))
                    {
                        attribStorage = ddInfo.AttributePairs["Storage Location"].Value as string;
                    }
                    //if storage number specified, use it instead
                    if (!string.IsNullOrEmpty(attribStorage))
                    {
                        (ddInfo as ICaseInfo).Storage = attribStorage;
                    }
                    else if (string.IsNullOrEmpty(headerStorage) && string.IsNullOrEmpty(attribStorage))
                    {
                        (ddInfo as ICaseInfo).Storage = string.IsNullOrEmpty(assignedStorageNumber) ?
                            assignedStorageNumber = ds.GetNextNumber().ToString() :
                            assignedStorageNumber;
                    }
                }
                else
                {
                    if (ddInfo.AttributePairs.ContainsKey(s))
                    {
                        // Only attributes that exist and hold an empty or non-string value are
                        // filled, so a value that is already set is never replaced.
                        if (string.IsNullOrEmpty(ddInfo.AttributePairs[s].Value as string))
                        {
                            ddInfo.AttributePairs[s].Value = string.IsNullOrEmpty(assignedStorageNumber) ?
                            assignedStorageNumber = ds.GetNextNumber().ToString() :
                            assignedStorageNumber;
                        }
                    }
                }
            }
            // The archive date attribute is looked up under archive.date first and then under
            // dateArchived.
            var archDate = EntityUtil.GetAttribute("archive.date", ddInfo);
            if (archDate == null)
            {
                archDate = EntityUtil.GetAttribute("dateArchived", ddInfo);
            }
            if (archDate != null && (archDate.Value is DateTime))
            {
                var archDateTime = (DateTime)archDate.Value;
                // A date at or before DateTimeUtil.MIN_VALUE counts as unset and is replaced with
                // the current UTC time. A missing attribute or a non-DateTime value is left alone.
                if (archDateTime <= DateTimeUtil.MIN_VALUE)
                {
                    archDate.Value = DateTime.UtcNow;
                }

            }
            return true;
        }

        public bool PreCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        public bool PreDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        public bool PreReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        public bool PreUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Keeps the next storage number in the single row of archive_storage_number. Each method opens
    /// and disposes its own connection.
    /// </summary>
    public class StandardCloseCaseHookDataSession
    {
        public StandardCloseCaseHookDataSession()
        {
            string createStatement = @"CREATE TABLE [dbo].[archive_storage_number](
	            [next_number] [int] NOT NULL
            ) ON [PRIMARY]";
            if (!SqlUtil.VerifyTableExists("archive_storage_number"))
            {
                using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (SqlCommand cmd = new SqlCommand(createStatement, conn))
                    {
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
                // Seeds the new table with cms.archivenumber.standard.default, or 1 when that
                // setting is absent, so the first number drawn is that value.
                InsertNextNumber(CMSConfigurationSettings.GetConfigInt("cms.archivenumber.standard.default", 1));
            }
        }

        /// <summary>
        /// With updateNext true, one UPDATE increments the stored value and OUTPUT returns the
        /// value from before the increment, so a stored 5 yields 5 and leaves 6. With false it only
        /// reads the value. When no row comes back, the result stays 1.
        /// </summary>
        public int GetNextNumber(bool updateNext = true)
        {
            int number = 1;
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand(updateNext ?
                    "UPDATE archive_storage_number SET next_number=next_number+1 OUTPUT deleted.next_number" :
                    "SELECT next_number from archive_storage_number", conn))
                {
                    cmd.Connection.Open();

                    // Execute the query
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            number = (int)reader[0];
                        }
                    }
                }
            }
            return number;
        }

        /// <summary>
        /// Overwrites the stored value, which becomes the number returned by the next GetNextNumber
        /// call.
        /// </summary>
        public void UpdateNextNumber(int numberToUpdateTo)
        {
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("UPDATE archive_storage_number SET next_number=@next", conn))
                {
                    cmd.Parameters.Add(new SqlParameter("@next", numberToUpdateTo));
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Called only from the constructor, right after the table has been created.
        /// </summary>
        private void InsertNextNumber(int numberToUpdateTo)
        {
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("INSERT INTO archive_storage_number (next_number) VALUES (@next)", conn))
                {
                    cmd.Parameters.Add(new SqlParameter("@next", numberToUpdateTo));
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
