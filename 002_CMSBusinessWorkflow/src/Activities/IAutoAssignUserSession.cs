/*
 * Contract that returns an IUserInfo for a workflow instance Guid and two user strings.
 */
using CMS.Business.User;

namespace CMS.Business.Workflow.Activities
{
    public interface IAutoAssignUserSession
    {
        IUserInfo Get(System.Guid instance, string user, string userId);
    }
}
