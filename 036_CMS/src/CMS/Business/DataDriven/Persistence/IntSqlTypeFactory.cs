using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Persistence
{
	/// <summary>
	/// Helper for Int fields
	/// </summary>
	public class IntSqlTypeFactory : ASqlTypeFactoryEx
    {
		public IntSqlTypeFactory()
		{
		}

        /// <summary>
        /// Generates output string for Create Sql
        /// </summary>
        /// <param name="attributeModel">Attribute for Create</param>
        /// <returns>Generated Sql</returns>
        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            // The int column is created as non-null with a default of -1, and a null value in
            // ToSqlParameter maps to that same -1.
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
        /// Generates <see cref="SqlParameter" /> value for Int attributes.
        /// </summary>
        /// <param name="attribute">Attribute to use as base</param>
        /// <returns><see cref="SqlParameter">SqlParameter</see> value</returns>
        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            var parameter = new SqlParameter("@" + attribute.Model.SqlName, System.Data.SqlDbType.Int);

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
            // Any value that is not an int, DBNull included, reads back as -1.
            return sqlObject is int ? (int)sqlObject : -1;
        }

        /// <summary>
        /// Generates a data-driven value for given SQL default value string
        /// </summary>
        /// <param name="defaultValue">Default value from SQL</param>
        /// <returns>data-driven value</returns>
        public override object ToDefaultValue(string defaultValue)
        {
            var value = InfoBase.INVALID_ID;
            // A default that fails to parse falls back to the invalid id. For example, "abc" gives
            // the invalid id, while "5" gives 5.
            return int.TryParse(defaultValue, out value) ? value : InfoBase.INVALID_ID;
        }
    }
}
