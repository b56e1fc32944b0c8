using System;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Text;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Persistence
{
    /// <summary>
    /// Helper for PrimaryKey fields
    /// This is the unique identifier for the class.
    /// 
    /// These fields are mandatory for every data-driven object
    /// </summary>
    public class PrimaryKeySqlTypeFactory : ASqlTypeFactoryEx
    {
        public PrimaryKeySqlTypeFactory()
        {
        }

        /// <summary>
        /// Generates output string for Create Sql
        /// </summary>
        /// <param name="attributeModel">Attribute for Create</param>
        /// <returns>Generated Sql</returns>
        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            // This is the key column, and it defaults to -1 when no value is supplied.
            var stringBuilder = new StringBuilder();

            stringBuilder.Append(" [");
            stringBuilder.Append(attributeModel.SqlName);
            stringBuilder.Append("] int primary key not null default(-1)");

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Generates output string for replacement Sql
        /// </summary>
        /// <param name="schemaInfo">SchemaInfo attribute is being added to</param>
        /// <param name="attribute">Attribute for Replace</param>
        /// <returns>Generated Sql</returns>
        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attribute)
        {
            // No alter statement is produced for a key column, so an existing table never gets a
            // key column added later.
            return string.Empty;
        }

        /// <summary>
        /// Generates <see cref="SqlParameter" /> value for PrimaryKey attributes.
        /// </summary>
        /// <param name="attribute">Attribute to use as base</param>
        /// <returns><see cref="SqlParameter">SqlParameter</see> value</returns>
        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            var parameter = new SqlParameter("@" + attribute.Model.SqlName, System.Data.SqlDbType.Int);

            if (attribute.Value == null)
            {
                // A null value is sent as -1, the same value as the column default.
                parameter.Value = -1;
            }
            else
            {
                parameter.Value = attribute.Value;
            }

            return parameter;
        }

        /// <summary>
        /// Generates data-driven value from given sqlObject
        /// </summary>
        /// <param name="sqlObject">sqlObject to convert</param>
        /// <returns>data-driven value converted from sqlObject</returns>
        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            // The error is logged, but the cast below still throws for any non-int value,
            // including DBNull.
            if (!(sqlObject is int))
            {
                CMSLogger.Logger.ErrorFormat("{0} is not an Int", sqlObject);
            }

            return (int)sqlObject;
        }

        /// <summary>
        /// Generates a data-driven value for given SQL default value string
        /// </summary>
        /// <param name="defaultValue">Default value from SQL</param>
        /// <returns>data-driven value</returns>
        public override object ToDefaultValue(string defaultValue)
        {
            // Any default text from SQL is ignored, and the invalid id is always used.
            return InfoBase.INVALID_ID;
        }
    }
}
