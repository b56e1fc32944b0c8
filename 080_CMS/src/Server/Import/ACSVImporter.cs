using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Server.Import
{
    /// <summary>
    /// Abstract class for a CSV Importer offering support for writing custom conversion logic
    /// for custom types by:
    /// 
    /// <list type="bullet">
    ///     <item>
    ///         <description>Add a new Key to the private _typeConvertors dictionary</description>
    ///     </item>
    ///     <item>
    ///         <description>
    ///             The Key is a string - it is the SqlClassName of the custom type e.g. AgentSqlType,
    ///             DateTimeSqlTypeFactory etc
    ///         </description>
    ///     </item>
    ///     <item>
    ///         <description>
    ///             The Value is a Method that takes a string parameter and returns the object in the type you require. 
    ///         </description>
    ///     </item>
    ///     <item>
    ///         <description>Add a new method that performs the conversion of the value of your custom type</description>
    ///     </item>
    /// </list>
    ///  
    /// </summary>
    public abstract class ACSVImporter
    {
        // Data-Driven Attribute property names for Import/Export to/from CSV
        protected const string DD_ATTR_PROP_CSV_HEADER = "csvHeader";

        protected const string DD_PROP_CSV_CLIENT_REF_COLUMN = "csvClientRefColumn";

        /// <summary>
        /// Defaults are no trimming and a comma delimiter; both are exposed through TrimSpaces and
        /// DefaultDelimiter.
        /// </summary>
        private bool _csvTrimSpaces = false;

        private char _csvDefaultDelimiter =  ',';

        /// <summary>
        /// A Dictionary mapping Type.Name => Function to convert csv StringValue to (Type) IDataDrivenAtrribute value
        /// </summary>
        protected Dictionary<string, Func<string, object>> _typeConvertors = null;

        /// <summary>
        /// Convertors are keyed by the short Type.Name of the attribute's SqlClass. Only the two
        /// date types have one, and values of any other type stay raw strings.
        /// </summary>
        public ACSVImporter()
        {
            _typeConvertors = new Dictionary<string, Func<string, object>>();
            _typeConvertors.Add("DateTimeSqlTypeFactory", ParseDateTimeValue);
            _typeConvertors.Add("SmallDateTimeSqlTypeFactory", ParseSmallDateTimeValue);
        }

        public bool TrimSpaces
        {
            get { return _csvTrimSpaces; }
            set { _csvTrimSpaces = value; }
        }

        public char DefaultDelimiter
        {
            get { return _csvDefaultDelimiter; }
            set { _csvDefaultDelimiter = value; }
        }

        /// <summary>
        /// Unparseable text gives DateTime.MinValue instead of throwing. Parsing uses the current
        /// culture.
        /// </summary>
        private DateTime ParseDate(string date)
        {
            try
            {
                return DateTime.Parse(date);
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// typeName must resolve through Type.GetType, which means assembly-qualified unless the
        /// type is in the calling assembly or mscorlib. An unknown name makes Activator throw, and
        /// a wrong type makes the cast throw.
        /// </summary>
        protected T CreateInstance<T>(string typeName)
        {
            Type type = Type.GetType(typeName);
            return (T)Activator.CreateInstance(type);
        }

        /// <summary>
        /// A missing attribute yields an empty string, never null.
        /// </summary>
        protected string GetAttributeValue(XmlAttributeCollection attributes, string attribute)
        {
            XmlAttribute attr = attributes[attribute];
            return attr != null ? attr.Value : string.Empty;
        }
        
        /// <summary>
        /// Empty or unparseable input becomes DateTime.MinValue, so a blank cell still produces a
        /// DateTime.
        /// </summary>
        private object ParseDateTimeValue(string strValue)
        {
            if (string.IsNullOrEmpty(strValue))
            {
                return DateTime.MinValue;
            }
            
            try
            {
                return DateTime.Parse(strValue);
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Empty, unparseable or earlier dates are clamped to DateTimeUtil.MIN_VALUE, so the result
        /// is never below it. Only the lower bound is clamped.
        /// </summary>
        private object ParseSmallDateTimeValue(string strValue)
        {
            if (string.IsNullOrEmpty(strValue))
            {
                return DateTimeUtil.MIN_VALUE;
            }

            try
            {
                var parsedValue = DateTime.Parse(strValue);
                return parsedValue < DateTimeUtil.MIN_VALUE ? DateTimeUtil.MIN_VALUE : parsedValue;
            }
            catch (Exception)
            {
                return DateTimeUtil.MIN_VALUE;
            }
        }

        protected object GetCSVValue(string strValue, IDataDrivenAttributeModel ddAttrModel)
        {
            return GetCSVValue(strValue, ddAttrModel, null);
        }

        /// <summary>
        /// Precedence: a field convertor wins, then a type convertor, then the raw string. SqlClass
        /// must implement IClassInitialiser or the cast throws, and a class name that does not
        /// resolve falls through to the raw string.
        /// </summary>
        protected object GetCSVValue(string strValue, IDataDrivenAttributeModel ddAttrModel, ICSVImportFieldConvertor fieldConvertor)
        {
            //imported value will be handled by a field convertor specified in config; ignore the IDataDrivenAttributeModel
            if (fieldConvertor != null)
            {
                return fieldConvertor.ConvertField(strValue);
            }
            if (ddAttrModel == null || ddAttrModel.SqlClass == null)
                return strValue;

            string format = string.Empty;

            Type typeOfAttrModel = Type.GetType(ddAttrModel.SqlClass.ClassName);
            if (typeOfAttrModel != null && _typeConvertors.ContainsKey(typeOfAttrModel.Name))
            {
                return _typeConvertors[typeOfAttrModel.Name](strValue);
            }

            return strValue;
        }

        /// <summary>
        /// Pairs a CSV column's attribute model with an optional field convertor. A null convertor
        /// means conversion is chosen by the attribute's type.
        /// </summary>
        protected class AttributeModelConverter
        {
            public IDataDrivenAttributeModel AttributeModel { get; private set; }
            public ICSVImportFieldConvertor FieldConvertor { get; private set; }

            public AttributeModelConverter(IDataDrivenAttributeModel model, ICSVImportFieldConvertor convertor)
            {
                AttributeModel = model;
                FieldConvertor = convertor;
            }
        }
    }
}
