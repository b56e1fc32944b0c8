/*
 * Named alert check that evaluates condition arguments against a setting value string.
 */
using LANBEREX.Infrastructure.Interface;


namespace IxmeVex.Jalravel.Interface.Services
{
    public interface IAlertCondition
    {
        string Name { get; }

        EvaluationResult CheckCondition(string conditionSettingValue, ConditionArgs conditionArgs);
    }
}
