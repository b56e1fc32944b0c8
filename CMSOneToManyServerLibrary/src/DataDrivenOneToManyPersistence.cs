using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CMS.Business.Util;
using CMS.Cache;
using CMS.Data;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Stores the rows of one-to-many models. A row is stored like an entity, in its model's
    /// tables; its place in a parent's collection is a link row in dd_manytomany: the row's id
    /// (pkid), the collection's id (fkid), the row's model name and the parent's model id and
    /// attribute name.
    /// </summary>
    public class DataDrivenOneToManyPersistence : ADataDrivenPersistence
    {
        public static readonly string TABLE_NAME = DataDrivenEntityPersistence.TABLE_NAME;

        public DataDrivenOneToManyPersistence()
        {
            ValidateDatabase();
        }

        protected override List<TableDescriptor> GetTableDescriptors()
        {
            return new List<TableDescriptor>
            {
                new TableDescriptor(TABLE_NAME,
                    "CREATE TABLE [dd_manytomany]([pkid] int not null, [fkid] int not null, [modelname] [NVarChar](250) not null default(''), " +
                    "[parentmodelname] [NVarChar](250) not null default(''), [parentattributename] [NVarChar](250) not null default(''))",
                    new List<TableDescriptor.ColumnDescriptor>())
            };
        }

        /// <summary>
        /// Stores a new row and links it into the collection its FKID names.
        /// </summary>
        public bool Create(IDataDrivenModel model, ref IDataDrivenOneToManyInfo info, string parentModelId, string parentAttribute)
        {
            IDataDrivenInfo created = info;
            if (!DataDrivenEntityPersistence.Instance.Create(model, ref created))
            {
                return false;
            }
            info = (IDataDrivenOneToManyInfo)created;
            return UpdateLink(model, info, parentModelId, parentAttribute);
        }

        /// <summary>
        /// Stores a row that exists and its link; false for a row never stored, which the caller
        /// then creates.
        /// </summary>
        public bool Update(IDataDrivenModel model, ref IDataDrivenOneToManyInfo info, string parentModelId, string parentAttribute)
        {
            if (info.ID == InfoBase.INVALID_ID)
            {
                return false;
            }
            IDataDrivenInfo updated = info;
            if (!DataDrivenEntityPersistence.Instance.Update(model, ref updated))
            {
                return false;
            }
            info = (IDataDrivenOneToManyInfo)updated;
            return UpdateLink(model, info, parentModelId, parentAttribute);
        }

        /// <summary>
        /// Links the row into the collection its FKID names: the link row is written, or its model
        /// and parent names brought up to date.
        /// </summary>
        public bool UpdateLink(IDataDrivenModel model, IDataDrivenOneToManyInfo info, string parentModelId, string parentAttribute)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            using (SqlCommand command = new SqlCommand(
                "UPDATE [dd_manytomany] SET [modelname]=@modelname, [parentmodelname]=@parentmodelname, [parentattributename]=@parentattributename WHERE [pkid]=@pkid AND [fkid]=@fkid; " +
                "IF @@ROWCOUNT = 0 INSERT INTO [dd_manytomany] ([pkid], [fkid], [modelname], [parentmodelname], [parentattributename]) " +
                "VALUES (@pkid, @fkid, @modelname, @parentmodelname, @parentattributename)", connection))
            {
                command.Parameters.Add("@pkid", SqlDbType.Int).Value = info.ID;
                command.Parameters.Add("@fkid", SqlDbType.Int).Value = info.FKID;
                command.Parameters.Add("@modelname", SqlDbType.NVarChar, 250).Value = model.ModelName ?? string.Empty;
                command.Parameters.Add("@parentmodelname", SqlDbType.NVarChar, 250).Value = parentModelId ?? string.Empty;
                command.Parameters.Add("@parentattributename", SqlDbType.NVarChar, 250).Value = parentAttribute ?? string.Empty;
                connection.Open();
                command.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Takes the rows out of the collection fkId. A row is deleted when purge is set or when no
        /// other collection holds it; infoIds is left with the ids of the rows deleted.
        /// </summary>
        public bool Delete(IDataDrivenModel model, int fkId, ref List<int> infoIds, bool purge)
        {
            List<int> deleted = new List<int>();
            foreach (int id in infoIds)
            {
                int otherLinks;
                using (SqlConnection connection = ConnectionManager.NewConnection)
                using (SqlCommand command = new SqlCommand(
                    "DELETE FROM [dd_manytomany] WHERE [pkid]=@pkid AND [fkid]=@fkid; SELECT COUNT(*) FROM [dd_manytomany] WHERE [pkid]=@pkid", connection))
                {
                    command.Parameters.Add("@pkid", SqlDbType.Int).Value = id;
                    command.Parameters.Add("@fkid", SqlDbType.Int).Value = fkId;
                    connection.Open();
                    otherLinks = Convert.ToInt32(command.ExecuteScalar());
                }

                if (purge || otherLinks == 0)
                {
                    IDataDrivenInfo info = DDMdlCache.Instance.MakeInstance(model, false);
                    info.ID = id;
                    DataDrivenEntityPersistence.Instance.Delete(model, info);
                    deleted.Add(id);
                }
            }
            infoIds = deleted;
            return true;
        }

        /// <summary>
        /// The ids of the rows in the collection fkId.
        /// </summary>
        public List<int> PrimaryKeysFromFkId(int fkId)
        {
            List<int> ids = new List<int>();
            using (SqlConnection connection = ConnectionManager.NewConnection)
            using (SqlCommand command = new SqlCommand("SELECT [pkid] FROM [dd_manytomany] WHERE [fkid]=@fkid", connection))
            {
                command.Parameters.Add("@fkid", SqlDbType.Int).Value = fkId;
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ids.Add(reader.GetInt32(0));
                    }
                }
            }
            return ids;
        }
    }
}
