/*
 * Stores a list of UserRoleInfo as colon-separated role IDs in an NVarChar column whose size comes
 * from the attribute model. SerializeToString joins the IDs for ToSqlParameter. FromSqlObject
 * splits the text and loads each role through UserRoleDataSession, dropping any role that cannot
 * be read.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using CMS.Business.Security.Data;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Data.User;

namespace CMS.Business.DataDriven.Persistence
{
	public class UserRolesSqlTypeFactory : ASqlTypeFactory
	{
        /// <summary>
        /// Separator used both when writing and when reading the role ID list.
        /// </summary>
        private static char COLON = ':';

        /// <summary>
		/// default constructor
		/// </summary>
		public UserRolesSqlTypeFactory() {}

		#region ITypeFactory - One way operations
        
        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            // The column is declared only when SqlSize is set. A null or empty size throws
            // ArgumentException naming the attribute.
            if(attributeModel.SqlSize == null || attributeModel.SqlSize.Length == 0)
            {
                throw new System.ArgumentException("SQL string attribute size must be set for attribute "+attributeModel.Name);
            }
            StringBuilder buffer = new StringBuilder();
            buffer.Append(" [");
            buffer.Append(attributeModel.SqlName);
            buffer.Append("] [NVarChar] (");
            buffer.Append(attributeModel.SqlSize);
            buffer.Append(") not null default('')");

            return buffer.ToString();
        }

        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attributeModel)
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append("alter table [");
            buffer.Append(schemaInfo.SqlName); // Table Name
            buffer.Append("] add ");
            buffer.Append("[");
            buffer.Append(attributeModel.SqlName);
            buffer.Append("] [NVarChar] (");
            buffer.Append(attributeModel.SqlSize);
            buffer.Append(") not null default('')");

            return buffer.ToString();
        }

        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            // Convert.ToInt32 turns SqlSize into the parameter length, so SqlSize must hold a
            // whole number.
            SqlParameter param = new SqlParameter("@" + attribute.Model.SqlName, SqlDbType.NVarChar, Convert.ToInt32(attribute.Model.SqlSize));

            // A null value, or any type other than List<UserRoleInfo>, is written as an empty
            // string, the column default.
            if (attribute.Value == null
                || !(attribute.Value is List<UserRoleInfo>))
            {
                param.Value = string.Empty;
            }
            else
            {
                param.Value = SerializeToString(attribute.Value as List<UserRoleInfo>);
            }
            return param;
        }

        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            // Never returns null. Null, DBNull or empty text gives an empty list.
            List<UserRoleInfo> userRoles = new List<UserRoleInfo>();

            string strSqlObject = sqlObject as string;
            if (string.IsNullOrEmpty(strSqlObject))
            {
                return userRoles;
            }

            // "3:7:12" gives roles 3, 7 and 12. Empty segments from doubled or trailing colons are
            // skipped.
            string[] idStrs =  strSqlObject.Split(COLON);
            foreach (string id in idStrs)
            {
                if (string.IsNullOrEmpty(id)) continue;

                // Each ID is handled on its own. A non-numeric segment or a failing lookup is
                // logged and skipped, and a role that comes back null is dropped, so the list can
                // hold fewer roles than the text names.
                try
                {
                    int myid = Convert.ToInt32(id);
                    UserRoleInfo ud = UserRoleDataSession.Instance.FindByPrimaryKey(myid);
                    if(ud != null)
                    {
                        userRoles.Add(ud);
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
            return userRoles;
        }

        /// <summary>
        /// Joins role IDs with a colon and no trailing separator. Roles with IDs 3 and 7 give
        /// "3:7", and an empty list gives "".
        /// </summary>
        private string SerializeToString(List<UserRoleInfo> userRoles)
        {
            StringBuilder sb = new StringBuilder();
            foreach(UserRoleInfo urinfo in userRoles)
            {
                if (sb.Length > 0)
                {
                    sb.Append(COLON);
                }
                sb.Append(urinfo.ID);
            }

            return sb.ToString();
        }
       
        #endregion
	}

}
