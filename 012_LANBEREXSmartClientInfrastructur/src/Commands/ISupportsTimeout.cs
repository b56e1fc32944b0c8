/*
 * Marks objects that have a readable and writable integer timeout.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.Commands
{
    public interface ISupportsTimeout
    {
        int Timeout { get; set; }
    }
}
