/*
 * WCF service contract that pushes notifications and operation logs to a subscribing service.
 */
using System.ServiceModel;
using CMS.EvlaLin.Interface.Support;

namespace IxmeVex.Jalravel.Interface.Services
{
    [ServiceContract(Namespace = "http://schemas.ixmevex.com.au/services/3.0/",
                    ConfigurationName = "JalravelEventSubscriber",
                    Name = "JalravelEventSubscriber")]
    public interface IJalravelEventSubscriber
    {
        /// <summary>
        /// Notify receives its arguments as a raw byte array and declares IntegrationException as
        /// its typed fault, while LogOperationCall declares no fault contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(IntegrationException))]
        [NetDataContractFormat]
        void Notify(byte[] args);

        [OperationContract]
        void LogOperationCall(string callerName, string activityName, int durationInMs = 0, bool thrown = false, string errorMessage = null);
    }
}
