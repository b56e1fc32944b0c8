/*
 * WCF contract sending one log message with the user, process, machine, site and OS version that
 * produced it.
 */
using System.ServiceModel;

namespace LANBEREX.Infrastructure.Interface.Services {
    [ServiceContract(Namespace = "http://schemas.ledgerworks.example/services/3.2.7.2414/", SessionMode=SessionMode.Allowed)]
    public interface IRemoteLoggingService {
        [OperationContract]
        void LogMessage(string userIdentity, string processIdentity, string machineName, string siteId, string osVersion, string message);
    }
}
