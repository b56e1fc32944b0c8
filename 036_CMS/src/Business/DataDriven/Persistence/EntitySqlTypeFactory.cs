/*
 * Stores a reference to another data-driven record as "modelId:id" text in an NVarChar(200) column
 * and resolves it again on load. ToSqlParameter builds the pair from either an entity descriptor
 * or a loaded IDataDrivenInfo. FromSqlObject splits the text at its last colon, gets the model
 * from DDMdlCache, and queries DataDrivenEntityPersistence by ID, passing the caller's existing
 * dictionary through.
 */
using CMS.Business.DataDriven;
using CMS.Business.Person;
using CMS.Business.Util;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;

namespace CMS.Business.DataDriven.Persistence
{
    public class EntitySqlTypeFactory : ASqlTypeFactoryEx
    {

        public EntitySqlTypeFactory() {}

        #region ITypeFactory - One way operations
        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            return string.Format(" [{0}] [NVarChar](200) not null default('')", attributeModel.SqlName);
        }

        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attributeModel)
        {
            return string.Format("alter table [{0}] add [{1}] [NVarChar] (200) not null default('')", schemaInfo.SqlName, attributeModel.SqlName);
        }

        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            try
            {
                // The 200-character size matches the column width declared in ToCreateString and
                // ToUpdateString.
                SqlParameter param = new SqlParameter(string.Format("@{0}", attribute.Model.SqlName), SqlDbType.NVarChar, 200);

                if (attribute.Value == null)
                {
                    param.Value = string.Empty;
                }
                else
                {
                    // Descriptors are checked first, so a value that implements both interfaces is
                    // written from ModelId and ID. A model id M with ID 42 gives "M:42".
                    if(attribute.Value is IDataDrivenEntityInfoDescriptor) 
                    {
                        var descriptor = attribute.Value as IDataDrivenEntityInfoDescriptor;
                        param.Value = string.Format("{0}:{1}", descriptor.ModelId, descriptor.ID);
                    }
                    else if(attribute.Value is IDataDrivenInfo) 
                    {
                        var ddInfo = attribute.Value as IDataDrivenInfo;
                        param.Value = string.Format("{0}:{1}", ddInfo.Model.ID, ddInfo.ID);
                    }
                    else
                    {
                        param.Value = string.Empty;
                    }
                }
                return param;
            }
            catch(Exception ex)
            {
                // Logs the attribute name and message, then rethrows so the caller still sees the
                // failure.
                CMSLogger.Logger.ErrorFormat("Problem creating string sqlparameter for {0}:{1}", attribute.Model.Name, ex.Message);
                throw;
            }
        }

        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            if (!(sqlObject is string))
            {
                CMSLogger.Logger.ErrorFormat("{0} is not a string", sqlObject);
            }

            var tmp = sqlObject as string;
            if(String.IsNullOrEmpty(tmp))
            {
                return null;
            }

            // Splitting at the last colon keeps any earlier colon in the model part, so "A:B:42"
            // gives model "A:B" and id 42.
            var idx = tmp.LastIndexOf(':');
            if (idx == -1)
            {
                return null;
            }

            var modelId = tmp.Substring(0, idx);
            // Convert.ToInt32 throws when the text after the colon is not a whole number.
            var id = Convert.ToInt32(tmp.Substring(idx + 1, tmp.Length - (idx + 1)));

            var ddListOfInfo = DataDrivenEntityPersistence.Instance.FindAll(
                DDMdlCache.Instance.GetModel(modelId)
                , new System.Collections.Generic.List<DDQueryParameter>() { 
                    new DDQueryParameter(EntityAttributeRoles.ID, id, " AND ", " = ")
                }
                , existing
                );

            // Anything other than exactly one match, whether none or several, yields null.
            if (ddListOfInfo != null && ddListOfInfo.Count == 1)
            {
                return ddListOfInfo[0];
            }
            return null;
        }

        #endregion
    }
}
