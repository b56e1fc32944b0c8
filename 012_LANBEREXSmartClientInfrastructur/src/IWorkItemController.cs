/*
 * Controller for a work item, started through a single Run call.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface
{
    public interface IWorkItemController
    {
        void Run();
    }
}
