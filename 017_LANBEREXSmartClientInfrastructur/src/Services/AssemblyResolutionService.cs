/*
 * Gets module assemblies as byte arrays from the injected registry service and writes each one as
 * a .dll into a cache folder for the current process. It then loads each file and starts the first
 * exported ModuleInit type it finds. The static constructor builds that folder from the process
 * id, deletes sibling folders that belong to no running process of the same name, and attaches the
 * shared resolver. LoadAssemblies must run before StartAssemblies, because it fills the path list
 * that StartAssemblies walks. LoadAndStartAssembly does both steps for a single name, and Registry
 * and WorkItem are set through ServiceDependency.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Common.Logging;
using System.Diagnostics;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Infrastructure.Module.Services
{
    public class AssemblyResolutionService : IAssemblyResolutionService
    {
        private static ILog Log = LogManager.GetLogger(typeof(AssemblyResolutionService));
        private static AssemblyResolver _resolver = new AssemblyResolver();
        /// <summary>
        /// Static, so every instance writes to the same folder: local application data plus a path
        /// ending in the process id, for example ...\Assemblies\4812 for process 4812.
        /// </summary>
        private static String _localCachePath;
        /// <summary>
        /// Filled by LoadAssemblies and read by StartAssemblies; it stays null until LoadAssemblies
        /// runs.
        /// </summary>
        private List<string> _assemblyFiles;

        public void LoadAssemblies()
        {
            IList<AssemblyInfo> assemblies = Registry.FindAllAssemblies();
            _assemblyFiles = new List<string>();

            foreach (AssemblyInfo info in assemblies)
            {
                // Each download is wrapped separately, so a failed module is logged and left out
                // of the list while the others still download.
                try
                {
                    String assemblyPath = DownloadAssembly(info.AssemblyName);
                    _assemblyFiles.Add(assemblyPath);
                }
                catch (Exception e)
                {
                    Log.Error(String.Format("Cannot download module '{0}'", info), e);
                }
            }
        }

        static AssemblyResolutionService()
        {
            Process process = Process.GetCurrentProcess();
            _localCachePath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
                String.Format("IxmeVex\\Assemblies\\{0}", process.Id));

            if (!Directory.Exists(_localCachePath))
            {
                Directory.CreateDirectory(_localCachePath);
            }

            try
            {
                // Process ids are turned into strings so they can be compared with folder names;
                // the folder 4812 survives while any process with this name has id 4812.
                IList<string> allInstances = Process.GetProcessesByName(process.ProcessName).Select(p => p.Id.ToString()).ToList();
                DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
                String.Format("IxmeVex\\Assemblies")));

                foreach (DirectoryInfo dir in dirInfo.GetDirectories().Where(d => !allInstances.Contains(d.Name)))
                {
                    // A folder that cannot be deleted, for example because its files are still in
                    // use, is logged and skipped, and cleanup continues with the next folder.
                    try
                    {
                        dir.Delete(true);
                    }
                    catch (Exception e)
                    {
                        Log.Error(String.Format("Directory {0} cannot be deleted", dir), e);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error("Failed to cleanup unused downloaded assembly directories.", e);
            }

            // A static constructor runs once per AppDomain, so the resolver is attached only once,
            // after the cache folder exists.
            _resolver.Attach();
        }

        public Assembly LoadAndStartAssembly(string assemblyName)
        {
            String assemblyPath = DownloadAssembly(assemblyName);
            return StartModule(assemblyPath);
        }

        public void StartAssemblies()
        {
            foreach (String assemblyPath in _assemblyFiles)
            {
                try
                {
                    StartModule(assemblyPath);
                }
                catch (Exception e)
                {
                    Log.Error(String.Format("Cannot start module '{0}'", assemblyPath), e);
                }
            }
        }

        private String DownloadAssembly(string assemblyName)
        {
            AssemblyData assembly = Registry.GetAssembly(assemblyName);
            if (null == assembly)
                return null;

            // The file name comes from the registry's assembly name, and FileMode.Create
            // overwrites any earlier copy in this process's folder.
            String fileName = assembly.Info.AssemblyName + ".dll";
            String outputFilePath = Path.Combine(_localCachePath, fileName);

            FileInfo fileInfo = new FileInfo(outputFilePath);
            if (!fileInfo.Directory.Exists)
            {
                fileInfo.Directory.Create();
            }

            using (FileStream stream = new FileStream(outputFilePath, FileMode.Create))
            {
                stream.Write(assembly.Data, 0, assembly.Data.Length);
            }

            Log.Info(String.Format("Assembly downloaded '{0}'", assemblyName));

            return outputFilePath;
        }

        private Assembly StartModule(String assemblyPath)
        {
            Assembly assembly = Assembly.LoadFrom(assemblyPath);

            foreach (Type type in assembly.GetExportedTypes())
            {
                // Only the first exported ModuleInit type is started because of the break; an
                // assembly without such a type is still loaded and returned.
                if (typeof(ModuleInit).IsAssignableFrom(type))
                {
                    ModuleInit module = (ModuleInit) WorkItem.RootWorkItem.Items.AddNew(type);
                    // AddServices runs before Load on the module instance created in the root
                    // WorkItem's items.
                    module.AddServices();
                    module.Load();
                    break;
                }
            }

            Log.Info(String.Format("Module started '{0}'", assemblyPath));

            return assembly;
        }

        [ServiceDependency]
        public IAssemblyRegistryService Registry { get; set; }
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }
    }
}
