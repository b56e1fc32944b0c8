/*
 * WCF service contract with two operations, which read and replace a BDPrincipal across a service
 * boundary.
 */
using System.ServiceModel;
using LANBEREX.Infrastructure.Security;


namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    [ServiceContract]
    public interface IAddinContextService
    {
        [OperationContract]
        BDPrincipal GetPrincipal();

        [OperationContract]
        void SetPrincipal(BDPrincipal principal);
    }
}
