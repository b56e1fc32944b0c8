/*
 * Runs an external tool synchronously to rebuild a spreadsheet file, logging and swallowing any
 * failure.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using CMS.Business.Util;

namespace CMS.VelraFens.Shared
{
    /// <summary>
    /// Regenerates the spreadsheet catalogue by running the VelraFensPrecedentUtil.exe that sits
    /// beside this assembly.
    /// </summary>
    public class VelraFensDatabaseRefreshUtil
    {
        public static void Refresh(string file, string velraFensDatabaseLocation)
        {
            try
            {
                var process = new Process();
                process.StartInfo.FileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) , "VelraFensPrecedentUtil.exe");
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.CreateNoWindow = true;
                // Each argument is quoted so that paths containing spaces arrive as single
                // arguments.
                process.StartInfo.Arguments = String.Format(" \"{0}\" \"{1}\"", file, velraFensDatabaseLocation);
                process.Start();
                // Blocks until the tool exits, so the caller reads the file only after
                // regeneration has finished.
                process.WaitForExit();
            }
            catch(Exception e)
            {
                // Failures such as a missing executable are only logged, so callers go on to read
                // whatever file is already present.
                CMSLogger.Logger.Error(e);
            }
        }
    }
}
