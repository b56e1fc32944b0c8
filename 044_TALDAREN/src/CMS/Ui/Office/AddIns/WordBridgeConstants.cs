using System;

namespace CMS.Ui.Office.AddIns
{
    public class WordBridgeConstants
    {
        // The user's variables, else (under Mono, which keeps no user-level variables) the process's own.
        /// <summary>
        /// Name of the user environment variable holding the pipe name.
        /// </summary>
        public static readonly string PIPEENV = "OEWordPipe";
        public static string PIPENAME
        {
            get
            {
                // Read each time from the user scope, so a change takes effect without restart;
                // null when unset.
                return Environment.GetEnvironmentVariable(PIPEENV, EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable(PIPEENV);
            }
        }

        public static readonly string URIENV = "OEWordUri";
        public static string URI
        {
            get
            {
                return Environment.GetEnvironmentVariable(URIENV, EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable(URIENV);
            }
        }
    }
}
