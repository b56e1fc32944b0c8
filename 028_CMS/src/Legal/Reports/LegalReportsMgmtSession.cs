/*
 * Builds the data behind a set of legal reports: dictation activity, client and case inactivity,
 * time totals per case, matter name searches, and clients whose parties lack a given entity. It
 * gets this data by querying SQL Server directly and pairing the rows with in-memory lookups built
 * from the active users and the data-driven model metadata. Most report methods first load small
 * lookup dictionaries, such as completion users, the last non-Admin history timestamps, acting
 * persons and comments. They then stream one main query and fill each row from those dictionaries.
 * Queries over case data are built once per data-driven case model and joined with UNION, because
 * each case model has its own table. Each method opens and disposes its own connections, so no
 * state carries between calls.
 */
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Config;
using CMS.Legal.Ireland.Server;
using CMS.Legal.Reports;
using CMSIrelandLegalServerLibrary.Reporting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using User = CMS.Business.User;
using Case = CMS.Business.Case;
using Client = CMS.Business.Client;
using Dictation = CMS.Business.Dictation;

namespace CMS.Legal.Reports
{
    using DataDriven = CMS.Business.DataDriven;

    /// <summary>
    /// Report session registered through AMgmtSession. It has no fields, so every public method can
    /// be called on its own in any order once the user, case, client and data-driven model
    /// singletons it reads from are available.
    /// </summary>
    public class LegalReportsMgmtSession : AMgmtSession
    {
        public LegalReportsMgmtSession()
        {
        }

        /// <summary>
        /// Fixed identifier returned for this session; it is a literal string and does not change
        /// at runtime.
        /// </summary>
        public override string Name
        {
            get { return "LegalReportsMgmtSession"; }
        }

        /// <summary>
        /// Both startup phases do no work and report success, so the session needs no preparation
        /// before its report methods are called.
        /// </summary>
        public override bool ComponentStartupPhase1()
        {
            return true;
        }

        public override bool ComponentStartupPhase2()
        {
            return true;
        }

        /// <summary>
        /// Joins up to five address lines into one comma-separated line, skipping null or empty
        /// parts. For example, ("1 Main St", "", "Town", null, null) builds "1 Main St, Town, ",
        /// which the final trims turn into "1 Main St, Town".
        /// </summary>
        private string FormatAddress(string address1, string address2, string address3, string address4, string address5)
        {
            StringBuilder b = new StringBuilder();
            // Every non-empty part except the fifth is followed by ", ", so the separator is
            // written before it is known whether another part follows.
            if(!string.IsNullOrEmpty(address1))
            {
                b.Append(address1);
                b.Append(", ");
            }

            if (!string.IsNullOrEmpty(address2))
            {
                b.Append(address2);
                b.Append(", ");
            }

            if (!string.IsNullOrEmpty(address3))
            {
                b.Append(address3);
                b.Append(", ");
            }

            if (!string.IsNullOrEmpty(address4))
            {
                b.Append(address4);
                b.Append(", ");
            }

            // The fifth part gets no trailing separator, so when it is present the result needs no
            // trimming of a comma.
            if (!string.IsNullOrEmpty(address5))
            {
                b.Append(address5);
            }

            // Trim removes the trailing space left by ", " first, which leaves the comma last so
            // that TrimEnd(',') can remove it. If all five parts are empty, the result is an empty
            // string.
            return b.ToString().Trim().TrimEnd(',');
        }

        /// <summary>
        /// Turns a raw reader value into a string: database NULL (DBNull) becomes an empty string.
        /// </summary>
        private string GetStringValue(object rawValue)
        {
            if (rawValue is DBNull)
            {
                return string.Empty;
            }
            else
            {
                // The "as" cast yields null for any value that is not a string, such as a number,
                // rather than converting it.
                return rawValue as string;
            }
        }

        /// <summary>
        /// Returns the distinct, non-empty department names from the Employee table of the database
        /// named in Config/Database.config. It returns an empty list when the config file or its
        /// "add" element is missing.
        /// </summary>
        public List<string> GetC1Departments()
        {
            List<string> strings = new List<string>();

            // The config folder is found next to the executing assembly, not through the
            // application's configuration settings or ConnectionManager.
            string assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string databaseConfigPath = FileSystemLayer.CombinePaths(FileSystemLayer.CombinePaths(assemblyFolder, "Config"), "Database.config");
            // A missing config file is treated as "no departments" rather than as an error.
            if (!FileSystemLayer.FileExists(databaseConfigPath))
            {
                return strings;
            }

            XmlDocument fileDocument = new XmlDocument();
            fileDocument.Load(databaseConfigPath);

            // The XPath "//add" picks the first "add" element anywhere in the document, so only
            // the first connection entry in Database.config is used.
            XmlNode node = fileDocument.SelectSingleNode("//add");
            if (node == null)
            {
                return strings;
            }

            XmlAttribute connectionStringAttribute = null;
            // The attribute name is compared case-insensitively (the third argument is true), and
            // the loop stops at the first match.
            foreach (XmlAttribute attr in node.Attributes)
            {
                if (string.Compare(attr.Name, "connectionString", true) == 0)
                {
                    connectionStringAttribute = attr;
                    break;
                }
            }
            
            using (System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection(connectionStringAttribute.Value))
            {
                // Distinct removes repeated department names. The SQL has no ORDER BY, so the
                // order of the list is whatever the database returns.
                using (System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand("select Distinct(DepartmentName) from Employee where DepartmentName is not null AND DepartmentName != ''", sqlConnection))
                {
                    sqlCommand.Connection.Open();
                    using (System.Data.SqlClient.SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Empty and NULL names are already excluded by the WHERE clause, so
                            // every value added here is a non-empty string.
                            strings.Add((string)reader[0]);
                        }
                    }
                }
            }

            return strings;
        }

        /// <summary>
        /// Looks up the department of the Employee mapped to this user id through JalravelMap. Any
        /// exception is logged and turned into an empty string, so a failed lookup reads the same
        /// as "no department".
        /// </summary>
        private string GetC1Department(int userId)
        {
            try
            {
                // Locates the connection string the same way as GetC1Departments. A missing file
                // or "add" element gives an empty string instead of a list.
                string assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string databaseConfigPath = FileSystemLayer.CombinePaths(FileSystemLayer.CombinePaths(assemblyFolder, "Config"), "Database.config");
                if (!FileSystemLayer.FileExists(databaseConfigPath))
                {
                    return string.Empty;
                }

                XmlDocument fileDocument = new XmlDocument();
                fileDocument.Load(databaseConfigPath);

                XmlNode node = fileDocument.SelectSingleNode("//add");
                if (node == null)
                {
                    return string.Empty;
                }

                XmlAttribute connectionStringAttribute = null;
                foreach (XmlAttribute attr in node.Attributes)
                {
                    if (string.Compare(attr.Name, "connectionString", true) == 0)
                    {
                        connectionStringAttribute = attr;
                        break;
                    }
                }

                using (System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection(connectionStringAttribute.Value))
                {
                    // JalravelMap links the user id (JalravelID) to an Employee row (EvlaLinID),
                    // limited to mappings whose EntityType is 'Employee'.
                    using (System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(
                        @"select DepartmentName from  Employee
                        inner join JalravelMap on JalravelMap.EvlaLinID = Employee.EmployeeID
                        where EntityType='Employee' and JalravelID = @JalravelID", sqlConnection))
                    {
                        // The user id is passed as a parameter, not built into the SQL text.
                        sqlCommand.Parameters.AddWithValue("@JalravelID", userId);
                        sqlCommand.Connection.Open();
                        using (System.Data.SqlClient.SqlDataReader reader = sqlCommand.ExecuteReader())
                        {
                            // Only the first matching row is used: the method returns inside the
                            // loop, and a NULL department becomes an empty string.
                            while (reader.Read())
                            {
                                if (reader[0] is DBNull)
                                {
                                    return string.Empty;
                                }
                                return reader[0] as string;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including a connection or config error, is logged and then falls
                // through to the empty-string return below.
                CMSLogger.Logger.Error(e);
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the acting person's user id for one case. It finds the case's data-driven model,
        /// takes the attribute that has the "actingPerson" role, and reads that column from the
        /// model's table for the case id. It returns -1 when the model, the attribute or the row is
        /// missing.
        /// </summary>
        private int GetActingPerson(DataDriven.ICaseInfoDescriptor caseDes)
        {
            DataDriven.IDataDrivenModel model = DataDriven.DDMdlCache.Instance.GetModel(caseDes.ModelId);
            if (model == null)
            {
                return -1;
            }

            // The attribute is looked up by role rather than by name, so each case model can store
            // the acting person in a column with a different name.
            DataDriven.IDataDrivenAttributeModel attributeModel = DataDriven.EntityUtil.Instance.GetAttributeModelByRole("actingPerson", model);
            if (attributeModel == null)
            {
                return -1;
            }

            using (System.Data.SqlClient.SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                // The table and column names come from model metadata and are formatted into the
                // SQL text, while the case id is bound as @id.
                using (System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(string.Format(@"select {0} from {1} where id=@id", attributeModel.SqlName, model.SqlName), sqlConnection))
                {
                    sqlCommand.Parameters.AddWithValue("@id", caseDes.ID);
                    sqlCommand.Connection.Open();
                    using (System.Data.SqlClient.SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        // The first row's value is cast directly to int, and the method returns at
                        // once, so any further rows are ignored.
                        while(reader.Read())
                        {
                            return (int)reader[0];
                        }
                    }
                }
            }

            // -1 is the "no acting person" sentinel that GetDictationActivityReport checks before
            // looking up the user.
            return -1;
        }

        /// <summary>
        /// Maps each dictation id to the user recorded on its history rows with operation type 2.
        /// This is the same operation type that the completion-date query in
        /// GetDictationActivityReport treats as completion.
        /// </summary>
        private Dictionary<int, int> GetDictationCompletedByUsers()
        {
            Dictionary<int, int> completedByUsers = new Dictionary<int, int>();
            using (System.Data.SqlClient.SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(
                    @"select dictationid, userid from DICTATION_HISTORY where operationtype=2", sqlConnection))
                {
                    sqlCommand.Connection.Open();
                    using (System.Data.SqlClient.SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while(reader.Read())
                        {
                            int dictationID = (int)reader["dictationid"];
                            int userID = (int)reader["userid"];
                            // When a dictation has several such rows, only the first one the
                            // reader returns is kept. The query has no ORDER BY, so which row
                            // comes first is decided by the database.
                            if (!completedByUsers.ContainsKey(dictationID))
                            {
                                completedByUsers.Add(dictationID, userID);
                            }
                        }
                    }
                }
            }

            return completedByUsers;
        }

        /// <summary>
        /// Builds the dictation activity report for a period. It loads active users and completion
        /// users, selects the dictations by creation date or by latest completion date, and drops
        /// rows that fail the transcriber, acting person or department filters. Each row that
        /// remains is then filled with user names, the matter and the acting person's department.
        /// </summary>
        public DictationActivityReportData GetDictationActivityReport(DictationActivityReportCriteria criteria)
        {
            // Grouping by ID and taking the first entry makes the dictionary tolerate duplicate
            // user entries, which a plain ToDictionary would reject with an exception.
            Dictionary<int, User.IUserInfo> usersDictionary = IteratorUtil.GetAllAndRelease(User.UserMgmtSingleton.Session.GetAllActiveUsers()).Cast<User.IUserInfo>().ToList().GroupBy(x => x.ID).ToDictionary(x => x.Key, x => x.First());
            DictationActivityReportData reportData = new DictationActivityReportData();
            foreach(int id in criteria.ActingPersonIds)
            {
                if(usersDictionary.ContainsKey(id))
                {
                    // Appends the user's string form followed by ";", so two selected users give
                    // "A;B;". Ids that are not active users are left out of this summary without
                    // error.
                    reportData.ActingPersons += usersDictionary[id] + ";";
                }
            }

            foreach(int id in criteria.TranscriberIds)
            {
                if(usersDictionary.ContainsKey(id))
                {
                    reportData.Transcribers += usersDictionary[id] + ";";
                }
            }

            // Department names are joined as they were given in the criteria, with no check
            // against the Employee table.
            reportData.Departments = string.Join(";", criteria.DepartmentNames);

            // Loaded once before the main query so that each dictation row only needs a dictionary
            // lookup for its completing user.
            Dictionary<int,int> dictationCompletedByUsers = GetDictationCompletedByUsers();
            
            using (System.Data.SqlClient.SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                string querySql = string.Empty;
                // Two query forms are used: one filters on the dictation's creation time, the
                // other on the timestamp of its most recent operation-type-2 history row.
                if (!criteria.SearchOnCompletionDate)
                {
                    querySql = @"select D.[id], D.[name], D.[creatorid], D.[userid], D.[priority], D.[status], D.[created], D.[length], D.[auto_complete_ref], D.[auto_complete_docid], D.[generated_docid] 
                                                  from dictation D 
                                                  where D.created >=@start and D.created <= @end";
                }
                else
                {
                    // The subquery picks the latest completion row for each dictation. Because the
                    // WHERE clause tests that row's timestamp, dictations with no completion row
                    // have NULL there and do not appear in this form.
                    querySql = @"select D.[id], D.[name], D.[creatorid], D.[userid], D.[priority], D.[status], D.[created], D.[length], D.[auto_complete_ref], D.[auto_complete_docid], D.[generated_docid], DH.[operationtimestamp] as Completed 
                                                  from DICTATION D 
                                                  left join DICTATION_HISTORY DH 
                                                        on D.id = DH.dictationid and DH.operationtype = 2 
                                                        and DH.operationtimestamp = (select Max(DH2.operationtimestamp) from DICTATION_HISTORY DH2 where DH2.dictationid = D.id and DH2.operationtype = 2) 
                                                  where DH.[operationtimestamp] >= @start and DH.[operationtimestamp] <= @end";
                }

                using (System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(querySql, sqlConnection))
                {
                    // History timestamps are stored as decimals, so the period bounds are
                    // converted with DateTimeUtil.ToDecimal. Dictation.created is compared with
                    // plain DateTime values.
                    if (criteria.SearchOnCompletionDate)
                    {
                        sqlCommand.Parameters.AddWithValue("@start", DateTimeUtil.ToDecimal(criteria.PeriodStart));
                        sqlCommand.Parameters.AddWithValue("@end", DateTimeUtil.ToDecimal(criteria.PeriodEnd));
                    }
                    else
                    {
                        sqlCommand.Parameters.AddWithValue("@start", criteria.PeriodStart);
                        sqlCommand.Parameters.AddWithValue("@end", criteria.PeriodEnd);
                    }

                    sqlCommand.Connection.Open();
                    using (System.Data.SqlClient.SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int id = (int)reader["id"];
                            string name = (string)reader["name"];
                            int creatorID = (int)reader["creatorid"];
                            int transcriberID = (int)reader["userid"];
                            int priority = (int)reader["priority"];
                            Dictation.DictationStatus status = (Dictation.DictationStatus)(int)reader["status"];
                            DateTime created = (DateTime)reader["Created"];
                            int length = (int)reader["length"];
                            string matterRef = (string)reader["auto_complete_ref"];
                            int docID = (int)reader["auto_complete_docid"];
                            int generatedDocId = (int)reader["generated_docid"];
                            // An empty transcriber list means no transcriber filter. When the list
                            // is not empty, only dictations assigned to a listed user pass.
                            if (criteria.TranscriberIds.Count > 0 && !criteria.TranscriberIds.Contains(transcriberID))
                            {
                                continue;
                            }

                            DataDriven.ICaseInfoDescriptor caseDes = null;
                            // The matter is resolved only when the dictation carries a reference.
                            // Without one, there is no case, no acting person and no department.
                            if (!string.IsNullOrEmpty(matterRef))
                            {
                                caseDes = Case.DDCaseMgmtSession.Session.GetCaseByReference(matterRef);
                            }

                            User.IUserInfo actingPerson = null;
                            if (caseDes != null)
                            {
                                // The acting person must also be an active user; an id that is not
                                // in usersDictionary is treated the same as -1.
                                int actingPersonId = GetActingPerson(caseDes);
                                if (actingPersonId != -1)
                                {
                                    actingPerson = usersDictionary.ContainsKey(actingPersonId) ? usersDictionary[actingPersonId] : null;
                                }
                            }

                            string department = string.Empty;
                            if (actingPerson != null)
                            {
                                // With an acting person filter set, a dictation passes only if its
                                // resolved acting person is in the list.
                                if (criteria.ActingPersonIds.Count > 0 && !criteria.ActingPersonIds.Contains(actingPerson.ID))
                                {
                                    continue;
                                }

                                // The department is looked up for each row that has an acting
                                // person, and each lookup opens its own connection through
                                // GetC1Department.
                                department = GetC1Department(actingPerson.ID);
                                // A department filter removes a row only when a department was
                                // found. A row whose acting person has no department, or whose
                                // lookup failed, still passes.
                                if (!string.IsNullOrEmpty(department))
                                {
                                    if (criteria.DepartmentNames.Count > 0)
                                    {
                                        if (!criteria.DepartmentNames.Contains(department))
                                        {
                                            continue;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A dictation with no resolved acting person is excluded when any
                                // acting person filter is set. The department filter is not
                                // applied to it.
                                if (criteria.ActingPersonIds.Count > 0)
                                {
                                    continue;
                                }
                            }

                            // The completing user from history takes priority over the dictation's
                            // assigned user. For example, a dictation assigned to user 7 but
                            // completed by user 9 reports 9.
                            int completedById = dictationCompletedByUsers.ContainsKey(id) ? dictationCompletedByUsers[id] : transcriberID;
                            // Names are looked up among active users only. An id that is not
                            // active gives an empty name, while the id itself is still reported.
                            reportData.Rows.Add(new DictationActivityReportDataRow
                            {
                                ID = id,
                                LengthSeconds = length,
                                Name = name,
                                TranscriberID = completedById,
                                TranscriberName = usersDictionary.ContainsKey(completedById) ? usersDictionary[completedById].FriendlyName : string.Empty,
                                CompletedByID = dictationCompletedByUsers.ContainsKey(id) ? dictationCompletedByUsers[id] : transcriberID,
                                CompletedByName = dictationCompletedByUsers.ContainsKey(id) && usersDictionary.ContainsKey(dictationCompletedByUsers[id]) ? usersDictionary[dictationCompletedByUsers[id]].FriendlyName : string.Empty,
                                DictatorID = creatorID,
                                DictatorName = usersDictionary.ContainsKey(creatorID) ? usersDictionary[creatorID].FriendlyName : string.Empty,
                                Status = status,
                                ActingPerson = (actingPerson != null) ? actingPerson.FriendlyName : string.Empty,
                                ActingPersonDepartment = department,
                                MatterName = (caseDes != null) ? caseDes.Name : string.Empty,
                                MatterReference = matterRef
                            });
                        }
                    }
                }
            }

            return reportData;
        }

        /// <summary>
        /// Maps each client id to the latest CLIENT_HISTORY timestamp written by any user other
        /// than the one named "Admin". Changes made only by Admin therefore leave a client without
        /// an entry.
        /// </summary>
        private Dictionary<int, DateTime> GetLastClientUserUpdate()
        {
            // Find all user updates (exclude admin)
            User.IUserInfo adminUser = User.UserMgmtSingleton.Session.GetUserByName("Admin");
            Dictionary<int, DateTime> lastClientUserUpdates = new Dictionary<int, DateTime>();
            using (System.Data.SqlClient.SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                // Grouping by clientid yields one row per client, so the Add below never meets a
                // repeated key.
                using (System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(
                    @"select clientid, max(operationtimestamp) as 'timestamp' from CLIENT_HISTORY where userid != @adminUserId group by clientid", sqlConnection))
                {
                    sqlCommand.Parameters.AddWithValue("@adminUserId", adminUser.ID);
                    sqlCommand.Connection.Open();
                    using (System.Data.SqlClient.SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int clientId = (int)reader["clientid"];
                            // History timestamps are stored as decimals and converted back to
                            // DateTime with DateTimeUtil.ToDateTime.
                            DateTime timestamp = DateTimeUtil.ToDateTime((decimal)reader["timestamp"]);
                            lastClientUserUpdates.Add(clientId, timestamp);
                        }
                    }
                }
            }

            return lastClientUserUpdates;
        }

        /// <summary>
        /// Same as GetLastClientUserUpdate, but over case_history, keyed by case id.
        /// </summary>
        private Dictionary<int, DateTime> GetLastCaseUserUpdate()
        {
            // Find all user updates (exclude admin)
            User.IUserInfo adminUser = User.UserMgmtSingleton.Session.GetUserByName("Admin");
            Dictionary<int, DateTime> lastCaseUserUpdates = new Dictionary<int, DateTime>();
            using (System.Data.SqlClient.SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(
                    @"select caseid, max(operationtimestamp) as 'timestamp' from case_history where userid != @adminUserId group by caseid", sqlConnection))
                {
                    sqlCommand.Parameters.AddWithValue("@adminUserId", adminUser.ID);
                    sqlCommand.Connection.Open();
                    using (System.Data.SqlClient.SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int caseId = (int)reader["caseid"];
                            DateTime timestamp = DateTimeUtil.ToDateTime((decimal)reader["timestamp"]);
                            lastCaseUserUpdates.Add(caseId, timestamp);
                        }
                    }
                }
            }

            return lastCaseUserUpdates;
        }

        /// <summary>
        /// Lists every client with the time of its last non-Admin property change and the time of
        /// its most recently modified document, sorted by display name. Either date is
        /// DateTimeUtil.MIN_VALUE when there is none.
        /// </summary>
        public ClientInactivityReportData GetClientInactivitySummaryReport()
        {
            // Find all user updates (exclude admin)
            Dictionary<int, DateTime> lastClientUserUpdates = GetLastClientUserUpdate();

            // Combine users and documents
            ClientInactivityReportData combinedReportData = new ClientInactivityReportData();
            using (System.Data.SqlClient.SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                // The documentdate subquery takes the latest modified value among documents whose
                // info_id_fk is the client id, and gives NULL when the client has no documents.
                using (System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(
                    @"select dd_client.id, dd_client.displayname, dd_client.reference, dd_client.closed, dd_client.modified as 'propertydate', documentdate=(select max(modified) from document where info_id_fk=dd_client.id) from dd_client order by dd_client.displayname", sqlConnection))
                {
                    sqlCommand.Connection.Open();
                    using (System.Data.SqlClient.SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ClientInactivityReportRow row = new ClientInactivityReportRow();
                            int clientId = (int)reader["id"];
                            string clientName = reader["displayname"] as string;
                            string reference = reader["reference"] as string;
                            bool closed = (bool)reader["closed"];
                            // Clients that only Admin has ever changed, or that have no history at
                            // all, get MIN_VALUE as their property date.
                            DateTime patchTime = lastClientUserUpdates.ContainsKey(clientId) ? lastClientUserUpdates[clientId] : DateTimeUtil.MIN_VALUE;

                            DateTime docDate = DateTimeUtil.MIN_VALUE;
                            // A NULL documentdate means the client has no documents, so the
                            // default MIN_VALUE is kept instead of converting.
                            if (!(reader["documentdate"] is DBNull))
                            {
                                docDate = DateTimeUtil.ToDateTime((decimal)reader["documentdate"]);
                            }

                            row.ClientName = clientName;
                            row.Reference = reference;
                            row.LastModifiedDocumentsDate = docDate;
                            row.LastModifiedPropertiesDate = patchTime;
                            row.Closed = closed;
                            combinedReportData.Rows.Add(row);
                        }
                    }
                }
            }

            return combinedReportData;
        }

        /// <summary>
        /// Builds the case inactivity report in four passes. It first loads the last non-Admin
        /// change for each case. It then loads the acting person of each case across all case
        /// models, then the comment of each case across all case models. Finally it reads every
        /// case with its client name and document date and fills each row from those three
        /// dictionaries.
        /// </summary>
        public CaseInactivityReportData GetCaseInactivitySummaryReport()
        {
            // Find all user updates (exclude admin)
            CaseInactivityReportData combinedReportData = new CaseInactivityReportData();
            Dictionary<int, DateTime> lastCaseUserUpdates = GetLastCaseUserUpdate();

            // Keyed directly by user ID; ToDictionary throws if the active user list holds the
            // same ID twice.
            Dictionary<int, string> usersMap = IteratorUtil.GetAllAndRelease(User.UserMgmtSingleton.Session.GetAllActiveUsers()).Cast<User.IUserInfo>().ToDictionary(x => x.ID, x => x.FriendlyName);
            Dictionary<int, Tuple<int, string>> actingPersonsDictionary = new Dictionary<int, Tuple<int, string>>();
            string actingPersonSqlName = string.Empty;
            StringBuilder queryActingPersonsBuilder = new StringBuilder();
            // Only case models that declare an "actingPerson" role add a SELECT, because each case
            // model keeps its cases in its own table.
            foreach(DataDriven.IDataDrivenModel model in DataDriven.DDMdlCache.Instance.GetModels(true).Values)
            {
                if(!(model is DataDriven.Case.IDataDrivenCaseModel))
                {
                    continue;
                }

                if(model.AttributeRoles.ContainsKey("actingPerson"))
                {
                    // The role maps to an attribute name, and the attribute model is needed to get
                    // its SQL column name. A role naming no existing attribute skips the model.
                    DataDriven.IDataDrivenAttributeModel actingPersonAttributeModel = model.AttributeModels.Where(m => m.Name == model.AttributeRoles["actingPerson"]).FirstOrDefault();
                    if(actingPersonAttributeModel == null)
                    {
                        continue;
                    }

                    // Records the column name of the last model processed; rows are read by position.
                    actingPersonSqlName = actingPersonAttributeModel.SqlName;
                    // Each model adds "SELECT id, <column> FROM <table> UNION ", so the text
                    // always ends with a dangling UNION that is removed before execution.
                    queryActingPersonsBuilder.Append($"SELECT id, {actingPersonAttributeModel.SqlName} FROM {model.SqlName} UNION ");
                }
            }

            using (System.Data.SqlClient.SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                string sql = queryActingPersonsBuilder.ToString().Trim();
                // After Trim the text ends in " UNION". Cutting the last five characters removes
                // "UNION" and leaves a trailing space. For example, "SELECT id, a FROM T1 UNION
                // SELECT id, b FROM T2 UNION" becomes "SELECT id, a FROM T1 UNION SELECT id, b
                // FROM T2 ".
                if (sql.EndsWith(" UNION"))
                {
                    sql = sql.Substring(0, sql.Length - 5);
                }

                using (System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(sql, sqlConnection))
                {
                    sqlCommand.Connection.Open();
                    using (System.Data.SqlClient.SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Errors are caught per row, so a row whose value cannot be read as an
                            // int, such as a NULL column, is logged and skipped without stopping
                            // the pass.
                            try
                            {
                                int actingPersonID = (int)reader[1];
                                // -1 marks "no acting person". Ids of users who are not active are
                                // also left out, so those cases show an empty acting person.
                                if (actingPersonID != -1 && usersMap.ContainsKey(actingPersonID))
                                {
                                    // Stores the acting person's id with the friendly name, so the
                                    // row can report both without another lookup.
                                    actingPersonsDictionary.Add((int)reader["id"], new Tuple<int, string>(actingPersonID, usersMap[actingPersonID]));
                                }
                            }
                            catch(Exception e)
                            {
                                CMSLogger.Logger.Error(e);
                            }
                        }
                    }
                }
            }

            // Second pass with the same UNION pattern, this time for the attribute that has the
            // "comment" role in each case model.
            StringBuilder queryCommentsBuilder = new StringBuilder();
            Dictionary<int, string> commentsDictionary = new Dictionary<int, string>();
            DataDriven.IDataDrivenAttributeModel commentAttributeModel = null;
            foreach (DataDriven.IDataDrivenModel model in DataDriven.DDMdlCache.Instance.GetModels(true).Values)
            {
                if (!(model is DataDriven.Case.IDataDrivenCaseModel))
                {
                    continue;
                }

                if (model.AttributeRoles.ContainsKey("comment"))
                {
                    commentAttributeModel = model.AttributeModels.Where(m => m.Name == model.AttributeRoles["comment"]).FirstOrDefault();
                    if (commentAttributeModel == null)
                    {
                        continue;
                    }

                    queryCommentsBuilder.Append($"SELECT id, {commentAttributeModel.SqlName} FROM {model.SqlName} UNION ");
                }
            }

            using (System.Data.SqlClient.SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                string sql = queryCommentsBuilder.ToString().Trim();
                if(sql.EndsWith(" UNION"))
                {
                    sql = sql.Substring(0, sql.Length - 5);
                }

                using (System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(sql, sqlConnection))
                {
                    sqlCommand.Connection.Open();
                    using (System.Data.SqlClient.SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // GetStringValue turns a NULL comment into an empty string. Any
                            // non-string value becomes null.
                            commentsDictionary.Add((int)reader["id"], GetStringValue(reader[1]));
                        }
                    }
                }
            }

            using (System.Data.SqlClient.SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                // Cases are joined to their clients and sorted by client display name. The
                // documentdate subquery works as in the client report, but uses the case id.
                string query = 
                    @"select dd_client.displayname, cases.id as 'caseid', cases.name as 'casename', cases.reference, cases.closed, cases.modified as 'propertydate', documentdate=(select max(modified) from document where info_id_fk=cases.id) from cases
                    inner join dd_client on dd_client.id = cases.clientid order by dd_client.displayname";
                using (System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(query, sqlConnection))
                {
                    sqlCommand.Connection.Open();
                    using (System.Data.SqlClient.SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CaseInactivityReportRow row = new CaseInactivityReportRow();
                            int caseId = (int)reader["caseid"];
                            string clientName = reader["displayname"] as string;
                            string caseName = reader["casename"] as string;
                            string reference = reader["reference"] as string;
                            bool closed = (bool)reader["closed"];
                            // As in the client report, MIN_VALUE stands for "no non-Admin change
                            // recorded".
                            DateTime patchTime = lastCaseUserUpdates.ContainsKey(caseId) ? lastCaseUserUpdates[caseId] : DateTimeUtil.MIN_VALUE;

                            DateTime docDate = DateTimeUtil.MIN_VALUE;
                            if (!(reader["documentdate"] is DBNull))
                            {
                                docDate = DateTimeUtil.ToDateTime((decimal)reader["documentdate"]);
                            }

                            row.ClientName = clientName;
                            row.Name = caseName;
                            row.Reference = reference;
                            row.LastModifiedDocumentsDate = docDate;
                            row.LastModifiedPropertiesDate = patchTime;
                            row.Closed = closed;
                            // Cases with no acting person entry get an empty name and -1 as the
                            // id, and cases with no comment entry get an empty comment.
                            row.ActingPerson = actingPersonsDictionary.ContainsKey(caseId) ? actingPersonsDictionary[caseId].Item2 : string.Empty;
                            row.ActingPersonID = actingPersonsDictionary.ContainsKey(caseId) ? actingPersonsDictionary[caseId].Item1 : -1;
                            row.Comment = commentsDictionary.ContainsKey(caseId) ? commentsDictionary[caseId] : string.Empty;
                            combinedReportData.Rows.Add(row);
                        }
                    }
                }
            }

            return combinedReportData;
        }

        /// <summary>
        /// Sums timesheet time for each case over an inclusive date range, grouped by matter fee
        /// earner or by timesheet user, across all case models. It can filter by confirmation
        /// state, closed cases and a list of fee earners, and returns the rows sorted by client
        /// name.
        /// </summary>
        public List<CaseTimeReportRow> CaseTimeReport(CaseTimeReportCriteria criteria)
        {
            List<CaseTimeReportRow> rows = new List<CaseTimeReportRow>();

            StringBuilder builder = new StringBuilder();
            foreach (DataDriven.IDataDrivenModel model in DataDriven.DDMdlCache.Instance.GetModels(true).Values)
            {
                if (!(model is DataDriven.Case.IDataDrivenCaseModel))
                {
                    continue;
                }

                string timeCriteria = string.Empty;
                // The confirmation filter has four outcomes. Both flags set matches confirmed 1 or
                // 0, one flag set matches that value alone, and neither flag set adds no
                // confirmation filter at all.
                if (criteria.IncludeConfirmedTime && criteria.IncludeUnconfirmedTime)
                {
                    timeCriteria = " AND (ddtimesheet.confirmed = 1 OR ddtimesheet.confirmed = 0) ";
                }
                else if(criteria.IncludeConfirmedTime)
                {
                    timeCriteria = " AND (ddtimesheet.confirmed = 1) ";
                }
                else if(criteria.IncludeUnconfirmedTime)
                {
                    timeCriteria = " AND (ddtimesheet.confirmed = 0) ";
                }

                string matterCriteria = string.Empty;
                // Closed cases are excluded unless the criteria ask to include them.
                if(!criteria.IncludeClosedCases)
                {
                    matterCriteria = " AND cases.closed = 0 ";
                }

                // Both query forms sum enddate minus startdate for each case. The first groups by
                // the model table's feeearnername column; the second groups by the user id on the
                // timesheet entries.
                string query = criteria.GroupByMatterFeeEarner 
                    ? 
                    $@"   select sum(ddtimesheet.enddate - ddtimesheet.startdate) as 'total', cases.name as 'casename', cases.reference as 'casereference', dd_client.displayname as 'clientname',
                {model.SqlName}.feeearnername as 'feeearner' from ddtimesheet
                inner join {model.SqlName} on  {model.SqlName}.id = ddtimesheet.caseid
                inner join cases on cases.id = {model.SqlName}.id
                inner join dd_client on dd_client.id = cases.clientid
                where cases.deleted = 0 {matterCriteria} {timeCriteria}
                and ddtimesheet.startdate >= @startDate AND ddtimesheet.enddate < @endDate
                group by ddtimesheet.caseid, cases.name, cases.reference, DD_CLIENT.DISPLAYNAME,  {model.SqlName}.feeearnername "
                :
                $@"   select sum(ddtimesheet.enddate - ddtimesheet.startdate) as 'total', cases.name as 'casename', cases.reference as 'casereference', dd_client.displayname as 'clientname',
                ddtimesheet.userid as 'feeearner' from ddtimesheet
				inner join {model.SqlName} on  {model.SqlName}.id = ddtimesheet.caseid
                inner join cases on cases.id = {model.SqlName}.id
                inner join dd_client on dd_client.id = cases.clientid
                where cases.deleted = 0 {matterCriteria} {timeCriteria}
                and ddtimesheet.startdate >= @startDate AND ddtimesheet.enddate < @endDate
                group by ddtimesheet.caseid, cases.name, cases.reference, DD_CLIENT.DISPLAYNAME,  ddtimesheet.userid ";

                // One query is built for each case model, joining ddtimesheet to that model's
                // table. The per-model results are combined with UNION, which also removes
                // identical rows.
                builder.Append(query);
                builder.Append(" UNION ");
            }

            // After Trim, the text ends with "UNION". LastIndexOf cuts it from its last
            // occurrence, so "... A UNION ... B UNION" becomes "... A UNION ... B ".
            string q = builder.ToString().Trim();
            string[] endingsToRemove = new string[] { "UNION" };
            foreach (string ending in endingsToRemove)
            {
                if (q.EndsWith(ending))
                {
                    q = q.Substring(0, q.LastIndexOf(ending));
                }
            }

            // ORDER BY placed after the last SELECT sorts the combined UNION result, not just the
            // last model's part.
            q += " ORDER BY clientname ";

            using (System.Data.SqlClient.SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(q, sqlConnection))
                {
                    // The start is moved to the start of its day, and the end to midnight after
                    // the end day, with the end compared using "<". For example, a start on 3 Jan
                    // at 14:00 and an end on 5 Jan cover 3 Jan 00:00 up to, but not including, 6
                    // Jan 00:00.
                    sqlCommand.Parameters.AddWithValue("@startDate", DateTimeUtil.ToDecimal(DateTimeUtil.StartOfDay(criteria.StartDate)));
                    sqlCommand.Parameters.AddWithValue("@endDate", DateTimeUtil.ToDecimal(criteria.EndDate.AddDays(1).Date));
                    // The timeout is 900 seconds, because one query spans every case model's
                    // table.
                    sqlCommand.CommandTimeout = 900;

                    sqlCommand.Connection.Open();
                    using (System.Data.SqlClient.SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CaseTimeReportRow row = new CaseTimeReportRow();
                            row.Case = (string)reader["casename"];
                            row.Referece = (string)reader["casereference"];
                            row.Client = (string)reader["clientname"];
                            row.FeeEarner = string.Empty;
                            // In both query forms the feeearner column is read as an int user id.
                            int feeEarnerId = (int)reader["feeearner"];
                            // -1 or an unknown user leaves FeeEarner empty, and such a row is not
                            // tested against the fee earner filter.
                            if (feeEarnerId != -1)
                            {
                                User.IUserInfo feeEarner = User.UserMgmtSingleton.Session.GetUserByID(feeEarnerId);
                                if (feeEarner != null)
                                {
                                    // The fee earner filter only applies to rows whose user was
                                    // resolved. A null or empty list means no filter.
                                    if (criteria.FeeEarners != null && criteria.FeeEarners.Count > 0)
                                    {
                                        if (!criteria.FeeEarners.Contains(feeEarner.ID))
                                        {
                                            continue;
                                        }
                                    }

                                    row.FeeEarner = feeEarner.FriendlyName;
                                }
                            }

                            // The summed decimal difference is used as a tick count. For example,
                            // 36,000,000,000 gives a TimeSpan of one hour.
                            row.TotalTime = new TimeSpan((long)(decimal)reader["total"]);
                            rows.Add(row);
                        }
                    }
                }
            }

            return rows;
        }

        /// <summary>
        /// Finds every case whose name contains searchText and returns the case together with its
        /// client's name and reference.
        /// </summary>
        public List<MatterConflictCheckResult> GetMatterNameConflicts(string searchText)
        {
            List<MatterConflictCheckResult> checkResults = new List<MatterConflictCheckResult>();
            using (System.Data.SqlClient.SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(
                    @"select dd_client.displayname as 'clientname', dd_client.reference as 'clientreference', cases.id as 'caseid', cases.name as 'casename',
                    cases.reference as 'casereference' from cases
                    inner join dd_client on dd_client.id = cases.clientid
                    where name like '%' + @name + '%'", sqlConnection))
                {
                    // searchText is bound as a parameter, but it sits inside the LIKE pattern, so
                    // any "%" or "_" it contains acts as a wildcard.
                    sqlCommand.Parameters.AddWithValue("@name", searchText);
                    sqlCommand.Connection.Open();
                    using (System.Data.SqlClient.SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while(reader.Read())
                        {
                            checkResults.Add(new MatterConflictCheckResult
                            {
                                ClientName = (string)reader["clientname"],
                                ClientReference = (string)reader["clientreference"],
                                MatterName = (string)reader["casename"],
                                MatterReference = (string)reader["casereference"]
                            });
                        }
                    }
                }
            }

            return checkResults;
        }

        /// <summary>
        /// Returns the ids of the dd_client rows linked to an entity through the dd_manytomany
        /// table. The connection string comes from the "cms.database.connection" setting rather
        /// than from ConnectionManager.
        /// </summary>
        private List<int> GetClientIdsForEntity(int entityID)
        {
            List<int> clientIds = new List<int>();
            using (System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection(CMSConfigurationSettings.GetConfigString("cms.database.connection", String.Empty)))
            {
                // dd_manytomany joins the client's fk_entities value (fkid) to the entity id
                // (pkid), so a client linked to the entity several times appears once per link.
                string entityStatement = @"select dd_client.id FROM dd_client 
                    INNER JOIN dd_manytomany on dd_manytomany.fkid = dd_client.fk_entities
                    INNER JOIN dd_entity on dd_entity.id = dd_manytomany.pkid
                    WHERE dd_entity.id = @entityId";
                using(System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(entityStatement, sqlConnection))
                {
                    sqlCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("entityId", entityID));
                    sqlCommand.Connection.Open();
                    using (System.Data.SqlClient.SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while(reader.Read())
                        {
                            clientIds.Add((int)reader[0]);
                        }
                    }
                }
            }

            return clientIds;
        }

        /// <summary>
        /// Among the clients linked to partyEntityID, returns those whose "Parties" collection has
        /// no entry whose "Party" points to lookupEntityId. Clients that cannot be loaded, or that
        /// have no parties collection, are left out rather than reported.
        /// </summary>
        public List<Client.IClientInfo> GetClientsWherePartiesDoNotContainEntity(int lookupEntityId, int partyEntityID)
        {
            List<Client.IClientInfo> clients = new List<Client.IClientInfo>();
            List<int> clientIdsForParty = GetClientIdsForEntity(partyEntityID);
            foreach (int partyId in clientIdsForParty)
            {
                Client.IClientInfo client = Client.ClientMgmtSession.Session.GetClientByID(partyId);
                if (client == null)
                {
                    continue;
                }

                // The client's data-driven record is reached through the first element of its
                // "Client Name" collection, and its parties are read from that element.
                DataDriven.IDataDrivenInfo dd = ((client as DataDriven.IDataDrivenInfo)["Client Name"].Value as DataDriven.OneToManyCollection)[0];
                DataDriven.OneToManyCollection parties = dd["Parties"].Value as DataDriven.OneToManyCollection;

                if (parties == null)
                {
                    continue;
                }

                bool contains = false;
                foreach (DataDriven.IDataDrivenInfo dde in parties)
                {
                    // Each party is matched on the ID of the first element of its "Party"
                    // collection. The loop keeps going after a match, which does not change the
                    // result.
                    if((dde["Party"].Value as DataDriven.OneToManyCollection)[0].ID == lookupEntityId)
                    {
                        contains = true;
                    }
                }

                // A client is reported only when none of its parties referred to lookupEntityId.
                if(!contains)
                {
                    clients.Add(client);
                }
            }

            return clients;
        }
    }
}
