/*
 * Stores booklets and their ordered content entries in two SQL Server tables, BOOKLET and
 * BOOKLET_CONTENT, through one lazily created shared instance. GetTableDescriptors gives the base
 * class ASqlDataTier each table's CREATE text and the ALTER statements for its added columns. The
 * create methods take new ids from one UidGenerater sequence and put numeric values directly into
 * the SQL text. Names and descriptions go in as parameters, and each call opens and disposes its
 * own connection. A booklet delete only sets a deleted flag, which both booklet readers filter on,
 * while content rows are physically removed. GetBookletContent joins the document table so that
 * document-type entries come back with the document's name and times.
 */
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using log4net;
using System;

using CMS.Business.Booklet;
using CMS.Business.Doc;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Data;

using CMS.Util; 

namespace CMS.Data.Doc.Booklet
{
    public class BookletDataTier : ASqlDataTier
    {
        /// <summary>
        /// CreateBooklet and CreateBookletContent both draw ids from the sequence under this one
        /// key, so booklet ids and content ids come from a single counter.
        /// </summary>
        public const string BOOKLET_UID = "booklet";
        private static BookletDataTier _instance = null;
        private const string ID_COL = "id";
        private const string INFO_ID_FK_COL = "info_id_fk";
        private const string NAME_COL = "name";
        private const string DESCRIPTION_COL = "description";
        private const string CATEGORY_COL = "category";
        private const string LEVEL_COL = "level";
        /// <summary>
        /// order is a reserved word in T-SQL, which is why every statement writes it in brackets as
        /// [order].
        /// </summary>
        private const string ORDER_COL = "order";
        private const string SEPERATOR_SHEET_ID_COL = "seperator_sheet_fk";
        private const string DOC_ID_COL = "doc_id_fk";
        private const string TYPE_COL = "type";
        private const string UNSORTED_ID_COL = "unsorted";
        /// <summary>
        /// Created on first access and reused for every later call.
        /// </summary>
        public static BookletDataTier Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BookletDataTier();
                }
                return _instance;
            }
        }
        private BookletDataTier()
        {
        }
        /// <summary>
        /// Each table comes with its CREATE statement and a list of columns, and each column is
        /// paired with an ALTER TABLE statement that adds it.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            List<TableDescriptor.ColumnDescriptor> columns = new List<TableDescriptor.ColumnDescriptor>();

            columns.Add(new TableDescriptor.ColumnDescriptor(NAME_COL, "ALTER TABLE [BOOKLET] ADD [NAME] [NVarChar](100) NOT NULL DEFAULT('')", "2009.5", null, null));
            columns.Add(new TableDescriptor.ColumnDescriptor(DESCRIPTION_COL, "ALTER TABLE [BOOKLET] ADD [DESCRIPTION] [NVarChar](500) NOT NULL DEFAULT('')", "2009.5", null, null));
            columns.Add(new TableDescriptor.ColumnDescriptor(INFO_ID_FK_COL, "ALTER TABLE [BOOKLET] ADD [info_id_fk] INT NOT NULL DEFAULT('-1')", "2009.5", null, null));
            columns.Add(new TableDescriptor.ColumnDescriptor(SEPERATOR_SHEET_ID_COL, "ALTER TABLE [BOOKLET] ADD [seperator_sheet_fk] INT NOT NULL DEFAULT('-1')", "2009.5", null, null));
            // deleted is added as a nullable BIT with no default, and a row whose deleted is NULL
            // does not satisfy [deleted]=0, so GetBooklets and GetBooklet skip it.
            columns.Add(new TableDescriptor.ColumnDescriptor("deleted", "ALTER TABLE [BOOKLET] ADD [deleted] BIT", "2009.5", null, null));

            TableDescriptor booklet = new TableDescriptor("BOOKLET", GetBookletCreateText(), columns);
            
            
            columns = new List<TableDescriptor.ColumnDescriptor>();
            // The BOOKLET_CONTENT create text has no unsorted column, so this entry is the only
            // place it is defined here. Because it is NOT NULL with a default of 0, existing rows
            // read back as false.
            columns.Add(new TableDescriptor.ColumnDescriptor(UNSORTED_ID_COL, "ALTER TABLE [BOOKLET_CONTENT] ADD [unsorted] BIT NOT NULL DEFAULT('0')", "2010.10", null, null));

          

            TableDescriptor booklet_content = new TableDescriptor("BOOKLET_CONTENT", GetBookletContentCreateText(), columns);

            List<TableDescriptor> list = new List<TableDescriptor>();
            list.Add(booklet);
            list.Add(booklet_content);
            return list;
        }

        private string GetBookletCreateText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE TABLE [dbo].[booklet](");
            sb.Append("[id] [int] PRIMARY KEY NOT NULL,");
            sb.Append("[info_id_fk] [int] NOT NULL,");
            sb.Append("[name] [nvarchar](100) NOT NULL,");
            sb.Append("[description] [nvarchar](500) NOT NULL,");
            sb.Append("[seperator_sheet_fk] [int] NOT NULL,");
            sb.Append("[deleted] [bit] NULL)");
            return sb.ToString();
        }

        private string GetBookletContentCreateText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE TABLE [dbo].[booklet_content](");
            sb.Append("[id] [int] PRIMARY KEY NOT NULL,");
            sb.Append("[booklet_id_fk] [int] NOT NULL,");
            sb.Append("[name] [NVarChar](200) NOT NULL,");
            sb.Append("[level] [int] NOT NULL,");
            sb.Append("[order] [int] NOT NULL,");
            sb.Append("[doc_id_fk] [int] NOT NULL,");
            sb.Append("[type] [NVarChar](20) NOT NULL)");
            return sb.ToString();
        }

        public int CreateBooklet(IBooklet booklet)
        {
            booklet.ID = UidGenerater.GetInstance(BOOKLET_UID).Next;
            StringBuilder sb = new StringBuilder();
            sb.Append("INSERT INTO [BOOKLET] ([id],[info_id_fk],[name],[description],[seperator_sheet_fk],[deleted]) VALUES (");
            sb.Append(booklet.ID);
            sb.Append(",");
            sb.Append(booklet.InfoId);
            sb.Append(",");
            sb.Append("@name");
            sb.Append(",");
            sb.Append("@description");
            sb.Append(",");
            sb.Append(booklet.SeperatorSheetId);
            // Every new booklet starts with deleted=0, which is what the readers' [deleted]=0
            // filter needs in order to return it.
            sb.Append(",0)");

            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();
                using (SqlCommand command = new SqlCommand(sb.ToString(), conn))
                {
                    // A null name or description is stored as an empty string because both columns
                    // are NOT NULL.
                    command.Parameters.Add("@name", SqlDbType.NVarChar).Value = booklet.Name ?? string.Empty;
                    command.Parameters.Add("@description", SqlDbType.NVarChar).Value = booklet.Description ?? string.Empty;
                    command.ExecuteNonQuery();
                }
            }
            return booklet.ID;
        }

        /// <summary>
        /// Rewrites only name, description and separator sheet; info_id_fk and deleted stay as they
        /// are. The WHERE has no deleted filter, so a soft-deleted row is still updated, and an id
        /// with no row changes nothing and raises no error.
        /// </summary>
        public void UpdateBooklet(IBooklet booklet)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("UPDATE [BOOKLET] SET [name]=");
            sb.Append("@name");
            sb.Append(",[description]=");
            sb.Append("@description");
            sb.Append(",[seperator_sheet_fk]=");
            sb.Append(booklet.SeperatorSheetId);
            sb.Append(" WHERE [id]=");
            sb.Append(booklet.ID);

            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();
                using (SqlCommand command = new SqlCommand(sb.ToString(), conn))
                {
                    command.Parameters.Add("@name", SqlDbType.NVarChar).Value = booklet.Name ?? string.Empty;
                    command.Parameters.Add("@description", SqlDbType.NVarChar).Value = booklet.Description ?? string.Empty;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Only flags the booklet. The row and its BOOKLET_CONTENT entries stay, and from then on
        /// GetBooklet returns null for this id.
        /// </summary>
        public void DeleteBooklet(int bookletId)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("UPDATE [BOOKLET] SET [deleted]=1 WHERE [id]=");
            sb.Append(bookletId);

            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();
                using (SqlCommand command = new SqlCommand(sb.ToString(), conn))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Sets a new id from the shared booklet sequence on the item, inserts it under bookletId
        /// and returns that id. bookletId is not checked against BOOKLET.
        /// </summary>
        public int CreateBookletContent(int bookletId, IBookletContent cContent)
        {
            cContent.ID = UidGenerater.GetInstance(BOOKLET_UID).Next;
            StringBuilder sb = new StringBuilder();
            sb.Append("INSERT INTO [BOOKLET_CONTENT] ([id],[booklet_id_fk],[name],[level],[order],[doc_id_fk],[type],[unsorted]) VALUES (");
            sb.Append(cContent.ID);
            sb.Append(",");
            sb.Append(bookletId);
            sb.Append(",");
            sb.Append("@name");
            sb.Append(",");
            sb.Append(cContent.Level);
            sb.Append(",");
            sb.Append(cContent.Order);
            sb.Append(",");
            sb.Append(cContent.DocId);
            sb.Append(",'");
            // The type is stored as the enum's description text. GetBookletContent turns it back
            // into a BookletContentType with EnumUtil.GetEnum, so both directions depend on the
            // same description.
            sb.Append(EnumUtil.GetDescription(cContent.Type));
            sb.Append("','");
            // The bit goes in as a quoted '1' or '0', which SQL Server converts to BIT on insert.
            sb.Append(cContent.Unsorted ? "1" : "0");
            sb.Append("')");

            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();
                using (SqlCommand command = new SqlCommand(sb.ToString(), conn))
                {
                    command.Parameters.Add("@name", SqlDbType.NVarChar).Value = cContent.Name ?? string.Empty;
                    command.ExecuteNonQuery();
                }
            }

            return cContent.ID;
        }

        /// <summary>
        /// Matches on the item's ID only and never writes booklet_id_fk, so an item cannot be moved
        /// to another booklet here. Example: an unsorted item with ID 5 ends the statement with
        /// [unsorted]='1' WHERE [id]=5.
        /// </summary>
        public void UpdateBookletContent(IBookletContent cContent)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("UPDATE [BOOKLET_CONTENT] SET [name]=");
            sb.Append("@name");
            sb.Append(",[level]=");
            sb.Append(cContent.Level);
            sb.Append(",[order]=");
            sb.Append(cContent.Order);
            sb.Append(",[doc_id_fk]=");
            sb.Append(cContent.DocId);
            sb.Append(",[type]='");
            sb.Append(EnumUtil.GetDescription(cContent.Type));
            sb.Append("',[unsorted]='");
            sb.Append(cContent.Unsorted ? "1" : "0");
            sb.Append("' WHERE [id]=");
            sb.Append(cContent.ID);

            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();
                using (SqlCommand command = new SqlCommand(sb.ToString(), conn))
                {
                    command.Parameters.Add("@name", SqlDbType.NVarChar).Value = cContent.Name ?? string.Empty;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Removes the single content row with this ID for good, unlike DeleteBooklet, which only
        /// flags its row.
        /// </summary>
        public void DeleteBookletContent(IBookletContent cContent)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("DELETE FROM [BOOKLET_CONTENT] WHERE [id]=");
            sb.Append(cContent.ID);

            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();
                using (SqlCommand command = new SqlCommand(sb.ToString(), conn))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Removes every content row in every booklet that points at the document and returns the
        /// number of rows deleted. An id of -1 returns 0 without any query.
        /// </summary>
        public int DeleteBookletDocument(int documentId)
        {
            if (documentId == -1)
                return 0;
            int rows = 0;
            StringBuilder sb = new StringBuilder();
            sb.Append("DELETE FROM [BOOKLET_CONTENT] WHERE [doc_id_fk] =");
            sb.Append(documentId);

            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();
                using (SqlCommand command = new SqlCommand(sb.ToString(), conn))
                {
                    rows = command.ExecuteNonQuery();
                }
            }
            return rows;

        }

        /// <summary>
        /// Returns the non-deleted booklets for the info id in whatever order the server yields,
        /// since there is no ORDER BY, or an empty list when none match.
        /// </summary>
        public List<IBooklet> GetBooklets(int infoId)
        {
            string selectCommandText = "SELECT * FROM [BOOKLET] WHERE [deleted]=0 AND [info_id_fk]=" + infoId;
            List<IBooklet> list = new List<IBooklet>();
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();
                using (SqlCommand command = new SqlCommand(selectCommandText, conn))
                {
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        BookletImpl booklet = new BookletImpl();
                        booklet.ID = (int)reader[ID_COL];
                        booklet.InfoId = (int)reader[INFO_ID_FK_COL];
                        booklet.Name = (string)reader[NAME_COL];
                        booklet.Description = (string)reader[DESCRIPTION_COL];
                        booklet.SeperatorSheetId = (int)reader[SEPERATOR_SHEET_ID_COL];
                        list.Add(booklet);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the first matching non-deleted booklet, or null when the id has no row or the
        /// row is soft-deleted.
        /// </summary>
        public IBooklet GetBooklet(int bookletId)
        {
            string selectCommandText = "SELECT * FROM [BOOKLET] WHERE [deleted]=0 AND [id]=" + bookletId;

            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();
                using (SqlCommand command = new SqlCommand(selectCommandText, conn))
                {
                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.Read())
                    {
                        BookletImpl booklet = new BookletImpl();
                        booklet.ID = (int)reader[ID_COL];
                        booklet.InfoId = (int)reader[INFO_ID_FK_COL];
                        booklet.Name = (string)reader[NAME_COL];
                        booklet.Description = (string)reader[DESCRIPTION_COL];
                        booklet.SeperatorSheetId = (int)reader[SEPERATOR_SHEET_ID_COL];
                        return booklet;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the booklet's content rows sorted by [order], or an empty list when there are
        /// none.
        /// </summary>
        public List<IBookletContent> GetBookletContent(int bookletId)
        {
            List<IBookletContent> list = new List<IBookletContent>();

            using (SqlConnection conn = CMS.Business.Util.ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(string.Empty, conn))
                {
                    // The LEFT JOIN keeps non-document rows, whose document columns come back
                    // NULL. The document columns are aliased so they do not clash with
                    // booklet_content's own name column, which NAME_COL reads.
                    command.CommandText = string.Format("SELECT [booklet_content].*, [document].[name] as docname, [document].[created] as doccreated, [document].[modified] as docmodified, [document].[date] as docdate "
                                                        + "FROM [booklet_content] LEFT JOIN [document] ON [booklet_content].[doc_id_fk] = [document].[id] "
                                                        + "WHERE [booklet_content].[booklet_id_fk]={0} ORDER BY [booklet_content].[order]", bookletId);
                    conn.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // The stored type text is mapped back to the enum first, because the
                        // constructor takes it and the Type check below depends on it.
                        BookletContentImpl bContent = new BookletContentImpl((BookletContentType)EnumUtil.GetEnum((string)reader[TYPE_COL], typeof(BookletContentType)));
                        bContent.ID = (int)reader[ID_COL];
                        bContent.Name = (string)reader[NAME_COL];
                        bContent.Level = (int)reader[LEVEL_COL];
                        bContent.Order = (int)reader[ORDER_COL];
                        bContent.Level = (int)reader[LEVEL_COL];
                        bContent.DocId = (int)reader[DOC_ID_COL];
                        bContent.Unsorted = (bool)reader[UNSORTED_ID_COL];
                        // Only document items read the joined columns, so the NULLs from other
                        // rows are never cast.
                        if (bContent.Type == BookletContentType.Document)
                        {
                            // If the booklet content is a document are the additional fields to the document
                            bContent.DocumentName = (string)reader["docname"];
                            // Document times are stored as decimals. Each one is converted by
                            // DateTimeUtil.ToDateTime and then passed to AsKind with
                            // DateTimeKind.Utc.
                            bContent.DocumentCreated = DateTimeUtil.ToDateTime((decimal)reader["doccreated"]).AsKind(DateTimeKind.Utc);
                            bContent.DocumentModified = DateTimeUtil.ToDateTime((decimal)reader["docmodified"]).AsKind(DateTimeKind.Utc);
                            bContent.DocumentDate = DateTimeUtil.ToDateTime((decimal)reader["docdate"]).AsKind(DateTimeKind.Utc);
                        }
                        list.Add(bContent);
                    }
                    reader.Close();
                    conn.Close();
                }
            }
            return list;
        }
    }
}
