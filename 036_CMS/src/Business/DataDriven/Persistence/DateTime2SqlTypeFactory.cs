/*
 * Maps a DateTime attribute to a datetime column. Anything that is not a usable DateTime is turned
 * into DateTimeUtil.MIN_VALUE when writing, when reading and when parsing a default. Values read
 * back pass through DateTimeUtil.AsKind with Utc.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using CMS.Business.Util;
using System.Collections.Concurrent;

namespace CMS.Business.DataDriven.Persistence
{
    /// <summary>
    /// Summary description for DateTime2SQLTypeFactory.
    /// </summary>
    public class DateTime2SqlTypeFactory : ASqlTypeFactoryEx
    {
        public DateTime2SqlTypeFactory()
        {
        }

        #region ISqlType Members

        /// <summary>
        /// No default is declared here, unlike ToUpdateString, so every insert must supply the
        /// value; ToSqlParameter always does.
        /// </summary>
        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append(" [")
                .Append(attributeModel.SqlName)
                .Append("] datetime ")

                .Append(" not null ");
            return buffer.ToString();
        }

        /// <summary>
        /// The default fills rows that already exist when the column is added to a table.
        /// </summary>
        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attributeModel)
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append("alter table [")
                .Append(schemaInfo.SqlName)
                .Append("] add [")
                .Append(attributeModel.SqlName)
                .Append("] datetime ")
                .Append(" not null")
                .Append(" default ('01-01-1900')");

            return buffer.ToString();
        }

        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            //SqlParameter, SqlDbType
            SqlParameter param = new SqlParameter("@" + attribute.Model.SqlName, System.Data.SqlDbType.DateTime);

            // Nulls, non-DateTime values and DateTimeUtil.INVALID_DATE are all sent as MIN_VALUE,
            // so the NOT NULL column never receives NULL.
            if (!(attribute.Value is DateTime) || (DateTime)attribute.Value == DateTimeUtil.INVALID_DATE)
            {
                param.Value = DateTimeUtil.MIN_VALUE;
                return param;
            }

            param.Value = attribute.Value;
            return param;
        }

        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            // DBNull or any other type is logged and read as MIN_VALUE instead of throwing.
            if (!(sqlObject is DateTime))
            {
                CMSLogger.Logger.ErrorFormat("{0} is not a DateTime", sqlObject);
                return DateTimeUtil.MIN_VALUE;
            }

            //always return Utc values - flag is for date conversions before display.
            return DateTimeUtil.AsKind((DateTime)sqlObject, DateTimeKind.Utc);
        }

        public override object ToDefaultValue(string defaultValue)
        {
            DateTime def = DateTimeUtil.MIN_VALUE;
            // TryParse overwrites def with default(DateTime) when it fails, so the initial value
            // is not kept. The explicit else branch is what yields MIN_VALUE.
            if (DateTime.TryParse(defaultValue, out def))
                return def;
            else
                return DateTimeUtil.MIN_VALUE;
        }


        #endregion ISqlType Members
    }
}
