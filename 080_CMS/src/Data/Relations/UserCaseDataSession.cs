/*
 * Stores and reads pairs of user id and case id in user_case, one row per link, and turns rows
 * that are read back into UserCaseRelationInfo objects that carry the case's descriptor rather
 * than its bare id. Every public method goes through Execute or Query, which open a fresh
 * connection per call and bind only the ids they are given. Query returns raw (userid, caseid)
 * pairs, and ToRelations then looks each case up in DDCaseMgmtSession, so the find methods depend
 * on that session resolving the case. Contains works on the raw rows and needs no descriptor.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Relations;
using CMS.Business.Util;

namespace CMS.Data.Relations
{
    /// <summary>
    /// The user-to-case links ("my cases") in the table user_case, created on first use when it is
    /// missing. Relations come back with the case's descriptor from the data-driven case session.
    /// </summary>
    public class UserCaseDataSession : ASqlDataTier, IUserCaseDataSession
    {
        private static UserCaseDataSession instance;

        /// <summary>
        /// Created on first read and kept for the life of the process, so every caller shares the
        /// one instance.
        /// </summary>
        public static UserCaseDataSession Instance
        {
            get { return instance ?? (instance = new UserCaseDataSession()); }
        }

        protected override List<TableDescriptor> GetTableDescriptors()
        {
            // The primary key over (userid, caseid) allows each link only once, so Create for a
            // pair that already exists fails in the database instead of adding a second row.
            return new List<TableDescriptor>
            {
                new TableDescriptor("user_case", "CREATE TABLE [dbo].[user_case]([userid] [int] NOT NULL, [caseid] [int] NOT NULL, PRIMARY KEY ([userid], [caseid]))",
                    new List<TableDescriptor.ColumnDescriptor>())
            };
        }

        public void Create(UserCaseRelationInfo relation)
        {
            Execute("INSERT INTO [user_case] ([userid], [caseid]) VALUES (@userid, @caseid)", relation.UserID, relation.Case.ID);
        }

        public void Delete(UserCaseRelationInfo relation)
        {
            Execute("DELETE FROM [user_case] WHERE [userid]=@userid AND [caseid]=@caseid", relation.UserID, relation.Case.ID);
        }

        public void DeleteByUserID(int userID)
        {
            // Passing null for the case id binds no @caseid parameter, which is why this SQL may
            // name only @userid; DeleteByCaseID does the same the other way round.
            Execute("DELETE FROM [user_case] WHERE [userid]=@userid", userID, null);
        }

        public void DeleteByCaseID(int caseID)
        {
            Execute("DELETE FROM [user_case] WHERE [caseid]=@caseid", null, caseID);
        }

        public bool Contains(UserCaseRelationInfo relation)
        {
            // Counts raw rows, so a link whose case has no descriptor still counts as contained
            // even though FindByUserID leaves it out.
            return Query("SELECT [userid], [caseid] FROM [user_case] WHERE [userid]=@userid AND [caseid]=@caseid", relation.UserID, relation.Case.ID).Count > 0;
        }

        /// <summary>
        /// The user's relations; links whose case no longer has a descriptor are left out.
        /// </summary>
        public ArrayList FindByUserID(int userID)
        {
            return ToRelations(Query("SELECT [userid], [caseid] FROM [user_case] WHERE [userid]=@userid", userID, null));
        }

        public ArrayList FindByCaseID(int caseID)
        {
            return ToRelations(Query("SELECT [userid], [caseid] FROM [user_case] WHERE [caseid]=@caseid", null, caseID));
        }

        public List<ICaseInfoDescriptor> FindCasesForUserID(int userID)
        {
            List<ICaseInfoDescriptor> cases = new List<ICaseInfoDescriptor>();
            foreach (UserCaseRelationInfo relation in FindByUserID(userID))
                cases.Add(relation.Case);
            return cases;
        }

        /// <summary>
        /// The interface's untyped variant returns the same descriptors as the typed method, copied
        /// into an ArrayList.
        /// </summary>
        ArrayList IUserCaseDataSession.FindCasesForUserID(int userID)
        {
            return new ArrayList(FindCasesForUserID(userID));
        }

        /// <summary>
        /// Each row is {userid, caseid}, with one descriptor lookup per row. Example: rows {7,10},
        /// {7,11} and {7,12}, with case 11 unknown to the case session, give two relations, for
        /// cases 10 and 12.
        /// </summary>
        private static ArrayList ToRelations(List<int[]> rows)
        {
            ArrayList relations = new ArrayList();
            foreach (int[] row in rows)
            {
                ICaseInfoDescriptor caseDes = DDCaseMgmtSession.Session.GetCaseDescriptorById(row[1]);
                if (caseDes != null)
                    relations.Add(new UserCaseRelationInfo(row[0], caseDes));
            }
            return relations;
        }

        /// <summary>
        /// A parameter is added only for an id that has a value, so each SQL text must name exactly
        /// the parameters its caller supplies; both are typed Int.
        /// </summary>
        private static SqlCommand Command(SqlConnection connection, string sql, int? userID, int? caseID)
        {
            SqlCommand command = new SqlCommand(sql, connection);
            if (userID.HasValue)
                command.Parameters.Add("@userid", SqlDbType.Int).Value = userID.Value;
            if (caseID.HasValue)
                command.Parameters.Add("@caseid", SqlDbType.Int).Value = caseID.Value;
            return command;
        }

        private static void Execute(string sql, int? userID, int? caseID)
        {
            // The connection and the command are disposed on leaving the block, even when the
            // statement throws, so no connection is left open.
            using (SqlConnection connection = ConnectionManager.NewConnection)
            using (SqlCommand command = Command(connection, sql, userID, caseID))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        private static List<int[]> Query(string sql, int? userID, int? caseID)
        {
            List<int[]> rows = new List<int[]>();
            using (SqlConnection connection = ConnectionManager.NewConnection)
            using (SqlCommand command = Command(connection, sql, userID, caseID))
            {
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        rows.Add(new[] { (int)reader["userid"], (int)reader["caseid"] });
                }
            }
            return rows;
        }
    }
}
