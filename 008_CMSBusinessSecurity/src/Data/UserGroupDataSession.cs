/*
 * Keeps user groups in the user_group table and their members in user_usergroup, with an in-memory
 * ConcurrentDictionary of groups keyed by ID. The constructor loads every group into that cache.
 * Create, update and delete keep the cache in step after their SQL runs, FindByPrimaryKey falls
 * back to the database on a miss, and FindAll answers from the cache alone. Membership is
 * rewritten wholesale: update deletes all member rows for a group and inserts the current list,
 * and delete is refused while any member rows remain. Each query opens its own connection.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using CMS.Business.Exceptions;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Data;

namespace CMS.Business.Security.Data
{
    /// <summary>
    /// DataSession for user groups.
    /// </summary>
    public class UserGroupDataSession : ASqlDataTier
    {
        /// <summary>
        /// Entries change only through this class's own writes and through FindByPrimaryKey misses.
        /// A group changed in the database by other code keeps its cached value here.
        /// </summary>
        private ConcurrentDictionary<int, IUserGroupInfo> userGroupCache =
            new ConcurrentDictionary<int, IUserGroupInfo>();

        public UserGroupDataSession()
        {
            // Priming runs a database query, so constructing this class needs a working connection
            // and fails if that query fails.
            PrimeCache();
        }

        #region CruD

        private void PrimeCache()
        {
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var cmd = new SqlCommand("SELECT * FROM [user_group]", conn))
                {
                    cmd.Connection.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        foreach (var group in MakeUserGroups(reader))
                        {
                            // Indexer assignment overwrites, so for a repeated ID the last row
                            // read wins.
                            userGroupCache[group.ID] = group;
                        }
                    }
                }
            }
        }

        public IUserGroupInfo Create(IUserGroupInfo userGroupInfo)
        {
            // The ID comes from UidGenerater, not from the database, and is written onto the
            // caller's object before the insert.
            userGroupInfo.ID = UidGenerater.Instance.Next;
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var cmd = new SqlCommand(string.Empty, conn))
                {
                    cmd.CommandText = @"INSERT INTO [user_group] ([id], [name]) VALUES (@id, @name)";
                    cmd.Parameters.AddWithValue(@"@id",userGroupInfo.ID);
                    cmd.Parameters.AddWithValue(@"@name", userGroupInfo.Name);
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    // The cache is updated only after the insert succeeds; if ExecuteNonQuery
                    // throws, the cache is left unchanged.
                    userGroupCache[userGroupInfo.ID] = userGroupInfo;
                }
            }
            // Membership rows are written after the group row, one insert per user ID, so a
            // failure partway leaves the group stored with only some members. UserIds is
            // enumerated, so it must not be null.
            AddUsersForGroup(userGroupInfo.ID, userGroupInfo.UserIds);
            return userGroupInfo;
        }

        public IUserGroupInfo Update(IUserGroupInfo userGroupInfo)
        {
            // All member rows are removed and the new list inserted before the name changes, so an
            // empty UserIds list clears the group's membership.
            DeleteUsersForGroup(userGroupInfo.ID);
            AddUsersForGroup(userGroupInfo.ID, userGroupInfo.UserIds);
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var cmd = new SqlCommand(@"UPDATE [user_group] SET [name] = @name WHERE [id] = @id", conn))
                {
                    cmd.Parameters.AddWithValue(@"@name", userGroupInfo.Name);
                    cmd.Parameters.Add(@"@id", userGroupInfo.ID);
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    // The cache stores a reference to the caller's object as given.
                    userGroupCache[userGroupInfo.ID] = userGroupInfo;
                }
            }
            return userGroupInfo;
        }

        public void Delete(int userGroupID)
        {
            var users = GetUsersForGroup(userGroupID);
            // A group with any member rows cannot be deleted; its membership must be emptied
            // first, for example through Update with an empty user list.
            if (users.Count > 0)
            {
                throw new CMSException(string.Format("Cannot delete group {0} as there are {1} users currently in the group", userGroupID, users.Count));
            }
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var cmd = new SqlCommand(string.Empty, conn))
                {
                    cmd.Parameters.AddWithValue(@"@id", userGroupID);
                    cmd.CommandText = @"DELETE FROM [user_group] WHERE [id]=@id";
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                    IUserGroupInfo deleted;
                    // TryRemove does nothing when the ID was not cached.
                    userGroupCache.TryRemove(userGroupID, out deleted);
                }
            }
        }

        public IUserGroupInfo FindByPrimaryKey(int userGroupID)
        {
            // A cache hit skips the database entirely.
            if (userGroupCache.ContainsKey(userGroupID )) return userGroupCache[userGroupID];
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var cmd = new SqlCommand(string.Empty, conn))
                {
                    cmd.CommandText = "SELECT * FROM [user_group] WHERE [id]=@id";
                    cmd.Parameters.AddWithValue(@"@id", userGroupID);
                    cmd.Connection.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        foreach (var group in MakeUserGroups(reader))
                        {
                            userGroupCache[group.ID] = group;
                        }
                    }
                }
            }
            // After the query the cache decides the result: null when no row with that ID exists.
            return !userGroupCache.ContainsKey(userGroupID) ? null : userGroupCache[userGroupID];

        }

        /// <summary>
        /// Finds all the user groups; note dirty reads allowed
        /// </summary>
        public List<IUserGroupInfo> FindAll()
        {
            // Returns a snapshot list of cached values. Groups never loaded into the cache are
            // missing, and order follows the dictionary rather than the table.
            return userGroupCache.Values.ToList();
        }

        /// <summary>
        /// Finds all the user groups that contain this user
        /// </summary>
        public List<int> FindAllGroupsForUser(int userId)
        {
            var groups = new List<int>();
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (var cmd=new SqlCommand("SELECT [usergroupid] from [user_usergroup] where [userid]=@userId",conn))
                {
                    cmd.Parameters.AddWithValue(@"@userId", userId);
                    cmd.Connection.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // One ID per membership row. A user listed twice in the same group
                            // yields that group ID twice, since the membership table has no key.
                            groups.Add((int)reader["usergroupid"]);
                        }
                    }
                }
            }
            return groups;
        }

        private List<int> GetUsersForGroup(int groupId)
        {
            var users = new List<int>();
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (var cmd=new SqlCommand("SELECT [userid] from [user_usergroup] where [usergroupid]=@groupId",conn))
                {
                    cmd.Parameters.AddWithValue(@"@groupId", groupId);
                    cmd.Connection.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            users.Add((int)reader["userid"]);
                        }
                    }
                }
            }
            return users;
        }

        #endregion


        #region user group membership

        private void AddUsersForGroup(int groupId, List<int> userIds)
        {
            // Opens a separate connection per user; an empty list writes nothing.
            foreach (var userId in userIds)
            {
                using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (var cmd = new SqlCommand(@"INSERT INTO [user_usergroup] ([usergroupid],[userid]) VALUES (@groupId,@userId)", conn))
                    {
                        cmd.Parameters.AddWithValue(@"@groupId", groupId);
                        cmd.Parameters.AddWithValue(@"@userId", userId);
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        private void DeleteUsersForGroup(int groupId)
        {
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                // Removes every membership row of the group.
                using (var cmd = new SqlCommand(@"DELETE from [user_usergroup] where [usergroupid]=@groupId", conn))
                {
                    cmd.Parameters.AddWithValue(@"@groupId", groupId);
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        #endregion


        #region private helpers

        protected List<IUserGroupInfo> MakeUserGroups(SqlDataReader reader)
        {
            var usergroups = new List<IUserGroupInfo>();
            while (reader.Read())
            {
                // Each group row triggers a GetUsersForGroup query on its own connection while
                // this reader is still open, so loading N groups runs N extra queries.
                usergroups.Add(new UserGroupInfo((int) reader["id"], (string) reader["name"],
                                                 GetUsersForGroup((int) reader["id"])));
            }
            return usergroups;
        }
        #endregion

        #region TableDescriptor
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            var tables = new List<TableDescriptor>();
            // The group table is keyed on id, the same value used as the cache key.
            var userGroupTable = new TableDescriptor("USER_GROUP", @"CREATE TABLE [dbo].[USER_GROUP](
	                [id] [int] NOT NULL,
	                [name] [NVarChar](100) NOT NULL,
                 CONSTRAINT [PK_user_group] PRIMARY KEY CLUSTERED 
                (
	                [id] ASC
                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                ) ON [PRIMARY]", new List<TableDescriptor.ColumnDescriptor>());
            tables.Add(userGroupTable);
            // The membership table has no primary key or unique constraint, so duplicate group and
            // user pairs can be stored.
            var userUserGroupTable = new TableDescriptor("USER_USERGROUP",
                                                         @"CREATE TABLE [dbo].[USER_USERGROUP](
	            [usergroupid] [int] NOT NULL,
	            [userid] [int] NOT NULL
            ) ON [PRIMARY]", new List<TableDescriptor.ColumnDescriptor>());
            tables.Add(userUserGroupTable);
            return tables;
        }
        #endregion
    }
}
