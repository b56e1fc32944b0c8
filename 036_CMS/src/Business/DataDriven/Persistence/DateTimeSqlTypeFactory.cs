/*
 * Stores a DateTime attribute as a decimal number with scale 0 instead of a SQL date type.
 * DateTimeUtil.ToDecimal converts on write and DateTimeUtil.ToDateTime on read, with the result
 * passed through AsKind as Utc. The precision is the model's SqlSize, or 18 when that is empty,
 * and the same rule drives the column definitions and the parameter.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using CMS.Business.Util;
using System.Collections.Concurrent;

namespace CMS.Business.DataDriven.Persistence
{
    /// <summary>
    /// Summary description for DateTimeSQLTypeFactory.
    /// </summary>
    public class DateTimeSqlTypeFactory : ASqlTypeFactoryEx
    {
        public DateTimeSqlTypeFactory()
        {
        }

        #region ISqlType Members

        /// <summary>
        /// For example, an empty SqlSize gives " [Col] decimal (18, 0) not null default(0)".
        /// SqlSize "20" gives decimal (20, 0).
        /// </summary>
        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append(" [")
                .Append(attributeModel.SqlName)
                .Append("] decimal (")
                .Append(String.IsNullOrEmpty(attributeModel.SqlSize) ? "18" : attributeModel.SqlSize)
                .Append(", 0) not null default(0)");
            return buffer.ToString();
        }

        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attributeModel)
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append("alter table [")
                .Append(schemaInfo.SqlName)
                .Append("] add [")
                .Append(attributeModel.SqlName)
                .Append("] decimal (")
                .Append(String.IsNullOrEmpty(attributeModel.SqlSize) ? "18" : attributeModel.SqlSize)
                .Append(", 0) not null default(0)");

            return buffer.ToString();
        }

        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            //SqlParameter, SqlDbType
            SqlParameter param = new SqlParameter("@" + attribute.Model.SqlName, System.Data.SqlDbType.Decimal);
            // Convert.ToByte throws a FormatException for a non-numeric SqlSize and an
            // OverflowException above 255, so the size must be a number that fits in a byte.
            param.Precision = String.IsNullOrEmpty(attribute.Model.SqlSize) ? Convert.ToByte("18") : Convert.ToByte(attribute.Model.SqlSize);
            param.Scale = 0;

            // Any DateTime is converted, with no check against INVALID_DATE. Nulls and other types
            // are stored as 0, the same value as the column default.
            if (attribute.Value is DateTime)
            {
                param.Value = DateTimeUtil.ToDecimal((DateTime)attribute.Value);
            }
            else
            {
                param.Value = 0;
            }

            return param;
        }

        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            // Expects a decimal from the reader. DBNull or any other type is logged and read as
            // MIN_VALUE.
            if (!(sqlObject is decimal))
            {
                CMSLogger.Logger.ErrorFormat("{0} is not a Decimal", sqlObject);
                return DateTimeUtil.MIN_VALUE;
            }

            //always return Utc values - flag is for date conversions before display.
            return DateTimeUtil.AsKind(DateTimeUtil.ToDateTime((decimal)sqlObject), DateTimeKind.Utc);
        }

        public override object ToDefaultValue(string defaultValue)
        {
            // An unparsable default yields DateTimeUtil.INVALID_DATE, not the MIN_VALUE that the
            // other date factories return. TryParse resets def on failure, so the explicit else
            // branch supplies it.
            DateTime def = DateTimeUtil.INVALID_DATE;
            if (DateTime.TryParse(defaultValue, out def))
                return def;
            else
                return DateTimeUtil.INVALID_DATE;
        }


        #endregion ISqlType Members
    }
}
