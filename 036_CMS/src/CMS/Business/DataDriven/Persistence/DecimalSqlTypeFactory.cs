using System;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Persistence
{
    /// <summary>
    /// Helper for Decimal fields
    /// </summary>
    public class DecimalSqlTypeFactory : ASqlTypeFactoryEx
    {
        public DecimalSqlTypeFactory()
        {
        }

        /// <summary>
        /// Generates output string for Create Sql
        /// </summary>
        /// <param name="attributeModel">Attribute for Create</param>
        /// <returns>Generated Sql</returns>
        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            // SqlSize is written as "precision.scale". For example, "12.2" gives decimal(12, 2),
            // and "10" gives decimal(10, 0). A null SqlSize throws.
            var scaleParts = attributeModel.SqlSize.Split('.');
            var precision = string.IsNullOrWhiteSpace(scaleParts[0]) ? "12" : scaleParts[0];
            var scale = scaleParts.Length == 2 ? (string.IsNullOrWhiteSpace(scaleParts[1]) ? "2" : scaleParts[1]) : "0";

            return string.Format(" [{0}] decimal ({1}, {2}) not null default(0)", attributeModel.SqlName, precision, scale);
        }

        /// <summary>
        /// Generates output string for addition Sql
        /// </summary>
        /// <param name="schemaInfo">SchemaInfo attribute is being added to</param>
        /// <param name="attributeModel">Attribute for Add</param>
        /// <returns>Generated Sql</returns>
        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attributeModel)
        {
            var scaleParts = attributeModel.SqlSize.Split('.');
            var precision = string.IsNullOrWhiteSpace(scaleParts[0]) ? "12" : scaleParts[0];
            var scale = scaleParts.Length == 2 ? (string.IsNullOrWhiteSpace(scaleParts[1]) ? "2" : scaleParts[1]) : "0";

            return string.Format("alter table [{0}] add [{1}] decimal ({2}, {3}) not null default(0)", schemaInfo.SqlName, attributeModel.SqlName, precision, scale);
        }

        /// <summary>
        /// Generates <see cref="SqlParameter" /> value for Decimal attributes.
        /// </summary>
        /// <param name="attribute">Attribute to use as base</param>
        /// <returns><see cref="SqlParameter">SqlParameter</see> value</returns>
        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            var parameter = new SqlParameter("@" + attribute.Model.SqlName, System.Data.SqlDbType.Decimal);
            var scaleParts = attribute.Model.SqlSize.Split('.');

            // Blank parts fall back to a precision of 12 and a scale of 2. Precision and scale
            // must fit in a byte.
            parameter.Precision = Convert.ToByte((string.IsNullOrWhiteSpace(scaleParts[0]) ? "12" : scaleParts[0]));
            parameter.Scale = scaleParts.Length == 2 ? Convert.ToByte((string.IsNullOrWhiteSpace(scaleParts[1]) ? "2" : scaleParts[1])) : Convert.ToByte(0);
            parameter.Value = ToValue(attribute.Value);

            return parameter;
        }

        /// <summary>
        /// Generates data-driven value from given sqlObject
        /// </summary>
        /// <param name="sqlObject">sqlObject to convert</param>
        /// <returns>data-driven value converted from sqlObject</returns>
        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            if (!(sqlObject is decimal))
            { 
                CMSLogger.Logger.ErrorFormat("{0} is not a Decimal", sqlObject);
            }

            // The error is logged, but the cast below still throws for any non-decimal value,
            // including DBNull.
            return (decimal)sqlObject;
        }

        /// <summary>
        /// Generates a data-driven value for given SQL default value string
        /// </summary>
        /// <param name="defaultValue">Default value from SQL</param>
        /// <returns>data-driven value</returns>
        public override object ToDefaultValue(string defaultValue)
        {
            decimal decimalValue = 0;
            return decimal.TryParse(defaultValue, out decimalValue) ? decimalValue : decimal.Zero;
        }

        private object ToValue(object attributeValue)
        {
            if (attributeValue == null)
              return decimal.Zero;

            // A string that fails to parse is stored as 0. Values that are not strings pass
            // through unconverted for SqlClient to handle.
            if (attributeValue is string)
            {
                decimal doubleValue = 0;
                if (decimal.TryParse(attributeValue.ToString(), out doubleValue))
                {
                    return doubleValue;
                }
                else
                {
                    return decimal.Zero;
                }
            }
            else
            {
                return attributeValue;
            }
        }

    }
}
