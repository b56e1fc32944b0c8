using System;

namespace CMS.Business.DataDriven
{
    /// <summary>WatchedDocumentAttributeRoles
    /// 
    /// </summary>
    public static class WatchedDocumentAttributeRoles
    {
        /// <summary>ID = "ID"
        /// 
        /// </summary>
        public static String ID = "ID";

        /// <summary>STATUS = "Status"
        /// 
        /// </summary>
        public static String STATUS = "Status";

        /// <summary>DATEOFUPDATE = "Date Of Update"
        /// 
        /// </summary>
        public static String DATEOFUPDATE = "Date Of Update";

    }

    /// <summary>
    ///     Data Driven Model defining a Watched Document
    /// </summary>
    /// <seealso cref="DataDrivenModel" />
    [Serializable]
    public class DataDrivenWatchedDocumentModel
        : DataDrivenModel, IDataDrivenWatchedDocumentModel
    {
        /// <summary>
        /// Construct a DataDrivenWatchedDocumentModel
        /// </summary>
        /// <param name="id"></param>
        public DataDrivenWatchedDocumentModel(string id)
            : base(
                  id
                 )
        {
        }

        /// <summary>Makes a new IDataDrivenInfo instance associated with this model.</summary>
        /// <param name="setDefaults">parameter specifies whether or not to set default attribute values</param>
        /// <returns>
        /// Returns a new instance.
        /// </returns>
        public override IDataDrivenInfo MakeInstance(bool setDefaults)
        {
            // The instance is tied to this model, and setDefaults is forwarded to the base.
            return new WatchedDocumentInfo(this, setDefaults);
        }
    }
}
