/*
 * Maps an attribute to a SQL Server timestamp (rowversion) column. The server sets that column
 * itself on each write, so the factory passes byte arrays through and only guards their type. An
 * attribute that holds no byte array is sent as an empty array.
 */
using System.Data.SqlClient;
using System.Text;
using CMS.Business.Util;
using System.Collections.Concurrent;

namespace CMS.Business.DataDriven.Persistence
{
    /// <summary>
    /// Summary description for TimestampSQLTypeFactory.
    /// </summary>
    public class TimestampSqlTypeFactory : ASqlTypeFactoryEx
    {
        public TimestampSqlTypeFactory()
        {
        }

        #region ISqlType Members

        /// <summary>
        /// No NOT NULL or default is given; the server fills timestamp columns on every insert and
        /// update.
        /// </summary>
        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append(" [")
                .Append(attributeModel.SqlName)
                .Append("] timestamp ");
            return buffer.ToString();
        }

        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attributeModel)
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append("alter table [")
                .Append(schemaInfo.SqlName)
                .Append("] add [")
                .Append(attributeModel.SqlName)
                .Append("] timestamp ");

            return buffer.ToString();
        }

        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {

            //SqlParameter, SqlDbType
            SqlParameter param = new SqlParameter("@" + attribute.Model.SqlName, System.Data.SqlDbType.Timestamp);
            // Null or any non-array value becomes a zero-length array rather than a null
            // parameter.
            if (!(attribute.Value is byte[]))
            {
                param.Value = new byte[0];
            }
            else
            {
                param.Value = attribute.Value;
            }
            return param;
        }

        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            // The check only logs. The value is still cast, so null comes back as null and any
            // other non-array type throws InvalidCastException.
            if (!(sqlObject is byte[]))
            {
                CMSLogger.Logger.ErrorFormat("{0} is not a byte array", sqlObject);
            }
            return (byte[])sqlObject;
        }

        #endregion ISqlType Members
    }
}
