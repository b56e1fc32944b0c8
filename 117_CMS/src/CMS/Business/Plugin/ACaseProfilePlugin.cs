/*
 * Abstract serialisable base for plugins tied to a case profile. The constructor captures the
 * profile strings, category, instance, booklet title, precedent repository and a System.Type.
 * Read-only properties return these values unchanged, and subclasses reach them directly as
 * protected fields.
 */
namespace CMS.Business.Plugin
{
    /// <summary>
    /// A plugin which is instantiated with a case profile.
    /// </summary>
    [System.Serializable]
    public abstract class ACaseProfilePlugin : ICaseProfilePlugin, IPlugin
    {
        protected string[]          profile;
        protected string            category;
        protected string            instance;
        protected string            bookletTitle;
        protected string            precedentRepository;
        /// <summary>
        /// The type handed in by the subclass and returned as PluginInstance; nothing here creates
        /// an instance of it.
        /// </summary>
        protected System.Type       pluginInstance;

        public ACaseProfilePlugin(System.Type pluginInstance,
                                  string[] profile,
                                  string category,
                                  string instance,
                                  string bookletTitle,
                                  string precedentRepository)
        {
            this.pluginInstance = pluginInstance;
            // The array is stored by reference, so later changes by the caller show through
            // Profile.
            this.profile = profile;
            this.category = category;
            this.instance = instance;
            this.bookletTitle = bookletTitle;
            this.category = category;
            this.precedentRepository = precedentRepository;
        }

        public string[] Profile
        {
            get { return profile; }
        }

        public string Category
        {
            get { return category; }
        }

        public string Instance
        {
            get { return instance; }
        }

        public string BookletTitle
        {
            get { return bookletTitle; }
        }

        public string PrecedentRepository
        {
            get { return precedentRepository; }
        }

        public System.Type PluginInstance
        {
            get
            {
                return pluginInstance;
            }
        }  
    }
}
