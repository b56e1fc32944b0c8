using System;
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
    /// work item, then its AddServices and Load run. Add-in modules (IAddInModule) belong to add-in hosts and are
    /// not loaded by the shell.
    /// </summary>
    public class ShellModuleLoaderService : IModuleLoaderService
    {
        public void Load(WorkItem workItem, params IModuleInfo[] modules)
        {
            foreach (IModuleInfo module in modules)
            {
                Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, module.AssemblyFile));
                foreach (Type type in assembly.GetExportedTypes().Where(t => t.IsClass && !t.IsAbstract
                    && typeof(ModuleInit).IsAssignableFrom(t) && !typeof(IAddInModule).IsAssignableFrom(t)))
                {
                    ModuleInit moduleInit = (ModuleInit)workItem.Items.AddNew(type);
                    moduleInit.AddServices();
                    moduleInit.Load();
                }
            }
        }
    }
}
