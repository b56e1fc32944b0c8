using System.Collections.Generic;
using CMS.Business.User;
using CMS.Business.DataDriven;
namespace CMS.Business.Client
{
    /// <summary> Provides the ability for IDDClient entities to be used/managed in the data-driven client/casse business objects         
    ///</summary>
    public interface IDataDrivenClientMgmtSession
    {
        /// <summary>
        /// Resolves a single client for an entity; GetClientIdsForEntity covers the case where one
        /// entity maps to several clients.
        /// </summary>
        int GetClientIdForEntity(int entityId);
        List<int> GetClientIdsForEntity(int entityId);
        int GetClientIdForCase(int caseId);

         /// <summary>
        /// Get the active clients count
        /// </summary>
        int ActiveClientCount { get; }

        /// <summary>
        /// Get the inactive clients count
        /// </summary>
        int InactiveClientCount { get; }

        /// <summary>
        /// Factory method for IClientInfo instances
        /// </summary>
        /// <returns>new IClientInfo instance</returns>
        IClientInfo MakeClientInstance();

        /// <summary>
        /// Create a new client with the details passed in
        /// </summary>
        /// <param name="clientInfo">IClientInfo to create new client from</param>
        /// <param name="savedClientInfo">IClientInfo object containing newly create client info</param>
        /// <returns>operation result</returns>
        bool CreateClient(IClientInfo clientInfo, out IClientInfo savedClientInfo);
        /// <summary>
        /// Unlike the out overload, this one records the acting user and writes the saved result
        /// back through the ref argument.
        /// </summary>
        bool CreateClient(ref IClientInfo clientInfo, IUserInfo userInfo);

        /// <summary>
        /// Instructs the backend to delete this client
        /// </summary>
        /// <param name="clientInfo">client to remove</param>
        /// <param name="userInfo">the remove user</param>
        /// <returns>success</returns>
        bool DeleteClient(IClientInfo clientInfo, IUserInfo userInfo);

        /// <summary>
        /// Get the client assocaited with the supplied id
        /// </summary>
        /// <param name="id">the clients id</param>
        /// <returns>the client</returns>
        IClientInfo GetClientByID(int id);
        /// <summary>
        /// Restricts loading to the named attributes rather than the whole client.
        /// </summary>
        IClientInfo GetClientByID(int id, List<string> attributes);

        /// <summary>
        /// Get a client based upon the reference number
        /// </summary>
        /// <param name="reference">reference number</param>
        /// <returns>the client</returns>
         IClientInfoDescriptor GetClientByReference(string reference);

        /// <summary>
        /// Clients can be discrimated by reference number. This method will resolve a client from from a given reference.
        /// </summary>
        /// <param name="reference">the client reference</param>
        /// <returns>the client or null</returns>
        IClientInfo GetClientInfoByReference(string reference);

        /// <summary>
        /// Update the client as supplied.
        /// </summary>
        /// <param name="clientInfo">client details to be updated</param>
        /// <param name="savedClientInfo">client data returned from save action</param>
        /// <returns>operation result</returns>
        bool UpdateClient(IClientInfo clientInfo, out IClientInfo savedClientInfo);
        /// <summary>
        /// Writes the saved client back through the ref argument and records the acting user.
        /// </summary>
        bool UpdateClient(ref IClientInfo client, IUserInfo userInfo);
        
        /// <summary>
        /// Merges the source into the destination; the ref lets the merged destination be handed
        /// back to the caller.
        /// </summary>
        bool MergeClient(IClientInfo sourceInfo, ref IClientInfo destinationInfo);

         /// <summary>
        /// Get active descriptors for the client model.
        /// </summary>
        /// <returns>IClientInfoDescriptor instances</returns>
        List<IClientInfoDescriptor> GetActiveClientDescriptors();

        /// <summary>
        /// Get active client descriptors from a list of clientIds
        /// </summary>
        /// <param name="clientIds">Ids of clients to get descriptors for</param>
        /// <returns>IClientDescriptors for the client model</returns>
        List<IClientInfoDescriptor> GetClientDescriptors(List<int> clientIds);
       
        /// <summary>
        /// Get a client descriptor for a particular clientId
        /// </summary>
        /// <param name="clientId">id of client to get descriptors for</param>
        /// <returns>IClientInfoDescriptor for the given client</returns>
        IClientInfoDescriptor GetClientDescriptor(int clientId);

        /// <summary>
        /// Get inactive descriptors for client model.
        /// </summary>
        /// <returns>A list of DD client descriptors</returns>
        List<IClientInfoDescriptor> GetAllInactiveClientDescriptors();

        
        /// <summary>
        /// Gets the parent ids that the child belongs to.
        /// </summary>
        /// <param name="clientID">the client id</param>
        /// <returns>the client ids that this client belong to</returns>
        List<int> GetParentIDsWhereAssociate(int clientID);

        /// <summary>
        /// To find clients
        /// </summary>
        /// <param name="modelId">model Id</param>
        /// <param name="aModelName">attribute model name</param>
        /// <param name="queryVaue">query value</param>
        /// <returns>client ids</returns>
         List<int> GetClientsByDDAttribute(string modelId, string aModelName, string queryVaue);

        /// <summary>
        /// This functions finds out, if the attribute model to which entity is linked to is self client attribute.
        /// Self Client Attribute means Entity model has attribute which holds Client itself.
        /// </summary>
        /// <param name="entityID">Client Entity ID</param>
        /// <param name="attributeModelName">Attribute model name</param>
        /// <returns>True if self client attribute, otherwise False</returns>
        bool IsEnitySelfClient(string entityID, string attributeModelName);

        /// <summary>
        /// This function checks if an action is allowed for a client based on the status of the client.
        /// </summary>
         bool IsActionAllowedForClient(string clientStatus, string actionName);
    }

    /// <summary>
    /// Adds parameterised search on top of the base session.
    /// </summary>
    public interface IDataDrivenClientMgmtSessionExt : IDataDrivenClientMgmtSession
    {
        /// <summary>
        /// Method which sends search query to the backend and returns client descriptors
        /// for the client model
        /// </summary>
        /// <param name="parameters">List of the Search Query parameters</param>
        List<IClientInfoDescriptor> QueryClientDescriptors(List<DDQueryParameter> parameters);
    }

}
