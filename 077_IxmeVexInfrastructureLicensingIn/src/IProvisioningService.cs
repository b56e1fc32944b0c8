using System;

namespace IxmeVex.Infrastructure.Licensing.Interface
{
    /// <summary>
    /// This service is provided by the provisioning module.
    /// </summary>
    public interface IProvisioningService
    {
        /// <summary>
        /// Gets the server info.
        /// </summary>
        /// <returns>info</returns>
        ProvisioningServerInfo GetSiteInfo();

        /// <summary>
        /// Requests a license from the server and service.
        /// </summary>
        /// <param name="serviceName">the license processor name</param>
        /// <returns>the license</returns>
        LicenseDataSet Request(String serviceName);

        /// <summary>
        /// Registers a service provider for a license processor.
        /// </summary>
        /// <param name="serviceName">the service name</param>
        /// <param name="provider">the provider</param>
        void RegisterProvider(String serviceName, ILicensedService provider);

        /// <summary>
        /// Reports a new event on the server history log, uses current user's name as the username.
        /// </summary>
        /// <param name="serviceName">service name</param>                
        /// <param name="category">category of new event</param>
        /// <param name="message">new message</param>
        void NotifyEvent(String serviceName, string category, string message);

        /// <summary>
        /// Reports a new event on the server history log, uses current user's name as the username.
        /// </summary>
        /// <param name="serviceName">service name</param>                
        /// <param name="category">category of new event</param>
        /// <param name="message">new message</param>
        /// <param name="data">data to add, if supported (may be null)</param>
        void NotifyEvent(String serviceName, string category, string message, String data);
    }
}
