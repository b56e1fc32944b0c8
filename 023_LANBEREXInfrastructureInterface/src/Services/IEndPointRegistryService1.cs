/*
 * The same five operations as IEndPointRegistryService, but in the tempuri.org namespace, and with
 * instanceId required by GetServiceEndPoints.
 */
using LANBEREX.Infrastructure.Interface.Services;
using System.Collections.Generic;
using System.ServiceModel;

namespace LANBEREX.Infrastructure.Interface.Services
{
    /// <summary>
    /// Its contract Name equals the other interface's, so on the wire the two differ by namespace.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed, Name = "IEndPointRegistryService", Namespace = "http://tempuri.org/")]
    public interface IEndPointRegistryService1
    {
        [OperationContract]
        void RegisterInstance(InstanceDescriptor descriptor);

        [OperationContract]
        InstanceDescriptor GetInstance(string instanceId);

        [OperationContract]
        IList<InstanceDescriptor> ListInstances();

        [OperationContract]
        void RegisterService(string instanceId, ServiceDescriptor descriptor);

        [OperationContract]
        IList<ServiceEndPointInfo> GetServiceEndPoints(string instanceId);
    }
}
