using System.Collections;
using System.Linq;
using System.Text;

namespace CMS.Business.Plugin
{  
    /// <summary>
    /// Base for managers that map a case category and instance pair to its profile plugin.
    /// Subclasses fill profilePlugins, keyed by MakeCaseKey; until they do, the lookups below throw
    /// because the table is null.
    /// </summary>
    public abstract class ACaseProfilePluginManager : ICaseProfileMgmtSession
    {
        /// <summary>
        /// Return a list of profile plugin
        /// </summary>
        /// <returns>A list grid plugin</returns>
        public abstract ICaseProfilePlugin[] GetCaseProfilePlugins();

        /// <summary>
        /// Save grid profile plugins for the current category/profile pair
        /// </summary>
        protected Hashtable profilePlugins = null;

        /// <summary>
        /// The constructor
        /// </summary>
        public ACaseProfilePluginManager()
        {
        }

        /// <summary>
        /// Return a profile for a case
        /// </summary>
        /// <param name="caseCategory">The case category</param>
        /// <param name="caseInstance">The case instance</param>
        /// <returns>The profile for the case</returns>
        public string[] GetCaseProfile(string caseCategory, string caseInstance)
        {
            // The key is the category and the instance joined with no separator, so "AB"+"C" and
            // "A"+"BC" give the same key "ABC".
            string key = MakeCaseKey(caseCategory, caseInstance);
            // A case with no plugin gets an empty array, never null.
            string[] res = new string[0];

            if(profilePlugins.ContainsKey(key))
            {
                res = ((ICaseProfilePlugin)profilePlugins[key]).Profile;
            }

            return res;
        }

        /// <summary>
        /// Return the grid plugin for a case
        /// </summary>
        /// <param name="caseCategory">The case category</param>
        /// <param name="caseInstance">The case instance</param>
        /// <returns>The plugin that the case uses</returns>
        public ICaseProfilePlugin GetCaseProfilePlugin(string caseCategory, string caseInstance)
        {
            string key = MakeCaseKey(caseCategory, caseInstance);
            ICaseProfilePlugin res = null;
            if(profilePlugins.ContainsKey(key))
            {
                // The "as" cast returns null when the stored value is not an ICaseProfilePlugin,
                // instead of throwing.
                res = profilePlugins[key] as ICaseProfilePlugin;
            }
            return res;
        }
       
        /// <summary>
        /// Return the booklet title for the case grid
        /// </summary>
        /// <param name="caseCategory">The case category</param>
        /// <param name="caseInstance">The case instance</param>
        /// <returns>The booklet title</returns>
        public string GetCaseBookletTitle(string caseCategory, string caseInstance)
        {
            string key = MakeCaseKey(caseCategory, caseInstance);
            // A case with no plugin gets an empty title, never null.
            string title = string.Empty;
            if(profilePlugins.ContainsKey(key))
            {
                title = ((ICaseProfilePlugin)profilePlugins[key]).BookletTitle;
            }

            return title;
        }

        /// <summary>
        /// Make a generic key
        /// </summary>
        /// <param name="caseCategory">The category</param>
        /// <param name="caseInstance">The instance</param>
        /// <returns></returns>
        protected string MakeCaseKey(string caseCategory, string caseInstance)
        {
            // This must build keys exactly as the plugin overload does, or the lookups will never
            // match stored plugins.
            StringBuilder sb = new StringBuilder();
            sb.Append(caseCategory);
            sb.Append(caseInstance);
            return sb.ToString();
        }

        /// <summary>
        ///Make a key from a plugin
        /// </summary>
        /// <param name="plugin"></param>
        /// <returns></returns>
        protected string MakeCaseKey(ICaseProfilePlugin plugin)
        {
            // This must match the category-then-instance order of the string overload.
            StringBuilder sb = new StringBuilder();
            sb.Append(plugin.Category);
            sb.Append(plugin.Instance);
            return sb.ToString();
        }
    }
}
