using System;
using CMS.Business.Security.Shared;
using CMS.Security;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// A WatchedDocumentInfoDescriptor provides a named description for Watched Document objects and 
    /// is responsible for encapsulating the required Ids for retrieval.
    /// </summary>
    [Serializable()]
    public class WatchedDocumentInfoDescriptor
        : DataDrivenInfoDescriptor, IWatchedDocumentInfoDescriptor
    {
        #region ctors
        /// <summary>
        /// Constructor for a WatchedDocumentInfoDescriptor
        /// </summary>
        /// <param name="ddModelId"></param>
        /// <param name="id"></param>
        /// <param name="name"></param>
        public WatchedDocumentInfoDescriptor(String ddModelId, Int32 id, String name)
            : base(ddModelId, id, name, null)
        {
        }

        /// <summary>
        /// WatchedDocumentInfo
        /// </summary>
        /// <param name="watchedDocumentInfo"></param>
        public WatchedDocumentInfoDescriptor(IWatchedDocumentInfo watchedDocumentInfo)
            : base(watchedDocumentInfo, false)
        {
        }
        #endregion

        #region overriding methods
        /// <summary>
        /// Overridding default implementation
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Equality looks only at ID, so any descriptor type with a matching ID counts as
            // equal.
            if (!(obj is IDDInfoDescriptor other))
            {
                return false;
            }
            return (other.ID == id);
        }

        /// <summary>
        /// Overridding default implementation
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Kept in step with Equals, which compares the ID alone.
            return id;
        }

        /// <summary>
        /// Readable representation of this descriptor
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // For example name "Doc" with id 3 gives "Doc (3)".
            return $"{name} ({id})";
        }
        #endregion
    }
}
