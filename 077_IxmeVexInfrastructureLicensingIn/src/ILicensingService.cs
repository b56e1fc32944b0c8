using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace IxmeVex.Infrastructure.Licensing.Interface
{
	/// <summary>
	/// This service provides access to the licensing server.
	/// </summary>
	[ServiceContract]
	public interface ILicensingService
	{

		/// <summary>
		/// Finds a license for the given site for the given service.
		/// </summary>
		/// <param name="siteId">site identifier</param>
		/// <param name="serviceName">the service</param>
		/// <returns>a license (or null)</returns>
		[OperationContract]
		LicenseDataSet GetLicense(Guid siteId, string serviceName);

		/// <summary>
		/// Gets server info (e.g. its public key).
		/// </summary>
		/// <returns>server info</returns>
		[OperationContract]
		LicensingServerInfo GetServerInfo(ProvisioningServerInfo clientInfo);

        /// <summary>
        /// Gets an event log (tail).
        /// </summary>
        /// <param name="siteId">site id</param>
        /// <param name="serviceName">service name</param>
        /// <returns>the event log</returns>
        [OperationContract]
        LicenseEventLog GetEventLog(Guid siteId, string serviceName);

        /// <summary>
        /// Returns all log entries between the given dates.
        /// </summary>
        /// <param name="serviceName">the service name</param>        
        /// <param name="category">category of new event</param>
        /// <param name="from">start date (or null - no limit)</param>
        /// <param name="to">end date (or null - no limit)</param>
        /// <returns>list of entries</returns>
        [OperationContract]
        IList<LicenseEventLogEntry> FindLogEntries(string serviceName, string category, DateTime? from, DateTime? to);

		/// <summary>
		/// Creates or updates the site (use guid.empty to cause a new site to be created)
		/// </summary>
		/// <param name="siteId">site id</param>
		/// <param name="siteName">site name</param>
		[OperationContract]
		void CreateOrUpdateSite(Guid siteId, String siteName);

		/// <summary>
		/// Removes a site and all licenses.
		/// </summary>
		/// <param name="siteId">site id</param>
		[OperationContract]
		void DeleteSite(Guid siteId);

		/// <summary>
		/// Creates or updates the service license for the given site.
		/// </summary>
		/// <param name="siteId">site id</param>
		/// <param name="serviceName">service name</param>
		/// <param name="dataSet">data</param>
		[OperationContract]
		void CreateOrUpdateService(Guid siteId, String serviceName, LicenseDataSet dataSet);

		/// <summary>
		/// Deletes the given service for the given site.
		/// </summary>
		/// <param name="siteId">site id</param>
		/// <param name="serviceName">service name</param>
		[OperationContract]
		void DeleteService(Guid siteId, String serviceName);

        /// <summary>
        /// Reports a new event on the history log.
        /// </summary>
        /// <param name="guid">site id (guid)</param>
        /// <param name="serviceName">service name</param>        
        /// <param name="category">category of new event</param>
        /// <param name="message">new message</param>
        [OperationContract]
        void ReportEvent(Guid guid, string serviceName, string category, string message);

        /// <summary>
        /// Reports a new event on the history log with an attachment of structured data.
        /// </summary>
        /// <param name="guid">site id (guid)</param>
        /// <param name="serviceName">service name</param>        
        /// <param name="category">category of new event</param>
        /// <param name="message">new message</param>
        /// <param name="data">data to add, if supported (may be null)</param>
        [OperationContract(Name="ReportEvent2")]
        void ReportEvent(Guid guid, string serviceName, string category, string message, string data);

	}
}
