/*
 * Links CMS cases to rows in a separate accounts database. AccountsDb finds database.config beside
 * the assembly or two folders above it, takes the database name from the first connection string,
 * checks it by opening a connection, and caches the result in a static field. The SQL builders use
 * that name in three-part names such as [db].dbo.[table]. PopulateRowsFromAccounts joins cases
 * through JalravelMap to the accounts tables and writes the columns back into the caller's row
 * dictionaries. GetEvlaLinCaseId and DeleteEvlaLinMatterInfo open their own connections from
 * AccountsDbConnectionString, which rereads the file on every access.
 */
using CMS.Business.DataDriven;
using CMS.Business.Plugin;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using CMS.Business.User;

namespace CMS.Business.Util
{
    public class ExecutionSpace : IAccountsExecutionSpace, IPlugin
    {
        public Type PluginInstance {  get { return typeof(ExecutionSpace); } }
        public bool IsEnabled { get { return true; } }

        /// <summary>
        /// Shared by all instances. Null means not resolved yet, and an empty string means the file
        /// was found but reading it or connecting failed; once it is non-null, the value is kept
        /// for the life of the process.
        /// </summary>
        private static String accountsDb = null;
        public static bool ServerSide = false;

        public static IUserInfo ClientSideLoggedOnUser = CMS.Business.User.UserInfo.EmptyUser;

        public String AccountsDb
        {
            get
            {                
                if (accountsDb == null)
                {
                    // Looks first for a config folder beside the executing assembly, and falls
                    // back to ..\..\config relative to it when that folder or its database.config
                    // is missing.
                    String useConfigFromThisDirectory = String.Format("{0}\\config", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

                    if (!Directory.Exists(useConfigFromThisDirectory) ||
                        !File.Exists(string.Format("{0}\\database.config", useConfigFromThisDirectory)))
                    {
                        useConfigFromThisDirectory = String.Format("{0}\\..\\..\\config", 
                            Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                    }

                    String configFilePath = string.Format("{0}\\database.config",
                        useConfigFromThisDirectory);
                    
                    // When neither location has the file, accountsDb stays null and the whole
                    // search runs again on the next read.
                    if (Directory.Exists(useConfigFromThisDirectory) && File.Exists(configFilePath))
                    {
                        try
                        {
                            XmlReaderSettings tagReaderSettings = new XmlReaderSettings();
                            // Comments are dropped so that ChildNodes[0] below is the first real
                            // entry and not a comment node.
                            tagReaderSettings.IgnoreComments = true;

                            using (XmlReader reader = XmlReader.Create(configFilePath, tagReaderSettings))
                            {
                                XmlDocument doc = new XmlDocument();            
                                doc.Load(reader); 
                                // Expects connectionStrings as the document root and reads the
                                // connectionString attribute of its first child; any other shape
                                // throws and lands in the catch.
                                String connectionString = doc["connectionStrings"].ChildNodes[0]
                                    .Attributes["connectionString"].Value;
                                SqlConnection conn = new SqlConnection(connectionString);
                                // The name comes from the parsed connection string before Open is
                                // called; if the reachability check below then fails, the catch
                                // replaces it with an empty string.
                                accountsDb = conn.Database;
                                conn.Open();
                                conn.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            CMSLogger.Logger.Warn(String.Format("Accounts configured but uncontactable: {0}", ex.ToString()));
                            accountsDb = string.Empty;
                        }
                    }
                }
                return accountsDb;
            }
        }

        public static String AccountsDbConnectionString
        {
            get
            {
                // Stays empty when no file is found or parsing fails. Unlike AccountsDb, nothing
                // is cached, so the file is read on every access.
                String connectionString = "";
                       
                String useConfigFromThisDirectory = String.Format("{0}\\config", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

                if (!Directory.Exists(useConfigFromThisDirectory) ||
                    !File.Exists(string.Format("{0}\\database.config", useConfigFromThisDirectory)))
                {
                    useConfigFromThisDirectory = String.Format("{0}\\..\\..\\config", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                }

                String configFilePath = string.Format("{0}\\database.config", useConfigFromThisDirectory);

                if (Directory.Exists(useConfigFromThisDirectory) && File.Exists(configFilePath))
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(configFilePath);
                        connectionString = doc["connectionStrings"].ChildNodes[0].Attributes["connectionString"].Value;
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Warn(String.Format("Accounts configured but uncontactable: {0}", ex.ToString()));
                        accountsDb = string.Empty;
                    }
                }

                return connectionString;
            }
        }

        /// <summary>
        /// Fills the caller's rows in place with accounts columns for their case ids. It returns
        /// false after logging if anything throws, and rows is changed but never reassigned.
        /// accountsSqlName lists the wanted columns, accountsAttributes maps each accounts table to
        /// its column names, and docModelToAccTable is not read here.
        /// </summary>
        public bool PopulateRowsFromAccounts(ref List<ConcurrentDictionary<String, object>> rows,
            String parentTableName, List<String> accountsSqlName, Dictionary<String,
            List<String>> accountsAttributes, Dictionary<String, String> docModelToAccTable)
        {
            try
            {
                Dictionary<String, String> accountsNameToTable = new Dictionary<String, String>();
                
                StringBuilder sqlBuilder = new StringBuilder();

                Boolean first = true;

                sqlBuilder.Append("WITH _CTE_ AS (SELECT DISTINCT ");
                sqlBuilder.AppendLine("[cases].[id] as CASEID_SKIP");

                foreach (string sqlname in accountsSqlName)
                {
                    if(!accountsNameToTable.ContainsKey(sqlname))
                    {
                        // Each column is assigned to the first table whose list holds it, ignoring
                        // case, and the lookup is cached per name; for example, with {Fees:
                        // [Total]} the name total maps to Fees.
                        accountsNameToTable[sqlname] = accountsAttributes.Where(kvp => kvp.Value.Contains(sqlname, StringComparer.OrdinalIgnoreCase)).FirstOrDefault().Key;
                    }

                    sqlBuilder.Append(",");
                    // Each column is aliased 'parent.column', for example 'cases.Total' when
                    // parentTableName is cases, so the aliases become keys in the row
                    // dictionaries. Bracketed names and the quoted alias pass through the escape
                    // helpers.
                    sqlBuilder.AppendLine(String.Format("[{0}].dbo.[{1}].[{2}] as '{3}.{4}'",
                        this.AccountsDb, EscapeIdentifier(accountsNameToTable[sqlname]), EscapeIdentifier(sqlname),
                        EscapeLiteral(parentTableName), EscapeLiteral(sqlname)));
                }                               

                sqlBuilder.AppendLine(" FROM [cases]");
                // JalravelMap links a case id to the EvlaLinID that the accounts tables use as
                // MatterID. Only Matter rows take part in the join.
                sqlBuilder.AppendLine(String.Format(" LEFT JOIN [{0}].dbo.[JalravelMap] on [cases].[id] = [{0}].dbo.[JalravelMap].[JalravelID] AND [{0}].dbo.[JalravelMap].[EntityType] = 'Matter'", this.AccountsDb));

                // Each distinct table is joined once even when several columns come from it,
                // matched on the MatterID found through JalravelMap.
                foreach (var tableName in accountsNameToTable.Values.Distinct())
                {
                    sqlBuilder.AppendLine(String.Format(" LEFT JOIN [{0}].dbo.[{1}] on [{0}].dbo.[JalravelMap].EvlaLinID = [{0}].dbo.[{1}].[MatterID]",
                        this.AccountsDb, EscapeIdentifier(tableName)));
                }

                sqlBuilder.AppendLine(" WHERE [cases].[id] in (");

                first = true;

                // Builds the IN list from every row that has a cases.id, written as invariant
                // integers; ids 5 and 9 give IN (5,9). Rows without a cases.id are left untouched.
                foreach (ConcurrentDictionary<String, object> currRow in rows)
                {
                    if (currRow.ContainsKey("cases.id"))
                    {
                        if (!first)
                        {
                            sqlBuilder.Append(",");
                        }

                        sqlBuilder.Append(Convert.ToInt64(currRow["cases.id"]).ToString(System.Globalization.CultureInfo.InvariantCulture));
                        first = false;
                    }
                }

                // The DISTINCT inside the CTE collapses identical joined rows before they are
                // read.
                sqlBuilder.Append(")) SELECT * FROM _CTE_;");

                // Runs on the main CMS connection from ConnectionManager; the accounts tables are
                // reached only through three-part names, so that connection's server has to see
                // the accounts database.
                SqlCommand command = new SqlCommand();

                command.CommandText = sqlBuilder.ToString();

                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    command.Connection = conn;
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        // Matches each result to its row by comparing the string forms of the ids.
                        // Column 0 is CASEID_SKIP, so the loop starts at 1 and copies only the
                        // aliased accounts columns. Later result rows for the same case overwrite
                        // earlier values, and database nulls are stored as DBNull.
                        ConcurrentDictionary<String, Object> currentDictionary = 
                            rows.FirstOrDefault(dict => dict.ContainsKey("cases.id")
                                && dict["cases.id"].ToString() == reader["CASEID_SKIP"].ToString());

                        for (int readIter = 1; readIter < reader.FieldCount; readIter++)
                        {
                            if (reader.GetName(readIter) == "CASEID_SKIP")
                            {
                                // skip
                            }
                            else
                            {                                
                                currentDictionary[reader.GetName(readIter)] = reader[readIter];
                            }
                        }
                    }

                    reader.Close();
                    command.Connection.Close();
                }

                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(string.Format("Error while getting DataDriven Properties from Accounts DataBase: {0}", ex.ToString()));
                return false;
            }
        }

        /// <summary>
        /// Doubles closing brackets so a name stays inside its [ ] quoting; a]b becomes [a]]b].
        /// </summary>
        private static string EscapeIdentifier(string name)
        {
            return name == null ? null : name.Replace("]", "]]");
        }

        /// <summary>
        /// Doubles single quotes for the quoted alias; O'Neil becomes 'O''Neil'.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds a select column aliased by mapping id; mapping 7 gives [db].dbo.[T].[Total] as
        /// a7.
        /// </summary>
        public string ReportColumnName(String aliasString, String sqlName, int mappingId)
        {
            return String.Format("[{0}].dbo.[{1}].[{2}] as a{3}", this.AccountsDb, aliasString, sqlName, mappingId);
        }

        /// <summary>
        /// Same two joins as in PopulateRowsFromAccounts, but for the single table named by the
        /// model's SqlName.
        /// </summary>
        public string AccountsJoinString(IDataDrivenModel model)
        {
            return string.Format(" LEFT JOIN [{0}].dbo.[JalravelMap] on [cases].[id] = [{0}].dbo.[JalravelMap].[JalravelID] AND [{0}].dbo.[JalravelMap].[EntityType] = 'Matter'", this.AccountsDb) + Environment.NewLine +
                    string.Format(" LEFT JOIN [{0}].dbo.[{1}] on [{0}].dbo.[JalravelMap].EvlaLinID = [{0}].dbo.[{1}].[MatterID]",
                        this.AccountsDb, model.SqlName);
        }

        public string AccountsWhereString(string tableName, string sqlName, string comparisonOp, int i)
        {
            return string.Format("[{0}].dbo.[{1}].[{2}]{3}@{2}{4}", this.AccountsDb, tableName, sqlName, comparisonOp, i);
        }

        /// <summary>
        /// Creates nothing and reports success.
        /// </summary>
        public bool CreateNecessaryTable(IDataDrivenModel model)
        {
            return true;
        }

        /// <summary>
        /// Returns the EvlaLinID mapped to caseId, or 0 when there is no mapping. The column is
        /// read as a 64-bit integer, and any other type makes the cast throw. Errors are logged and
        /// rethrown.
        /// </summary>
        public long GetEvlaLinCaseId(int caseId)
        {
            long evlaLinId = 0;

            using (SqlConnection conn = new SqlConnection(AccountsDbConnectionString))
            {
                // caseId is an int, so only digits and a sign reach the statement; TOP (1) limits
                // the read to one row, so the loop assigns at most once.
                using (SqlCommand command = new SqlCommand(String.Format("SELECT TOP (1) EvlaLinID FROM JalravelMap WHERE JalravelID = {0} AND EntityType = 'Matter'", caseId), conn))
                {
                    try
                    {
                        command.Connection.Open();

                        using (System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                evlaLinId = (long)reader[0]; 
                            }
                        }

                        command.Connection.Close();
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(String.Format("Deleting the Case {0}", caseId), ex);

                        // Closes the connection before rethrowing, and the enclosing using blocks
                        // dispose it as well. A failure while closing is ignored, so the original
                        // exception is the one rethrown.
                        if (command != null)
                        {
                            if (command.Connection != null && command.Connection.State == ConnectionState.Open)
                            {
                                try
                                {
                                    command.Connection.Close();
                                }
                                catch (Exception){ }
                            }
                        }

                        throw;
                    }
                }
            }

            return evlaLinId;
        }

        /// <summary>
        /// Runs the caller's command text first, then blanks every StringValue for the matter in
        /// MatterPropertyValue. Each step uses its own connection and there is no shared
        /// transaction. If the first step throws, the second never runs; if the second throws, the
        /// first has already been applied. Both failures are logged and rethrown.
        /// </summary>
        public void DeleteEvlaLinMatterInfo(long matterId, string matterUpdateCommand)
        {
            using (SqlConnection conn = new SqlConnection(AccountsDbConnectionString))
            {
                using (SqlCommand command = new SqlCommand(matterUpdateCommand, conn))
                {
                    try
                    {
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();

                        if (CMSLogger.Logger.IsDebugEnabled)
                        {
                            CMSLogger.Logger.DebugFormat(String.Format("Text data wiped for case {0} on EvlaLin Matter table.", matterId));
                        }
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(String.Format("Error wiping text data for case {0} on EvlaLin Matter table.", matterId), ex);

                        if (command != null)
                        {
                            if (command.Connection != null && command.Connection.State == ConnectionState.Open)
                            {
                                try
                                {
                                    command.Connection.Close();
                                }
                                catch (Exception) { }
                            }
                        }

                        throw;
                    }
                }
            }

            using (SqlConnection conn = new SqlConnection(AccountsDbConnectionString))
            {
                using (SqlCommand command = new SqlCommand(String.Format("UPDATE [MatterPropertyValue] SET [StringValue]='' WHERE [MatterID]={0}", matterId), conn))
                {
                    try
                    {
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();

                        if (CMSLogger.Logger.IsDebugEnabled)
                        {
                            CMSLogger.Logger.DebugFormat(String.Format("Text data wiped for case {0} on EvlaLin MatterPropertyValue table.", matterId));
                        }
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(String.Format("Error wiping text data for case {0} on EvlaLin MatterPropertyValue table.", matterId), ex);

                        if (command != null)
                        {
                            if (command.Connection != null && command.Connection.State == ConnectionState.Open)
                            {
                                try
                                {
                                    command.Connection.Close();
                                }
                                catch (Exception) { }
                            }
                        }

                        throw;
                    }
                }
            }
        }
    }
}
