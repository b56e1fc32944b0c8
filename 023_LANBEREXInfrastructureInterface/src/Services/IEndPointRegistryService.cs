/*
 * WCF contract under a versioned namespace for registering application instances and their
 * services, then reading back instances and service endpoints.
 */
using LANBEREX.Infrastructure.Interface.Services;
using System.Collections.Generic;
using System.ServiceModel;

namespace LANBEREX.Infrastructure.Interface.Services
{
    [ServiceContract(SessionMode = SessionMode.Allowed, Name = "IEndPointRegistryService", Namespace = "http://schemas.ledgerworks.example/services/3.2.9/")]
    public interface IEndPointRegistryService
    {
        [OperationContract]
        void RegisterInstance(InstanceDescriptor descriptor);

        [OperationContract]
        InstanceDescriptor GetInstance(string instanceId);

        [OperationContract]
        IList<InstanceDescriptor> ListInstances();

        [OperationContract]
        void RegisterService(string instanceId, ServiceDescriptor descriptor);

        /// <summary>
        /// The null default lets a caller omit instanceId, unlike the otherwise matching
        /// IEndPointRegistryService1.
        /// </summary>
        [OperationContract]
        IList<ServiceEndPointInfo> GetServiceEndPoints(string instanceId = null);
    }
}
