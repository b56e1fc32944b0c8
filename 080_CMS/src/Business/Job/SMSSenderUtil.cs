/*
 * Finds the first ISMSSender plugin through PluginManager once and exposes it through a lazily
 * created singleton. SMSSender stays null when no plugin is found, and AppointmentSMSJob checks
 * for that before sending.
 */
using CMS.Business.Plugin;
using CMS.SMS.Shared;

namespace CMS.Business.Job
{
    class SMSSenderUtil
    {
        private static SMSSenderUtil _instance;

        public ISMSSender SMSSender { get; private set; }

        SMSSenderUtil() 
        {
            // Load the SMS Sender Plugin
            var plugManager = new PluginManager();
            plugManager.InterfacePlugin = true;
            plugManager.PluginType = typeof(ISMSSender);
            var plugins = plugManager.GetPlugins();
            if (plugins.Count > 0)
            {
                SMSSender = plugins[0] as ISMSSender;
            }
        }

        public static SMSSenderUtil Instance
        {
            get
            {
                // The instance, and with it the plugin scan, is created on first access only;
                // later calls reuse the same sender.
                if (_instance == null)
                {
                    _instance = new SMSSenderUtil();
                }
                return _instance;
            }
        }
    }
}
