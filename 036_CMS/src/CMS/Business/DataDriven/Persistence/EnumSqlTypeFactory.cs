using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Persistence
{
    /// <summary>
    /// Helper for Enum type fields
    /// </summary>
    public class EnumSqlTypeFactory : ASqlTypeFactoryEx
    {
        public EnumSqlTypeFactory()
        {
        }

        /// <summary>
        /// Initialises a specific type with the base.
        /// For enums, there should be an elements parameter.
        /// </summary>
        /// <param name="initAttributes">Initialisation attributes</param>
        /// <returns>'true' if initialised</returns>
        public override bool Initialise (Hashtable initAttributes)
        {
            // Without an elements list, string values could not be mapped to indexes, so
            // initialisation is refused.
            if (!initAttributes.ContainsKey ("elements"))
            {
                CMSLogger.Logger.Error ("This enumeration attribute does not contain any elements");
                return false;
            }
            else
            {
                return base.Initialise (initAttributes);
            }
        }

        /// <summary>
        /// Generates output string for Create Sql
        /// </summary>
        /// <param name="attributeModel">Attribute for Create</param>
        /// <returns>Generated Sql</returns>
        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            // The enum is stored as the zero-based index of its element, and -1 means unset.
            return string.Format(" [{0}] int not null default(-1)", attributeModel.SqlName);
        }

        /// <summary>
        /// Generates output string for addition Sql
        /// </summary>
        /// <param name="schemaInfo">SchemaInfo attribute is being added to</param>
        /// <param name="attributeModel">Attribute for Add</param>
        /// <returns>Generated Sql</returns>
        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attributeModel)
        {
            return string.Format("alter table [{0}] add [{1}] int not null default(-1)", schemaInfo.SqlName, attributeModel.SqlName);
        }

        /// <summary>
        /// Generates <see cref="SqlParameter">SqlParameter</see> value for Enum attributes.
        /// </summary>
        /// <param name="attribute">Attribute to use as base</param>
        /// <returns><see cref="SqlParameter">SqlParameter</see> value</returns>
        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            var lValue = -1;
            var stringValue = attribute.Value as string;

            // String values are matched by position in the semicolon-separated elements list,
            // trimmed and without regard to case. For example, with "Red; Green", the value
            // "green" becomes 1. A value that matches nothing stays -1.
            if (stringValue != null && attribute.Model.SqlClass.Attributes.ContainsKey ("elements"))
            {
                // dig out the enum elements
                var elements = (attribute.Model.SqlClass.Attributes ["elements"] as string).Split (';');

                // find the correct value
                for (var count = 0; count < elements.Length; count++)
                {
                    // compare value to enum elements
                    if (string.Compare (elements [count].Trim (), stringValue, true) == 0)
                    {
                        // found our element, so convert value to its index
                        lValue = count;
                        break;
                    }
                }
            }
            else if (attribute.Value is int)
            {
                // An int value is passed through as an index without checking it against the
                // element count.
                lValue = (int)attribute.Value ;
            }

            // generate an sql parameter out of it for inserting into our sql table
            var sqlParameter = new SqlParameter(string.Format("@{0}", attribute.Model.SqlName), System.Data.SqlDbType.Int);
            sqlParameter.Value = lValue;

            return sqlParameter;
        }

        /// <summary>
        /// Generates data-driven value from given sqlObject
        /// </summary>
        /// <param name="sqlObject">sqlObject to convert</param>
        /// <returns>data-driven value converted from sqlObject</returns>
        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            return sqlObject is int ? (int)sqlObject : -1;
        }

        /// <summary>
        /// Generates a data-driven value for given SQL default value string
        /// </summary>
        /// <param name="defaultValue">Default value from SQL</param>
        /// <returns>data-driven value</returns>
        public override object ToDefaultValue(string defaultValue)
        {
            // The default is always index 0, whatever the SQL default text says.
            return 0;
        }
    }
}
