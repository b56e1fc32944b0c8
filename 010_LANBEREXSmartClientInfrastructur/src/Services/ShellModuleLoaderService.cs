using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Configuration;
using Microsoft.Practices.CompositeUI.Services;

namespace LANBEREX.SmartClient.Infrastructure.Library.Services
{
    /// <summary>
    /// The shell's module loader: the catalog's module assemblies in order; each module class is built in the
    /// work item and its AddServices runs, then, in the same order, each one's Load. Add-in modules (IAddInModule) belong to add-in hosts and are
    /// not loaded by the shell.
    /// </summary>
    public class ShellModuleLoaderService : IModuleLoaderService
    {
        public void Load(WorkItem workItem, params IModuleInfo[] modules)
        {
            var started = new List<ModuleInit>();
            foreach (IModuleInfo module in modules)
            {
                Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, module.AssemblyFile));
                foreach (Type type in assembly.GetExportedTypes().Where(t => t.IsClass && !t.IsAbstract
                    && typeof(ModuleInit).IsAssignableFrom(t) && !typeof(IAddInModule).IsAssignableFrom(t)))
                {
                    ModuleInit moduleInit = (ModuleInit)workItem.Items.AddNew(type);
                    moduleInit.AddServices();
                    started.Add(moduleInit);
                }
            }
            started.ForEach(moduleInit => moduleInit.Load());
        }
    }
}
