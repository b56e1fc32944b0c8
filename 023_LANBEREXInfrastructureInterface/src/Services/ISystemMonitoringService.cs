/*
 * WCF contract with one operation returning a report of service call data.
 */
using System.ServiceModel;

namespace LANBEREX.Infrastructure.Interface.Services {
    [ServiceContract(Namespace="http://schemas.ledgerworks.example/services/3.2.9/", SessionMode=SessionMode.Allowed)]
    public interface ISystemMonitoringService {

        [OperationContract]
        ServiceCallReportData GetServiceCallReport();
    }
}
