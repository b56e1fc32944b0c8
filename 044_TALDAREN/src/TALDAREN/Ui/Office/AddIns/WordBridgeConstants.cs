using System;

namespace CMS.Ui.Office.AddIns
{
    public class WordBridgeConstants
    {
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
                return Environment.GetEnvironmentVariable(PIPEENV, EnvironmentVariableTarget.User);
            }
        }

        public static readonly string URIENV = "OEWordUri";
        public static string URI
        {
            get
            {
                return Environment.GetEnvironmentVariable(URIENV, EnvironmentVariableTarget.User);
            }
        }
    }
}
