using System.Collections.Concurrent;
using CMS.Business.Util;
using System.Collections.Generic;
using CMS.Business.User;

namespace CMS.Business.DataDriven
{
    /// <summary> Provides the interface to one-to-many data driven entities          
    ///</summary>
    public interface IDataDrivenOneToManyMgmtSession
    {
        /// <summary>
        /// Checks that the session can be reached.
        /// </summary>
        bool Ping();

        ///<summary>
        ///Creates a new instance of a IDataDrivenOneToManyInfo that is not yet persisted.
        ///</summary>
        ///<param name="model">The unique identifier.</param>
        ///<returns>New IDataDrivenOneToManyInfo.</returns>
        IDataDrivenOneToManyInfo MakeInstance(string model);

        ///<summary>
        ///Persists the supplied IDataDrivenOneToManyInfo.
        ///</summary>
        ///<param name="modelId">The unique identifier.</param>
        ///<param name="info">The IDataDrivenOneToManyInfo to persist.</param>
        ///<returns>True if the action succeeded.</returns>
        bool Create(string modelId, ref IDataDrivenOneToManyInfo info, string parentModelId, string parentAttribute);

        /// <summary>
        /// Deletes the given children of the parent fkId; purge chooses whether the rows are
        /// removed for good.
        /// </summary>
        bool Delete(string modelId, int fkId, List<int> infoIds, bool purge);

        /// <param name="modelId">id of model</param>
        /// <param name="info">Info which had been modified</param>
        bool Update(string modelId, IDataDrivenOneToManyInfo info, string parentModelId, string parentAttribute);
        /// <summary>
        /// Updates only the link between the child and its parent attribute.
        /// </summary>
        bool UpdateLink(string modelId, IDataDrivenOneToManyInfo info, string parentModelId, string parentAttribute);

        /// <summary>
        /// Loads the children of fkId; existing holds infos already loaded, keyed by id.
        /// </summary>
        OneToManyCollection Find(string modelId, int fkId, ConcurrentDictionary<int, IInfo> existing);
        List<int> FindPrimaryKeysByFKId(string modelId, int fkId);
    }
}
