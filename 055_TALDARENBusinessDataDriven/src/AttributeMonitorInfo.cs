using System;
using System.Collections.Concurrent;
using System.Text;
using CMS.Business.Util;
using CMS.Security;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// AttributeMonitorInfo represents an attribute monitor's data and provides methods for common modifications.
    /// </summary>
    [Serializable]
    public class AttributeMonitorInfo : ADataDrivenInfo, IAttributeMonitorInfo
    {
        /// <summary>
        /// AttributeMonitorInfo constructor
        /// </summary>
        /// <param name="ddModel">an attribute monitor data driven model</param>
        /// <param name="setDefaults">used by ADataDrivenInfo to initialize default values</param>
        public AttributeMonitorInfo(IDataDrivenAttributeMonitorModel ddModel, bool setDefaults = true)
            : base(ddModel, setDefaults, false)
        { }

        #region properties

        /// <summary>
        /// InfoReader
        /// Sets the AttributeMonitorInfo from the infoReader. 
        /// This includes setting the AttributeMonitorInfo's ID.
        /// </summary>
        override public ConcurrentDictionary<string, object> InfoReader
        {
            set
            {
                // The ID must be read before the base setter runs; the key is the model's SQL name
                // plus ".id", and a missing key or a non-int value throws here.
                this.ID = (int)value[$"{Model.SqlName}.id"];
                // The base setter loads the remaining attribute values from the same reader.
                base.InfoReader = value;
            }
        }

        /// <summary>
        /// Sets/gets the Name from/on the info model
        /// </summary>
        override public string Name
        {
            // Name and MonitorModel both read the "Name" role, so setting either one changes the
            // other.
            get { return (String)GetValue(AttributeMonitorAttributeRoles.MODEL); }
            set { SetValue(AttributeMonitorAttributeRoles.MODEL, value); }
        }

        /// <summary>
        /// Sets/gets the MonitorModel from/on the info model
        /// </summary>
        public string MonitorModel
        {
            // Shares the MODEL role with Name; this is the key SortByModel groups on.
            get { return (String)GetValue(AttributeMonitorAttributeRoles.MODEL); }
            set { SetValue(AttributeMonitorAttributeRoles.MODEL, value); }
        }
        /// <summary>
        /// Sets/gets the MonitorAttribute from/on the AttributeMonitor model
        /// </summary>
        public string MonitorAttribute
        {
            get { return (String)GetValue(AttributeMonitorAttributeRoles.ATTRIBUTE); }
            set { SetValue(AttributeMonitorAttributeRoles.ATTRIBUTE, value); }
        }
        /// <summary>
        /// Sets/gets the Value from/on the AttributeMonitor model
        /// </summary>
        public string Value
        {
            get { return (String)GetValue(AttributeMonitorAttributeRoles.VALUE); }
            set { SetValue(AttributeMonitorAttributeRoles.VALUE, value); }
        }
        /// <summary>
        /// Sets/gets the Count from/on the AttributeMonitor model
        /// </summary>
        public int Count
        {
            // The cast unboxes directly, so a null or non-int stored value throws rather than
            // returning zero.
            get { return (int)GetValue(AttributeMonitorAttributeRoles.COUNT); }
            set { SetValue(AttributeMonitorAttributeRoles.COUNT, value); }
        }

        /// <summary>
        /// Returns the DataDriven Model Id
        /// </summary>
        override public String ModelId
        {
            // The fixed model id is also the prefix of the link built by AttributeMonitorUri.
            get { return "oe.attributemonitor"; }
        }
        #endregion

    }

    /// <summary>
    /// Hyper-text reference for attribute monitors
    /// </summary>
    [Serializable]
    public class AttributeMonitorUri : IDDUri
    {
        /// <summary>
        /// Create an AttributeMonitorUri
        /// </summary>
        /// <param name="libraryDes"></param>
        public AttributeMonitorUri(IAttributeMonitorInfoDescriptor libraryDes)
            : base(string.Empty)
        {
            // The link reads as model id, then ID_MARKER, then numeric id; for example model
            // "oe.attributemonitor" and id 42 give "oe.attributemonitor" + ID_MARKER + "42".
            var sb = new StringBuilder();
            sb.Append(libraryDes.ModelId);
            sb.Append(ID_MARKER);
            sb.Append(libraryDes.ID);
            this.uri = sb.ToString();
        }
    }
}
