/*
 * Loads and starts assemblies. LoadAndStartAssembly does both for one named assembly and returns
 * it.
 */
using System.Reflection;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    public interface IAssemblyResolutionService
    {
        void LoadAssemblies();
        Assembly LoadAndStartAssembly(string assemblyName);
        void StartAssemblies();
    }
}
