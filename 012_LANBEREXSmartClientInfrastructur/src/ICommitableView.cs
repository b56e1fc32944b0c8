/*
 * View contract for committing edits, where Commit returns a bool, or for cancelling them.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface
{
    public interface ICommitableView
    {
        bool Commit();
        void Cancel();
    }
}
