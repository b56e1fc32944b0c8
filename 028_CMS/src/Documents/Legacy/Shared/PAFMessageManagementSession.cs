/*
 * Loads post approval records created in a date range, together with creator and printer display
 * names, into PAFInfo objects. Users who are not allowed to see every record get back only the
 * records they are linked to. A user sees every record if they are named Admin or hold any role
 * from a semicolon-separated configured list. Otherwise a record is kept only when the user's ID
 * appears in the list built from the record's creator and its semicolon-separated userids column.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using CMS.Business;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using System;
using System.Diagnostics;
using System.Linq;

namespace CMS.Documents.Legacy.Shared
{
    [Serializable]
    public class PAFInfo
    {
        public int ID { get; set; }
        public string Reference { get; set; }
        public string PostMethod { get; set; }
        public DateTime CreatedOn { get; set; }
        public int CreatedBy { get; set; }
        public string EnclosedCheques { get; set; }
        public string TrackingNo { get; set; }
        public string PrintedCollectedCount { get; set; }
        public int PrintedBy { get; set; }
        public string CreatedByName { get; set; }
        public string PrintedByName { get; set; }
        public string DocNames { get; set; }
        public bool AllPrinted { get; set; }
    }

    public class PAFMgmtSession : AMgmtSession
    {
        public override string Name
        {
            get { return "PAFMgmtSession"; }
        }
        
        /// <summary>
        /// Admin wins straight away. If not, the configured list (default "Post Signers") is split
        /// on ';' and any single matching role is enough.
        /// </summary>
        private bool CanSeeAllPostRecords(IUserInfo userInfo)
        {
            if (userInfo.Name == "Admin")
            {
                return true;
            }

            var configRoles = CMSConfigurationSettings.GetConfigString("cms.postapproval.viewall.roles",
                "Post Signers");
            var roleList = configRoles.Split(new char[] { ';'} );
            foreach (string role in roleList)
            {
                if (userInfo.HasRole(role))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The creator is added once for every non-empty entry, and only if createdBy is not -1.
        /// For example, "3;x;" with createdBy 7 gives [7,3,7]: "x" does not parse and the empty
        /// entry is skipped. If userIds has no non-empty entries, the creator is not added at all.
        /// </summary>
        private List<int> GetPostRecordUsers(string userIds, int createdBy)
        {
            var result = new List<int>();
            var usersArray = userIds.Split(new char[] {';'});
            foreach (string userid in usersArray)
            {
                if (string.IsNullOrEmpty(userid))
                {
                    continue;
                }

                if (createdBy != -1)
                {
                    result.Add(createdBy);
                }

                var intUserid = -1;
                var parsed = int.TryParse(userid, out intUserid);
                if (parsed)
                {
                    result.Add(intUserid);
                }
            }

            return result;
        }

        public List<PAFInfo> GetPAF(DateTime start, DateTime end, int userid)
        {
            var sw = Stopwatch.StartNew();
            var userSession =
                SessionResolver.Resolve<IUserMgmtSession>("UserMgmtSession");
            // The looked-up user is only passed to CanSeeAllPostRecords, and that check runs again
            // on every row.
            var userInfo = userSession.GetUserByID(userid);
            var result = new List<PAFInfo>();
            // The range is half-open: a record created exactly at end is left out, so back-to-back
            // ranges do not count a record twice.
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            using (var command = new SqlCommand(@"select ddpostrecords.*, isnull(u.friendlyname, '') as 'createdbyname', isnull(u2.friendlyname, '') as 'printedbyname' from ddpostrecords 
                    left join users u on u.id = ddpostrecords.createdby
                    left join users u2 on u2.id = ddpostrecords.printedby where created_on >= @start and created_on < @end", conn))
            {
                command.Parameters.AddWithValue("@start", start);
                command.Parameters.AddWithValue("@end", end);
                command.Connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var id = (int) reader["id"];
                        // The direct casts need these columns to be non-null; a DBNull value
                        // throws InvalidCastException. The two name columns are wrapped in isnull
                        // in the query, so they come back as empty strings instead.
                        var createdBy = (int) reader["createdby"];
                        var userIds = (string) reader["userids"];
                        if (!CanSeeAllPostRecords(userInfo))
                        {
                            var postUsers = GetPostRecordUsers(userIds, createdBy);
                            if (!postUsers.Contains(userid))
                            {
                                continue;
                            }
                        }

                        result.Add(new PAFInfo
                                       {
                                           ID = id,
                                           PostMethod = (string) reader["postmethod"], 
                                           Reference = (string) reader["reference"],
                                           CreatedBy = (int) reader["createdby"],
                                           CreatedOn = (DateTime) reader["Created_On"],
                                           EnclosedCheques = (string) reader["enclosedcheques"],
                                           PrintedBy = (int) reader["printedby"],
                                           PrintedCollectedCount = (string) reader["printedcollectedcount"],
                                           TrackingNo = (string) reader["trackingno"],
                                           CreatedByName = (string)reader["createdbyname"],
                                           PrintedByName = (string)reader["printedbyname"],
                                           DocNames = (string) reader["docnames"], 
                                           AllPrinted = (bool) reader["allprintedcollected"]
                                       });
                    }
                }
            }
            sw.Stop();
            // Logs how many records were returned for this user and how long the load took.
            CMSLogger.Logger.InfoFormat("Loaded {0} PAF for {1} in {2}", result.Count, userid, sw.Elapsed);
            return result;
        }
    }
}
