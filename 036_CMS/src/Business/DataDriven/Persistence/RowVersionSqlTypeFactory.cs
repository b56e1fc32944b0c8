/*
 * Keeps a bigint version stamp for each record. Every ToSqlParameter call replaces the attribute's
 * value with the current DateTime.Now.Ticks and writes that, so each save stamps a fresh value.
 * FromSqlObject unboxes the stored long, and ToDefaultValue parses a configured default.
 */
using CMS.Business.Util;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace CMS.Business.DataDriven.Persistence
{
    public class RowVersionSqlTypeFactory : ASqlTypeFactoryEx
    {
        #region ITypeFactory - One way operations

        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            // Only logged. The cast below still throws for anything that is not a boxed long,
            // DBNull included.
            if (!(sqlObject is long))
            {
                CMSLogger.Logger.ErrorFormat("{0} is not a Long", sqlObject);
            }

            return (long)sqlObject;
        }

        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            var buffer = new StringBuilder();
            buffer.Append("[");
            buffer.Append(attributeModel.SqlName);
            buffer.Append("]");
            // The column defaults to -1, which differs from the 0 that ToDefaultValue returns for
            // an unparsable default.
            buffer.Append(" bigint not null default(-1)");

            return buffer.ToString();
        }

        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            var param = new SqlParameter("@" + attribute.Model.SqlName, SqlDbType.BigInt);
            // The chained assignment also updates the in-memory attribute, so after a save it
            // holds the same stamp as the row.
            param.Value = attribute.Value = DateTime.Now.Ticks;
            return param;
        }

        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attribute)
        {
            var buffer = new StringBuilder();
            buffer.Append("alter table [");
            buffer.Append(schemaInfo.SqlName); // Table Name
            buffer.Append("] add [");
            buffer.Append(attribute.SqlName);
            buffer.Append("] bigint not null default(-1)");

            return buffer.ToString();
        }

        public override object ToDefaultValue(string defaultValue)
        {
            var tmp = 0L;
            // Null, empty or non-numeric text gives 0L, and "12" gives 12L.
            return Int64.TryParse(defaultValue, out tmp) ? tmp : 0L;
        }

        #endregion
    }
}
