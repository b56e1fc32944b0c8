/*
 * Stores and reads per-case access lists in the CASE_AUTHORISATION table, where each row ties a
 * case id to a user id with a permission bit (1 for whitelisted, 0 for blacklisted). It also keeps
 * an external-id-to-id map in ACL_MAPPING and a set of default whitelisted ids in
 * ACL_WHITELIST_DEFAULT. The class is a singleton reached through Instance. GetTableDescriptors,
 * PerformDbUpgrade and the primary-key hook let the ASqlDataTier base describe, create and bring
 * the three tables up to date. Update rewrites a case's rows as a whole, Clear removes them, and
 * the three Find methods turn rows back into CasePermissions objects; each data method opens and
 * closes its own connection, so no connection is shared between calls.
 */
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Security;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace CMS.Data.Case
{
    public class ACLAuthorisationDataSession : ASqlDataTier
    {
        /// <summary>
        /// Created once when the class is first loaded; the private constructor leaves Instance as
        /// the only way in, so every caller shares this one object.
        /// </summary>
        private static ACLAuthorisationDataSession instance = new ACLAuthorisationDataSession();

        private const string TABLE_NAME = "CASE_AUTHORISATION";
        private const string ACL_MAP_TABLE_NAME = "ACL_MAPPING";
        private const string DEFAULT_WHITELIST_TABLE_NAME = "ACL_WHITELIST_DEFAULT";

        /// <summary>
        /// The created table has only caseid and userid; the permission column that every read and
        /// write here relies on is added afterwards by PerformDbUpgrade.
        /// </summary>
        private const string CREATE_TABLE_SQL = @"CREATE TABLE CASE_AUTHORISATION (caseid int not null,
            userid int not null CONSTRAINT [PK_CASE_AUTHORISATION] PRIMARY KEY CLUSTERED ( [caseid] ASC, [userid] ASC )) ON [PRIMARY]";
        /// <summary>
        /// Run by CreateCaseAuthorisationPrimaryKey on tables that exist without the key; it gives
        /// the same composite key as CREATE_TABLE_SQL, so a case can hold at most one row per user.
        /// </summary>
        private const string ADD_PRIMARY_KEY_SQL = @"ALTER TABLE case_authorisation ADD CONSTRAINT 
            [PK_CASE_AUTHORISATION] PRIMARY KEY CLUSTERED ( [caseid] ASC, [userid] ASC )";
        /// <summary>
        /// No key or unique constraint is declared, so the same external id can be stored more than
        /// once; GetACLMap then returns only the first row the reader yields.
        /// </summary>
        private const string CREATE_ACL_MAP_SQL = @"CREATE TABLE [dbo].[acl_mapping]( [externalid] [NVarChar](100) NOT NULL, [id] [int] NOT NULL) ON [PRIMARY]";
        /// <summary>
        /// One row per default whitelisted id, with the creation time and the creating user; the
        /// key on id rejects the same id appearing twice in one save.
        /// </summary>
        private const string CREATE_DEFAULT_WHITELIST_TABLE_NAME = @"CREATE TABLE [dbo].[ACL_WHITELIST_DEFAULT](
	            [id] [int] NOT NULL,
	            [createdon] [datetime] NOT NULL,
	            [createdby] [int] NOT NULL,
             CONSTRAINT [PK_ACL_WHITELIST_DEFAULT] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]";

        public static ACLAuthorisationDataSession Instance
        {
            get { return instance; }
        }

        private ACLAuthorisationDataSession()
        {
        }

        /// <summary>
        /// Checks whether CASE_AUTHORISATION already has a permission column before the base
        /// upgrade runs. sp_columns returns one row per matching column, so an empty result means
        /// the column is missing; it is then added as a non-null bit defaulting to 0, which makes
        /// every existing row read back as blacklisted in the Find methods.
        /// </summary>
        protected override bool PerformDbUpgrade()
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    cmd.CommandText = "sp_columns [CASE_AUTHORISATION], @column_name=[permission]";
                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();

                    // Check if db needs upgrading
                    bool needsAdding = !reader.Read();
                    reader.Close();

                    // Add needed columns
                    if (needsAdding)
                    {
                        cmd.CommandText = "alter table [CASE_AUTHORISATION] add permission bit not null default(0)";
                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
            }

            return base.PerformDbUpgrade();
        }

        /// <summary>
        /// Replaces a case's whole access list: all rows for the case are deleted first, then one
        /// row is inserted per whitelisted user with permission 1 and per blacklisted user with
        /// permission 0, and finally each user in Removelisted is deleted again. Because removal
        /// runs last, a user in both Whitelisted and Removelisted ends with no row. A user in both
        /// Whitelisted and Blacklisted breaks the (caseid, userid) key on the second insert. Errors
        /// are logged and returned as false, and statements already run stay applied since no
        /// transaction is used.
        /// </summary>
        public bool Update(int caseId, CasePermissions permissions)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        cmd.Connection.Open();
                        cmd.CommandText = "DELETE FROM case_authorisation WHERE caseid=@caseid";
                        cmd.Parameters.AddWithValue("@caseid", caseId);
                        cmd.ExecuteNonQuery();

                        // One loop serves both lists: each key, true or false, selects its list
                        // through the same pairing rebuilt below, and that key becomes the
                        // permission value written for every user in it.
                        foreach (bool isWhitelisted in new Dictionary<bool, List<int>>
                        { { true, permissions.Whitelisted }, { false, permissions.Blacklisted } }.Keys)
                        {
                            List<int> cases = new Dictionary<bool, List<int>>
                            { { true, permissions.Whitelisted }, { false, permissions.Blacklisted } }[isWhitelisted];
                            // A null list is skipped, so callers may leave either list unset.
                            if (cases == null) continue;
                            foreach (int userId in cases)
                            {
                                // Parameters are cleared before each insert because the command
                                // still carries the @caseid added for the opening delete.
                                cmd.Parameters.Clear();
                                cmd.CommandText = "INSERT INTO case_authorisation (caseid, userid, permission) VALUES (@caseid, @userid, @permission)";
                                cmd.Parameters.AddWithValue("@caseid", caseId);
                                cmd.Parameters.AddWithValue("@userid", userId);
                                cmd.Parameters.AddWithValue("@permission", isWhitelisted ? 1 : 0);
                                cmd.ExecuteNonQuery();
                            }
                        }

                        // A null Removelisted is treated as empty. These deletes can only hit
                        // users just inserted above, since the opening delete already removed
                        // every older row of the case.
                        foreach (int userId in permissions.Removelisted ?? new List<int>())
                        {
                            cmd.Parameters.Clear();
                            cmd.CommandText = "DELETE case_authorisation WHERE caseid=@caseid and userid=@userid";
                            cmd.Parameters.AddWithValue("@caseid", caseId);
                            cmd.Parameters.AddWithValue("@userid", userId);
                            cmd.ExecuteNonQuery();
                        }
                        cmd.Connection.Close();
                    }
                }

                return true;
            }
            catch (System.Exception e)
            {
                CMSLogger.Logger.Error("Failed to update case security.", e);
                return false;
            }
        }

        /// <summary>
        /// Deletes every access row of the case. Failures are logged and returned as false, which
        /// CaseDataSession.Delete turns into a warning instead of an error.
        /// </summary>
        public bool Clear(int caseId)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        cmd.Connection.Open();
                        cmd.CommandText = "DELETE FROM case_authorisation WHERE caseid=@caseid";
                        cmd.Parameters.AddWithValue("@caseid", caseId);
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }

                return true;
            }
            catch (System.Exception e)
            {
                CMSLogger.Logger.Error("Failed to clear security.", e);
                return false;
            }
        }

        /// <summary>
        /// Each list stays null when the case has no rows of that kind, so callers must check for
        /// null. On error, the exception is logged and rethrown.
        /// </summary>
        public CasePermissions FindByCaseId(int caseId)
        {
            CasePermissions res = new CasePermissions(); ;
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        cmd.Connection.Open();
                        cmd.CommandText = "SELECT * FROM case_authorisation WHERE caseid=@caseid";
                        cmd.Parameters.AddWithValue("@caseid", caseId);

                        SqlDataReader reader = cmd.ExecuteReader();
                        // Each row lands in one list by its permission bit: rows (case 5, user 10,
                        // 1) and (case 5, user 11, 0) give Whitelisted [10] and Blacklisted [11];
                        // a case with no rows returns an object with both lists null.
                        while (reader.Read())
                        {
                            bool isWhiteListed = (bool)reader["permission"];
                            List<int> users = null;
                            if (isWhiteListed)
                            {
                                if (res.Whitelisted == null) res.Whitelisted = new List<int>();
                                users = res.Whitelisted;
                            }
                            else
                            {
                                if (res.Blacklisted == null) res.Blacklisted = new List<int>();
                                users = res.Blacklisted;
                            }

                            users.Add((int)reader["userid"]);
                        }
                        cmd.Connection.Close();
                    }
                }

                return res;
            } catch (System.Exception e)
            {
                CMSLogger.Logger.Error(string.Format("Failed to find permissions for {0}.", caseId), e);
                throw;
            }
        }

        /// <summary>
        /// Keyed by case id. Only this user's rows are read, so each entry holds just this user, in
        /// one of its two lists. Errors are logged and rethrown.
        /// </summary>
        public Dictionary<int, CasePermissions> FindByUserId(int userId)
        {
            Dictionary<int, CasePermissions> res = new Dictionary<int, CasePermissions>();
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        cmd.Connection.Open();
                        cmd.CommandText = "SELECT * FROM case_authorisation WHERE userid=@userid";
                        cmd.Parameters.AddWithValue("@userid", userId);

                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            // An entry is created the first time a case id is seen, so the
                            // dictionary holds only cases where this user has a row.
                            int caseId = (int)reader["caseid"];
                            if (!res.ContainsKey(caseId))
                                res[caseId] = new CasePermissions();
                            CasePermissions perm = res[caseId];

                            bool isWhiteListed = (bool)reader["permission"];
                            List<int> users = null;
                            if (isWhiteListed)
                            {
                                if (perm.Whitelisted == null) perm.Whitelisted = new List<int>();
                                users = perm.Whitelisted;
                            }
                            else
                            {
                                if (perm.Blacklisted == null) perm.Blacklisted = new List<int>();
                                users = perm.Blacklisted;
                            }

                            users.Add((int)reader["userid"]);
                        }
                        cmd.Connection.Close();
                    }
                }

                return res;
            }
            catch (System.Exception e)
            {
                CMSLogger.Logger.Error("Failed to find all permissions ", e);
                throw;
            }
        }

        /// <summary>
        /// Groups the whole table by case id, so each entry gathers every user of that case: rows
        /// (5,10,1), (5,11,0), (7,10,1) give 5 → Whitelisted [10], Blacklisted [11] and 7 →
        /// Whitelisted [10]. An empty table gives an empty dictionary; errors are logged and
        /// rethrown.
        /// </summary>
        public Dictionary<int, CasePermissions> FindAll()
        {
            Dictionary<int, CasePermissions> res = new Dictionary<int, CasePermissions>();
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                    {
                        cmd.Connection.Open();
                        cmd.CommandText = "SELECT * FROM case_authorisation";

                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            int caseId = (int)reader["caseid"];
                            if (!res.ContainsKey(caseId))
                                res[caseId] = new CasePermissions();
                            CasePermissions perm = res[caseId];

                            bool isWhiteListed = (bool)reader["permission"];
                            List<int> users = null;
                            if (isWhiteListed)
                            {
                                if (perm.Whitelisted == null) perm.Whitelisted = new List<int>();
                                users = perm.Whitelisted;
                            }
                            else
                            {
                                if (perm.Blacklisted == null) perm.Blacklisted = new List<int>();
                                users = perm.Blacklisted;
                            }

                            users.Add((int)reader["userid"]);
                        }
                        cmd.Connection.Close();
                    }
                }

                return res;
            }
            catch (System.Exception e)
            {
                CMSLogger.Logger.Error("Failed to find all permissions ", e);
                throw;
            }
        }

        /// <summary>
        /// Adds one id/external-id pair with no check for an existing pair; unlike Update and
        /// Clear, errors are not caught here and reach the caller.
        /// </summary>
        public void InsertACLMap(int id, string externalId)
        {
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("INSERT INTO [acl_mapping] ([id], [externalid]) VALUES (@id, @externalid)", conn))
                {
                    cmd.Connection.Open();
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.Parameters.AddWithValue("@externalid", externalId);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Looks up a pair by external id and returns the first matching row as (id, externalid),
        /// or null when none matches; the return inside the loop stops reading after one row.
        /// </summary>
        public Tuple<int, string> GetACLMap(string externalId)
        {
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("SELECT [id], [externalid] FROM [acl_mapping] WHERE [externalid]=@externalid", conn))
                {
                    cmd.Connection.Open();
                    cmd.Parameters.AddWithValue("@externalid", externalId);
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int id = (int)reader["id"];
                            string extId = (string)reader["externalid"];
                            return new Tuple<int, string>(id, extId);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces the default whitelist: every row is deleted, then one row is inserted per
        /// entity with its ID, the current local time and the logged-on user's id. An empty list
        /// leaves the table empty. No transaction wraps the two steps, so a failing insert leaves
        /// only the rows inserted before it.
        /// </summary>
        public void SetDefaultWhitelistEntities(List<ISecurityEntity> whitelistEntities)
        {
            UserLogonContext userContext = UserLogonContextHelper.LogonContext;
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand deleteCmd = new SqlCommand("DELETE FROM [ACL_WHITELIST_DEFAULT]", conn))
                {
                    // This opens the connection for the whole method; disposing the delete command
                    // does not close it, so the insert commands below run on it without opening it
                    // again.
                    deleteCmd.Connection.Open();
                    deleteCmd.ExecuteNonQuery();
                }

                foreach (ISecurityEntity se in whitelistEntities)
                {
                    using (SqlCommand cmd = new SqlCommand("INSERT INTO [ACL_WHITELIST_DEFAULT] ([id], [createdon], [createdby]) VALUES (@id, @createdon, @createdby)", conn))
                    {
                        cmd.Parameters.AddWithValue("@id", se.ID);
                        // Each row takes its own reading of the local clock, so rows from one save
                        // can carry slightly different times.
                        cmd.Parameters.AddWithValue("@createdon", System.DateTime.Now);
                        cmd.Parameters.AddWithValue("@createdby", userContext.UserId);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Returns every stored default id in reader order, or an empty list when none are stored.
        /// </summary>
        public List<int> GetDefaultWhitelistEntities()
        {
            List<int> ids = new List<int>();
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("SELECT * FROM [ACL_WHITELIST_DEFAULT]", conn))
                {
                    cmd.Connection.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ids.Add((int)reader["id"]);
                        }
                    }
                }
            }

            return ids;
        }

        /// <summary>
        /// Describes the three tables for the base class, each with an empty column list; only
        /// CASE_AUTHORISATION gets a post-verify hook, which adds its primary key when it is
        /// missing.
        /// </summary>
        protected override System.Collections.Generic.List<TableDescriptor> GetTableDescriptors()
        {
            System.Collections.Generic.List<TableDescriptor> tableDescriptors = new System.Collections.Generic.List<TableDescriptor>();

            // Case Authorisation
            TableDescriptor.PostTableVerifyHookMethod postCheck = new TableDescriptor.PostTableVerifyHookMethod(CreateCaseAuthorisationPrimaryKey);
            TableDescriptor attachmentTableDescriptor = new TableDescriptor(TABLE_NAME, CREATE_TABLE_SQL, new System.Collections.Generic.List<TableDescriptor.ColumnDescriptor>(), postCheck);

            tableDescriptors.Add(attachmentTableDescriptor);

            TableDescriptor aclMapTableDescriptor = new TableDescriptor(ACL_MAP_TABLE_NAME, CREATE_ACL_MAP_SQL, new System.Collections.Generic.List<TableDescriptor.ColumnDescriptor>(), null);

            tableDescriptors.Add(aclMapTableDescriptor);

            TableDescriptor defaultWhitelistTableDescriptor = new TableDescriptor(DEFAULT_WHITELIST_TABLE_NAME, CREATE_DEFAULT_WHITELIST_TABLE_NAME, new System.Collections.Generic.List<TableDescriptor.ColumnDescriptor>(), null);

            tableDescriptors.Add(defaultWhitelistTableDescriptor);
            return tableDescriptors;
        }

        /// <summary>
        /// Returns early when SqlUtil reports a primary key on CASE_AUTHORISATION, so repeated
        /// calls add the key at most once; otherwise ADD_PRIMARY_KEY_SQL runs, which SQL Server
        /// rejects if duplicate (caseid, userid) rows already exist.
        /// </summary>
        private void CreateCaseAuthorisationPrimaryKey()
        {
            //check if pk exists
            if (SqlUtil.VerifyPrimaryKeyExists(TABLE_NAME))
            {
                //exit early if the key is found
                return;
            }

            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                connection.Open();

                string commandString = ADD_PRIMARY_KEY_SQL;

                using (SqlCommand command = new SqlCommand(commandString, connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
