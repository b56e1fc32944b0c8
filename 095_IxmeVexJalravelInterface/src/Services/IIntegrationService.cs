using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;
using LANBEREX.Infrastructure.Security;
using LANBEREX.WebService.ServiceContracts;
using CMS.Business.Plugin;

namespace IxmeVex.Jalravel.Interface.Services
{
    [ServiceContract(SessionMode = SessionMode.Allowed, Namespace = "http://schemas.vendor.example/services/3.2.9/")]
    public interface IIntegrationService
    {
        /// <summary>
        /// Returns null when a Jalravel ID has no EvlaLin match; EvlaLin IDs are long and
        /// Jalravel IDs are int.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        long? GetEvlaLinID(string entityType, int jalravelId);

        /// <summary>
        /// The result is keyed by Jalravel ID, so unmapped IDs can be absent from it rather than
        /// returned as null.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        Dictionary<int, long> GetEvlaLinIDs(string entityType, List<int> jalravelId);

        /// <summary>
        /// The reverse lookup of GetEvlaLinID, returning null when there is no match.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        int? GetJalravelID(string entityType, long evlaLinId);

        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        void RunFullSync(string fullTypeName);

        /// <summary>
        /// The only operation here declaring no fault contract or serializer behavior.
        /// </summary>
        [OperationContract]
        void VerifySchema();

        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        object SaveWorkItemEntryWithResult(TimesheetEntryAggregate target);
    }
}
