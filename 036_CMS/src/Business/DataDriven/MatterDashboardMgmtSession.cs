/*
 * Management session that serves dashboard figures read directly from the cases table through
 * ADO.NET. Each method opens its own connection from ConnectionManager, runs one query and folds
 * the rows into a dictionary. The using blocks dispose the connection, the command and the reader.
 * Both queries leave out deleted cases.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
namespace CMS.Business.DataDriven
{
    using Util;
    public class MatterDashboardMgmtSession : AMgmtSession, CMS.IMatterDashbaordMgmtSession
    {
        /// Returns the name of the session.
        public override string Name
        {
            get
            {
                return "MatterDashboardMgmtSession";
            }
        }

        /// <summary>
        /// Counts cases per "category/instance" type. Without archived cases only closed = 0 is
        /// counted; with them, closed 0 or 1. Example: two open "Civil/Claims" cases give
        /// {"Civil/Claims": 2}. The query groups by the same expression, so each type comes back
        /// once.
        /// </summary>
        public Dictionary<string, int> GetMatterTypeCount(bool includeArchived)
        {
            Dictionary<string,int> result = new Dictionary<string, int>();

            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("select category+'/'+instance as 'type', count(category+'/'+instance) as 'count' from cases where deleted = 0 and (" + (includeArchived ? "closed = 0 OR closed = 1" : "closed = 0" )+ ") group by category+'/'+instance", conn))
                {
                    cmd.Connection.Open();

                    // execute the query
                    using (SqlDataReader sdr = cmd.ExecuteReader())
                    {
                        while (sdr.Read())
                        {
                            result.Add((string)sdr["type"], (int)sdr["count"]);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a histogram of open, non-deleted cases keyed by their age in whole days.
        /// </summary>
        public Dictionary<int, int> GetMatterAgingDays()
        {
            Dictionary<int, int> result = new Dictionary<int, int>();
            DateTime now = DateTime.Now;

            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("select created from cases where deleted = 0 and closed = 0", conn))
                {
                    cmd.Connection.Open();

                    // execute the query
                    using (SqlDataReader sdr = cmd.ExecuteReader())
                    {
                        while (sdr.Read())
                        {
                            // created is stored as a decimal and converted by DateTimeUtil.
                            // TotalDays is truncated by the int cast, so a case created 2.9 days
                            // ago counts as 2, and every day measures against the single "now"
                            // taken before the query.
                            DateTime created = DateTimeUtil.ToDateTime((decimal)sdr["created"]);

                            int daysApart = (int) (now - created).TotalDays;

                            if (result.ContainsKey(daysApart))
                                result[daysApart]++;
                            else
                                result.Add(daysApart, 1);
                        }
                    }
                }
            }

            return result;
        }
    }
}
