// Stand-in for the Composite UI Application Block (CAB): modules, the profile catalog that lists them, the
// loader that starts them, and the application start sequence (CabApplication).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Microsoft.Practices.CompositeUI.BuilderStrategies;
using Microsoft.Practices.CompositeUI.Configuration;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>Base of a module's start class: AddServices registers its services, Load starts it.</summary>
    public class ModuleInit
    {
        public virtual void AddServices()
        {
        }

        public virtual void Load()
        {
        }
    }

    /// <summary>A debugging view of the WorkItem tree.</summary>
    public interface IVisualizer
    {
        WorkItem CabRootWorkItem { get; }
    }

    /// <summary>
    /// Starts a CAB application: builds the root WorkItem with the builder and its strategies, adds the required
    /// and the application's services, loads the modules of the catalog, runs the root WorkItem and starts the UI.
    /// </summary>
    public abstract class CabApplication<TWorkItem> where TWorkItem : WorkItem, new()
    {
        private TWorkItem rootWorkItem;

        public TWorkItem RootWorkItem
        {
            get { return rootWorkItem; }
        }

        public void Run()
        {
            Builder builder = CabBuilder.CreateDefault();
            AddBuilderStrategies(builder);
            rootWorkItem = new TWorkItem();
            rootWorkItem.InitializeRootWorkItem(builder);
            AddRequiredServices();
            AddServices();
            rootWorkItem.BuildUpSelf();
            OnRootWorkItemInitialized();
            LoadModules();
            rootWorkItem.Run();
            Start();
            rootWorkItem.Dispose();
        }

        protected virtual void AddBuilderStrategies(Builder builder)
        {
        }

        protected virtual void AddServices()
        {
        }

        protected virtual void OnRootWorkItemInitialized()
        {
        }

        protected abstract void Start();

        private void AddRequiredServices()
        {
            rootWorkItem.Services.AddNew<FileCatalogModuleEnumerator, IModuleEnumerator>();
            rootWorkItem.Services.AddNew<ModuleLoaderService, IModuleLoaderService>();
            rootWorkItem.Services.AddNew<UIElementAdapterFactoryCatalog, IUIElementAdapterFactoryCatalog>();
        }

        private void LoadModules()
        {
            IModuleEnumerator enumerator = rootWorkItem.Services.Get<IModuleEnumerator>(true);
            rootWorkItem.Services.Get<IModuleLoaderService>(true).Load(rootWorkItem, enumerator.EnumerateModules());
        }
    }
}

namespace Microsoft.Practices.CompositeUI.Configuration
{
    public interface IModuleInfo
    {
        string AssemblyFile { get; }
    }

    public class ModuleInfo : IModuleInfo
    {
        public ModuleInfo(string assemblyFile)
        {
            AssemblyFile = assemblyFile;
        }

        public string AssemblyFile { get; private set; }
    }
}

namespace Microsoft.Practices.CompositeUI.Services
{
    public interface IAuthenticationService
    {
        void Authenticate();
    }

    public interface IModuleEnumerator
    {
        IModuleInfo[] EnumerateModules();
    }

    public interface IModuleLoaderService
    {
        void Load(WorkItem workItem, params IModuleInfo[] modules);
    }

    /// <summary>
    /// Lists the modules named by the ModuleInfo elements (attribute AssemblyFile) of the profile catalog, by
    /// default ProfileCatalog.xml beside the program. No catalog file means no modules.
    /// </summary>
    public class FileCatalogModuleEnumerator : IModuleEnumerator
    {
        private string catalogFilePath = "ProfileCatalog.xml";

        public string CatalogFilePath
        {
            get { return catalogFilePath; }
            set { catalogFilePath = value; }
        }

        public IModuleInfo[] EnumerateModules()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, catalogFilePath);
            List<IModuleInfo> modules = new List<IModuleInfo>();
            if (!File.Exists(path))
            {
                return modules.ToArray();
            }
            XmlDocument catalog = new XmlDocument();
            catalog.Load(path);
            foreach (XmlElement element in catalog.GetElementsByTagName("*"))
            {
                if (element.LocalName == "ModuleInfo" && element.HasAttribute("AssemblyFile"))
                {
                    modules.Add(new ModuleInfo(element.GetAttribute("AssemblyFile")));
                }
            }
            return modules.ToArray();
        }
    }

    /// <summary>
    /// Loads each module assembly (a path relative to the program) in catalog order and starts its ModuleInit
    /// classes: each is built in the WorkItem and its AddServices runs, in catalog order; then each one's Load runs,
    /// in the same order, so a module's services (a replaced sign-in, its permissions) stand before any module starts.
    /// </summary>
    public class ModuleLoaderService : IModuleLoaderService
    {
        public void Load(WorkItem workItem, params IModuleInfo[] modules)
        {
            var started = new List<ModuleInit>();
            foreach (IModuleInfo module in modules)
            {
                Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, module.AssemblyFile));
                foreach (Type type in assembly.GetExportedTypes())
                {
                    if (type.IsClass && !type.IsAbstract && typeof(ModuleInit).IsAssignableFrom(type))
                    {
                        ModuleInit moduleInit = (ModuleInit)workItem.Items.AddNew(type);
                        moduleInit.AddServices();
                        started.Add(moduleInit);
                    }
                }
            }
            foreach (ModuleInit moduleInit in started)
            {
                moduleInit.Load();
            }
        }
    }
}
