/*
 * Serves user roles from one shared instance that keeps a concurrent dictionary keyed by role id,
 * filled from the userrole table when the instance is built. Create, Update and Delete run their
 * SQL command first and change the cache only after it returns, so a command that throws leaves
 * the cache as it was. FindByPrimaryKey checks the cache and queries the table only on a miss.
 * FindAll reads the cache alone. Role membership and the access-flag lookups query the database on
 * every call, and MakeUserRoles turns reader rows into role objects for both priming and lookups.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.Security.Data
{
    /// <summary>
    /// Data access for user roles, backed by an in-memory cache.
    /// </summary>
    public class UserRoleDataSession : IUserRoleDataSession
    {
        /// <summary>
        /// The field initializer builds the only instance when the type is initialized, so
        /// PrimeCache runs once, and an exception there surfaces as a TypeInitializationException.
        /// </summary>
        private static UserRoleDataSession instance = new UserRoleDataSession();
        /// <summary>
        /// Holds the objects themselves rather than copies, so a caller that changes a role
        /// returned by FindByPrimaryKey or FindAll also changes what the cache serves.
        /// </summary>
        private readonly ConcurrentDictionary<int, IUserRoleInfo> userRoleCache = new ConcurrentDictionary<int, IUserRoleInfo>();
        
        private UserRoleDataSession()
        {
            // Priming here is what lets FindAll answer without a query: it sees every row loaded
            // at construction plus later Creates and Updates made through this instance.
            PrimeCache();
        }

        public static UserRoleDataSession Instance
        {
            get { return instance; }
        }

        private void PrimeCache()
        {
            ArrayList userRoles = new ArrayList();
            
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand sqlCommand = new SqlCommand("SELECT * FROM [userrole]", connection))
                {
                    sqlCommand.Connection.Open();
                    SqlDataReader reader = sqlCommand.ExecuteReader();
                    // MakeUserRoles reads the reader to the end before it is closed, so every row
                    // is loaded before the connection goes away.
                    userRoles = MakeUserRoles(reader);
                    reader.Close();
                    sqlCommand.Connection.Close();
                }
            }

            foreach (UserRoleInfo userRoleInfo in userRoles)
            {
                // Assigning by key overwrites, so if two rows shared an id the later row would be
                // the one kept.
                userRoleCache[userRoleInfo.ID] = userRoleInfo;
            }
        }

        /// <summary>
        /// The passed object is changed in place (it gets its new ID) and is also the object placed
        /// in the cache; the reference itself is never replaced.
        /// </summary>
        public void Create(ref IUserRoleInfo userRoleInfo)
        {
            // generate a new id for the user role entry
            userRoleInfo.ID = UidGenerater.Instance.Next;

            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand sqlCommand = new SqlCommand(string.Empty, connection))
                {
                    sqlCommand.CommandText = "INSERT INTO [userrole] ([id], [name], [description], [unitcost]) " +
                                             "VALUES (@id, @name, @description, @unitcost)";
                    sqlCommand.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = userRoleInfo.ID;
                    sqlCommand.Parameters.Add("@name", System.Data.SqlDbType.NVarChar, 50).Value = userRoleInfo.Name;
                    sqlCommand.Parameters.Add("@description", System.Data.SqlDbType.NVarChar, 250).Value = userRoleInfo.Description;
                    sqlCommand.Parameters.Add("@unitcost", System.Data.SqlDbType.Int).Value = userRoleInfo.UnitCost;

                    sqlCommand.Connection.Open();
                    sqlCommand.ExecuteNonQuery();
                    sqlCommand.Connection.Close();

                    // Reached only after ExecuteNonQuery returns, so a failed insert never adds
                    // the role to the cache.
                    userRoleCache[userRoleInfo.ID] = userRoleInfo;
                }
            }
        }

        /// <summary>
        /// Name, description and unit cost are written to the table, and the whole object
        /// replaces the cached entry.
        /// </summary>
        public void Update(ref IUserRoleInfo userRoleInfo)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand sqlCommand = new SqlCommand(string.Empty, connection))
                {
                    sqlCommand.CommandText = "UPDATE [userrole] SET [name]=@name, [description] = @description, [unitcost] = @unitcost WHERE [id] = @id";
                    // AddWithValue infers the SQL type from the value, while the other parameters
                    // give their type and size explicitly.
                    sqlCommand.Parameters.AddWithValue("@name", userRoleInfo.Name);
                    sqlCommand.Parameters.Add("@description", System.Data.SqlDbType.NVarChar, 250).Value = userRoleInfo.Description;
                    sqlCommand.Parameters.Add("@unitcost", System.Data.SqlDbType.Int).Value = userRoleInfo.UnitCost;
                    sqlCommand.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = userRoleInfo.ID;

                    sqlCommand.Connection.Open();
                    sqlCommand.ExecuteNonQuery();
                    sqlCommand.Connection.Close();

                    // Replaces the cached entry with the caller's object, so later lookups return
                    // this same instance.
                    userRoleCache[userRoleInfo.ID] = userRoleInfo;
                }
            }
        }

        public void Delete(int userRoleID)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand sqlCommand = new SqlCommand(string.Empty, connection))
                {
                    sqlCommand.CommandText = "DELETE FROM [userrole] WHERE [id]=@id";
                    sqlCommand.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = userRoleID;

                    sqlCommand.Connection.Open();
                    sqlCommand.ExecuteNonQuery();
                    sqlCommand.Connection.Close();

                    IUserRoleInfo value;
                    // TryRemove returns false and does nothing when the id is not cached, so
                    // deleting a role that was never cached does not throw.
                    userRoleCache.TryRemove(userRoleID, out value);
                }
            }
        }

        /// <summary>
        /// Membership is not cached; each call queries the join table and returns an empty list
        /// when the role has no users.
        /// </summary>
        public List<int> GetUsersForRole(int userRoleId)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand sqlCommand = new SqlCommand("SELECT [userid] FROM [user_userrole] WHERE [userroleid]=@roleId", connection))
                {
                    sqlCommand.Parameters.Add("@roleId", System.Data.SqlDbType.Int).Value = userRoleId;

                    sqlCommand.Connection.Open();
                    SqlDataReader reader = sqlCommand.ExecuteReader();
                    List<int> identifiers = new List<int>();
                    while (reader.Read())
                    {
                        // The cast expects a non-null int column; a NULL userid comes back as
                        // DBNull and the cast throws InvalidCastException.
                        identifiers.Add((int)reader["userid"]);
                    }

                    reader.Close();
                    sqlCommand.Connection.Close();
                    return identifiers;
                }
            }
        }

        public UserRoleInfo FindByPrimaryKey(int userRoleID)
        {
            if (userRoleCache.ContainsKey(userRoleID))
            {
                // On a cache hit no query runs; the as-cast gives null if the cached object is
                // some other IUserRoleInfo implementation, for example one passed to Create.
                return userRoleCache[userRoleID] as UserRoleInfo;
            }
            else
            {
                ArrayList userRoles = new ArrayList();
            
                using (SqlConnection connection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand sqlCommand = new SqlCommand(string.Empty, connection))
                    {
                        // Cache miss: loads just this id from the table so that the entry can be
                        // served from the cache afterwards.
                        sqlCommand.CommandText = "SELECT * FROM [userrole] WHERE [id]=@id";
                        sqlCommand.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = userRoleID;

                        sqlCommand.Connection.Open();
                        SqlDataReader reader = sqlCommand.ExecuteReader();
                        userRoles = MakeUserRoles(reader);
                        reader.Close();
                        sqlCommand.Connection.Close();
                    }
                }

                foreach (UserRoleInfo userRoleInfo in userRoles)
                {
                    // If the query returned no rows, nothing is cached here, and the check below
                    // then yields null.
                    userRoleCache[userRoleInfo.ID] = userRoleInfo;
                }
            }

            // Example: for id 7, absent from both the cache and the table, the query returns zero
            // rows, nothing is added to the cache, and null is returned.
            return userRoleCache.ContainsKey(userRoleID) ? userRoleCache[userRoleID] as UserRoleInfo : null;
        }

        public ArrayList FindAll()
        {
            ArrayList userRoles = new ArrayList();

            // Copies the current cache values into a new list. The order follows dictionary
            // enumeration and is not sorted by id, and rows added to the table by others after
            // priming do not appear.
            foreach (IUserRoleInfo userRoleInfo in userRoleCache.Values)
            {
                userRoles.Add(userRoleInfo);
            }

            return userRoles;
        }

        /// <summary>
        /// Returns the ids of users whose createaccess bit is set. This method and the two after it
        /// are not part of IUserRoleDataSession, so callers need the concrete class.
        /// </summary>
        public List<int> GetUserIdsWithCreateAccess()
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand sqlCommand = new SqlCommand("SELECT [id] from [users] where [createaccess] = @create", connection))
                {
                    sqlCommand.Parameters.Add(new SqlParameter("@create", System.Data.SqlDbType.Bit)).Value = true;

                    sqlCommand.Connection.Open();
                    List<int> list = new List<int>();
                    SqlDataReader reader = sqlCommand.ExecuteReader();
                        
                    while (reader.Read())
                    {
                        // Column zero is the selected id, read as int for each matching row.
                        list.Add((int) reader[0]);
                    }

                    reader.Close();
                    sqlCommand.Connection.Close();
                    return list;
                }
            }
        }


        public List<int> GetUserIdsWithModifyAccess()
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand sqlCommand = new SqlCommand("SELECT [id] from [users] where [modifyaccess] = @create", connection))
                {
                    sqlCommand.Parameters.Add(new SqlParameter("@create", System.Data.SqlDbType.Bit)).Value = true;

                    sqlCommand.Connection.Open();
                    SqlDataReader reader = sqlCommand.ExecuteReader();
                    List<int> list = new List<int>();
                        
                    while (reader.Read())
                    {
                        list.Add((int) reader[0]);
                    }

                    reader.Close();
                    sqlCommand.Connection.Close();
                    return list;
                }
            }
        }


        /// <summary>
        /// Same pattern again, filtering on the deleteaccess bit.
        /// </summary>
        public List<int> GetUserIdsWithDeleteAccess()
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                using (SqlCommand sqlCommand = new SqlCommand("SELECT [id] from [users] where [deleteaccess] = @create", connection))
                {
                    sqlCommand.Parameters.Add(new SqlParameter("@create", System.Data.SqlDbType.Bit)).Value = true;

                    sqlCommand.Connection.Open();
                    SqlDataReader reader = sqlCommand.ExecuteReader();
                    List<int> list = new List<int>();

                    while (reader.Read())
                    {
                        list.Add((int) reader[0]);
                    }

                    reader.Close();
                    sqlCommand.Connection.Close();
                    return list;
                }
            }
        }

        /// <summary>
        ///     Helper method to create user role objects from returned query data
        /// </summary>
        /// <param name="reader">SqlDataReader to read data from</param>
        /// <returns>ArrayList of zero or more user role info objects</returns>
        protected ArrayList MakeUserRoles(SqlDataReader reader)
        {
            // Zero rows give an empty list. Any NULL in id, name, description or unitcost makes
            // its cast throw, so one such row fails the whole load.
            ArrayList roles = new ArrayList();

            while (reader.Read())
            {
                roles.Add(
                    new UserRoleInfo(
                        (int) reader["id"],
                        (string) reader["name"],
                        (string) reader["description"],
                        (int) reader["unitcost"]));
            }

            return roles;
        }
    }
}
