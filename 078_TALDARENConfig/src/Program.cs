/*
 * Applies the remoting configuration update to the file named by the first argument and reports
 * only through the exit code: 0 when the update returns, and 1 for no argument, a missing file or
 * any exception.
 */
using System;
using System.IO;

namespace CMS.Config
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                // Fail if no arguments
                Environment.ExitCode = 1;
                return;
            }

            try
            {
                // Short circuit if the file doesn't exist
                if (!File.Exists(args[0]))
                {
                    Environment.ExitCode = 1;
                    return;
                }
                
                var updater = new TalneViaDesktopConfigUpdater();
                updater.UpdateRemotingConfiguration(args[0]);
                // Also set when the file already had client providers and the updater returned
                // without changing it.
                Environment.ExitCode = 0;
            }
            catch (Exception)
            {
                Environment.ExitCode = 1;
            }
        }
    }
}
