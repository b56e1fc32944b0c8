using System;
using System.Collections.Generic;
using System.Data;
using System.Collections.Concurrent;
using CMS.Business.Security.Shared;
using CMS.Business.User;

namespace CMS.Business.DataDriven
{
  /// <summary> Provides the ability for IDataDrivenEntities to be used/managed in the business objects         
  ///</summary>
  public interface IDataDrivenEntityMgmtSession
  {
    /// <summary>
    /// Checks that the session can be reached.
    /// </summary>
    bool Ping();
    List<IDataDrivenInfo> GetProviderEntities(string searchText);

    ///<summary>
    ///Creates a new instance of a IDataDrivenInfo that is not yet persisted.
    ///</summary>
    ///<param name="model">The unique identifier for the IDataDrivenInfo instance to be created.</param>
    ///<returns>New IDataDrivenInfo.</returns>
    IDataDrivenInfo MakeInstance(string model);

    ///<summary>
    ///Persists the supplied IDataDrivenInfo.
    ///</summary>
    ///<param name="info">The IDataDrivenInfo to persist.</param>
    ///<param name="savedInfo">The saved IDataDrivenInfo.</param>
    ///<returns>True if the action succeeded.</returns>
    bool Create(IDataDrivenInfo info, out IDataDrivenInfo savedInfo);
 
    ///<summary>
    ///Persists the supplied IDataDrivenInfo.
    ///</summary>
    ///<param name="info">The IDataDrivenInfo to persist.</param>
    ///<returns>True if the action succeeded.</returns>
    bool Create(ref IDataDrivenInfo info);

    /// <summary>
    /// Same as Create(ref), with an optional user id for the save.
    /// </summary>
    bool Create(ref IDataDrivenInfo info, Nullable<int> userId);

    ///<summary>
    ///Updates/peristes the supplied IDataDrivenInfo.
    ///</summary>
    ///<param name="info">The IDataDrivenInfo to persist.</param>
    ///<param name="savedInfo">The saved IDataDrivenInfo.</param>
    ///<returns>True if the action succeeded.</returns>
    bool Update(IDataDrivenInfo info, out IDataDrivenInfo savedInfo);
 
    ///<summary>
    ///Updates/peristes the supplied IDataDrivenInfo.
    ///</summary>
    ///<param name="info">The IDataDrivenInfo to persist.</param>
    ///<returns>True if the action succeeded.</returns>
    bool Update(ref IDataDrivenInfo info);
    /// <summary>
    /// Same as Update(ref), with an optional user id for the update.
    /// </summary>
    bool Update(ref IDataDrivenInfo info, Nullable<int> userId);

    /// <summary>
    /// Adds values to a collection attribute of an existing info, identified by model and info id.
    /// </summary>
    bool AddCollectionValue(string model, int infoId, string attributeName, ref IDataDrivenInfo value);
    bool AddCollectionValues(string model, int infoId, string attributeName, ref List<IDataDrivenInfo> values);

    /// <summary>
    /// Merges the listed entities into entityInfo, which is passed by ref to return the merged
    /// result.
    /// </summary>
    bool Merge(ref IDataDrivenInfo entityInfo, List<IDataDrivenInfo> entities);

    bool Delete(string model, int id);

    IDDInfoDescriptor UpdateAccessControlList(IDDInfoDescriptor infoDes, AccessControlList acl);
    DataSet Query(string query);

    List<string> FindEntityDecorators(IDataDrivenInfo ddInfo);
    IDataDrivenEntityInfoDescriptor FindDescriptorByPrimaryKey(string model, int infoId);
    List<IDDInfoDescriptor> FindDescriptors(string model, bool lite);

    IDataDrivenInfo FindByPrimaryKey(string model, int infoId);
    IDataDrivenInfo FindByPrimaryKey(string model, int infoId, List<string> attributes);
    /// <summary>
    /// Returns the entity as raw bytes rather than as an IDataDrivenInfo.
    /// </summary>
    byte[] FindByPrimaryKeyRaw(string model, int infoId, List<string> attributes);

    byte[] FindInfo(string model, List<DDQueryParameter> parameters);
    byte[] FindInfo(string model, List<DDQueryParameter> parameters, List<string> attributes);
    byte[] FindInfo(string model, DDQueryGroup query, List<string> attributes);

    byte[] FindAllInfo(string model);
    byte[] FindAllInfo(string model, List<string> attributes);

    List<IDataDrivenEntityInfoDescriptor> FindEntityAggregates(int id, string primaryModelId, string modelId, List<DDQueryParameter> parameters);
    List<IDataDrivenEntityInfoDescriptor> Find(string model, List<DDQueryParameter> parameters);
    DataDrivenPagedCollection<IDataDrivenInfo> FindInfos(string modelId, List<DDQueryParameter> parameters, List<string> attributes, DataDrivenPageDetail pageDetail);
    
    /// <summary>
    /// When shallow is set, returns only attribute name and value maps, keyed by info id.
    /// </summary>
    Dictionary<int, Dictionary<string, object>> Find(string model, List<DDQueryParameter> parameter, List<string> attributes, bool shallow);


    List<IDataDrivenEntityInfoDescriptor> FindAll(string model);

    List<IDataDrivenEntityDescriptorAttribute> GetDescriptors(string model, int id);
    void SetDescriptors(IDataDrivenInfo info, List<IDataDrivenEntityDescriptorAttribute> descriptors);

    int FindCount(string model, List<DDQueryParameter> parameters);

    IDataDrivenModel GetModel(string modelName);
    List<string> GetFilterList(string model, string attribute);
    Dictionary<int, string> GetFilterList(string modelName, string attributeName, string startsWith, string endsWith);

    /// <summary>
    /// Groups conflicting matches by the model they were found in.
    /// </summary>
    Dictionary<IDataDrivenModel, List<Object>> ConflictCheck(IDataDrivenEntityInfoDescriptor value);
    List<string> DistinctDecorators(DecoratorSource source);
    bool MergeDecorators(string decorator, List<string> decorators);

    byte[] FindEntityChildrenWithContexts(IDataDrivenEntityInfoDescriptor parentEntity);
    byte[] FindEntityWithContexts(DDQueryGroup queryGroup, string orderOn, bool orderAscending);
    /// <summary>
    /// Pages through a search result cached under the given id. DisposeSearchResults releases that
    /// cache.
    /// </summary>
    byte[] FindEntityWithContexts(Guid id, int page);
    void DisposeSearchResults(Guid id);

    byte[] FindEntityInvolvement(IDataDrivenEntityInfoDescriptor entityInfo);
    byte[] FindEntityInvolvement(List<int> entityIds);

    List<IDataDrivenAttributeAudit> GetAudits(string modelId, string attributeName, int infoId);
    /// <summary>
    /// Replaces the audited values of the attribute with the redacted string.
    /// </summary>
    void RedactAudits(string modelId, string attributeName, int infoId, string redactedString);
    bool UpdateAudit(IDataDrivenAttributeAudit audit);

    // To refresh the storage associated with an entity
    RefreshEntityProgress StartEntityRefresh(string typeId, IUserInfo userInfo);
    /// <summary>
    /// Looks up progress by the id returned from StartEntityRefresh.
    /// </summary>
    RefreshEntityProgress GetEntityRefreshProgressForID(Guid id);

    // Get or set a cached task Id
    Guid[] GetCachedEntityRefreshes();
    /// <summary>
    /// Cancels a refresh by type id rather than by progress id.
    /// </summary>
    void CancelRefresh(string typeId);
  }
}
