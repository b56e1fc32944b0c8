/*
 * Provides one lazily created log4net logger for the add-in, configuring the root repository in
 * code the first time Logger is read.
 */
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using System;
using System.IO;

namespace ValvaTor
{
    public class AddInLogger
    {
        private static AddInLogger instance = null;
        private static ILog logger;
        private AddInLogger()
        {
            Setup();
            logger = LogManager.GetLogger(typeof(AddInLogger));
        }
        public static ILog Logger
        {
            get
            {
                if (instance == null)
                {
                    instance = new AddInLogger();
                }
                return logger;
            }
        }
        private void Setup()
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();

            PatternLayout patternLayout = new PatternLayout();
            patternLayout.ConversionPattern = "%date [%thread] %-5level %logger - %message%newline";
            patternLayout.ActivateOptions();

            RollingFileAppender roller = new RollingFileAppender();
            roller.AppendToFile = true;
            roller.File = Path.Combine(Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData), @"Jalravel\TalneVia\Client\Logs\OutlookAddInLog.log");
            roller.Layout = patternLayout;
            // Size-based rolling at 1MB with 100 backups caps the logs at roughly 101MB; with a
            // static file name, the active file keeps its name and older files get numbered
            // suffixes.
            roller.MaxSizeRollBackups = 100;
            roller.MaximumFileSize = "1MB";
            roller.RollingStyle = RollingFileAppender.RollingMode.Size;
            roller.StaticLogFileName = true;
            // ActivateOptions applies the settings set above; without it, the appender would not
            // open its file.
            roller.ActivateOptions();
            hierarchy.Root.AddAppender(roller);
            // The Info level drops Debug messages from every logger under the root.
            hierarchy.Root.Level = log4net.Core.Level.Info;
            hierarchy.Configured = true;
        }
    }
}
