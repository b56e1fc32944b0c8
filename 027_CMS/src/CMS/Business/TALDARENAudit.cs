/*
 * On first read of Logger, lazily creates the log4net logger named "AUDIT" and caches it in a
 * static field for later reads.
 */
using CMS.Business.Util;
using log4net;

namespace CMS.Business
{
    public class TALDARENAudit
    {
        protected static ILog logger = null;

        public static ILog Logger
        {
            get
            {
                if (logger == null)
                {
                    logger = LogManager.GetLogger("AUDIT");
                }
                return logger;
            }
        }
    }
}
