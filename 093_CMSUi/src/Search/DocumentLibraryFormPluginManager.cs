/*
 * Exposes one shared instance that, when built, asks the plugin loader for implementations of
 * IDocumentLibraryFormManager and keeps the first one returned.
 */
using System.Collections;

using CMS.Business.Plugin;

namespace CMS.Ui.Search
{
    public class DocumentLibraryFormPluginManager
    {

        static private DocumentLibraryFormPluginManager _instance;
        static public DocumentLibraryFormPluginManager Instance
        {
            get
            {
                if( _instance == null )
                {
                    _instance = new DocumentLibraryFormPluginManager();
                }
                return _instance;
            }
        }

        IDocumentLibraryFormManager _formMgr = null;
        public DocumentLibraryFormPluginManager()
        {
            PluginManager plMan = new PluginManager();
            plMan.InterfacePlugin = true;
            plMan.PluginType = typeof( IDocumentLibraryFormManager );
            ArrayList plugins = plMan.GetPlugins();
            // If no plugin is found, FormManager stays null, so callers must check for null before
            // using it.
            if( plugins.Count > 0 )
            {
                _formMgr = plugins[0] as IDocumentLibraryFormManager;
            }
        }

        public IDocumentLibraryFormManager FormManager
        {
            get { return _formMgr; }
        }
    }
}
