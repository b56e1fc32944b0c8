/*
 * Keeps a list of profile names per model in the DataDrivenModelProfile table, stored as one
 * semicolon-joined string, with a case-insensitive copy in one shared instance. Reset creates or
 * widens the table on first use and reloads all rows. Set rewrites the given models' rows and then
 * always reloads, so the in-memory copy comes from the database rather than from the caller.
 * Numbers separately reads and writes uniquenumber per refstart in oe_reference. Errors are
 * logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using CMS.Business.Util;
using CMS.Cache;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Backing store for DataDrivenModelProfile table.
    /// </summary>
    public class DataDrivenModelProfilePersistence : ICacheManagement
    {
        /// <summary>
        /// Built by the static initializer, so the first use of the class loads the table.
        /// </summary>
        private static DataDrivenModelProfilePersistence instance = new DataDrivenModelProfilePersistence();

        public static DataDrivenModelProfilePersistence Instance
        {
            get { return instance; }
        }

        private Dictionary<string, List<string>> values = null;

        // Flag to indicate if DataDrivenModelProfile table has been checked and updated
        private bool validated = false;

        private DataDrivenModelProfilePersistence()
        {
            Reset();
        }

        public void Reset()
        {
            ValidateDatabase();

            // Replaced before the read, so after a failure it holds only the rows read so far,
            // possibly none.
            values = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    cmd.CommandText = "SELECT * FROM [DataDrivenModelProfile]";
                    cmd.Connection.Open();
                    SqlDataReader r = cmd.ExecuteReader();

                    while (r.Read())
                    {
                        // The stored string is split on ';', so "a;b" gives [a, b], while an empty
                        // string gives a single empty entry.
                        values[r["modelid"] as string] = new List<string>((r["profile"] as string).Split(';'));
                    }

                    r.Close();
                    cmd.Connection.Close();
                }

            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        public Dictionary<string, List<string>> Get()
        {
            return values;
        }

        public List<string> Get(string modelId)
        {
            // Returns null for a model with no row.
            return (values.ContainsKey(modelId) ? values[modelId] : null);
        }

        public void Set(Dictionary<string, List<string>> values)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {

                    // Both statements run as one batch per model, replacing any existing row.
                    // Models are written one by one without a transaction, so an exception leaves
                    // earlier models written and later ones untouched.
                    cmd.CommandText = "DELETE FROM [DataDrivenModelProfile] where [modelid] = @modelid";
                    cmd.CommandText += Environment.NewLine;
                    cmd.CommandText += "INSERT INTO [DataDrivenModelProfile] ([modelid], [profile]) VALUES (@modelid, @profile)";
                    cmd.Parameters.Add("@modelid", SqlDbType.NVarChar, 500).Value = string.Empty;
                    cmd.Parameters.Add("@profile", SqlDbType.NVarChar, 5000).Value = string.Empty;

                    cmd.Connection.Open();

                    foreach (string modelId in values.Keys)
                    {
                        cmd.Parameters["@modelid"].Value = modelId;
                        StringBuilder sb = new StringBuilder();

                        foreach (string profile in values[modelId])
                        {
                            // Null and empty entries are dropped and the rest joined with ';', so
                            // [x, "", y] is stored as "x;y". A list with no usable entries stores
                            // an empty string.
                            if (string.IsNullOrEmpty(profile))
                            {
                                continue;
                            }
                            if (sb.Length > 0)
                            {
                                sb.Append(";");
                            }
                            sb.Append(profile);
                        }

                        cmd.Parameters["@profile"].Value = sb.ToString();
                        cmd.ExecuteNonQuery();
                    }

                    cmd.Connection.Close();
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }

            // Runs even when the writes failed, so the in-memory copy always matches what the
            // table holds.
            Reset();
        }

        public Dictionary<string, int> Numbers
        {
            get
            {
                // A new dictionary is built on every read; after an error it holds only the rows
                // read before the failure.
                Dictionary<string, int> values = new Dictionary<string, int>();

                try
                {
                    using (SqlConnection conn = ConnectionManager.NewConnection)
                    using (SqlCommand cmd = new SqlCommand("select * from oe_reference", conn))
                    {
                        cmd.Connection.Open();
                        SqlDataReader r = cmd.ExecuteReader();

                        while (r.Read())
                        {
                            // Each row is cast directly, so a null or differently typed value
                            // throws, which ends the read and is logged.
                            values[(string)r["refstart"]] = (int)r["uniquenumber"];
                        }

                        r.Close();
                        cmd.Connection.Close();
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                }

                return values;
            }
            set
            {
                try
                {
                    using (SqlConnection conn = ConnectionManager.NewConnection)
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        cmd.Parameters.Add("@refstart", SqlDbType.NVarChar, 50).Value = string.Empty;
                        cmd.Connection.Open();

                        // Only existing rows are updated; a key with no matching refstart changes
                        // nothing and no row is added.
                        foreach (string key in value.Keys)
                        {
                            // The int value is formatted into the SQL text, while refstart goes
                            // through the 50-character parameter.
                            cmd.CommandText = String.Format("update oe_reference set uniquenumber={0} where refstart=@refstart", value[key]);
                            cmd.Parameters["@refstart"].Value = key;
                            cmd.ExecuteNonQuery();
                        }

                        cmd.Connection.Close();
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                }
            }
        }

        private bool ValidateDatabase()
        {
            if (validated)
            {
                return true;
            }

            // Set before the check, so table creation or widening is tried at most once per
            // instance, even if it throws.
            validated = true;

            using (SqlConnection conn = ConnectionManager.NewConnection)
            using (SqlCommand cmd = new SqlCommand(null, conn))
            {
                try
                {
                    cmd.CommandText = "SELECT * FROM sysobjects WHERE [name]='DataDrivenModelProfile'";
                    cmd.Connection.Open();
                    SqlDataReader r = cmd.ExecuteReader();
                    bool tableExists = r.Read();
                    r.Close();

                    StringBuilder sb = null;

                    if (!tableExists)
                    {
                        sb = new StringBuilder();
                        sb.Append("CREATE TABLE dbo.[DataDrivenModelProfile](");
                        sb.Append("[modelid] [NVarChar](500) not null primary key,");
                        sb.Append("[profile] [NVarChar](max) not null)");

                        cmd.CommandText = sb.ToString();
                        cmd.ExecuteNonQuery();
                    }
                    else
                    {
                        // An existing table has its profile column altered to NVarChar(max) on
                        // each first validation, so a narrower column is widened.
                        cmd.CommandText = "alter table [DataDrivenModelProfile] alter column [profile] [NVarChar](max)";
                        cmd.ExecuteNonQuery();
                    }

                    cmd.Connection.Close();
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("While attempting to validate DataDrivenModelProfile table", e);
                    return false;
                }
            }
            return true;

        }
    }
}
