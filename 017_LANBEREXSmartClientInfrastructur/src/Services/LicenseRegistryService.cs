using System;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Infrastructure.Module.Services
{
    /// <summary>
    /// The client of the application server's licence registry: the licences are the ones the server sends,
    /// none when it sends none.
    /// </summary>
    public class LicenseRegistryService : ILicenseRegistryService
    {
        private readonly ILicenseRegistryService serverRegistry;

        [InjectionConstructor]
        public LicenseRegistryService([ServiceDependency] WorkItem workItem)
        {
            serverRegistry = SpringServiceUtils.CreateService<ILicenseRegistryService>(new Uri("license-registry", UriKind.Relative), workItem);
        }

        public ApplicationLicense[] GetLicenses()
        {
            return serverRegistry.GetLicenses() ?? new ApplicationLicense[0];
        }
    }
}
