/*
 * WCF contract for the alert rules engine. Condition and restriction objects are registered and
 * alert settings are loaded through it, while callers test one restriction by ID or find alerts
 * for condition arguments.
 */
using System.ServiceModel;
using System.ServiceModel.Description;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;


namespace IxmeVex.Jalravel.Interface.Services
{
    [ServiceContract(SessionMode = SessionMode.Allowed, Namespace = "http://schemas.vendor.example/services/3.2.9/")]
    public interface IRulesEngine
    {
        [OperationContract]
        [DataContractSerializerBehavior]
        EvaluationResult MatchesRules(
            string restrictionID, RestrictionArgs restrictionArgs, ConditionArgs conditionArgs);

        [OperationContract]
        [DataContractSerializerBehavior]
        AlertResult FindAlerts(ConditionArgs conditionArgs);

        [OperationContract]
        [DataContractSerializerBehavior]
        void RegisterAlertCondition(IAlertCondition condition);

        [OperationContract]
        [DataContractSerializerBehavior]
        void RegisterAlertRestriction(IAlertRestriction condition);

        /// <summary>
        /// WCF service metadata does not carry C# optional parameter defaults, so clients generated
        /// from it may have to pass wipeFirst explicitly.
        /// </summary>
        [OperationContract]
        [DataContractSerializerBehavior]
        void LoadAlerts(AlertSettings settings, bool wipeFirst = true);
    }
}
