/*
 * Groups directive-compiler plugins by tag profile and routes compile requests to them. The
 * private constructor, run once for the static singleton, loads every ITagDirectiveCompiler plugin
 * and files it under its Profile. Compile tries only that profile's compilers, in load order.
 */
using System.Collections.Generic;

using CMS.Business.Plugin;
using CMS.Business.Util;
using Aspose.Words.Replacing;

namespace CMS.Business.Tag.Language.Interpreters {
    public class TagDirectiveCompilerManager {
        private static readonly TagDirectiveCompilerManager instance = new TagDirectiveCompilerManager();

        public static TagDirectiveCompilerManager Instance {
            get { return instance; }
        }

        /// <summary>
        /// Builds a new flattened list on each call, so changes to it never reach the registry.
        /// </summary>
        public List<ITagDirectiveCompiler> DirectiveCompilers {
            get {
                var directiveCompilers = new List<ITagDirectiveCompiler>();

                foreach (var profileList in compilers.Values) {
                    directiveCompilers.AddRange(profileList);
                }

                return directiveCompilers;
            }
        }

        private Dictionary<TagProfile, List<ITagDirectiveCompiler>> compilers = new Dictionary<TagProfile, List<ITagDirectiveCompiler>>();

        private TagDirectiveCompilerManager() {
            var manager = new PluginManager();
            manager.InterfacePlugin = true;
            manager.PluginType = typeof (ITagDirectiveCompiler);
            foreach (ITagDirectiveCompiler plugin in manager.GetPlugins()) {
                List<ITagDirectiveCompiler> profileList = null;
                if (compilers.ContainsKey(plugin.Profile)) {
                    profileList = compilers[plugin.Profile];
                } else {
                    profileList = new List<ITagDirectiveCompiler>();
                    compilers[plugin.Profile] = profileList;
                }

                if (profileList == null) continue;

                profileList.Add(plugin);
            }
        }

        public bool Compile(ITagProfileCompiler compiler, ReplacingArgs e, ref ReplaceAction action, ref List<Aspose.Words.Node> deletenodes) {
            // A profile with no registered compilers yields false rather than a missing-key
            // exception.
            if (!compilers.ContainsKey(compiler.Tag.Profile))
                return false;

            foreach (ITagDirectiveCompiler directiveCompiler in compilers[compiler.Tag.Profile]) {
                // The first compiler that returns true wins, and later ones are not tried.
                // Compilers that return false may still have changed action or deletenodes,
                // because both are passed by ref.
                if (directiveCompiler.Compile(compiler, e, ref action, ref deletenodes)) {
                    return true;
                }
            }

            return false;
        }
    }
}
