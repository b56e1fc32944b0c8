/*
 * Role rule choices with None at zero. The LocalDescription key of RemoveExecutionUpload differs
 * from its member name.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum RuleEnum : int
    {
        None = 0,

        [LocalDescription("RoleRuleTransferor")]
        Transferor = 1,

        [LocalDescription("RoleRuleTransferee")]
        Transferee = 2,

        [LocalDescription("RoleRuleNoUploadExecution")]
        RemoveExecutionUpload = 3,
    }
}
