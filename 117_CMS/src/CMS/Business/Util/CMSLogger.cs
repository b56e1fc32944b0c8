/*
 * Holds one log4net logger in a static instance that CreateInstance sets, which must happen before
 * Logger is read.
 */
using log4net;

namespace CMS.Business.Util
{
	public class CMSLogger
	{
		protected static CMSLogger instance;

		public static void CreateInstance(ILog logger)
		{
			instance = new CMSLogger(logger);
		}

		public static ILog Logger
		{
			get {return instance.logger;}
		}

		protected ILog logger = null;

		protected CMSLogger(ILog logger)
		{
			this.logger = logger;
		}
	}
}
