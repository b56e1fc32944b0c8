using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CMS.Business.Util;
using CMS.Cache;

namespace CMS.Business.DataDriven.Persistence
{
    /// <summary>
    /// SQL type of one-to-many attributes. The parent's column holds the id of its collection
    /// (the fkid of the collection's rows in dd_manytomany); the rows are stored when the parent
    /// is, and read back by that id.
    /// </summary>
    public class OneToManySqlTypeFactory : ASqlTypeFactoryEx, IOneToManySqlTypeFactory
    {
        /// <summary>
        /// Rows just added to a collection by id (with the user and the row), which the store of
        /// their parent must not take for orphans.
        /// </summary>
        public static ConcurrentDictionary<int, List<object>> NOT_ORPHANS = new ConcurrentDictionary<int, List<object>>();

        /// <summary>
        /// The most rows read in one query.
        /// </summary>
        private const int CHUNK = 2000;

        private DataDrivenOneToManyPersistence persistence;

        private DataDrivenOneToManyPersistence Persistence
        {
            get
            {
                if (persistence == null)
                {
                    persistence = new DataDrivenOneToManyPersistence();
                }
                return persistence;
            }
        }

        public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
        {
            return string.Format(" [{0}] int not null default(-1)", attributeModel.SqlName);
        }

        public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attributeModel)
        {
            return string.Format("alter table [{0}] add [{1}] int not null default(-1)", schemaInfo.SqlName, attributeModel.SqlName);
        }

        /// <summary>
        /// The collection's id, as it stands; the rows are stored by the other overload.
        /// </summary>
        public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
        {
            SqlParameter parameter = new SqlParameter("@" + attribute.Model.SqlName, SqlDbType.Int);
            OneToManyCollection collection = attribute.Value as OneToManyCollection;
            parameter.Value = collection == null ? InfoBase.INVALID_ID : collection.FKId;
            return parameter;
        }

        /// <summary>
        /// Stores the collection of a parent being stored: a new collection gets an id, new rows
        /// are created and changed ones updated, each linked to the collection, and the rows that
        /// left the collection are taken out of it. The parameter holds the collection's id.
        /// </summary>
        public SqlParameter ToSqlParameter(string model, IDataDrivenInfo parentInfo, IDataDrivenAttribute attribute)
        {
            OneToManyCollection collection = attribute.Value as OneToManyCollection;
            if (collection == null)
            {
                return ToSqlParameter(attribute);
            }

            if (collection.FKId == InfoBase.INVALID_ID)
            {
                collection.FKId = UidGenerater.Instance.GetUid();
            }

            IDataDrivenModel childModel = DDMdlCache.Instance.GetModel(model);
            List<int> kept = new List<int>();
            for (int i = 0; i < collection.Count; i++)
            {
                IDataDrivenOneToManyInfo child = collection[i];
                child.FKID = collection.FKId;
                if (child.ID == InfoBase.INVALID_ID)
                {
                    Persistence.Create(childModel, ref child, parentInfo.ModelId, attribute.Model.Name);
                }
                else if (EntityUtil.HasDirtyAttribute(child))
                {
                    Persistence.Update(childModel, ref child, parentInfo.ModelId, attribute.Model.Name);
                }
                else
                {
                    Persistence.UpdateLink(childModel, child, parentInfo.ModelId, attribute.Model.Name);
                }
                collection[i] = child;
                kept.Add(child.ID);
            }

            List<int> orphans = Persistence.PrimaryKeysFromFkId(collection.FKId).FindAll(id => !kept.Contains(id) && !NOT_ORPHANS.ContainsKey(id));
            if (orphans.Count > 0)
            {
                Persistence.Delete(childModel, collection.FKId, ref orphans, false);
            }
            foreach (int id in kept)
            {
                List<object> entry;
                NOT_ORPHANS.TryRemove(id, out entry);
            }

            return ToSqlParameter(attribute);
        }

        /// <summary>
        /// A value read alone carries no rows: the collection it names, empty.
        /// </summary>
        public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
        {
            return new OneToManyCollection(sqlObject is int ? (int)sqlObject : InfoBase.INVALID_ID);
        }

        /// <summary>
        /// The collection fkId with its rows, read in chunks of at most 2000.
        /// </summary>
        public OneToManyCollection FromSqlObject(string model, ConcurrentDictionary<int, IInfo> existing, int fkId)
        {
            OneToManyCollection collection = new OneToManyCollection(fkId);
            if (fkId == InfoBase.INVALID_ID)
            {
                return collection;
            }

            IDataDrivenModel childModel = DDMdlCache.Instance.GetModel(model);
            List<int> ids = PrimaryKeysFromFkId(model, fkId);
            for (int start = 0; start < ids.Count; start += CHUNK)
            {
                List<DDQueryParameter> parameters = new List<DDQueryParameter>();
                foreach (int id in ids.GetRange(start, Math.Min(CHUNK, ids.Count - start)))
                {
                    parameters.Add(new DDQueryParameter(KnownEntityAttributeProperties.ID, id, " OR ", " = "));
                }
                foreach (IDataDrivenOneToManyInfo info in DataDrivenEntityPersistence.Instance.FindAll<IDataDrivenOneToManyInfo>(childModel, parameters, null, null, existing, false))
                {
                    collection.Add(info);
                }
            }
            return collection;
        }

        public List<int> PrimaryKeysFromFkId(string model, int fkId)
        {
            return Persistence.PrimaryKeysFromFkId(fkId);
        }

        public override object ToDefaultValue(string defaultValue)
        {
            return new OneToManyCollection(InfoBase.INVALID_ID);
        }
    }
}
