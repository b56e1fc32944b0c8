/*
 * Launches a helper executable that sits in the same directory as the running assembly, passes it
 * the configured database location, and blocks until it exits. Any exception is logged and
 * swallowed, so callers get no signal that the refresh failed.
 */
using System;

using CMS.Business.Util;
using CMS.Config;

namespace CMS.Oyez.Ui
{
   public class OyezDatabaseRefreshUtil
   {
      public static void Refresh()
      {
         try
         {
            var step = new System.Diagnostics.Process();
            string exePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            step.StartInfo.FileName = System.IO.Path.Combine(exePath, "OyezDatabaseAccessUtil.exe");
            step.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            step.StartInfo.CreateNoWindow = true;
            string location = (CMSConfigurationSettings.GetConfigString("cms.oyez.database.location", string.Empty) ?? string.Empty).Replace("\"", string.Empty);
            // A trailing backslash would escape the closing quote under Windows argument parsing,
            // so it is doubled: C:\Data\ is sent as "C:\Data\\".
            if (location.EndsWith("\\"))
            {
               location += "\\";
            }
            step.StartInfo.Arguments = "\"" + location + "\"";
            step.Start();
            step.WaitForExit();
         }
         catch (Exception ex)
         {
            // Not much we can do here right now.
            CMSLogger.Logger.Error(ex);
         }
      }
   }
}
