using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Text;
using System;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Persistence
{
	/// <summary>
	/// Helper for SmallInt fields - do not allow for nulls
	/// </summary>
	public class SmallIntSqlTypeFactory : ASqlTypeFactoryEx
	{
        public SmallIntSqlTypeFactory()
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

            stringBuilder.Append(" [");
            stringBuilder.Append(attributeModel.SqlName);
            // A null value is stored as -1, like the other integer types.
            stringBuilder.Append("] smallint not null default(-1)");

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
            var stringbuilder = new StringBuilder();

            stringbuilder.Append("alter table [");
            stringbuilder.Append(schemaInfo.SqlName);
            stringbuilder.Append("] add [");
            stringbuilder.Append(attributeModel.SqlName);
            stringbuilder.Append("] smallint not null default(-1)");

            return stringbuilder.ToString();
        }

        /// <summary>
        /// Generates <see cref="SqlParameter" /> value for SmallInt attributes.
        /// </summary>
        /// <param name="attribute">Attribute to use as base</param>
        /// <returns><see cref="SqlParameter">SqlParameter</see> value</returns>
        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            var parameter = new SqlParameter("@" + attribute.Model.SqlName, System.Data.SqlDbType.SmallInt);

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
            // The error is logged, but the cast below still throws for any non-short value,
            // including DBNull.
            if (!(sqlObject is short))
            {
                CMSLogger.Logger.ErrorFormat("{0} is not a Short", sqlObject);
            }

            return (short)sqlObject;
        }

        /// <summary>
        /// Generates a data-driven value for given SQL default value string
        /// </summary>
        /// <param name="defaultValue">Default value from SQL</param>
        /// <returns>data-driven value</returns>
        public override object ToDefaultValue(string defaultValue)
        {
            short value = -1;
            // Parsing uses the short range, so text such as "40000" falls back to -1.
            return short.TryParse(defaultValue, out value) ? value : -1;
        }
    }
}
