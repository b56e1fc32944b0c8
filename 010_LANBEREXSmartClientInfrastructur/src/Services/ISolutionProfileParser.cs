/*
 * Contract that turns profile XML into an array of composite UI module descriptions.
 */
using Microsoft.Practices.CompositeUI.Configuration;

namespace LANBEREX.SmartClient.Infrastructure.Library.Services
{
    public interface ISolutionProfileParser
    {
        IModuleInfo[] Parse(string xml);
    }
}
