using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Text;
using System;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Persistence
{
	/// <summary>
	/// Helper for Long fields
	/// </summary>
	public class LongSqlTypeFactory : ASqlTypeFactoryEx
	{
        public LongSqlTypeFactory()
        {
        }

        /// <summary>
        /// Generates output string for Create Sql
        /// </summary>
        /// <param name="attributeModel">Attribute for Create</param>
        /// <returns>Generated Sql</returns>
        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            var stringBuilder = new StringBuilder();

            stringBuilder.Append("[");
            stringBuilder.Append(attributeModel.SqlName);
            stringBuilder.Append("]");
            // The double brackets around -1 follow the form in which SQL Server reports column
            // defaults.
            stringBuilder.Append(" [bigint] NOT NULL DEFAULT ((-1))");

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Generates output string for addition Sql
        /// </summary>
        /// <param name="schemaInfo">SchemaInfo attribute is being added to</param>
        /// <param name="attributeModel">Attribute for Add</param>
        /// <returns>Generated Sql</returns>
        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attributeModel)
        {
            var stringBuilder = new StringBuilder();

            stringBuilder.Append("alter table [");
            stringBuilder.Append(schemaInfo.SqlName);
            stringBuilder.Append("] add [");
            stringBuilder.Append(attributeModel.SqlName);
            stringBuilder.Append("] [bigint] NOT NULL DEFAULT ((-1))");

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Generates <see cref="SqlParameter" /> value for Long attributes.
        /// </summary>
        /// <param name="attribute">Attribute to use as base</param>
        /// <returns><see cref="SqlParameter">SqlParameter</see> value</returns>
        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            var parameter = new SqlParameter("@" + attribute.Model.SqlName, System.Data.SqlDbType.BigInt);

            if (attribute.Value == null)
            {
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
            if (!(sqlObject is long))
            {
                // The error is logged, but the cast below still throws for any non-long value,
                // including DBNull.
                CMSLogger.Logger.ErrorFormat("{0} is not a Long", sqlObject);
            }

            return (long)sqlObject;
        }

        /// <summary>
        /// Generates a data-driven value for given SQL default value string
        /// </summary>
        /// <param name="defaultValue">Default value from SQL</param>
        /// <returns>data-driven value</returns>
        public override object ToDefaultValue(string defaultValue)
        {
            long value = -1;
            return long.TryParse(defaultValue, out value) ? value : -1;
        }
    }
}
