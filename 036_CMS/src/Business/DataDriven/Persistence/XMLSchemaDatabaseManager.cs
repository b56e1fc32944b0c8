using CMS.Business.Util;
using CMS.Cache;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace CMS.Business.DataDriven.Persistence
{
    /// <summary>
    /// Keeps the table of each data driven model in step with the model: a missing table is
    /// created, and a table that lacks the columns of some attributes gets them added, each column
    /// written by its attribute's SQL type factory.
    /// </summary>
    public class XMLSchemaDatabaseManager
    {
        private static XMLSchemaDatabaseManager instance = new XMLSchemaDatabaseManager();

        public static XMLSchemaDatabaseManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Brings the model's table up to date; true when the table was created or altered.
        /// </summary>
        public bool ValidateSchema(DataDrivenModel model)
        {
            bool schemaChanged = false;
            ValidateSchema(model, ref schemaChanged);
            return schemaChanged;
        }

        /// <summary>
        /// Brings the model's table up to date, setting schemaChanged when the table was created or
        /// altered; false when a statement failed. Models without a table, and accounts tables,
        /// are left alone.
        /// </summary>
        public bool ValidateSchema(DataDrivenModel model, ref bool schemaChanged)
        {
            if (model == null || string.IsNullOrEmpty(model.SqlName) || model.Attributes.GetBoolean("accounts.table", false))
            {
                return true;
            }

            try
            {
                List<string> statements = SchemaStatements(model, GetDBCoulmnNamesForModel(model.SqlName));
                foreach (string statement in statements)
                {
                    using (SqlConnection connection = ConnectionManager.NewConnection)
                    using (SqlCommand command = new SqlCommand(statement, connection))
                    {
                        connection.Open();
                        command.ExecuteNonQuery();
                    }
                    schemaChanged = true;
                    CMSLogger.Logger.Info("Data driven schema updated with SQL - " + statement);
                }
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to update the table of data driven model " + model.ModelName, e);
                return false;
            }
        }

        /// <summary>
        /// The statements that bring a table holding the given columns up to the model: a CREATE
        /// TABLE when it holds none, else one ALTER TABLE a missing column.
        /// </summary>
        public static List<string> SchemaStatements(IDataDrivenModel model, List<string> existingColumns)
        {
            List<string> statements = new List<string>();
            HashSet<string> columns = new HashSet<string>(existingColumns, StringComparer.OrdinalIgnoreCase);
            List<string> createColumns = new List<string>();

            foreach (IDataDrivenAttributeModel attributeModel in TableAttributes(model))
            {
                ISqlTypeFactory factory = SqlTypeFactoryCache.Instance[attributeModel];
                if (factory == null || !columns.Add(attributeModel.SqlName))
                {
                    continue;
                }

                string sql = existingColumns.Count == 0 ? factory.ToCreateString(attributeModel) : factory.ToUpdateString(model, attributeModel);
                if (string.IsNullOrEmpty(sql))
                {
                    continue;
                }

                if (existingColumns.Count == 0)
                {
                    createColumns.Add(sql);
                }
                else
                {
                    statements.Add(sql);
                }
            }

            if (createColumns.Count > 0)
            {
                statements.Add(string.Format("CREATE TABLE [{0}] ({1})", model.SqlName, string.Join(",", createColumns)));
            }
            return statements;
        }

        /// <summary>
        /// The attributes stored in the model's own table: those with a column name that its
        /// attribute table does not list under another model (whose table holds them).
        /// </summary>
        private static List<IDataDrivenAttributeModel> TableAttributes(IDataDrivenModel model)
        {
            List<IDataDrivenAttributeModel> attributes = new List<IDataDrivenAttributeModel>();
            foreach (IDataDrivenAttributeModel attributeModel in model.AttributeModels)
            {
                if (string.IsNullOrEmpty(attributeModel.SqlName))
                {
                    continue;
                }
                bool elsewhere = false;
                foreach (KeyValuePair<string, List<string>> table in model.ModelAttributeTable)
                {
                    elsewhere |= string.Compare(table.Key, model.ID, true) != 0 && table.Value.Contains(attributeModel.Name);
                }
                if (!elsewhere)
                {
                    attributes.Add(attributeModel);
                }
            }
            return attributes;
        }

        /// <summary>
        /// The names of the columns that the table holds; none when there is no such table.
        /// </summary>
        public List<string> GetDBCoulmnNamesForModel(string sqlTableName)
        {
            List<string> columns = new List<string>();
            using (SqlConnection connection = ConnectionManager.NewConnection)
            using (SqlCommand command = new SqlCommand("SELECT [COLUMN_NAME] FROM INFORMATION_SCHEMA.COLUMNS WHERE [TABLE_NAME] = @tableName", connection))
            {
                command.Parameters.AddWithValue("@tableName", sqlTableName);
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        columns.Add(reader.GetString(0));
                    }
                }
            }
            return columns;
        }
    }
}
