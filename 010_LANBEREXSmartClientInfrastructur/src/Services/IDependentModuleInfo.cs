/*
 * Extends the composite UI module description with its own name and the names of the modules it
 * depends on.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Configuration;

namespace LANBEREX.SmartClient.Infrastructure.Library.Services
{
    public interface IDependentModuleInfo : IModuleInfo
    {
        IList<string> Dependencies { get; }
        string Name { get; }
    }
}
