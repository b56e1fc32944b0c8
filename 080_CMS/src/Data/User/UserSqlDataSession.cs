/*
 * Maps the SQL Server users table to UserInfo objects and keeps its schema current.
 * GetTableDescriptors returns to the base tier the columns to add, each with its ALTER statement,
 * and attaches hooks that hash legacy plaintext passwords and stamp a default timezone. It also
 * records whether a department column exists, which MakeUsers reads, so lookups made before it
 * runs return empty department names. Create, Update, Delete and the Find methods each open their
 * own connection, run one parameterised statement and wrap any failure in the matching Create,
 * Update, Delete or Find exception. ValidateDatabase checks for the Template Administrator role
 * and, when it is missing, runs a batch that adds it and links users to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Exceptions;

namespace CMS.Data.User
{
    public class UserSqlDataSession : ASqlDataTier, IUserDataSession
    {
        /// <summary>
        /// Set to true only by PrecedentRolePreUpgrade, when no role named Template Administrator
        /// exists, and never reset to false. ValidatePrecedentRole reads it to decide whether to
        /// run the upgrade batch.
        /// </summary>
        private bool precedentRoleUpdateRequired = false;
        /// <summary>
        /// Stays false until GetTableDescriptors has run. While false, MakeUsers skips the
        /// department column and fills DepartmentName with an empty string.
        /// </summary>
        private bool departmentColumnExists = false;

        public UserSqlDataSession() { }

        /// <summary>
        /// Each ColumnDescriptor pairs a column name with the ALTER TABLE statement that adds it,
        /// and optionally a delegate passed as its hook argument. Besides building the descriptor
        /// list, this method has two side effects on every call: it prepares the userlicense column
        /// and refreshes departmentColumnExists.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            List<TableDescriptor.ColumnDescriptor> columnDescriptors = new List<TableDescriptor.ColumnDescriptor>();
            columnDescriptors.Add(new TableDescriptor.ColumnDescriptor("initials", "ALTER TABLE users ADD initials [NVarChar](10) NOT NULL DEFAULT('')", "2008.3.1.3"));
            columnDescriptors.Add(new TableDescriptor.ColumnDescriptor("active", "ALTER TABLE users ADD active bit NOT NULL DEFAULT(1)", "2009.5"));
            // Wraps ConvertFromUnhashedPasswords so it is attached to the hashedpassword column
            // descriptor below.
            TableDescriptor.ColumnDescriptor._PostColumnCreateHook convert_old_pwords = new TableDescriptor.ColumnDescriptor._PostColumnCreateHook(ConvertFromUnhashedPasswords);
            columnDescriptors.Add(new TableDescriptor.ColumnDescriptor("hashedpassword", "ALTER TABLE users ADD hashedpassword [NVarChar](64) NOT NULL DEFAULT('')", "2009.6", null, convert_old_pwords));
            columnDescriptors.Add(new TableDescriptor.ColumnDescriptor("workphonenumber", "ALTER TABLE users ADD workphonenumber [NVarChar](50) NOT NULL DEFAULT('')", "2010.2"));
            // Wraps SetDefaultTimezoneInformation as the hook for the timezone column descriptor.
            TableDescriptor.ColumnDescriptor._PostColumnCreateHook set_timezone = new TableDescriptor.ColumnDescriptor._PostColumnCreateHook(SetDefaultTimezoneInformation);
            columnDescriptors.Add(new TableDescriptor.ColumnDescriptor("timezone", "ALTER TABLE users ADD timezone [NVarChar](3000) NOT NULL DEFAULT('')", "2010.2", null, set_timezone));
            // The NEWSEQUENTIALID() default gives each existing row its own GUID when the column
            // is added, so no row is left without a securityguid value.
            columnDescriptors.Add(new TableDescriptor.ColumnDescriptor("securityguid", "ALTER TABLE users ADD securityguid UniqueIdentifier NOT NULL DEFAULT(NEWSEQUENTIALID())", "2020.8"));
            columnDescriptors.Add(new TableDescriptor.ColumnDescriptor("emailId", "ALTER TABLE users ADD emailID NVarChar(MAX) NOT NULL DEFAULT('')", "2021.7"));

            TableDescriptor userTable = new TableDescriptor("users", string.Empty, columnDescriptors);

            // Despite the method name, the column is not dropped here. Its contents are cleared
            // and an empty-string default is ensured.
            DropUserLicenseColumnIfExists();

            List<TableDescriptor> tableDescriptors = new List<TableDescriptor>();
            tableDescriptors.Add(userTable);

            // Checked on every call, so a department column added outside this class is picked up
            // the next time descriptors are built.
            departmentColumnExists = SqlUtil.VerifyColumnExists("users", "department");

            return tableDescriptors;
        }

        private void DropUserLicenseColumnIfExists()
        {
            if (SqlUtil.VerifyColumnExists("users", "userlicense"))
            {
                SqlUtil.ClearColumnContents("users", "userlicense");
                // The guard checks both the named constraint and system-generated names starting
                // DF__USERS__userlicen, so a default is never added twice; SQL Server allows only
                // one default per column. With the default in place, inserts that omit
                // userlicense, such as the one in Create, store an empty string there.
                SqlUtil.ExecuteAlter("if not exists(select 1 from sys.default_constraints where name = 'dfUserlicense' or name like 'DF__USERS__userlicen%') begin " +
                                        "ALTER TABLE USERS " +
                                            "    ADD CONSTRAINT dfUserlicense " +
                                            "    DEFAULT '' " +
                                            "    FOR userLicense end");
            }
        }

        /// <summary>
        /// Works in two passes on one connection. It first reads every id and plaintext password
        /// into a dictionary and closes the reader, because a connection cannot run another command
        /// while a reader is still open on it. It then hashes and writes each password. The old
        /// userpassword column is removed only if every row converted and its default constraint
        /// could be found.
        /// </summary>
        private void ConvertFromUnhashedPasswords()
        {
            bool conversionSucceeded = true;
            Dictionary<int, string> IdPassword = new Dictionary<int, string>();
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                connection.Open();

                using (SqlCommand cmd = new SqlCommand("SELECT [id], [userpassword] FROM [users]", connection))
                {
                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        int id = (int)reader["id"];
                        string password = (string)reader["userpassword"];

                        // An empty password is still recorded, so that user also gets a hashed
                        // value and does not block removal of the old column.
                        if (string.IsNullOrEmpty(password))
                        {
                            IdPassword.Add(id, string.Empty);
                        }
                        else
                        {
                            IdPassword.Add(id, password);
                        }
                    }

                    reader.Close();
                }

                using (SqlCommand cmd = new SqlCommand(null, connection))
                {
                    cmd.CommandText = "UPDATE [users] SET [hashedpassword]=@hashedpassword WHERE id=@id";

                    // The two parameters are created once with placeholder values and overwritten
                    // by index inside the loop. Index 0 is @hashedpassword and index 1 is @id, so
                    // the order of these Add calls matters.
                    cmd.Parameters.Add("@hashedpassword", SqlDbType.NVarChar, 64).Value = string.Empty;
                    cmd.Parameters.Add("@id", SqlDbType.Int).Value = 0;

                    foreach (int id in IdPassword.Keys)
                    {
                        // Each user is converted in its own try block, so one failure does not
                        // stop the rest. It does clear conversionSucceeded, which keeps the old
                        // column in place.
                        try
                        {
                            string pwd = IdPassword[id];
                            // Each user's hash is salted with a freshly generated Guid.
                            string hash = PasswordAuthenticationUtil.ComputeSaltedHash(pwd, Guid.NewGuid());

                            cmd.Parameters[0].Value = hash;
                            cmd.Parameters[1].Value = id;

                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            conversionSucceeded = false;
                            CMSLogger.Logger.Error("Failed to convert userpassword to hashedpassword for id=" + id, ex);
                        }
                    }
                }

                //delete the old userpassword column only if all passwords were migrated successfully
                if (conversionSucceeded)
                {
                    string constraintName = "";

                    // Lists each column of users that has a default object of type D, together
                    // with that constraint's name. The loop below looks for userpassword's
                    // constraint, because SQL Server refuses to drop a column while a default
                    // constraint is bound to it.
                    string find_def_sql = "select col.name, col.column_id, col.default_object_id, OBJECTPROPERTY(col.default_object_id, N'IsDefaultCnst') as is_defcnst, dobj.name as def_name "
                                    + "from sys.columns col "
                                    + "left outer join sys.objects dobj on dobj.object_id = col.default_object_id and dobj.type = 'D' "
                                    + "where col.object_id = object_id(N'users') "
                                    + "and dobj.name is not null";

                    using (SqlCommand cmd = new SqlCommand(find_def_sql, connection))
                    {
                        SqlDataReader reader = cmd.ExecuteReader();

                        while (reader.Read())
                        {
                            string columnName = (string)reader["name"];

                            if (columnName.Equals("userpassword"))
                            {
                                constraintName = (string)reader["def_name"];
                                break;
                            }
                        }

                        reader.Close();
                    }

                    using (SqlCommand cmd = new SqlCommand("ALTER TABLE users DROP COLUMN userpassword", connection))
                    {                             
                        // delete userpassword column (and constraint) if required
                        try
                        {
                            // When no default constraint was found, the column is not dropped at
                            // all; conversionSucceeded is set to false and an error is logged.
                            if (string.IsNullOrEmpty(constraintName))
                            {
                                conversionSucceeded = false;
                                CMSLogger.Logger.Error("Failed to drop userpassword column from users table as constraint on column could not be identified.");
                            }
                            else
                            {
                                // Doubling any closing bracket keeps the constraint name inside
                                // the [ ] quoting. For example, a]b becomes [a]]b].
                                string drop_cnst_sql = "ALTER TABLE users DROP [" + constraintName.Replace("]", "]]") + "];";

                                using (SqlCommand cmd2 = new SqlCommand(drop_cnst_sql, connection))
                                {
                                    cmd2.ExecuteNonQuery();
                                }

                                // Runs only after the constraint drop above has succeeded; if that
                                // drop throws, the catch below logs the error and the column
                                // stays.
                                cmd.ExecuteNonQuery();
                            }
                        }
                        catch (Exception ex)
                        {
                            conversionSucceeded = false;
                            CMSLogger.Logger.Error("Failed to drop userpassword column from users table.", ex);
                        }
                    }
                }
                else
                {
                    // Reached when at least one password failed to convert; the plaintext column
                    // is left untouched.
                    CMSLogger.Logger.Warn("Did not drop userpassword column from users table as not all passwords were migrated successfully.");
                }

                connection.Close();
            }
        }

        /// <summary>
        /// The UPDATE has no WHERE clause, so every existing row receives the server's local time
        /// zone in serialized form. A failure is logged and swallowed, leaving the column's
        /// empty-string default, which MakeUsers in turn reads as the local zone.
        /// </summary>
        private void SetDefaultTimezoneInformation()
        {
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                connection.Open();

                using (SqlCommand cmd = new SqlCommand(null, connection))
                {
                    cmd.CommandText = "UPDATE [users] SET [timezone]=@timezone";
                    cmd.Parameters.Add("@timezone", SqlDbType.NVarChar, 3000).Value = string.Empty;

                    try
                    {
                        cmd.Parameters[0].Value = TimeZoneInfo.Local.ToSerializedString();
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error("Failed to insert timezone for users", ex);
                    }
                }

                connection.Close();
            }
        }

        /// <summary>
        /// Returns false without writing when the name is already taken. Otherwise it overwrites
        /// userInfo.ID with a new generated ID, hashes the password when needed, and inserts the
        /// row. Access flags are fixed here regardless of userInfo: create, modify and delete are
        /// false, confidential read is true, and active is true. Any exception, including one from
        /// FindByName, is logged and rethrown as a CreateException carrying the full exception
        /// text.
        /// </summary>
        public bool Create(ref IUserInfo userInfo)
        {
            IUserInfo id = FindByName(userInfo.Name);
            // A match counts as a duplicate only when its ID differs from UserInfo.EmptyUser.ID; a
            // null result or a match with the empty user's ID lets creation go ahead.
            if ((null != id) && (id.ID != UserInfo.EmptyUser.ID))
            {
                CMSLogger.Logger.Warn(string.Format("The User '{0}' already exists", userInfo.Name));
                return false;
            }

            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, connection))
                    {
                        CMSLogger.Logger.Debug(string.Format("Creating the User {0}:{1}", userInfo.ID, userInfo.Name));

                        // The new ID and the hashed password are written into the caller's object
                        // through the ref before the INSERT runs, so the caller sees both even if
                        // the insert then fails. The debug line above logs the ID from before this
                        // assignment.
                        userInfo.ID = UidGenerater.Instance.Next;
                        // If the password is not hashed it needs to be hashed first
                        if (!userInfo.PasswordHashed)
                        {
                            // The salt is the user's SecurityGuid, the same value stored in the
                            // securityguid column by this insert.
                            userInfo.Password = PasswordAuthenticationUtil.ComputeSaltedHash(userInfo.Password, userInfo.SecurityGuid);
                        }

                        cmd.CommandText = @"INSERT INTO [users] " +
                            " ([id], [name], [hashedpassword], [friendlyname], [createaccess], [modifyaccess], [deleteaccess], [confidentialreadaccess], [email], [initials], [active], [workphonenumber], [timezone], [securityguid], [emailID])" +
                            " VALUES (@id, @name, @hashedpassword, @friendlyname, @createaccess, @modifyaccess, @deleteaccess, @confidentialreadaccess, @email, @initials, @active, @workphonenumber, @timezone, @uniqueid, @emailID)";

                        cmd.Parameters.Add("@id", SqlDbType.Int).Value = userInfo.ID;
                        cmd.Parameters.Add("@name", SqlDbType.NVarChar, 50).Value = userInfo.Name;
                        cmd.Parameters.Add("@hashedpassword", SqlDbType.NVarChar, 64).Value = userInfo.Password;
                        cmd.Parameters.Add("@friendlyname", SqlDbType.NVarChar, 50).Value = userInfo.FriendlyName;
                        cmd.Parameters.Add("@createaccess", SqlDbType.Bit).Value = false;
                        cmd.Parameters.Add("@modifyaccess", SqlDbType.Bit).Value = false;
                        cmd.Parameters.Add("@deleteaccess", SqlDbType.Bit).Value = false;
                        cmd.Parameters.Add("@confidentialreadaccess", SqlDbType.Bit).Value = true;
                        cmd.Parameters.Add("@email", SqlDbType.NVarChar, 50).Value = userInfo.Email;
                        cmd.Parameters.Add("@initials", SqlDbType.NVarChar, 10).Value = userInfo.Initials;
                        cmd.Parameters.Add("@active", SqlDbType.Bit).Value = true;
                        cmd.Parameters.Add("@workphonenumber", SqlDbType.NVarChar, 50).Value = userInfo.WorkPhoneNumber;
                        cmd.Parameters.Add("@timezone", SqlDbType.NVarChar, 3000).Value = userInfo.Timezone.ToSerializedString();
                        cmd.Parameters.Add("@uniqueid", SqlDbType.UniqueIdentifier).Value = userInfo.SecurityGuid;
                        // A null EmailID is stored as an empty string, because the emailID column
                        // was added as NOT NULL.
                        cmd.Parameters.Add("@emailID", SqlDbType.NVarChar).Value = userInfo.EmailID ?? String.Empty;

                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Error creating the User " + userInfo.Name, ex);
                throw new CreateException("Failed to create the User due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Deletes by id without checking the affected row count, so an id with no row completes
        /// silently. Failures are rethrown as DeleteException.
        /// </summary>
        public void Delete(int userID)
        {
            try 
            {
                CMSLogger.Logger.Debug(string.Format("Deleting User {0}", userID));

                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    string sqlDelete = "DELETE FROM [users] WHERE [id]=@id";
                    using (SqlCommand cmd = new SqlCommand(sqlDelete, connection))
                    {
                        cmd.Parameters.Add("@id", SqlDbType.Int).Value = userID;
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                        CMSLogger.Logger.Debug("User Deleted");
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Deleting the User " + userID, ex);
                throw new DeleteException("Failed to delete the user " + userID + " due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Null input is rejected with an UpdateException before any database work. Password is
        /// written exactly as supplied, with no hashing as Create does, so it must already be the
        /// stored hash. confidentialreadaccess is forced to true, and the create, modify and delete
        /// access columns are not touched. An ID with no matching row updates nothing and raises no
        /// error.
        /// </summary>
        public void Update(IUserInfo userInfo)
        {
            if (userInfo == null)
            {
                throw new UpdateException("A valid user must be supplied.");
            }

            try
            {
                CMSLogger.Logger.Debug(string.Format("Updating User {0}", userInfo.ID));

                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, connection))
                    {
                        cmd.CommandText = @"UPDATE users SET [hashedpassword]=@hashedpassword, [friendlyname]=@friendlyname, [confidentialreadaccess]=@confidentialreadaccess, [email]=@email, [initials]=@initials, [active]=@active, [name]=@name, [workphonenumber]=@workphonenumber, [timezone]=@timezone, [securityguid]=@uniqueid, [emailID]=@emailID WHERE [id]=@id";

                        cmd.Parameters.Add("@hashedpassword", SqlDbType.NVarChar, 64).Value = userInfo.Password;
                        cmd.Parameters.Add("@friendlyname", SqlDbType.NVarChar, 50).Value = userInfo.FriendlyName;
                        cmd.Parameters.Add("@confidentialreadaccess", SqlDbType.Bit).Value = true;
                        cmd.Parameters.Add("@email", SqlDbType.NVarChar, 50).Value = userInfo.Email;
                        cmd.Parameters.Add("@initials", SqlDbType.NVarChar, 10).Value = userInfo.Initials;
                        cmd.Parameters.Add("@active", SqlDbType.Bit).Value = userInfo.Active;
                        cmd.Parameters.Add("@id", SqlDbType.Int).Value = userInfo.ID;
                        cmd.Parameters.Add("@name", SqlDbType.NVarChar, 50).Value = userInfo.Name;
                        cmd.Parameters.Add("@workphonenumber", SqlDbType.NVarChar, 50).Value = userInfo.WorkPhoneNumber;
                        cmd.Parameters.Add("@timezone", SqlDbType.NVarChar, 3000).Value = userInfo.Timezone.ToSerializedString();
                        cmd.Parameters.Add("@uniqueid", SqlDbType.UniqueIdentifier).Value = userInfo.SecurityGuid;
                        cmd.Parameters.Add("@emailID", SqlDbType.NVarChar).Value = userInfo.EmailID ?? String.Empty;

                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Error updating the User " + userInfo.ID.ToString(), ex);
                throw new UpdateException("Failed to update the user " + userInfo.ID.ToString() + " due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Like FindByEmailID and FindByName, returns the first mapped row, or null when the query
        /// matches nothing.
        /// </summary>
        public IUserInfo FindByPrimaryKey(int id)
        {
            try
            {
                CMSLogger.Logger.Debug(string.Format("Finding User {0}", id));

                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    string sqlFind = "SELECT * FROM [users] WHERE [id]=@id";
                    using (SqlCommand cmd = new SqlCommand(sqlFind, connection))
                    {
                        cmd.Parameters.Add("@id", SqlDbType.Int).Value = id;
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        ArrayList users = MakeUsers(reader);
                        reader.Close();
                        cmd.Connection.Close();
                        return (users.Count == 0) ? null : (users[0] as IUserInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Querying for user information for " + id.ToString(), ex);
                throw new FindException("Failed to find the User " + id.ToString() + " due to: " + ex.ToString());
            }
        }

        public IUserInfo FindByEmailID(string emailID)
        {
            try
            {
                CMSLogger.Logger.Debug(string.Format("Finding User - EmailID'{0}'", emailID));

                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand("SELECT * FROM [users] WHERE [emailID]=@emailID", connection))
                    {
                        // No size is given, so the parameter length follows the value, matching
                        // the NVarChar(MAX) emailID column.
                        cmd.Parameters.Add("@emailID", SqlDbType.NVarChar).Value = emailID;
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        ArrayList users = MakeUsers(reader);
                        reader.Close();
                        cmd.Connection.Close();
                        return (users.Count == 0) ? null : (users[0] as IUserInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Querying for User information for emailID " + emailID, ex);
                throw new FindException("Failed to find the User " + emailID + " due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Create calls this to detect duplicate names before inserting.
        /// </summary>
        public IUserInfo FindByName(string name)
        {
            try
            {
                CMSLogger.Logger.Debug(string.Format("Finding User '{0}'", name));

                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand("SELECT * FROM [users] WHERE [name]=@name", connection))
                    {
                        cmd.Parameters.Add("@name", SqlDbType.NVarChar, 50).Value = name;
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        ArrayList users = MakeUsers(reader);
                        reader.Close();
                        cmd.Connection.Close();
                        return (users.Count == 0) ? null : (users[0] as IUserInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Querying for User information for " + name, ex);
                throw new FindException("Failed to find the User " + name + " due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns an empty list, not null, when the table has no rows.
        /// </summary>
        public ArrayList FindAll()
        {
            try
            {
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand("SELECT * FROM [users]", connection))
                    {
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        ArrayList users = MakeUsers(reader);
                        reader.Close();
                        cmd.Connection.Close();
                        CMSLogger.Logger.Debug(string.Format("{0} Users found", users.Count));
                        return users;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Querying for All User information", ex);
                throw new FindException("Failed to find all users due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Reads the reader to its end and builds one UserInfo per row. A missing or unparsable
        /// timezone falls back to the server's local zone, with parse errors logged rather than
        /// thrown. When debug logging is on, the elapsed time is logged from the tick difference;
        /// for example, 5,000,000 ticks becomes a TimeSpan of 0.5 seconds.
        /// </summary>
        protected ArrayList MakeUsers(SqlDataReader reader)
        {
            long startTime = DateTime.Now.Ticks;

            ArrayList users = new ArrayList();

            while (reader.Read())
            {
                //Attempt to get the users timezone
                TimeZoneInfo userTimeZone = TimeZoneInfo.Local;
                try
                {
                    string serializedTime = (string)reader["timezone"];
                    if (!string.IsNullOrEmpty(serializedTime))
                    {
                        userTimeZone = TimeZoneInfo.FromSerializedString(serializedTime);
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);

                }

                var userInfo = new UserInfo(
                       (int)reader["id"],
                       (string)reader["name"],
                       (string)reader["hashedpassword"],
                       (string)reader["friendlyname"],
                       (string)reader["email"],
                       (string)reader["workphonenumber"],
                       userTimeZone,
                       (string)reader["initials"],
                       (bool)reader["active"]
                    );
                    userInfo.EmailID = (string)reader["emailid"];

                userInfo.SecurityGuid = (System.Guid)reader["securityguid"];

                // Reading department when the column is absent would throw, so the flag set by
                // GetTableDescriptors guards the read.
                if (departmentColumnExists) userInfo.DepartmentName =  ((string)reader["department"]); else userInfo.DepartmentName = string.Empty;

                users.Add(userInfo);
            }

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("Converted ");
                builder.Append(users.Count);
                builder.Append(" user objects in ");
                builder.Append(new TimeSpan(DateTime.Now.Ticks - startTime));
                CMSLogger.Logger.Debug(builder.ToString());
            }

            return users;
        }

        /// <summary>
        /// Currently the only check is the precedent role; its result is returned unchanged.
        /// </summary>
        public bool ValidateDatabase()
        {
            bool precedentRoleOk = ValidatePrecedentRole();
            if (!precedentRoleOk)
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Runs the pre-check first, since that check sets precedentRoleUpdateRequired. It returns
        /// false if either the check or the upgrade batch fails, and true when no upgrade is
        /// needed.
        /// </summary>
        private bool ValidatePrecedentRole()
        {
            bool ok = PrecedentRolePreUpgrade();
            if (!ok)
            {
                return false;
            }
            if (precedentRoleUpdateRequired)
            {
                CMSLogger.Logger.Info("Precedent Role Upgrade is required");
                bool running = RunPrecedentRoleUpgrade();
                if (!running)
                {
                    return false;
                }
            }
            else
            {
                CMSLogger.Logger.Info("Precedent Role Upgrade is not required");
            }
            return true;
        }

        /// <summary>
        /// Counts rows in userrole named Template Administrator and sets
        /// precedentRoleUpdateRequired when there are none. Returns false on any exception. The
        /// finally block disposes the command and closes the connection on every path.
        /// </summary>
        private bool PrecedentRolePreUpgrade()
        {
            SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection();
            SqlCommand cmd = new SqlCommand();
            SqlDataReader reader = null;
            // If connection is null, exception should have been thrown.
            // This would only happen is ConnectionManager is not updated
            // to throw exception, or if MakeSqlConnection is overridden.
            if (connection == null)
            {
                CMSLogger.Logger.Warn("Unable to get an SQL connection. Unable to upgrade database");
            }
            int count = 0;
            try
            {
                connection.Open();
                cmd = connection.CreateCommand();
                cmd.CommandText = "select * from userrole where name = 'Template Administrator'";
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    count++;
                }
                if (count == 0)
                {
                    this.precedentRoleUpdateRequired = true;
                }
            }
            catch (SqlException ex)
            {
                CMSLogger.Logger.Error("PrecedentRolePreUpgrade script failure", ex);
                return false;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("PrecedentRolePreUpgrade script failure", ex);
                return false;
            }
            finally
            {
                cmd.Dispose();
                connection.Close();
            }

            return true;
        }

        private bool RunPrecedentRoleUpgrade()
        {
            CMSLogger.Logger.Info("Running Precedent Role Upgrade");

            SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection();
            SqlCommand dbCommand = new SqlCommand();
            // If connection is null, exception should have been thrown.
            // This would only happen is ConnectionManager is not updated
            // to throw exception, or if MakeSqlConnection is overridden.
            if (connection == null)
            {
                CMSLogger.Logger.Warn("Unable to get an SQL connection. Unable to upgrade database");
            }
            try
            {
                connection.Open();
                dbCommand = connection.CreateCommand();
                // The new ID comes from the same UidGenerater that Create uses for user IDs and
                // reaches the batch through @newroleid.
                int role_id = CMS.Business.Util.UidGenerater.Instance.Next; ;
                StringBuilder sb = new StringBuilder();

                sb.Append("DECLARE @userid INT ");
                sb.Append("DECLARE @roleid INT ");
                sb.Append("SET @roleid = @newroleid");
                sb.Append(" IF NOT EXISTS ");
                sb.Append("( ");
                sb.Append("SELECT USERROLE.name FROM USERROLE ");
                sb.Append("WHERE USERROLE.name = 'Template Administrator' ");
                sb.Append(") ");
                sb.Append("INSERT INTO USERROLE ");
                sb.Append("VALUES (@roleid, 'Template Administrator', 'A template administrator', 0) ");
                sb.Append("DECLARE C_Insert_Precedent_Role  CURSOR ");
                sb.Append("FOR (SELECT id FROM USERS) ");
                sb.Append("OPEN C_Insert_Precedent_Role ");
                sb.Append("FETCH NEXT FROM C_Insert_Precedent_Role ");
                sb.Append("INTO @userid ");
                // In T-SQL, a fetch status of -1 means the cursor is exhausted and ends the loop,
                // while -2 marks a row that has vanished since the cursor opened and is skipped.
                sb.Append("WHILE (@@FETCH_STATUS <> -1) ");
                sb.Append("BEGIN ");
                sb.Append("IF (@@FETCH_STATUS <> -2) ");
                sb.Append("IF NOT EXISTS ");
                sb.Append("(SELECT userid FROM USER_USERROLE ");
                sb.Append("WHERE userid = @userid ");
                sb.Append("AND userroleid = @roleid) ");
                sb.Append("INSERT INTO USER_USERROLE ");
                sb.Append("VALUES(@userid, @roleid) ");
                sb.Append("FETCH NEXT FROM C_Insert_Precedent_Role ");
                sb.Append("INTO @userid ");
                sb.Append("END ");
                sb.Append("CLOSE C_Insert_Precedent_Role ");
                sb.Append("DEALLOCATE  C_Insert_Precedent_Role ");

                dbCommand.CommandText = sb.ToString();
                dbCommand.Parameters.Add("@newroleid", SqlDbType.Int).Value = role_id;
                dbCommand.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                CMSLogger.Logger.Error("RunPrecedentRoleUpgrade script failure", ex);
                return false;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("RunPrecedentRoleUpgrade script failure", ex);
                return false;
            }
            finally
            {
                dbCommand.Dispose();
                connection.Close();
            }
            
            return true;
        }
    }
}
