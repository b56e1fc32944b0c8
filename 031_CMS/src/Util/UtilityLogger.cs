/*
 * Builds log4net size-rolling file appenders and a standard pattern layout, and attaches a given
 * appender to a named logger. Create an appender with CreateStandardRollingFileAppender, pass it
 * with a log name to the constructor, and then write through Logger.
 */
using log4net;
using log4net.Layout;
using log4net.Appender;
using CMS.Config;
using log4net.Core;
using System.IO;

namespace CMS.Util
{
    public class UtilityLogger
    {
        private ILog _logger = null;
        public ILog Logger { get { return _logger; } }


        public static RollingFileAppender CreateStandardRollingFileAppender(string logName)
        {
            RollingFileAppender appender = new RollingFileAppender();
            appender.Name = "RollingFileAppender";
            string logPath = Path.Combine(Path.Combine(CMSConfigurationSettings.GetConfigString("cms.install.path", string.Empty), "Server"), "Logs");
            // Logs go to <cms.install.path>\Server\Logs\<logName>RollingLog.log; the file rolls
            // over at 500000 bytes, and at most 10 old files are kept.
            appender.File = string.Format(@"{0}\{1}RollingLog.log", logPath, logName);
            appender.AppendToFile = true;
            appender.MaxSizeRollBackups = 10;
            appender.MaximumFileSize = "500000";
            appender.RollingStyle = RollingFileAppender.RollingMode.Size;
            appender.StaticLogFileName = true;
            appender.Layout = StandardPatternLayout;

            return appender;
        }

        public static PatternLayout StandardPatternLayout
        {
            get
            {
                // A new layout is built and activated on every read of this property.
                PatternLayout layout = new PatternLayout();
                layout.ConversionPattern = "%d [%t] %-5p %c [%x] - %m%n";
                layout.ActivateOptions();

                return layout;
            }
        }

        public UtilityLogger(string logName, AppenderSkeleton appender)
        {
            _logger = LogManager.GetLogger(logName);

            log4net.Repository.Hierarchy.Logger logger = (log4net.Repository.Hierarchy.Logger)_logger.Logger;
            appender.ActivateOptions();
            // log4net returns the same logger for the same name, so each constructor call with
            // that name adds one more appender, and each line is written once per appender.
            logger.AddAppender(appender);
        }
    }
}
