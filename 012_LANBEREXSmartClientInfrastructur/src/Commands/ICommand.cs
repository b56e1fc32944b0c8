/*
 * Command abstraction with a single parameterless Execute and no result.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.Commands
{
    public interface ICommand
    {
        void Execute();
    }
}
