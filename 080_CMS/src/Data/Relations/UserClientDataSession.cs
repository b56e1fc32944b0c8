/*
 * Stores and reads pairs of user id and client id in user_client, one row per link. Unlike the
 * case links, rows come back as UserClientRelationInfo holding the bare client id and are not
 * checked against any client record. Only FindClientDescriptorsForUserID goes to
 * ClientMgmtSession, and it asks for all of the ids in one call. All statements run through
 * Execute and Query, which open a new connection for each call and bind only the ids passed as
 * non-null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Relations;
using CMS.Business.Util;

namespace CMS.Data.Relations
{
    /// <summary>
    /// The user-to-client links ("my clients") in the table user_client, created on first use when
    /// it is missing.
    /// </summary>
    public class UserClientDataSession : ASqlDataTier, IUserClientDataSession
    {
        private static UserClientDataSession instance;

        /// <summary>
        /// Created lazily on first access and then shared by all callers.
        /// </summary>
        public static UserClientDataSession Instance
        {
            get { return instance ?? (instance = new UserClientDataSession()); }
        }

        protected override List<TableDescriptor> GetTableDescriptors()
        {
            // The composite primary key lets a user-client pair exist only once, so inserting it
            // again fails in the database.
            return new List<TableDescriptor>
            {
                new TableDescriptor("user_client", "CREATE TABLE [dbo].[user_client]([userid] [int] NOT NULL, [clientid] [int] NOT NULL, PRIMARY KEY ([userid], [clientid]))",
                    new List<TableDescriptor.ColumnDescriptor>())
            };
        }

        /// <summary>
        /// The relation is taken by ref but is neither changed nor reassigned here; only its two
        /// ids are inserted.
        /// </summary>
        public void Create(ref UserClientRelationInfo relation)
        {
            Execute("INSERT INTO [user_client] ([userid], [clientid]) VALUES (@userid, @clientid)", relation.UserID, relation.ClientID);
        }

        public void Delete(UserClientRelationInfo relation)
        {
            Execute("DELETE FROM [user_client] WHERE [userid]=@userid AND [clientid]=@clientid", relation.UserID, relation.ClientID);
        }

        public void DeleteByUserID(int userID)
        {
            Execute("DELETE FROM [user_client] WHERE [userid]=@userid", userID, null);
        }

        public void DeleteByClientID(int clientID)
        {
            // A null user id binds no @userid parameter, which matches this SQL because it names
            // only @clientid.
            Execute("DELETE FROM [user_client] WHERE [clientid]=@clientid", null, clientID);
        }

        public bool Contains(UserClientRelationInfo relation)
        {
            // True when at least one row matches both ids; the primary key allows at most one such
            // row.
            return Query("SELECT [userid], [clientid] FROM [user_client] WHERE [userid]=@userid AND [clientid]=@clientid", relation.UserID, relation.ClientID).Count > 0;
        }

        public ArrayList FindByUserID(int userID)
        {
            // Rows come back as UserClientRelationInfo as they stand, with no lookup of the
            // client, so a link to a client that no longer exists is still returned.
            return Query("SELECT [userid], [clientid] FROM [user_client] WHERE [userid]=@userid", userID, null);
        }

        public ArrayList FindByClientID(int clientID)
        {
            return Query("SELECT [userid], [clientid] FROM [user_client] WHERE [clientid]=@clientid", null, clientID);
        }

        /// <summary>
        /// The descriptors of the user's clients, from the data-driven client session.
        /// </summary>
        public List<IClientInfoDescriptor> FindClientDescriptorsForUserID(int userID)
        {
            List<int> clientIDs = new List<int>();
            foreach (UserClientRelationInfo relation in FindByUserID(userID))
                clientIDs.Add(relation.ClientID);
            // With no links, the client session is not called and a new empty list is returned;
            // otherwise all ids go in one request. Example: links to clients 4 and 9 ask for the
            // descriptors of [4, 9].
            return clientIDs.Count == 0 ? new List<IClientInfoDescriptor>() : ClientMgmtSession.Session.GetClientDescriptors(clientIDs);
        }

        /// <summary>
        /// Each id gets an Int parameter only when it has a value, so the SQL passed in must use
        /// exactly the names of the ids supplied.
        /// </summary>
        private static SqlCommand Command(SqlConnection connection, string sql, int? userID, int? clientID)
        {
            SqlCommand command = new SqlCommand(sql, connection);
            if (userID.HasValue)
                command.Parameters.Add("@userid", SqlDbType.Int).Value = userID.Value;
            if (clientID.HasValue)
                command.Parameters.Add("@clientid", SqlDbType.Int).Value = clientID.Value;
            return command;
        }

        private static void Execute(string sql, int? userID, int? clientID)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            using (SqlCommand command = Command(connection, sql, userID, clientID))
            {
                connection.Open();
                // The using blocks close the connection and dispose of the command when the
                // statement completes or throws.
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The matching rows as UserClientRelationInfo.
        /// </summary>
        private static ArrayList Query(string sql, int? userID, int? clientID)
        {
            ArrayList relations = new ArrayList();
            using (SqlConnection connection = ConnectionManager.NewConnection)
            using (SqlCommand command = Command(connection, sql, userID, clientID))
            {
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        relations.Add(new UserClientRelationInfo((int)reader["userid"], (int)reader["clientid"]));
                }
            }
            return relations;
        }
    }
}
