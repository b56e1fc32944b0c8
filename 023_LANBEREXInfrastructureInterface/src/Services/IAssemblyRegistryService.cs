/*
 * WCF contract for registering assembly descriptions, listing all of them, and fetching one
 * assembly's data by name.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace LANBEREX.Infrastructure.Interface.Services {
    [ServiceContract]
    public interface IAssemblyRegistryService {

        [OperationContract]
        void RegisterAssembly(AssemblyInfo info);

        [OperationContract]
        IList<AssemblyInfo> FindAllAssemblies();

        [OperationContract]
        AssemblyData GetAssembly(string assemblyName);
    }
}
