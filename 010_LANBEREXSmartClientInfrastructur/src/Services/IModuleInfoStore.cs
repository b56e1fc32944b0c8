/*
 * Contract for a source that returns the module list as XML text.
 */
namespace LANBEREX.SmartClient.Infrastructure.Library.Services
{
    public interface IModuleInfoStore
    {
        string GetModuleListXml();
    }
}
