using System;

namespace CMS.Business.DataDriven
{
    /// <summary>AttributeMonitorAttributeRoles
    /// 
    /// </summary>
    public static class AttributeMonitorAttributeRoles
    {
        /// <summary>ID = "ID"
        /// 
        /// </summary>
        public static String ID = "ID";

        /// <summary>MODEL = "Name"
        /// 
        /// </summary>
        public static String MODEL = "Name";

        /// <summary>ATTRIBUTE = "Attribute"
        /// 
        /// </summary>
        public static String ATTRIBUTE = "Attribute";

        /// <summary>VALUE = "Value"
        /// 
        /// </summary>
        public static String VALUE = "Value";

        /// <summary>COUNT = "Count"
        /// 
        /// </summary>
        public static String COUNT = "Count";
    }

    /// <summary>
    ///     Data Driven Model defining an attribute monitor
    /// </summary>
    /// <seealso cref="DataDrivenModel" />
    [Serializable]
    public class DataDrivenAttributeMonitorModel
        : DataDrivenModel, IDataDrivenAttributeMonitorModel
    {
        /// <summary>
        /// Construct a DataDrivenAttributeMonitorModel
        /// </summary>
        public DataDrivenAttributeMonitorModel(string id)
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
            // The instance is built against this model; setDefaults is passed through so the base
            // can decide whether default attribute values are filled in.
            return new AttributeMonitorInfo(this, setDefaults);
        }
    }
}
