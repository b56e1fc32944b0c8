/*
 * Maps a Guid attribute to a uniqueidentifier column whose database default is newsequentialid().
 * ToSqlParameter fills in a fresh Guid when the value is missing or empty and writes it back onto
 * the attribute. FromSqlObject unboxes the stored Guid.
 */
using CMS.Business.DataDriven;
using CMS.Business.Util;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace CMS.Business.DataDriven.Persistence
{
    public class GuidSqlTypeFactory : ASqlTypeFactoryEx
    {
        public GuidSqlTypeFactory() {}

        #region ITypeFactor Abstract Implementation

        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            var createString = new StringBuilder();
            createString.Append("[");
            createString.Append(attributeModel.SqlName);
            createString.Append("]");
            createString.Append(" [uniqueidentifier] NOT NULL DEFAULT newsequentialid()");
            
            return createString.ToString();
        }

        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attributeModel)
        {
            var buffer = new StringBuilder();
            buffer.Append("alter table [");
            buffer.Append(schemaInfo.SqlName); // Table Name
            buffer.Append("] add [");
            buffer.Append(attributeModel.SqlName);
            buffer.Append("] [uniqueidentifier] NOT NULL DEFAULT newsequentialid()");

            return buffer.ToString();
        }

        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            var param = new SqlParameter("@" + attribute.Model.SqlName, SqlDbType.UniqueIdentifier);

            // The value must be null or a boxed Guid. Guid.Empty is treated the same as null.
            if (attribute.Value == null || ((Guid)attribute.Value) == Guid.Empty)
            {
                // Assigning to attribute.Value lets the caller see the generated key after the
                // save, so the in-memory record holds the same Guid as the row.
                attribute.Value = Guid.NewGuid();
            }

            param.Value = attribute.Value;
            return param;
        }

        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            // The mismatch is only logged. The unboxing cast below still throws for any non-Guid,
            // including DBNull.
            if (!(sqlObject is Guid))
            {
                CMSLogger.Logger.ErrorFormat("{0} is not a Guid", sqlObject);
            }

            return (Guid)sqlObject;
        }
        
        public override object ToDefaultValue(string defaultValue)
        {
            // No default Guid is produced here. A new one is assigned when the parameter is built.
            return null;
        }

        #endregion
    }
}
