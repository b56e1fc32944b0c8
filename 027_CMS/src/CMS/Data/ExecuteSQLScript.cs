/*
 * Runs one T-SQL script file from the configured scripts folder as a single command on a new
 * connection. Returns false when the file is missing or execution throws, and true otherwise.
 */
using System;
using System.Data.SqlClient;
using System.IO;

using CMS.Business.Util;
using CMS.Config;

namespace CMS.Data
{
    /// <summary>
    /// Executes TSQL scripts
    /// </summary>
    public static class ExecuteSQLScript
    {
        /// <summary>
        /// Execute the specified sql script.
        /// </summary>
        /// <param name="scriptName"></param>
        public static bool Execute(string scriptName)
        {
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                string scriptPath = CMSConfigurationSettings.GetConfigString("cms.db.scripts", CMSConfigurationSettings.AppSettings["cms.data.root"] + "\\Scripts\\");
                // The name is appended directly, so a configured folder must end with a separator,
                // as the default "\Scripts\" does.
                string scriptfilepath = String.Format("{0}{1}", scriptPath, scriptName);
                if (!File.Exists(scriptfilepath))
                {
                    CMSLogger.Logger.WarnFormat("The script file '{0}' does not exist.", scriptfilepath);
                    return false;
                }
                // The whole file is sent as one command, so it must be a single batch without
                // client-side batch separators such as GO.
                string sql = File.ReadAllText(scriptfilepath);
                try
                {
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.ErrorFormat("Problem running {0}. {1}", scriptName, ex.Message);
                    return false;
                }
            }
            return true;
        }
    }
}
