/*
 * Maps a DateTime attribute to a smalldatetime column. It accepts either a DateTime or a parsable
 * string, converts local times to UTC through DateTimeUtil, and clamps the result into the range
 * between DateTimeUtil.MIN_VALUE and SQL_SERVER_SMALLDATETIME_MAX_VALUE before it is sent. Reads
 * mark the stored value as UTC, and anything that is not a DateTime comes back as MIN_VALUE.
 */
using System;
using System.Data.SqlClient;
using CMS.Business.Util;
using System.Collections.Concurrent;

namespace CMS.Business.DataDriven.Persistence
{
	/// <summary>
    /// Summary description for SmallDateTimeSQLTypeFactory.
	/// </summary>
    public class SmallDateTimeSqlTypeFactory : ASqlTypeFactoryEx
	{
        public SmallDateTimeSqlTypeFactory()
		{
		}

		#region ISqlType Members

		public override string ToCreateString(IDataDrivenAttributeModel attributeModel) 
		{
            // Create and alter declare the same default, so new tables and existing rows start
            // from the same value.
            return String.Format(" [{0}] smalldatetime not null default ('01-01-1900')", attributeModel.SqlName);            
		}

        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attributeModel)
		{
            return String.Format("alter table [{0}] add [{1}] smalldatetime not null default ('01-01-1900')", schemaInfo.SqlName, attributeModel.SqlName);			
		}

        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
		{			
			//SqlParameter, SqlDbType
            SqlParameter param = new SqlParameter("@" + attribute.Model.SqlName, System.Data.SqlDbType.SmallDateTime);
            // MIN_VALUE stays in place whenever neither branch below sets a value, for example for
            // a null or an unparsable string.
            param.Value = DateTimeUtil.MIN_VALUE;

            DateTime attDt;
            if (!(attribute.Value is DateTime))
            {
                // Value is cast to String, so a non-string, non-DateTime value throws
                // InvalidCastException here. A null passes the cast, and TryParse then returns
                // false.
                if (DateTime.TryParse((String)attribute.Value, out attDt))
                {
                    attDt = DateTimeUtil.AsLocalDt(attDt);
                    // A parsed time is treated as local. It is converted to UTC only when it is
                    // later than MIN_VALUE; otherwise MIN_VALUE is sent.
                    param.Value = attDt > DateTimeUtil.MIN_VALUE ? DateTimeUtil.ToUtcDT(attDt) : DateTimeUtil.MIN_VALUE;
                }
            }
            else
            {
                // Only Local-kind values are converted. Utc and Unspecified values are sent
                // unchanged.
                if (attribute.Value is DateTime dt && dt.Kind == DateTimeKind.Local)
                {
                    param.Value = DateTimeUtil.ToUtcDT(dt);
                }
                else
                {
                    param.Value = attribute.Value;
                }                
            }

            // Every branch above leaves a DateTime in param.Value, so this cast holds. Clamping
            // keeps the value inside what smalldatetime and the date floor accept.
            if ((DateTime)param.Value > DateTimeUtil.SQL_SERVER_SMALLDATETIME_MAX_VALUE)
            {
                param.Value = DateTimeUtil.SQL_SERVER_SMALLDATETIME_MAX_VALUE;
            }
            else if ((DateTime)param.Value < DateTimeUtil.MIN_VALUE)
            {
                param.Value = DateTimeUtil.MIN_VALUE;
            }

			return param;
		}

        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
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
            if (DateTime.TryParse(defaultValue, out def))
                return def;
            else
                return DateTimeUtil.MIN_VALUE;
        }

        #endregion ISqlType Members
    }
}
