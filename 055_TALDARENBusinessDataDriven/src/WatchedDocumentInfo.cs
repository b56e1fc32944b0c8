using System;
using System.Collections.Concurrent;
using System.Text;
using CMS.Security;
using CMS.Business.Util;
using CMS.Business.Case;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// WatchedDocumentInfo represents a watched document's data and provides methods for common modifications.
    /// </summary>
    [Serializable]
    public class WatchedDocumentInfo : ADataDrivenInfo, IWatchedDocumentInfo
    {
        /// <summary>
        /// WatchedDocumentInfo constructor
        /// </summary>
        /// <param name="ddModel">a WatchedDocumentModel</param>
        /// <param name="setDefaults">used by ADataDrivenInfo to initialize default values</param>
        public WatchedDocumentInfo(IDataDrivenWatchedDocumentModel ddModel, bool setDefaults = true)
            : base(ddModel, setDefaults, false) { }

        #region properties

        /// <summary>
        /// InfoReader
        /// Sets the WatchedDocumentInfo from the infoReader. 
        /// This includes setting the WatchedDocumentInfo's ID.
        /// </summary>
        override public ConcurrentDictionary<string, object> InfoReader
        {
            set
            {
                // The ID is taken from the "<SqlName>.id" column before the base loads the rest; a
                // missing or non-int entry throws.
                this.ID = (int)value[$"{Model.SqlName}.id"];
                base.InfoReader = value;
            }
        }

        /// <summary>
        /// Sets/gets the Name from/on the info model
        /// Returns empty string as the default since this model does not have a name
        /// </summary>
        override public string Name
        {
            // This model has no name, so reads always return empty and writes are ignored.
            get { return string.Empty; }
            set { }
        }

        /// <summary>  
        /// Undertaking status
        /// </summary>
        public string Status
        {
            get
            {
                // The stored status is an int, and the cast throws if the value is null.
                int uint_object = (int)GetValue(WatchedDocumentAttributeRoles.STATUS);
                // An int with no matching Undertakings member is returned as its digits, not as a
                // name.
                return ((Undertakings)uint_object).ToString();
            }
            set
            {                
                // The name must match an Undertakings member exactly, case included; a null, empty
                // or unknown name throws, and the enum value, not a string, is stored.
                this.SetValue(WatchedDocumentAttributeRoles.STATUS, (Undertakings)Enum.Parse(typeof(Undertakings), value));
            }
        }

        /// <summary>
        /// the date of update for the document
        /// </summary>
        public DateTime DateOfUpdate
        {
            // The value is unboxed directly, so a null date throws.
            get { return (DateTime)GetValue(WatchedDocumentAttributeRoles.DATEOFUPDATE); }
            set { SetValue(WatchedDocumentAttributeRoles.DATEOFUPDATE, value); }
        }

        /// <summary>
        /// Returns the DataDriven Model Id
        /// </summary>
        override public String ModelId
        {
            get { return "oe.watcheddoc"; }
        }
        #endregion

    }

    /// <summary>
    /// Hyper-text reference for Watched Document info
    /// </summary>
    [Serializable]
    public class WatchedDocumentUri : IDDUri
    {
        /// <summary>
        /// Create a WatchedDocumentUri
        /// </summary>
        /// <param name="libraryDes"></param>
        public WatchedDocumentUri(IWatchedDocumentInfoDescriptor libraryDes)
            : base(string.Empty)
        {
            // Built the same way as AttributeMonitorUri: model id, then ID_MARKER, then id.
            var sb = new StringBuilder();
            sb.Append(libraryDes.ModelId);
            sb.Append(ID_MARKER);
            sb.Append(libraryDes.ID);
            this.uri = sb.ToString();
        }
    }
}
