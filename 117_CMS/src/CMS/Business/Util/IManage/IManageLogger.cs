/*
 * Holds one process-wide log4net logger behind a static property. Logger returns null until
 * CreateInstance has run, and each later call replaces the previous logger.
 */
using log4net;

namespace CMS.Business.Util.IManage
{
    public class IManageLogger
    {
        protected static IManageLogger instance;
        public static void CreateInstance(log4net.ILog logger)
        {
            instance = new IManageLogger(logger);
        }

        public static ILog Logger
        {
            get
            {
                if (instance == null)
                {
                    return null;
                }

                return instance.logger;
            }
        }

        protected ILog logger = null;

        private bool enabled = false;
        protected IManageLogger(log4net.ILog logger)
        {
            this.logger = logger;
        }
    }
}
