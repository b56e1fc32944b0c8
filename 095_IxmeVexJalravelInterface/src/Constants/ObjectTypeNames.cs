/*
 * Object type names kept as constants, each value spelled exactly like its member name. Some
 * values, such as Client and Division, are the same strings as in ModelIDs, so a value on its own
 * does not show which constant class supplied it.
 */
namespace IxmeVex.Jalravel.Interface.Constants
{
    public class ObjectTypeNames
    {
        public const string Entity = "Entity";
        public const string Client = "Client";
        public const string Matter = "Matter";
        public const string Employee = "Employee";
        public const string User = "User";
        public const string WorkItemEntry = "WorkItemEntry";
        public const string TaskType = "TaskType";
        public const string TaxCodeDefinition = "TaxCodeDefinition";
        public const string RateSet = "RateSet";
        public const string RateDefinition = "RateDefinition";
        public const string Division = "Division";
        public const string Role = "Role";
        public const string Container = "Container";
        public const string Group = "Group";
        public const string AccountingConfig = "AccountingConfig";
    }
}
