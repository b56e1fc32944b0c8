using System;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Text;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Persistence
{
	/// <summary>
	/// Helper for String fields
	/// </summary>
	public class StringSqlTypeFactory : ASqlTypeFactoryEx
	{
		public StringSqlTypeFactory()
		{
		}

        /// <summary>
        /// Generates output string for Create Sql
        /// </summary>
        /// <param name="attributeModel">Attribute for Create</param>
        /// <returns>Generated Sql</returns>
        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            // An empty size is rejected when a table is created. Alter statements and parameters
            // fall back to DEFAULT_SIZE instead.
            if (attributeModel.SqlSize == null || attributeModel.SqlSize.Length == 0)
            {
                throw new ArgumentException("SQL string attribute size must be set for attribute " + attributeModel.Name);
            }

            var stringBuilder = new StringBuilder();

            stringBuilder.Append(" [");
            stringBuilder.Append(attributeModel.SqlName);
            stringBuilder.Append("] nvarchar (");
            stringBuilder.Append(GetUpgradeSize(attributeModel.SqlSize));
            stringBuilder.Append(") not null default('')");

            return stringBuilder.ToString();
        }

        private static readonly string DEFAULT_SIZE = "50";
        private string GetUpgradeSize(string sqlSize)
        {
            if (string.IsNullOrEmpty(sqlSize))
            {
                return DEFAULT_SIZE;
            }

            int size;
            if (int.TryParse(sqlSize, out size))
            {
                // A number above 4000, the nvarchar limit, or -1 becomes MAX. Any text that is not
                // a number passes through unchanged.
                if (size > 4000 || size == -1)
                    return "MAX";
            }

            return sqlSize;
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
            stringBuilder.Append("] add ");
            stringBuilder.Append("[");
            stringBuilder.Append(attributeModel.SqlName);
            stringBuilder.Append("] nvarchar (");
            stringBuilder.Append(GetUpgradeSize(attributeModel.SqlSize));
            stringBuilder.Append(") not null default('')");

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Generates <see cref="SqlParameter" /> value for String attributes.
        /// </summary>
        /// <param name="attribute">Attribute to use as base</param>
        /// <returns><see cref="SqlParameter">SqlParameter</see> value</returns>
        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            try
            {
                int size;
                // MAX becomes a parameter size of -1. For other text that is not a number, TryParse
                // leaves size at 0, so the parameter size becomes 4000. For example, a size of "5000"
                // becomes MAX and then a parameter size of -1.
                var upgradeSize = GetUpgradeSize(attribute.Model.SqlSize);
                if (!int.TryParse(upgradeSize, out size) && string.Equals(upgradeSize, "MAX", StringComparison.OrdinalIgnoreCase))
                    size = -1;

                var parameter = size <= 0 && size != -1 ? new SqlParameter("@" + attribute.Model.SqlName, System.Data.SqlDbType.NVarChar, 4000) : new SqlParameter("@" + attribute.Model.SqlName, System.Data.SqlDbType.NVarChar, size);

                if (attribute.Value == null)
                {
                    // A null value is stored as an empty string, which matches the column's
                    // default.
                    parameter.Value = string.Empty;
                }
                else
                {
                    parameter.Value = attribute.Value;
                }

                return parameter;
            }
            catch(Exception exception)
            {
                CMSLogger.Logger.ErrorFormat("Problem creating string sqlparameter for {0}:{1}", attribute.Model.Name, exception.Message);
                throw;
            }
        }

        /// <summary>
        /// Generates data-driven value from given sqlObject
        /// </summary>
        /// <param name="sqlObject">sqlObject to convert</param>
        /// <returns>data-driven value converted from sqlObject</returns>
        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            if (!(sqlObject is string))
            {
                CMSLogger.Logger.ErrorFormat("{0} is not a String", sqlObject);
            }

            // The error is logged, but the cast still throws for any other reference type or value
            // type. DBNull is not a string, so it fails here as well.
            return (string)sqlObject;
        }

        /// <summary>
        /// Generates a data-driven value for given SQL default value string
        /// </summary>
        /// <param name="defaultValue">Default value from SQL</param>
        /// <returns>data-driven value</returns>
        public override object ToDefaultValue(string defaultValue)
        {
            return defaultValue;
        }
    }
}
