/*
 * Keeps a process-wide list of the concrete public types exported by every *Library.dll assembly.
 * The static constructor loads the list once from the application base directory, and
 * LoadAssemblyPlugins can add other folders. Get finds the types that implement a given interface
 * or derive from a given class, caches the match per requested type and returns new instances of
 * each match. One lock guards writes to the list and the snapshots taken of it, while the caches
 * are concurrent dictionaries. A cached match is rebuilt only when reload is true, so types loaded
 * later stay out of an already cached result until then.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using CMS.Business.Util;

namespace CMS.Business.Plugin
{
    /// <summary>
    /// Loads the exported types of the library assemblies and finds the plugins among them
    /// </summary>
    public class PluginLoader
    {
        /// <summary>
        /// Search pattern for Directory.GetFiles, matching any file name ending in Library.dll,
        /// such as CaseLibrary.dll.
        /// </summary>
        private static string LIBRARY_EXT = "*Library.dll";
        /// <summary>
        /// Every non-abstract exported type loaded so far; it is appended to under lockonme and
        /// never cleared.
        /// </summary>
        private static List<Type> Types = null;
        /// <summary>
        /// Matching types cached by requested interface or base class, kept in two dictionaries
        /// because one type can be requested either way.
        /// </summary>
        private static ConcurrentDictionary<Type, ConcurrentBag<Type>> InterfacePlugins = new ConcurrentDictionary<Type, ConcurrentBag<Type>>();
        private static ConcurrentDictionary<Type, ConcurrentBag<Type>> ClassPlugins = new ConcurrentDictionary<Type, ConcurrentBag<Type>>();
        private static object lockonme = new object();

        /// <summary>
        /// Runs once before the class is first used, so the base directory's libraries are in Types
        /// before any Get call.
        /// </summary>
        static PluginLoader()
        {
            lock (lockonme)
            {
                Types = new List<Type>();
                List<string> files = new List<string>();
                files.AddRange(Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, LIBRARY_EXT));
                LoadPluginsFromPath(files);
            }
        }

        public PluginLoader()
        {
        }

        /// <summary>
        /// Although an instance method, this adds to the static Types shared by every caller; a
        /// folder that does not exist adds nothing. Results Get has already cached keep their old
        /// matches until Get is called with reload true.
        /// </summary>
        public void LoadAssemblyPlugins(string assemblyPath)
        {
            List<string> files = new List<string>();
            if (Directory.Exists(assemblyPath))
            {
                files.AddRange(Directory.GetFiles(assemblyPath, LIBRARY_EXT));
            }
            lock (lockonme)
            {
                LoadPluginsFromPath(files);
            }
        }

        /// <summary>
        /// Returns a new instance of every matching type, creating it through its public
        /// parameterless constructor. A type that fails to construct or to cast to T is logged and
        /// left out, so the list can be shorter than the cached matches, or empty.
        /// </summary>
        public static List<T> Get<T>(Type type, bool interfacePlugin, bool reload = false)
        {
            ConcurrentBag<Type> plugins = null;

            // A cached bag is used only when reload is false; otherwise plugins stays null and the
            // search runs again.
            if (interfacePlugin && InterfacePlugins.ContainsKey(type) && !reload)
            {
                plugins = InterfacePlugins[type];
            }
            else if (!interfacePlugin && ClassPlugins.ContainsKey(type) && !reload)
            {
                plugins = ClassPlugins[type];
            }

            if (plugins == null)
            {
                plugins = new ConcurrentBag<Type>();
                // Each task only reads a copy of Types while filling a thread-safe bag; the order of the
                // results is not fixed.
                List<Type> typesSnapshot;
                lock (lockonme)
                {
                    typesSnapshot = new List<Type>(Types);
                }
                Parallel.ForEach(typesSnapshot, plugin =>
                {
                    // Interface matching compares the full name through GetInterface; class
                    // matching uses IsSubclassOf, which leaves out the base class itself.
                    if ((interfacePlugin && plugin.GetInterface(type.FullName) != null) ||
                        (!interfacePlugin && plugin.IsSubclassOf(type)))
                    {
                        plugins.Add(plugin);
                    }
                });

                // Concurrent callers may each build a bag for the same type; the last assignment
                // is the one kept.
                if (interfacePlugin)
                {
                    InterfacePlugins[type] = plugins;
                }
                else
                {
                    ClassPlugins[type] = plugins;
                }
            }

            List<T> instances = new List<T>();
            // Only the types are cached; instances are made on every call, so two calls never
            // return the same plugin objects.
            foreach (Type pluginType in plugins)
            {
                try
                {
                    instances.Add((T)Activator.CreateInstance(pluginType));
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }

            return instances;
        }

        /// <summary>
        /// Callers hold lockonme while this appends to Types. A file that fails to load is logged
        /// and adds none of its types, and the loop moves on to the next file.
        /// </summary>
        private static void LoadPluginsFromPath(List<string> filePaths)
        {
            foreach (string filePath in filePaths)
            {
                try
                {
                    foreach (Type exportedType in Assembly.LoadFrom(filePath).GetExportedTypes())
                    {
                        // Reflection reports interfaces as abstract too, so they and abstract
                        // classes are skipped, as Activator could not create them.
                        if (!exportedType.IsAbstract)
                        {
                            Types.Add(exportedType);
                        }
                    }
                }
                catch (BadImageFormatException ex)
                {
                    // Raised for files that match the name pattern but are not loadable .NET
                    // assemblies.
                    CMSLogger.Logger.Error(ex);
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(string.Format("Failed to create plugin within - {0}", filePath), ex);
                }
            }
        }
    }
}
