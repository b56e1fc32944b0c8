/*
 * Runs one activity request; ref lets it hand back a different request object.
 */
namespace CMS.Business.Workflow.Requests
{
    public interface IActivityRequestInvoker
    {
        bool Invoke(ref IActivityRequestInfo requestInfo);
    }
}
