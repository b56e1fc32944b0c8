/*
 * Reads and writes tags, tag templates and tag template categories in SQL Server tables, through
 * one shared instance reached by Instance. GetTableDescriptors tells the base data tier how the
 * TAG, TAG_TEMPLATE and TAG_TEMPLATE_CATEGORY tables are built and extended. Each remaining method
 * opens its own connection from ConnectionManager and runs one command or a batch of statements.
 * Tag writes batch one statement per tag and give each statement's parameters an index suffix so
 * they can share a command. Template and category inserts reuse two commands prepared in the
 * constructor, and take the writer lock around them.
 */
#region Using Directives

using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Data;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Threading;
using CMS.Business.Doc.Impl;
using CMS.Business.Diary;

#endregion

namespace CMS.Tag
{
    class TagDataTier : ASqlDataTier
    {
        #region Private Members

        /// <summary>
        /// Created on the first read of Instance; every later read returns the same object and its
        /// prepared commands.
        /// </summary>
        private static TagDataTier _instance;

        /// <summary>
        /// Placeholders: {0} is id_fk, {1} is model_id and {2} is user_id_fk. GetTags(int) fills
        /// them with the info id, "oe.doc" and -1, which are the model and user values that
        /// AddTags(List, int) writes.
        /// </summary>
        private string GET_TAGS_SQL = "SELECT * FROM [TAG] WHERE [id_fk]={0} AND [model_id]='{1}' AND [user_id_fk]={2}";
        private string INSERT_SQL = "INSERT INTO [TAG] ([id], [id_fk], [model_id], [name], [value], [user_id_fk], [template_id_fk]) VALUES ({0}, {1}, @modelId{2}, @name{2}, @value{2}, {3}, {4})";
        private string MODIFY_SQL = "UPDATE [TAG] SET [name]=@name{0}, [value]=@value{0} WHERE [id]={1}";
        /// <summary>
        /// {0} is the tag id; DeleteTags repeats this statement once per tag in a single batch.
        /// </summary>
        private string DELETE_SQL = "DELETE FROM [TAG] WHERE [id]={0}";

        /// <summary>
        /// Built once by CreateSqlCommands and reused by CreateTagTemplate and
        /// CreateTagTemplateCategory, which only rebind the connection and the parameter values.
        /// </summary>
        SqlCommand _createTemplateCmd = null;
        SqlCommand _createTemplateCategoryCmd = null;
        /// <summary>
        /// Writer lock held while the prepared commands are built, and while their parameters are
        /// set and run, so two callers cannot overwrite each other's values on a shared command.
        /// </summary>
        ReaderWriterLock _rwLock = null;

        /// <summary>
        /// The lock is created first because CreateSqlCommands acquires it.
        /// </summary>
        private TagDataTier()
        {
            // Prepare the instance lock for writing
            _rwLock = new ReaderWriterLock();

            // Create the SQL commands
            CreateSqlCommands();
        }

        #endregion

        #region Public Static Properties

        public static TagDataTier Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TagDataTier();
                }
                return _instance;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Registered as the TAG table's post-verify hook. It widens value to 500 characters, the
        /// size in the ALTER statement, because GetCreateSql creates the column as 200.
        /// </summary>
        private void AlterValueColumnSize()
        {
            AlterColumnSize(TagTable.TABLE_NAME, TagTable.VALUE_COLUMN, 500);
        }

        /// <summary>
        /// Describes three tables for the base tier. Each table gets its CREATE statement and, for
        /// each column, the column name, the ALTER TABLE ADD statement for it and a version string.
        /// Only TAG also gets a hook that resizes its value column.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            List<TableDescriptor> descriptors = new List<TableDescriptor>();

            #region TAG table

            List<TableDescriptor.ColumnDescriptor> columns = new List<TableDescriptor.ColumnDescriptor>();
            columns.Add(new TableDescriptor.ColumnDescriptor(TagTable.ID_FK_COLUMN, "ALTER TABLE [TAG] ADD [id_fk] [int] NOT NULL", "2009.4"));
            columns.Add(new TableDescriptor.ColumnDescriptor(TagTable.MODEL_ID_COLUMN, "ALTER TABLE [TAG] ADD [model_id] [NVarChar](40) NOT NULL", "2009.4"));
            columns.Add(new TableDescriptor.ColumnDescriptor(TagTable.NAME_COLUMN, "ALTER TABLE [TAG] ADD [name] [NVarChar](50) NOT NULL", "2009.4"));
            columns.Add(new TableDescriptor.ColumnDescriptor(TagTable.VALUE_COLUMN, "ALTER TABLE [TAG] ADD [value] [NVarChar](500) NULL", "2009.4"));
            // The default of -1 gives rows that are already present a template id of -1.
            // GetInfoTags, GetTags(ITagTemplate) and RemoveTagsForTemplate all filter on this
            // column.
            columns.Add(new TableDescriptor.ColumnDescriptor(TagTable.TEMPLATE_ID_COLUMN, "ALTER TABLE [TAG] ADD [template_id_fk] [int] NOT NULL default(-1)", "2009.5"));
            TableDescriptor desc = new TableDescriptor(TagTable.TABLE_NAME, GetCreateSql(), columns);
            desc.PostTableVerifyHook = new TableDescriptor.PostTableVerifyHookMethod(AlterValueColumnSize);
            descriptors.Add(desc);

            #endregion

            #region TAG_TEMPLATE table

            // The TAG_TEMPLATE columns are described the same way, but this table has no
            // post-verify hook.
            List<TableDescriptor.ColumnDescriptor> severityDescriptors = new List<TableDescriptor.ColumnDescriptor>();
            severityDescriptors.Add(new TableDescriptor.ColumnDescriptor(TagTemplateTable.CATEGORY_ID_COLUMN, "ALTER TABLE [TAG_TEMPLATE] ADD [cat_id_fk] [int] NOT NULL", "2009.5"));
            severityDescriptors.Add(new TableDescriptor.ColumnDescriptor(TagTemplateTable.NAME_COLUMN, "ALTER TABLE [TAG_TEMPLATE] ADD [name] [NVarChar](60) NOT NULL", "2009.5"));
            TableDescriptor tagTemplateDesc = new TableDescriptor(TagTemplateTable.TABLE_NAME, GetCreateTemplateSql(), severityDescriptors);
            descriptors.Add(tagTemplateDesc);

            #endregion

            #region TAG_TEMPLATE_CATEGORY table

            List<TableDescriptor.ColumnDescriptor> locationTypeDescriptors = new List<TableDescriptor.ColumnDescriptor>();
            locationTypeDescriptors.Add(new TableDescriptor.ColumnDescriptor(TagTemplateCategoryTable.NAME_COLUMN, "ALTER TABLE [TAG_TEMPLATE_CATEGORY] ADD [name] [NVarChar](60) NOT NULL", "2009.5"));
            TableDescriptor tagCategoryDesc = new TableDescriptor(TagTemplateCategoryTable.TABLE_NAME, GetCreateTemplateCategorySql(), locationTypeDescriptors);
            descriptors.Add(tagCategoryDesc);

            #endregion

            return descriptors;
        }

        protected string GetCreateSql()
        {
            // The id column has no identity setting, so ids come from the caller, such as
            // UidGenerater in AddTags, with -1 as the default.
            return "CREATE TABLE [dbo].[" + TagTable.TABLE_NAME + "](" +
                    "[" + TagTable.ID_COLUMN + "] [int] PRIMARY KEY NOT NULL default(-1)," +
                    "[" + TagTable.ID_FK_COLUMN + "] [int] NOT NULL, " +
                    "[" + TagTable.MODEL_ID_COLUMN + "] [NVarChar](40) NOT NULL," +
                    "[" + TagTable.NAME_COLUMN + "] [NVarChar](50) NOT NULL, " +
                    "[" + TagTable.VALUE_COLUMN + "] [NVarChar](200) NULL, " +
                    "[" + TagTable.USER_ID_COLUMN + "] [int] NULL, " +
                    "[" + TagTable.TEMPLATE_ID_COLUMN + "] [int] NOT NULL default(-1))";
        }

        protected string GetCreateTemplateSql()
        {
            return "CREATE TABLE [dbo].[" + TagTemplateTable.TABLE_NAME + "](" +
                "[" + TagTemplateTable.ID_COLUMN + "] [int] PRIMARY KEY NOT NULL default(-1)," +
                "[" + TagTemplateTable.CATEGORY_ID_COLUMN + "] [int] NOT NULL, " +
                "[" + TagTemplateTable.NAME_COLUMN + "] [NVarChar](60) NOT NULL)";
        }

        protected string GetCreateTemplateCategorySql()
        {
            return "CREATE TABLE [dbo].[" + TagTemplateCategoryTable.TABLE_NAME + "](" +
                "[" + TagTemplateCategoryTable.ID_COLUMN + "] [int] PRIMARY KEY NOT NULL default(-1)," +
                "[" + TagTemplateCategoryTable.NAME_COLUMN + "] [NVarChar](60) NOT NULL)";
        }

        /// <summary>
        /// Holds the table and column names shared by the SQL builders and the reader lookups
        /// below, so renaming one here changes every statement and lookup that uses it.
        /// </summary>
        private static class TagTable
        {
            public const string TABLE_NAME = "TAG";
            public const string ID_COLUMN = "id";
            public const string ID_FK_COLUMN = "id_fk";
            public const string NAME_COLUMN = "name";
            public const string VALUE_COLUMN = "value";
            public const string USER_ID_COLUMN = "user_id_fk";
            public const string TEMPLATE_ID_COLUMN = "template_id_fk";
            public const string MODEL_ID_COLUMN = "model_id";
        }

        private static class TagTemplateCategoryTable
        {
            public const string TABLE_NAME = "TAG_TEMPLATE_CATEGORY";
            public const string ID_COLUMN = "id";
            public const string NAME_COLUMN = "name";
        }

        private static class TagTemplateTable
        {
            public const string TABLE_NAME = "TAG_TEMPLATE";
            public const string ID_COLUMN = "id";
            public const string NAME_COLUMN = "name";
            public const string CATEGORY_ID_COLUMN = "cat_id_fk";
        }

        /// <summary>
        /// Finds documents whose tags match any of the name/value filters and returns one wrapper
        /// per document holding its matching tags. Each key is a tag name, and its values are ORed
        /// substring matches. The name groups are ORed, then limited to one template id, one model
        /// id and documents that are not deleted. An empty dictionary returns an empty list without
        /// querying.
        /// </summary>
        public List<InfoTagsWrapper> GetInfoTags(Dictionary<string, List<string>> tagParams, int templateId, string modelId)
        {
            List<InfoTagsWrapper> ret = new List<InfoTagsWrapper>();
            if (tagParams.Count == 0)
            {
                return ret;
            }

            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT [tag].id_fk as infoid, [tag].id as tagid, [tag].[name], [tag].[value], [document].name as docname FROM [tag] ");
            sql.Append("INNER JOIN [document] on [document].id = [tag].id_fk ");
            sql.Append("WHERE ( ");

            List<SqlParameter> parameters = new List<SqlParameter>();
            int tagIndex = 0;
            // Example: {"Colour": ["red", "blue"], "Size": ["L"]} builds ( ([tag].name = @tagName0
            // AND ( value LIKE '%'+@tagValue0_0+'%' OR value LIKE '%'+@tagValue0_1+'%' ) ) OR
            // ([tag].name = @tagName1 AND ( value LIKE '%'+@tagValue1_0+'%' ) ) ).
            foreach (var param in tagParams)
            {
                string name = param.Key;
                List<string> values = param.Value;
                string nameParam = "@tagName" + tagIndex;
                parameters.Add(new SqlParameter(nameParam, (object)name ?? string.Empty));
                sql.Append("([tag].name = ");
                sql.Append(nameParam);

                // A name with an empty value list adds no AND clause, so it matches any tag with
                // that name.
                int idx = 0;
                foreach (var value in values)
                {
                    if (idx == 0)
                    {
                        sql.Append(" AND ( ");
                    }
                    string valueParam = "@tagValue" + tagIndex + "_" + idx;
                    // Values are trimmed and then wrapped in % by the server, so " red " matches
                    // any value containing "red".
                    parameters.Add(new SqlParameter(valueParam, value.Trim()));
                    sql.Append("[tag].value LIKE '%' + ");
                    sql.Append(valueParam);
                    sql.Append(" + '%'");

                    // The last value closes the parenthesis opened at idx 0, and the other values
                    // are joined with OR.
                    if (idx != values.Count - 1)
                    {
                        sql.Append(" OR ");
                    }
                    else
                    {
                        sql.Append(" ) ");
                    }
                    idx++;
                }
                // Closes the group opened by "([tag].name"; the groups are joined by OR, and no OR
                // follows the last group.
                sql.Append(" ) ");
                if (tagIndex != tagParams.Count - 1)
                {
                    sql.Append(" OR ");
                }
                tagIndex++;
            }

            // templateId is an int and goes straight into the text, while the model id is bound as
            // a parameter.
            sql.Append(" ) AND template_id_fk = ");
            sql.Append(templateId);
            sql.Append(" AND model_id = @modelId ");

            sql.Append(" AND document.deleted = 0 ");

            // Sorting by document id lets the loop below group the rows, because all rows for one
            // document arrive together.
            sql.Append("ORDER BY [tag].id_fk");

            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                connection.Open();
                using (SqlCommand cmd = new SqlCommand(sql.ToString(), connection))
                {
                    // @modelId is bound first and the collected name and value parameters after
                    // it, so every name in the SQL text has a value. A null model id is sent as an
                    // empty string.
                    cmd.Parameters.AddWithValue("@modelId", (object)modelId ?? string.Empty);
                    cmd.Parameters.AddRange(parameters.ToArray());
                    SqlDataReader rdr = cmd.ExecuteReader();
                    InfoTagsWrapper wrapper = null;
                    while (rdr.Read())
                    {
                        int infoId = (int)rdr["infoid"];

                        bool newRecord = false;
                        // A wrapper starts on the first row and whenever infoid differs from the
                        // current wrapper's id. Because the rows are sorted, each document yields
                        // exactly one wrapper.
                        if (wrapper == null || wrapper.InfoDescriptor.ID != infoId)
                        {
                            newRecord = true;
                            wrapper = new InfoTagsWrapper();
                            // The descriptor takes only the id and the document name from the row;
                            // it uses model "oe.doc" and INVALID_ID for its two other ids.
                            wrapper.InfoDescriptor = new DocumentInfoDescriptor("oe.doc", infoId, InfoBase.INVALID_ID, InfoBase.INVALID_ID, (string)rdr["docname"]);
                        }

                        // Tags from this query get an empty type and template id -1, not the
                        // template id stored in the row.
                        wrapper.Tags.Add(new Tag((int)rdr["tagid"], string.Empty, (string)rdr["name"], (string)rdr["value"], -1));

                        // The wrapper is added to the result once, when it is created; later rows
                        // for the same document only add tags to it.
                        if (newRecord)
                        {
                            ret.Add(wrapper);
                        }
                    }
                }
            }

            return ret;
        }

        #endregion

        #region Create Methods

        /// <summary>
        /// Inserts one category row through the shared prepared command, using the category's own
        /// ID and Name. It waits up to 360000 ms for the writer lock and releases it in finally,
        /// even when the insert throws.
        /// </summary>
        public void CreateTagTemplateCategory(ITagTemplateCategory tagTemplateCategory)
        {
            try
            {
                _rwLock.AcquireWriterLock(360000);

                using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    connection.Open();
                    using (_createTemplateCategoryCmd)
                    {
                        _createTemplateCategoryCmd.Connection = connection;
                        _createTemplateCategoryCmd.Parameters["@" + TagTemplateCategoryTable.ID_COLUMN].Value = tagTemplateCategory.ID;
                        _createTemplateCategoryCmd.Parameters["@" + TagTemplateCategoryTable.NAME_COLUMN].Value = tagTemplateCategory.Name;
                        int rowsInserted = _createTemplateCategoryCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows the same exception with its stack trace intact; only the finally block
                // adds behavior.
                throw;
            }
            finally
            {
                _rwLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Returns the first matching category row read, or null when no row matches. A null name
        /// is sent as an empty string.
        /// </summary>
        public ITagTemplateCategory GetTemplateCategoryByName(string templateName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT * from [");
            sb.Append(TagTemplateCategoryTable.TABLE_NAME);
            sb.Append("] WHERE [name]=@name");

            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand(sb.ToString(), connection))
                {
                    cmd.Parameters.AddWithValue("@name", (object)templateName ?? string.Empty);
                    connection.Open();
                    SqlDataReader rdr = cmd.ExecuteReader();

                    while (rdr.Read())
                    {
                        // Returns from inside the loop, so at most one row becomes a category.
                        string name = (string)rdr[TagTemplateCategoryTable.NAME_COLUMN];
                        ITagTemplateCategory tag = new TagTemplateCategory(name);
                        tag.ID = (int)rdr[TagTemplateCategoryTable.ID_COLUMN];
                        return tag;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns all the tags that are associated with supplied Template ID.
        /// </summary>
        /// <param name="tagTemplate"></param>
        /// <returns></returns>
        public List<ITag> GetTags(ITagTemplate tagTemplate)
        {
            List<ITag> tags = new List<ITag>();

            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT * FROM [");
            sb.Append(TagTable.TABLE_NAME);
            sb.Append("] WHERE ");
            sb.Append(TagTable.TEMPLATE_ID_COLUMN);
            sb.Append(" =");
            // The template id is an int appended to the WHERE clause, so every tag row with that
            // template_id_fk is returned, whatever document or model it belongs to.
            sb.Append(tagTemplate.ID);

            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand(sb.ToString(), connection))
                {
                    connection.Open();
                    SqlDataReader rdr = cmd.ExecuteReader();
                    tags = ConstructTags(rdr);
                }
            }
            return tags;
        }

        /// <summary>
        /// Returns all the tags that are associated with supplied ID.
        /// </summary>
        /// <param name="infoId"></param>
        /// <returns></returns>
        public List<ITag> GetTags(int infoId)
        {
            // Only rows with model "oe.doc" and user -1 match, which are the values AddTags(List,
            // int) writes. Tags stored through the modelId overload with another model, or with a
            // user id equal to the document id, are not returned.
            string sql = string.Format(GET_TAGS_SQL, infoId, "oe.doc", -1);
            List<ITag> tags = new List<ITag>();

            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand(sql, connection))
                {
                    connection.Open();
                    SqlDataReader rdr = cmd.ExecuteReader();
                    tags = ConstructTags(rdr);
                }
            }
            return tags;
        }

        /// <summary>
        /// Add tags with the supplied ID
        /// </summary>
        /// <param name="tags"></param>
        /// <param name="infoId"></param>
        public void AddTags(List<ITag> tags, int infoId)
        {
            // Inserts a document's tags in one batch. Each tag kept becomes an INSERT with a fresh
            // id from UidGenerater, model "oe.doc", user -1 and the tag's template id; the tag's
            // own ID is not used.
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    connection.Open();

                    StringBuilder sb = new StringBuilder();
                    int index = 0;
                    foreach (ITag tag in tags)
                    {
                        // Tags with both name and value empty are skipped without advancing index,
                        // so the suffixes stay consecutive. For example, tags A, blank and B give
                        // statements with suffixes 0 and 1.
                        if (string.IsNullOrEmpty(tag.Name) && string.IsNullOrEmpty(tag.Value))
                        {
                            continue;
                        }

                        string sql = string.Format(INSERT_SQL, UidGenerater.Instance.Next, infoId, index, -1, tag.TemplateID);
                        cmd.Parameters.AddWithValue("@modelId" + index, "oe.doc");
                        cmd.Parameters.AddWithValue("@name" + index, (object)tag.Name ?? string.Empty);
                        cmd.Parameters.AddWithValue("@value" + index, (object)tag.Value ?? string.Empty);
                        index++;
                        sb.Append(sql);
                        sb.Append(';');
                    }
                    cmd.CommandText = sb.ToString();
                    // The text is empty when the list was empty or every tag was skipped, and then
                    // no command runs.
                    if (string.IsNullOrEmpty(cmd.CommandText))
                    {
                        return;
                    }
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Modify tags with the supplied ID
        /// </summary>
        /// <param name="tags"></param>
        /// <param name="infoId"></param>
        public void ModifyTags(List<ITag> tags, int infoId)
        {
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    connection.Open();

                    StringBuilder sb = new StringBuilder();
                    int index = 0;
                    foreach (ITag tag in tags)
                    {
                        // The check runs while the batch is being built, so a single tag with id
                        // -1 throws before any statement has run.
                        if (tag.ID == -1)
                            throw new CMSException("Cannot modify tag that has id=-1");

                        // Each statement gets its own @nameN and @valueN pair. Only name and value
                        // change; template id and model stay as stored.
                        string sql = string.Format(MODIFY_SQL, index, tag.ID);
                        cmd.Parameters.AddWithValue("@name" + index, (object)tag.Name ?? string.Empty);
                        cmd.Parameters.AddWithValue("@value" + index, (object)tag.Value ?? string.Empty);
                        index++;
                        sb.Append(sql);
                        sb.Append(';');
                    }
                    cmd.CommandText = sb.ToString();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Delete tags with the supplied ID
        /// </summary>
        /// <param name="tags"></param>
        /// <param name="infoId"></param>
        public void DeleteTags(List<ITag> tags, int infoId)
        {
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    connection.Open();

                    StringBuilder sb = new StringBuilder();
                    // One DELETE per tag id, all sent as a single batch; rows are matched by ID
                    // alone.
                    foreach (ITag tag in tags)
                    {
                        string sql = string.Format(DELETE_SQL, tag.ID);
                        sb.Append(sql);
                        sb.Append(';');
                    }
                    cmd.CommandText = sb.ToString();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public List<ITagTemplate> GetTagTemplates(int templateCategoryId)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT * FROM [");
            sql.Append(TagTemplateTable.TABLE_NAME);
            sql.Append("] ");
            if (templateCategoryId != -1)
            {
                // If the supplied category id is -1, get all templates
                sql.Append("WHERE [");
                sql.Append(TagTemplateTable.CATEGORY_ID_COLUMN);
                sql.Append("] =");
                sql.Append(templateCategoryId);
            }

            // Each TagTemplate is built from name and cat_id_fk, then given the row's id, because
            // the constructor takes no id.
            List<ITagTemplate> templates = new List<ITagTemplate>();

            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand(sql.ToString(), connection))
                {
                    connection.Open();
                    SqlDataReader rdr = cmd.ExecuteReader();

                    while (rdr.Read())
                    {
                        string name = (string)rdr[TagTemplateTable.NAME_COLUMN];
                        int catId = (int)rdr[TagTemplateTable.CATEGORY_ID_COLUMN];
                        ITagTemplate tag = new TagTemplate(name, catId);
                        tag.ID = (int)rdr[TagTemplateTable.ID_COLUMN];
                        templates.Add(tag);
                    }
                }
            }
            return templates;
        }

        /// <summary>
        /// Reads every category row into TagTemplateCategory objects, each carrying the id stored
        /// in its row.
        /// </summary>
        public List<ITagTemplateCategory> GetTagTemplateCategories()
        {
            string sql = "SELECT * FROM [" + TagTemplateCategoryTable.TABLE_NAME + "]";

            List<ITagTemplateCategory> templateCategories = new List<ITagTemplateCategory>();

            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand(sql, connection))
                {
                    connection.Open();
                    SqlDataReader rdr = cmd.ExecuteReader();

                    while (rdr.Read())
                    {
                        string name = (string)rdr[TagTemplateCategoryTable.NAME_COLUMN];
                        ITagTemplateCategory tag = new TagTemplateCategory(name);
                        tag.ID = (int)rdr[TagTemplateCategoryTable.ID_COLUMN];
                        templateCategories.Add(tag);
                    }
                }
            }
            return templateCategories;
        }

        /// <summary>
        /// Deletes every tag row linked to this template, across all documents and models.
        /// </summary>
        public void RemoveTagsForTemplate(int templateId)
        {
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    connection.Open();
                    cmd.CommandText = string.Format("DELETE FROM [{0}] WHERE [{1}]={2}", TagTable.TABLE_NAME, TagTable.TEMPLATE_ID_COLUMN, templateId);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes only the template row; tags that point at it remain unless RemoveTagsForTemplate
        /// is called with the same id.
        /// </summary>
        public void RemoveTagTemplate(int tagTemplateId)
        {
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    connection.Open();
                    cmd.CommandText = string.Format("DELETE FROM [{0}] WHERE [{1}]={2}", TagTemplateTable.TABLE_NAME, TagTemplateTable.ID_COLUMN, tagTemplateId);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes rows of dd_collection_rate_users whose feeearner is in the list, with the ids
        /// joined by commas: [3, 7] gives IN (3,7). Any exception, including the one from an empty
        /// list producing IN (), is logged and not rethrown, so the caller cannot tell that the
        /// delete failed.
        /// </summary>
        public void ClearRateTags(List<int> feeEarnerIDs)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "DELETE FROM dd_collection_rate_users WHERE feeearner IN (" + String.Join(",", feeEarnerIDs) + ")";                
                
                using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (cmd)
                    {
                        cmd.Connection = connection;
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
            }
        }


        public void CreateTagTemplate(ITagTemplate tagTemplate)
        {
            try
            {
                _rwLock.AcquireWriterLock(360000);
                using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (_createTemplateCmd)
                    {
                        connection.Open();
                        _createTemplateCmd.Connection = connection;
                        _createTemplateCmd.Parameters["@" + TagTemplateTable.ID_COLUMN].Value = tagTemplate.ID;
                        _createTemplateCmd.Parameters["@catId"].Value = tagTemplate.CategoryID;
                        _createTemplateCmd.Parameters["@" + TagTemplateTable.NAME_COLUMN].Value = tagTemplate.Name;
                        int rowsInserted = _createTemplateCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                _rwLock.ReleaseWriterLock();
            }
        }

        private void CreateSqlCommands()
        {
            _rwLock.AcquireWriterLock(360000);
            _createTemplateCmd = new SqlCommand();
            _createTemplateCmd.CommandText = "INSERT INTO [" + TagTemplateTable.TABLE_NAME + "] (" +
                                     TagTemplateTable.ID_COLUMN + ", " +
                                     TagTemplateTable.CATEGORY_ID_COLUMN + ", " +
                                     TagTemplateTable.NAME_COLUMN +
                                     ") VALUES (" +
                                     "@" + TagTemplateTable.ID_COLUMN + ", " +
                                     "@catId, " +
                                     "@" + TagTemplateTable.NAME_COLUMN + ")";
            _createTemplateCmd.Parameters.Add(new SqlParameter("@" + TagTemplateTable.ID_COLUMN, SqlDbType.Int)).Value = -1;
            _createTemplateCmd.Parameters.Add(new SqlParameter("@catId", SqlDbType.Int)).Value = -1;
            _createTemplateCmd.Parameters.Add(new SqlParameter("@" + TagTemplateTable.NAME_COLUMN, SqlDbType.NVarChar)).Value = string.Empty;

            _createTemplateCategoryCmd = new SqlCommand();
            _createTemplateCategoryCmd.CommandText = "INSERT INTO [" + TagTemplateCategoryTable.TABLE_NAME + "] ([" +
                                     TagTemplateCategoryTable.ID_COLUMN + "], [" +
                                     TagTemplateCategoryTable.NAME_COLUMN +
                                     "]) VALUES (" +
                                     "@" + TagTemplateCategoryTable.ID_COLUMN + ", " +
                                     "@" + TagTemplateCategoryTable.NAME_COLUMN + ")";
            _createTemplateCategoryCmd.Parameters.Add(new SqlParameter("@" + TagTemplateCategoryTable.ID_COLUMN, SqlDbType.Int)).Value = -1;
            _createTemplateCategoryCmd.Parameters.Add(new SqlParameter("@" + TagTemplateCategoryTable.NAME_COLUMN, SqlDbType.NVarChar)).Value = string.Empty;
            _rwLock.ReleaseWriterLock();
        }


        /// <summary>
        /// Turns each remaining reader row into a Tag with an empty type, then sets its ID from the
        /// row; the reader is read through to its end.
        /// </summary>
        private List<ITag> ConstructTags(SqlDataReader reader)
        {
            List<ITag> tags = new List<ITag>();

            while (reader.Read())
            {
                string name = (string)reader[TagTable.NAME_COLUMN];
                string value = (string)reader[TagTable.VALUE_COLUMN];
                int templateId = (int)reader[TagTable.TEMPLATE_ID_COLUMN];
                ITag tag = new Tag(string.Empty, name, value, templateId);
                tag.ID = (int)reader[TagTable.ID_COLUMN];
                tags.Add(tag);
            }
            return tags;
        }

        /// <summary>
        /// Add tags with the supplied ID
        /// </summary>
        /// <param name="tags"></param>
        /// <param name="infoDes"></param>
        /// <param name="modelId"></param>
        public void AddTags(List<ITag> tags, IDDInfoDescriptor infoDes, string modelId)
        {
            // Works like AddTags(List, int), but takes the model id from the caller and the
            // document id from the descriptor. That id is written to both id_fk and user_id_fk,
            // and a null descriptor makes both -1.
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    connection.Open();

                    StringBuilder sb = new StringBuilder();
                    int index = 0;
                    foreach (ITag tag in tags)
                    {
                        if (string.IsNullOrEmpty(tag.Name) && string.IsNullOrEmpty(tag.Value))
                        {
                            continue;
                        }

                        // docId fills placeholders {1} and {3} of INSERT_SQL, so id 42, for
                        // example, stores id_fk 42 and user_id_fk 42.
                        int docId = (infoDes != null) ? infoDes.ID : -1;
                        string sql = string.Format(INSERT_SQL, UidGenerater.Instance.Next, docId, index, docId, tag.TemplateID);
                        cmd.Parameters.AddWithValue("@modelId" + index, (object)modelId ?? string.Empty);
                        cmd.Parameters.AddWithValue("@name" + index, (object)tag.Name ?? string.Empty);
                        cmd.Parameters.AddWithValue("@value" + index, (object)tag.Value ?? string.Empty);
                        index++;
                        sb.Append(sql);
                        sb.Append(';');
                    }
                    cmd.CommandText = sb.ToString();

                    if (string.IsNullOrEmpty(cmd.CommandText))
                    {
                        return;
                    }

                    cmd.ExecuteNonQuery();
                }
            }
        }

        #endregion
    }
}
