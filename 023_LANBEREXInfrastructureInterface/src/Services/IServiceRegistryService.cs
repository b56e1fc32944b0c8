using System;

namespace LANBEREX.Infrastructure.Interface.Services
{
    /// <summary>
    /// Represents an architecture specific way to locate services within a
    /// service oriented architecture.
    /// </summary>
    public interface IServiceRegistryService
    {
        /// <summary>
        /// Registers a new service with the central service broker, making it
        /// available for possible location by other components, subject 
        /// to querying.
        /// </summary>
        /// <param name="descriptor">The <see cref="ServiceDescriptor"/>
        /// which describes the service to make available.
        /// </param>
        void RegisterService(ServiceDescriptor descriptor);

        /// <summary>
        /// Attempts to find a specific service within the application's
        /// service oriented architecture.
        /// </summary>
        /// <param name="query">The query containing the search criteria.</param>
        /// <param name="onServiceFound">The callback method to run if
        /// a service is found.</param>
        /// <param name="timeout">The timout to be used in the search algorithm.</param>
        void LocateService(ServiceQuery query, Action<ServiceDescriptor> onServiceFound,
            TimeSpan timeout);

        /// <summary>
        /// Attempts to find a specific service within the application's service
        /// oriented architecture.
        /// </summary>
        /// <param name="query">The query containing the search criteria.</param>
        /// <returns>The matching <see cref="ServiceDescriptor"/> if found, null
        /// otherwise.</returns>
        ServiceDescriptor FindService(ServiceQuery query);
    }
}
