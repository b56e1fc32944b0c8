// Stand-in for the Composite UI Application Block (CAB): resolves assemblies that are already loaded (e.g. modules
// loaded from a download folder) when the runtime asks for them by name and cannot find them itself.
using System;
using System.Reflection;

namespace Microsoft.Practices.CompositeUI.Collections
{
    public class AssemblyResolver
    {
        private bool attached;

        /// <summary>Starts answering the application domain's AssemblyResolve requests.</summary>
        public void Attach()
        {
            if (!attached)
            {
                attached = true;
                AppDomain.CurrentDomain.AssemblyResolve += Resolve;
            }
        }

        private static Assembly Resolve(object sender, ResolveEventArgs args)
        {
            string simpleName = new AssemblyName(args.Name).Name;
            Assembly byName = null;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.FullName == args.Name)
                {
                    return assembly;
                }
                if (byName == null && assembly.GetName().Name == simpleName)
                {
                    byName = assembly;
                }
            }
            return byName;
        }
    }
}
