/*
 * Looks up the id of the user named 'Admin', initialising the shared ConnectionManager first if
 * needed. It returns the id from the first row read, or -1 when the query returns no rows.
 */
using System.Data.SqlClient;

using CMS.Business.Util;

namespace CMS.Business.Security
{
    internal class AdminUserLogonContextDataSession
    {

        public AdminUserLogonContextDataSession()
        {
        }

        public int GetAdminUserId()
        {
            if (!ConnectionManager.GetInstance().Initialised)
                ConnectionManager.GetInstance().Initialise();

            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {

                string query = "SELECT [id] FROM [users] WHERE [name]='Admin'";

                using (SqlCommand command = new SqlCommand(query, conn))
                {

                    conn.Open();

                    SqlDataReader reader = command.ExecuteReader();

                    // Returns on the first row, so only one id is ever read; the [id] column must
                    // hold an int for the cast to succeed.
                    while (reader.Read())
                        return (int)reader[0];
                }
            }
            return -1;
        }
    }
}
