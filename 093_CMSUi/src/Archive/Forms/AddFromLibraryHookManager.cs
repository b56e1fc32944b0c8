using CMS.Business.Plugin;

namespace CMS.Ui.Archive.Forms
{
    /// <summary>
    /// A manager that controls loading the first ILibraryImportHook if one exists and has been enabled
    /// </summary>
    public class AddFromLibraryHookManager
    {
        /// <summary>
        /// The instance is created on first access and never replaced, so the plug-in search runs
        /// once per process; the check is not locked, so concurrent first calls may each construct
        /// one.
        /// </summary>
        private static AddFromLibraryHookManager _instance = null;
        /// <summary>
        ///    Gets the class instance.
        /// </summary>
        public static AddFromLibraryHookManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AddFromLibraryHookManager();
                }
                return _instance;
            }
        }

        private ILibraryImportHook _hook = null;
        /// <summary>
        /// The hook to use after is has been loaded
        /// </summary>
        public ILibraryImportHook Hook
        {
            get { return _hook; }
        }

        /// <summary>
        /// Constructor - finds a hook and loads it
        /// </summary>
        private AddFromLibraryHookManager()
        {
            PluginManager manager = new PluginManager();
            manager.PluginType = typeof(ILibraryImportHook);
            manager.InterfacePlugin = true;
            System.Collections.ArrayList pluginList = manager.GetPlugins();
            if(pluginList.Count > 0)
            {
                // Only the first plug-in found is used; any others are ignored. With none, Hook
                // stays null and callers must check it.
                _hook = pluginList[0] as ILibraryImportHook;
            }
        }
    }
}
