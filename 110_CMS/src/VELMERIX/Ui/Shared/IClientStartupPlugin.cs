/*
 * Contract for a named plugin with one parameterless Run method.
 */
namespace VELMERIX.Ui.Shared
{
    public interface IClientStartupPlugin
    {
        string Name { get; }

        void Run();
    }
}
