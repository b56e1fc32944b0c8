using System.ServiceModel;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library.Attributes;
using LANBEREX.Infrastructure.Security;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.Exceptions;

namespace LANBEREX.WebService.ServiceContracts
{
	/// <summary>
	/// Report Service interface
	/// </summary>
	[ServiceContract(SessionMode = SessionMode.Allowed)]
	public interface IReportService
	{

        /// <summary>
        /// Returns a report definition from the specified location and with an (optional) context.
        /// </summary>
        /// <param name="reportName">The report name.</param>
        /// <param name="contextName">A context of report, if any.</param>
        /// <exception cref="AuthenticationFault"> user does not have permission to carry out this action.</exception>
        /// <exception cref="MissingDataFault">report definition not found.</exception>
        /// <returns>The report definition from search conditions.</returns>
        [OperationContract]
		[FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(MissingDataFault))]
        [OfflineCacheable]
        ReportDefinition GetReportDefinition(string reportName, string contextName);

        /// <summary>
        /// Save a report definition.
        /// </summary>
        /// <param name="definition">The report definition to save.</param>
        /// <exception cref="AuthenticationFault">User does not have permission.</exception>
        /// <returns>Report definition saved.</returns>
        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        ReportDefinition SaveReportDefinition(ReportDefinition definition);

        /// <summary>
        /// Deletes the specified report definition.
        /// </summary>
        /// <param name="reportName">The report name of the definition to delete</param>
        /// <param name="contextName">Optional identifier to be used delete the report definition</param>
        /// <exception cref="AuthenticationFault">user does not have permission to carry out this action.</exception>
        /// <exception cref="MissingDataFault">report definition not found.</exception>
        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(MissingDataFault))]
        void DeleteReportDefinition(string reportName, string contextName);

        /// <summary>
        /// Finds all report definitions.
        /// </summary>
        /// <exception cref="AuthenticationFault">user does not have permission to carry out this action.</exception>
        /// <exception cref="MissingDataFault">report definition not found.</exception>
        /// <returns>The report definitions found.</returns>
        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(MissingDataFault))]
        ReportDefinitionInfo[] FindReportDefinitions();
	}
}
