/*
 * Exception policy names as string constants; the embedded spaces belong to each value.
 */
namespace LANBEREX.Infrastructure.Interface.Constants
{
    public class ExceptionPolicyNames
    {
        public const string DefaultPolicy = "Default Policy";        
        public const string ReportingPolicy = "Reporting Policy";
    }
}
