/*
 * Stores a model attribute as a BIGINT (bigint) set to the local clock's current tick count each
 * time a parameter is built, whatever value the attribute held before.
 */
using System;
using System.Data.SqlClient;
using CMS.Business.Util;
using System.Collections.Concurrent;

namespace CMS.Business.DataDriven.Persistence
{
    public class AutoIncrementTimestampSqlTypeFactory : LongSqlTypeFactory
    {
        public AutoIncrementTimestampSqlTypeFactory()
        {
        }

        #region ISqlType Members

        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            //SqlParameter, SqlDbType
            SqlParameter param = new SqlParameter("@" + attribute.Model.SqlName, System.Data.SqlDbType.BigInt);
            // The same tick value goes onto the attribute and the parameter, so after the save the
            // in-memory object holds exactly what was written.
            param.Value = attribute.Value = DateTime.Now.Ticks;
            return param;
        }

        #endregion ISqlType Members
    }
}
