/*
 * Named alert restriction evaluated from its setting value plus both restriction and condition
 * arguments; it can also render that setting value as display text.
 */
using LANBEREX.Infrastructure.Interface;

namespace IxmeVex.Jalravel.Interface.Services
{
    public interface IAlertRestriction
    {
        string Name { get; }
        EvaluationResult CheckRestriction(string restrictionSettingValue,
                                          RestrictionArgs restrictionArgs,
                                          ConditionArgs conditionArgs);
        string GetDisplayDescription(string restrictionSettingValue);
    }
}
