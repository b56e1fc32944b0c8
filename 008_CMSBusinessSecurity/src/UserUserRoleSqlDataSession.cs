/*
 * Writes and reads rows of user_userrole, each pairing a user ID with a user role ID, through a
 * single shared instance created by the static initializer. Each method opens a new connection,
 * runs one parameterised statement and closes it, keeping no state between calls. Lookups return
 * the IDs on the other side of the link: an ArrayList of ints for a user's roles and a List of
 * ints for a role's users.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using CMS.Business.Util;

namespace CMS.Business.Security
{
    /// <summary>
    /// Sql implementation of datasession for the mapping between a user and a userrole.
    /// </summary>
    public class UserUserRoleSqlDataSession : IUserUserRoleDataSession
    {
        #region datasession

        /// <summary>
        /// Created once by the static initializer; with the constructor private, Instance is the
        /// only way to reach it.
        /// </summary>
        private static UserUserRoleSqlDataSession instance = new UserUserRoleSqlDataSession();

        private UserUserRoleSqlDataSession()
        {
        }

        public static UserUserRoleSqlDataSession Instance
        {
            get { return instance; }
        }

        #endregion

        // Create a new user-userrole 'link'
        public void Create(int userID, int userRoleID)
        {
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                // No check is made for an existing link before the insert.
                string insert = "INSERT INTO [user_userrole] ([userid], [userroleid]) VALUES (@userId, @userRoleId)";
                using (SqlCommand cmd = new SqlCommand(insert, conn))
                {
                    cmd.Parameters.AddWithValue("@userId", userID);
                    cmd.Parameters.AddWithValue("@userRoleId", userRoleID);
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    // Closes the connection explicitly; disposal at the end of the using block
                    // would also close it.
                    cmd.Connection.Close();
                }
            }
        }

        public void Delete(int userID, int userRoleID)
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    // Removes only the exact user and role pair; zero matching rows is not an
                    // error.
                    cmd.CommandText = "DELETE FROM [user_userrole] WHERE [userid]=@userId AND [userroleid]=@userRoleId";
                    cmd.Parameters.AddWithValue("@userId", userID);
                    cmd.Parameters.AddWithValue("@userRoleId", userRoleID);
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
            }
        }

        public void DeleteByUserID(int userID)
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    // Removes every role link of one user.
                    cmd.CommandText = "DELETE FROM [user_userrole] WHERE [userid]=@userId";
                    cmd.Parameters.AddWithValue("@userId", userID);
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
            }
        }

        public void DeleteByUserRoleID(int userRoleID)
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    // Removes every user link of one role.
                    cmd.CommandText = "DELETE FROM [user_userrole] WHERE [userroleid]=@userRoleId";
                    cmd.Parameters.AddWithValue("@userRoleId", userRoleID);
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
            }
        }

        // Get link info for all the user role ids that are linked to a user
        public ArrayList FindByUserID(int userID)
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    cmd.CommandText = "SELECT userroleid FROM [user_userrole] WHERE [userid]=@userId";
                    cmd.Parameters.AddWithValue("@userId", userID);
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    // Entries are boxed ints, so callers must cast each element back to int.
                    ArrayList roles = MakeUserRoleIDs(reader);
                    reader.Close();
                    cmd.Connection.Close();
                    return roles;
                }
            }
        }

        // Get link info for all the user ids that are linked to a user role
        public List<int> FindByUserRoleID(int userRoleID)
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Empty, conn))
                {
                    cmd.CommandText = "SELECT userid FROM [user_userrole] WHERE [userroleid]=@userRoleId";
                    cmd.Parameters.AddWithValue("@userRoleId", userRoleID);
                    cmd.Connection.Open();
                    var reader = cmd.ExecuteReader();
                    // An empty list when the role has no users.
                    var userIDs = MakeUserIDs(reader);
                    reader.Close();
                    cmd.Connection.Close();
                    return userIDs;
                }
            }
        }

        protected List<int> MakeUserIDs(SqlDataReader reader)
        {
            List<int> userIDs = new List<int>();
            while (reader.Read())
            {
                // The column name must match the one selected in FindByUserRoleID.
                userIDs.Add((int)reader["userid"]);
            }
            return userIDs;
        }

        protected ArrayList MakeUserRoleIDs(SqlDataReader reader)
        {
            ArrayList userroles = new ArrayList();
            while (reader.Read())
            {
                // The column name must match the one selected in FindByUserID.
                userroles.Add((int)reader["userroleid"]);
            }
            return userroles;
        }
    }
}
