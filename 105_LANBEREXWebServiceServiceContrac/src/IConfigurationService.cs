using System.ServiceModel;
using LANBEREX.Infrastructure.Library.Attributes;
using LANBEREX.Infrastructure.Security;
using Domain = LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts {

    /// <summary>
    /// Configuration Service interface
    /// </summary>
    [ServiceContract(Name="IConfigurationService", Namespace="http://schemas.contracts.example/services/3.2.9/",SessionMode=SessionMode.Allowed)]
    public interface IConfigurationService {

        /// <summary>
        /// Gets all DB config settings, applicable to the specified context
        /// (e.g. firm, group or user specific).
        /// </summary>
        /// <param name="scopes">The level of config settings to fetch</param>
        /// <param name="userId">User Context to fetch applicable settings</param>
        /// <returns>Array of configuration settings. Empty array is returned if no results found.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof (AuthenticationFault))]
        [OfflineCacheable]
        Domain.ConfigurationSetting[] GetAllConfig(Domain.Constants.ConfigScopeType[] scopes, long? userId);

        /// <summary>
        /// Searches the configuration database using provided filter criteria.
        /// </summary>
        /// <param name="scope">The level of config settings to fetch</param>
        /// <param name="configName">Criteria used to filter settings</param>
        /// <param name="context">Context used to filter settings</param>
        /// <param name="userId">User Context to fetch applicable settings</param>
        /// <returns>Array of configuration settings. Empty array is returned if no results found.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [OfflineCacheable]
        Domain.ConfigurationSetting[] FindConfigs(Domain.Constants.ConfigScopeType scope, string configName, string context, long? userId);

        /// <summary>
        /// Gets a specific configuration setting by key.
        /// </summary>
        /// <param name="scope">Level of configuration setting being requested</param>
        /// <param name="configName">Name (i.e. key) of the configuration setting</param>
        /// <param name="context">Context of the configuration setting</param>
        /// <param name="userId">Id of the user for context</param>
        /// <returns>a configuration setting</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        [OfflineCacheable]
        Domain.ConfigurationSetting GetConfig(Domain.Constants.ConfigScopeType scope, string configName, string context = "Global", long? userId = null);

        /// <summary>
        /// Saves the provided configuration setting into the configuration database.
        /// </summary>
        /// <param name="scope">The level of config setting to save</param>
        /// <param name="configName">Name (i.e. key) of the configuration setting</param>
        /// <param name="context">Context used to save setting to appropriate sub-scope (e.g. firm/group/user)</param>
        /// <param name="configData">Configuration data to save.</param>
        /// <param name="userId">User Context to save applicable settings</param>
        /// <returns>The saved configuration details.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        Domain.ConfigurationSetting SaveConfig(Domain.Constants.ConfigScopeType scope, string configName, string context, string configData, long? userId = null);

        /// <summary>
        /// Gets the SQL Database Connection String from the configuration database.
        /// </summary>
        /// <returns>the database connection string</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        string GetSqlDbConnectionString();

        /// <summary>
        /// Deletes a specific configuration setting by key.
        /// </summary>
        /// <param name="scope">Level of configuration setting being requested</param>
        /// <param name="configName">Name (i.e. key) of the configuration setting</param>
        /// <param name="context">Context of the configuration setting</param>
        /// <param name="userId">Id of the user for context</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(AuthenticationFault))]
        void DeleteConfig(Domain.Constants.ConfigScopeType scope, string configName, string context, long? userId);
    }
}
