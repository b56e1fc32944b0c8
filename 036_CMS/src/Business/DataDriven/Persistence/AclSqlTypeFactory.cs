/*
 * Maps an attribute holding an AccessControlList to an unbounded NVarChar column. The schema
 * methods produce the column DDL. ToSqlParameter turns the list into text through
 * AclPersistenceHelper, and FromSqlObject and ToDefaultValue use the same helper to turn text back
 * into a list.
 */
using CMS.Business.DataDriven;
using CMS.Business.Security;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;

namespace CMS.Business.DataDriven.Persistence
{
    public class AclSqlTypeFactory : ASqlTypeFactoryEx
    {
        public AclSqlTypeFactory() {}

        #region ITypeFactory Partial Implementation
        
        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            return string.Format("[{0}] [NVarChar](max) not null default('')", attributeModel.SqlName);
        }

        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attributeModel)
        {
            return string.Format("alter table [{0}] add [{1}] [NVarChar](max) not null default('')", schemaInfo.SqlName, attributeModel.SqlName);
        }

        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            // Size -1 makes this an NVarChar(max) parameter, which matches the column that
            // ToCreateString and ToUpdateString declare.
            var param = new SqlParameter(string.Format("@{0}", attribute.Model.SqlName), SqlDbType.NVarChar, -1);
            // Any value that is not an AccessControlList, null included, is written as an empty
            // string, the same as the column default.
            param.Value = attribute.Value is AccessControlList ? AclPersistenceHelper.ToACLString(attribute.Value as AccessControlList) : string.Empty;
            return param;
        }

        
        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            // A non-string value is only logged. The as-cast then passes null on to the helper.
            if (!(sqlObject is string))
            {
                CMSLogger.Logger.ErrorFormat("{0} is not a string", sqlObject);
            }
            return AclPersistenceHelper.ToAccessControlList(sqlObject as string);
        }

        public override object ToDefaultValue(string defaultValue)
        {
            // A null default is turned into an empty string before conversion.
            return AclPersistenceHelper.ToAccessControlList(defaultValue == null ? string.Empty : defaultValue);
        }

        #endregion
    }
}
