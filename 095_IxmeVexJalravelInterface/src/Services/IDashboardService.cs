/*
 * WCF contract that returns a template set for a subject as a stream, with MissingDataFault
 * declared as a fault it may send back.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Exceptions;

namespace IxmeVex.Jalravel.Interface.Services
{
    [ServiceContract]
    public interface IDashboardService
    {
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(MissingDataFault))]
        Stream GetTemplateSet(string subject);
    }
}
