/*
 * Maps the internalemail table to InternalEmailInfo objects: it declares and upgrades the table
 * schema, inserts, updates and deletes rows, and runs the folder, document, id and info queries.
 * Every query that returns mail sends its reader through MakeInternalEmails. That method drops
 * rows whose document is missing, deleted or not viewable by the given user, and it resolves
 * client and case names through per-call caches. The paged finders build one ROW_NUMBER common
 * table expression and run it twice, first to count rows into the page detail and then to fetch
 * one page. Each public method opens and closes its own connection, so calls do not depend on each
 * other's order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Exceptions;
using CMS.Business.FollowUp;
using CMS.Business.InternalEmail;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Util;
using System.Diagnostics;
using CMS.Data.FollowUp;
using CMS.Data.User;
using CMS.Security;
using CMS.Business.Security.Shared;

namespace CMS.Data.InternalEmail
{
    /// <summary>
    /// SQL Server data session for internal mail; one instance holds no per-call state, since every
    /// method builds its own connection and command.
    /// </summary>
    public class InternalEmailSqlDataSession
        : ASqlDataTier, IInternalEmailDataSession
    {
        public InternalEmailSqlDataSession()
        {
        }

        /// <summary>
        /// Returns a single descriptor for the internalemail table: the full CREATE statement plus
        /// three column descriptors, each pairing a column name with the ALTER statement that adds
        /// it to an older table.
        /// </summary>
        protected override List<TableDescriptor> GetTableDescriptors()
        {
            var columnDescriptors = new List<TableDescriptor.ColumnDescriptor>();
            // The unread column is added NOT NULL DEFAULT(1), so rows that already exist when it
            // is added all come out as unread; the hook passed here resets them to read.
            columnDescriptors.Add(
                   new TableDescriptor.ColumnDescriptor("unread",
                       "ALTER TABLE internalemail ADD [unread] bit NOT NULL DEFAULT(1)",
                       "2011.2",
                       null,
                       new TableDescriptor.ColumnDescriptor._PostColumnCreateHook(PostCreateUnreadColumnHook))
                   );
            columnDescriptors.Add(
                new TableDescriptor.ColumnDescriptor("readdate",
                    "ALTER TABLE internalemail ADD [readdate] [datetime]",
                    "2011.2")
                );
            columnDescriptors.Add(
                new TableDescriptor.ColumnDescriptor("action",
                    "ALTER TABLE internalemail ADD [action] [nvarchar](80) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL DEFAULT('')",
                    "5.3.3")
                );


            // The table name here must match the name used by the DDL and by every query below.
            TableDescriptor tableDescriptor = new TableDescriptor("internalemail",
                                                                  getCreateSqlText(),
                                                                  columnDescriptors
                );

            List<TableDescriptor> returnValue = new List<TableDescriptor>();
            returnValue.Add(tableDescriptor);

            return returnValue;
        }

        /// <summary>
        /// Builds the CREATE TABLE text for the current schema, including unread, readdate and
        /// action. PerformDbUpgrade also runs it to recreate the table after renaming the old one,
        /// so any column added here must also be handled there.
        /// </summary>
        private string getCreateSqlText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE TABLE INTERNALEMAIL (");
            sb.Append("[id] [int] PRIMARY KEY NOT NULL");
            sb.Append(", [emaildate] [smalldatetime] NOT NULL");
            sb.Append(", [toid] [int] NOT NULL");
            sb.Append(", [fromid] [int] NOT NULL");
            sb.Append(", [name] [nvarchar] (80) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL");
            sb.Append(", [documentid] [int] NOT NULL");
            sb.Append(", [status] [nvarchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL");
            sb.Append(", [notes] [ntext] COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL");
            sb.Append(", [folder] [nvarchar] (20) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL");
            sb.Append(", [unread] bit NOT NULL DEFAULT(1)");
            sb.Append(", [readdate] [datetime]");
            sb.Append(", [action] [nvarchar] (80) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL DEFAULT('')"); //eg 'forward|shared|from: <user>'
            sb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");

            return sb.ToString();
        }

        /// <summary>
        /// Marks every existing row as read (unread=0), undoing the DEFAULT(1) that adding the
        /// unread column gives to old rows; it touches the whole table, so it only fits the moment
        /// right after that column is created.
        /// </summary>
        protected void PostCreateUnreadColumnHook()
        {
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();

                using (var command = new SqlCommand("UPDATE [internalemail] SET [unread]=0", conn))
                {
                    command.ExecuteNonQuery();
                }

            }
        }

        /// <summary>
        /// Returns true when no rebuild is needed or the rebuild succeeded, and false when the
        /// schema check or the rebuild threw. A rebuild happens only when the id column's data_type
        /// is something other than "int". It then copies every row into a table with a seeded
        /// identity, renames the old table to internalemail_backup, recreates internalemail and
        /// copies the rows back, all in one transaction.
        /// </summary>
        protected override bool PerformDbUpgrade()
        {
            SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection();
            connection.Open();

            // Reads the type of every column in internalemail from information_schema; only the
            // row for the id column is inspected.
            SqlCommand command = new SqlCommand("select data_type, column_name from information_schema.columns where table_name = 'internalemail'", connection);
            CMSLogger.Logger.Debug("Adding SQL to transaction - " + command.CommandText);


            bool IsFieldTypeInt = false;

            try
            {
                var reader = command.ExecuteReader();

                while (reader.Read()) // some columns don't have pretty names, so when we read using the label it can blowup.
                {
                    // IsFieldTypeInt is set to true when the id column's type differs from "int",
                    // and true is what triggers the rebuild below.
                    if ("id".CompareTo((string)(reader["column_name"])) == 0)
                    {
                        if ("int".CompareTo((string)(reader["data_type"])) != 0)
                        {
                            IsFieldTypeInt = true;
                        }
                    }
                }
                reader.Close();
            }
            catch (Exception ex1)
            {
                CMSLogger.Logger.Error("Failed to identify if upgrade is required for internalemail id column type", ex1);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // An id column that is already int means no migration is needed, and the method
            // reports success without touching data.
            if (!IsFieldTypeInt)
            {
                return true;
            }
            else
            {
                // The connection was closed in the finally block above, so it is reopened here and
                // every statement that follows runs under one transaction.
                connection.Open();
                SqlTransaction trans = connection.BeginTransaction();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.Transaction = trans;

                try
                {
                    //generate first
                    Int32 initValue = UidGenerater.Instance.Next;
                    // The temporary table's identity starts at the generator's next value, so the
                    // copied rows receive consecutive ids from that point: with Next at 5000,
                    // three rows get 5000, 5001 and 5002.
                    StringBuilder sb = new StringBuilder();
                    sb.Append("CREATE TABLE TEMP_INTERNALEMAIL (");
                    // Only the nine original columns are created here; unread, readdate and action
                    // come from the final CREATE text and take their defaults when the rows are
                    // copied back.
                    sb.Append("[id] [int] IDENTITY(" + initValue.ToString() + ",1) PRIMARY KEY NOT NULL");
                    sb.Append(", [emaildate] [smalldatetime] NOT NULL");
                    sb.Append(", [toid] [int] NOT NULL");
                    sb.Append(", [fromid] [int] NOT NULL");
                    sb.Append(", [name] [nvarchar] (80) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL");
                    sb.Append(", [documentid] [int] NOT NULL");
                    sb.Append(", [status] [nvarchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL");
                    sb.Append(", [notes] [ntext] COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL");
                    sb.Append(", [folder] [nvarchar] (20) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL");
                    sb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");

                    cmd.CommandText = sb.ToString();
                    logSql(cmd.CommandText);
                    cmd.ExecuteNonQuery();

                    // Copies every old row with its folder forced to 'Inbox'; the old id values
                    // are dropped and the identity assigns new ones.
                    cmd.CommandText = @"insert into TEMP_INTERNALEMAIL (emaildate, toid, fromid, name, documentid, status, notes, folder) (select emaildate, toid, fromid, name, documentid, status, notes, 'Inbox' from internalemail)";
                    logSql(cmd.CommandText);
                    int numRows = cmd.ExecuteNonQuery();

                    // Advances the generator once per pass of a loop that runs from 0 through
                    // numRows inclusive, so three copied rows mean four GetUid calls.
                    for (int i = 0; i <= numRows; i++)
                        UidGenerater.Instance.GetUid();

                    // The old table is kept as internalemail_backup rather than dropped, which
                    // frees the internalemail name for the recreate that follows.
                    cmd.CommandText = @"EXEC sp_rename 'internalemail', 'internalemail_backup'";
                    logSql(cmd.CommandText);
                    cmd.ExecuteNonQuery();

                    // Recreates internalemail with the current schema; its id column has no
                    // IDENTITY, so the next insert has to give ids explicitly.
                    cmd.CommandText = getCreateSqlText();
                    logSql(cmd.CommandText);
                    cmd.ExecuteNonQuery();

                    // Copies rows back with the ids the temporary table assigned; columns not
                    // listed take their defaults, so every row ends up unread=1, readdate NULL and
                    // action empty.
                    cmd.CommandText = @"insert into INTERNALEMAIL (id, emaildate, toid, fromid, name, documentid, status, notes, folder) (select id, emaildate, toid, fromid, name, documentid, status, notes, folder from TEMP_INTERNALEMAIL)";
                    logSql(cmd.CommandText);
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "drop table TEMP_INTERNALEMAIL";
                    logSql(cmd.CommandText);
                    cmd.ExecuteNonQuery();

                    // After the commit the table changes are permanent, and the transaction's
                    // Connection is null from here on, so a failure in the loop below skips the
                    // rollback in the catch.
                    trans.Commit();
                    connection.Close();
                    CMSLogger.Logger.Info("Successfully upgraded database to have internalemail unique id");
                    //now move all sent emails into sent items folder
                    var sentEmails = FindAll(UserLogonContextHelper.LogonContext.UserId);
                    // FindAll runs with the logged-on user's id, so only mail whose document that
                    // user can see comes back. Create gives each copy a new generator id and
                    // inserts it as a new row with folder "Sent Items", leaving the Inbox row in
                    // place.
                    foreach (var sentEmail in sentEmails)
                    {
                        InternalEmailInfo mail = sentEmail as InternalEmailInfo;
                        if (mail == null) continue;
                        mail.Folder = "Sent Items";
                        Create(ref mail);
                    }
                    CMSLogger.Logger.Info("Successfully upgraded database to have sent emails in 'Sent Items' folder");

                }
                catch (Exception ex)
                {
                    // Rolls back only while the transaction is still pending; after Commit or an
                    // earlier rollback its Connection is null.
                    if (trans.Connection != null)
                        trans.Rollback();
                    connection.Close();
                    CMSLogger.Logger.Error("Failed to post upgrade database to have internalemail unique id.", ex);
                    return false;
                }
                finally
                {
                    connection.Close();
                }

                return true;
            }
        }
        /// <summary>
        /// Logs every upgrade statement at Info level before it runs, so the log shows how far a
        /// failed migration got.
        /// </summary>
        private void logSql(string sql)
        {
            CMSLogger.Logger.Info("About to execute SQL - " + sql);
        }

        #region IInternalEmailDataSession Members

        /// <summary>
        /// Turns a column caption from the page detail into the SQL expression placed in the paged
        /// queries' ORDER BY. Client and Matter both sort by documentid, and any caption not
        /// listed, null included, sorts by emaildate. Only these fixed strings ever reach the SQL
        /// text.
        /// </summary>
        private string DatabaseFieldMapping(string fieldName)
        {
            switch (fieldName)
            {
                case "Client":
                    return "documentid";
                case "Matter":
                    return "documentid";
                case "Document Name":
                    return "document.name";
                case "Modified":
                    return "document.modified";
                case "Status":
                    return "document.status";
                case "Received":
                    return "internalemail.emaildate";
                case "Sent":
                    return "internalemail.emaildate";
                case "From":
                    return "internalemail.fromid";
                case "To":
                    return "internalemail.toid";
                default:
                    return "internalemail.emaildate";
            };
        }

        /// <summary>
        /// Loads one mail by id; the left join brings back the row even without a document, but
        /// MakeInternalEmails then drops it. Returns null when the id is absent or the row was
        /// filtered out for a missing, deleted or unauthorized document.
        /// </summary>
        public InternalEmailInfo FindByInternalEmailId(int internalEmailId, int userId)
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(string.Empty, conn))
                {
                    command.CommandText = "SELECT [internalemail].*, [document].[deleted] as documentdeleted FROM [internalEmail] left join [document] on [internalemail].[documentid]=[document].[id] WHERE [internalemail].[id] = @id";
                    command.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = internalEmailId;
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    ArrayList emails = MakeInternalEmails(reader, userId);
                    reader.Close();
                    command.Connection.Close();

                    return emails.Count > 0 ? emails[0] as InternalEmailInfo : null;
                }
            }
        }

        /// <summary>
        /// Maps mail id to emaildate for Inbox and Archived Items mail attached to the given info
        /// through either a document or a document shortcut, leaving out deleted documents. It uses
        /// no per-user permission filtering. The UNION also removes pairs that appear in both
        /// halves.
        /// </summary>
        public Dictionary<int, DateTime> GetInternalEmailActivities(IDDInfoDescriptor infoDes)
        {
            var returnValue = new Dictionary<int, DateTime>();
            using (SqlConnection conn = ConnectionManager.NewConnection)
            {
                using (SqlCommand command = new SqlCommand(string.Empty, conn))
                {
                    command.CommandText = string.Format(@"select [internalemail].[id], [internalemail].[emaildate] from [INTERNALEMAIL] inner join [document] on [INTERNALEMAIL].[DOCUMENTID] = [document].[id] where ([internalemail].[folder]='inbox' or [internalemail].[folder]='Archived Items') and [document].[deleted] = 0 and [document].[info_id_fk]={0} UNION select [internalemail].[id], [internalemail].[emaildate] from [INTERNALEMAIL] inner join [document_shortcut] on [INTERNALEMAIL].[DOCUMENTID] = [document_shortcut].[id] where ([internalemail].[folder]='inbox' or [internalemail].[folder]='Archived Items') and [document_shortcut].[deleted] = 0 and [document_shortcut].[info_id_fk]={0}", infoDes.ID);
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // Writes through the indexer, so an id that still occurs twice overwrites
                        // its earlier entry instead of throwing.
                        returnValue[(int)reader["id"]] = (DateTime)reader["emaildate"];
                    }
                    reader.Close();
                    command.Connection.Close();
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Loads the listed mail ids, looking each up once through a document join and once through
        /// a document_shortcut join, and concatenating the results in that order. The list must
        /// hold at least one id for the IN clause to be valid SQL.
        /// </summary>
        public List<InternalEmailInfo> FindByInternalEmailIds(List<int> ids, int userId)
        {
            using (var conn = ConnectionManager.NewConnection)
            {
                using (var command = new SqlCommand(string.Empty, conn))
                {
                    // Joins the integer ids with commas, so [4, 9, 12] becomes "4,9,12"; since
                    // these are ints, only digits, minus signs and commas can appear in the text.
                    var idQuery = new StringBuilder();
                    foreach (var id in ids)
                    {
                        if (idQuery.Length != 0)
                        {
                            idQuery.Append(",");
                        }
                        idQuery.Append(id);
                    }

                    var sqlStatementsWithTableName = new List<string>();
                    sqlStatementsWithTableName.Add(string.Format(
                        @"SELECT [internalemail].*, [document].[deleted] as documentdeleted FROM [internalemail] inner join [document] on [internalemail].[documentid]=[document].[id] WHERE [internalemail].[id] IN ({0})", idQuery));
                    sqlStatementsWithTableName.Add(string.Format(
                        @"SELECT [internalemail].*, [document_shortcut].[deleted] as documentdeleted FROM [internalemail] inner join [document_shortcut] on [internalemail].[documentid]=[document_shortcut].[id] WHERE [internalemail].[id] IN ({0})", idQuery));

                    // Both statements share one command and connection; each reader is closed
                    // before the next ExecuteReader because a connection allows only one open
                    // reader.
                    command.Connection.Open();
                    var returnValue = new List<InternalEmailInfo>();
                    foreach (var sql in sqlStatementsWithTableName)
                    {
                        command.CommandText = sql;
                        SqlDataReader reader = command.ExecuteReader();
                        foreach (InternalEmailInfo res in MakeInternalEmails(reader, userId))
                        {
                            returnValue.Add(res);
                        }
                        reader.Close();
                    }
                    command.Connection.Close();

                    return returnValue;
                }
            }
        }

        /// <summary>
        /// Inserts a new row and writes the generator id into info.ID, which is why the argument is
        /// passed by ref. Any earlier ID on the object is replaced, so calling this twice for the
        /// same object inserts two rows. Failures are logged and rethrown as CreateException
        /// carrying the original exception text.
        /// </summary>
        public void Create(ref InternalEmailInfo info)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Empty, conn))
                    {
                        // The id comes from the shared generator and not from the database, so it
                        // is known before the insert runs.
                        info.ID = UidGenerater.Instance.Next;
                        command.CommandText =
                        @"INSERT INTO internalEmail (id, name, documentid, status, notes, toid, fromid, folder, emaildate, unread, readdate, action) VALUES (@id, @name, @documentid, @status, @notes, @toid, @fromid, @folder, @emaildate, @unread, @readdate, @action)";
                        command.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = info.ID;
                        command.Parameters.Add("@name", System.Data.SqlDbType.NVarChar, 80).Value = info.Name;
                        command.Parameters.Add("@documentid", System.Data.SqlDbType.Int).Value = info.Document.ID;
                        command.Parameters.Add("@status", System.Data.SqlDbType.NVarChar, 50).Value = info.Status;
                        command.Parameters.Add("@notes", System.Data.SqlDbType.NText).Value = info.Memo;
                        command.Parameters.Add("@toid", System.Data.SqlDbType.Int).Value = info.ToId;
                        command.Parameters.Add("@fromid", System.Data.SqlDbType.Int).Value = info.FromId;
                        command.Parameters.Add("@folder", System.Data.SqlDbType.NVarChar, 20).Value = info.Folder;
                        command.Parameters.Add("@emaildate", System.Data.SqlDbType.DateTime).Value = info.Day;
                        command.Parameters.Add("@unread", System.Data.SqlDbType.Bit).Value = info.UnRead;
                        // A mail created as already read gets the current local time as its read
                        // date; an unread one gets NULL until MarkAsRead stamps it.
                        command.Parameters.Add("@readdate", System.Data.SqlDbType.DateTime).Value = info.UnRead ? System.DBNull.Value : DateTime.Now;
                        command.Parameters.Add("@action", System.Data.SqlDbType.NVarChar).Value = info.Action;

                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // info.Document is dereferenced while the message is built, so a failure on a mail
                // without a document raises a NullReferenceException here instead of the
                // CreateException.
                CMSLogger.Logger.Error("Creating the Internal Email " + info.Day.ToShortDateString() + ":" + info.Document.ID.ToString(), e);
                throw new CreateException("Failed to create the internalEmail due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Deletes the row whose id equals info.ID; no row matching is not an error. Any failure is
        /// logged and surfaces as CreateException.
        /// </summary>
        public void Delete(ref InternalEmailInfo info)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Format("DELETE FROM internalEmail WHERE id={0}", info.ID), conn))
                    {
                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Deleting the Internal Email " + info.Day.ToShortDateString() + ":" + info.Document.ID.ToString(), e);
                throw new CreateException("Failed to delete the internalEmail due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Rewrites status, notes, toid, fromid, folder and action for the row with info.ID. The
        /// statement leaves name, documentid, emaildate, unread and readdate as they were. Failures
        /// surface as CreateException.
        /// </summary>
        public void Update(ref InternalEmailInfo info)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Empty, conn))
                    {
                        command.CommandText =
                        @"UPDATE internalEmail SET status=@status, notes=@notes, toid=@toid, fromid=@fromid, folder=@folder, action=@action WHERE id=@id";
                        command.Parameters.Add("@status", System.Data.SqlDbType.NVarChar, 50).Value = info.Status;
                        command.Parameters.Add("@notes", System.Data.SqlDbType.NText).Value = info.Memo;
                        command.Parameters.Add("@toid", System.Data.SqlDbType.Int).Value = info.ToId;
                        command.Parameters.Add("@fromid", System.Data.SqlDbType.Int).Value = info.FromId;
                        command.Parameters.Add("@folder", System.Data.SqlDbType.NVarChar, 20).Value = info.Folder;
                        command.Parameters.Add("@emaildate", System.Data.SqlDbType.DateTime).Value = info.Day;
                        command.Parameters.Add("@action", System.Data.SqlDbType.NVarChar, 80).Value = info.Action;
                        command.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = info.ID;

                        command.Connection.Open();
                        command.ExecuteNonQuery();
                        command.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Updating the Internal Email " + info.Day.ToShortDateString() + ":" + info.Document.ID.ToString(), e);
                throw new CreateException("Failed to update the internalEmail due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Clears the unread flag and stamps the read date only while the row is still unread, so a
        /// repeated call keeps the first read time and changes nothing.
        /// </summary>
        public void MarkAsRead(int internalMailId)
        {
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();

                string sql = string.Format(
                    "UPDATE [internalemail] SET [unread]=0, [readdate]=@readdate WHERE [id]={0} AND [unread]=1", internalMailId);

                using (SqlCommand command = new SqlCommand(sql, conn))
                {
                    command.Parameters.Add("@readdate", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                    command.ExecuteNonQuery();
                    command.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Counts unread mail addressed to the user whose document is not deleted. Unlike the
        /// finders, it applies no document permission checks, so the count can exceed the number of
        /// mails the finders return. The inner join leaves out mail whose document row is gone.
        /// </summary>
        public int GetUnreadCount(int userId)
        {
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                conn.Open();

                StringBuilder sb = new StringBuilder("SELECT COUNT(*) FROM [internalemail] im INNER JOIN [document] d ON im.documentid=d.id");
                sb.Append(" WHERE d.deleted=0 AND im.[unread]=1 AND im.[toid]=");
                sb.Append(userId);

                using (SqlCommand command = new SqlCommand(sb.ToString(), conn))
                {
                    SqlDataReader reader = command.ExecuteReader();
                    // COUNT(*) always yields one row; the zero fallback only covers a reader that
                    // returns no row.
                    int returnValue = reader.Read() ? (int)reader.GetValue(0) : 0;
                    reader.Read();
                    command.Connection.Close();
                    return returnValue;
                }
            }
        }

        #region Find

        /// <summary>
        /// Returns one page of mail addressed to the user in a folder, optionally unread only, and
        /// sets pageDetail.TotalRows as a side effect. The CTE numbers rows by the mapped sort
        /// column, one query counts them and a second fetches the page. TotalRows counts rows
        /// before MakeInternalEmails filtering, so a page can hold fewer than MaxRows items while
        /// the total still counts the dropped ones.
        /// </summary>
        public DataDrivenPagedCollection<InternalEmailInfo> FindFolderContentsSentToUser(string folder, IUserInfo user, bool unreadOnly, DataDrivenPageDetail pageDetail)
        {
            try
            {
                StringBuilder statement = new StringBuilder();
                statement.Append(" WITH _CTE_ AS (SELECT DISTINCT ");
                statement.AppendFormat(" ROW_NUMBER() OVER (ORDER BY {0} {1}) AS _PagedRowNumber_ , ", DatabaseFieldMapping(pageDetail.OrderByAttribute), pageDetail.Ascending ? "ASC" : "DESC");
                // notes is cast from ntext to nvarchar(max) because SQL Server does not allow
                // ntext in a SELECT DISTINCT. The document.deleted = 0 test in WHERE also discards
                // rows the left join left without a document.
                statement.AppendFormat(string.Format(
                    @" [internalemail].id, [internalemail].emaildate, [internalemail].toid, [internalemail].fromid, [internalemail].name,
                    [internalemail].documentid, [internalemail].status, cast ([internalemail].notes as [NVarChar](max)) as 'notes', [internalemail].folder, [internalemail].unread,
                    [internalemail].readdate, [internalemail].action, [document].[deleted] as documentdeleted FROM [internalEmail] left join [document] on [internalemail].[documentid]=[document].[id] WHERE toid={0} AND internalEmail.folder=@folder {1} AND document.deleted = 0", user.ID, unreadOnly ? " AND unread=1" : string.Empty));

                StringBuilder countStatement = new StringBuilder();
                countStatement.Append(statement.ToString());
                // Closes the CTE and counts its rows; the same CTE text is reused for the data
                // query so both see the same filter.
                countStatement.Append(" ) SELECT count(*) FROM _CTE_ ");

                //get count
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(countStatement.ToString(), conn))
                    {
                        command.Parameters.Add("@folder", System.Data.SqlDbType.NVarChar, 20).Value = folder;
                        command.Connection.Open();
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // The count query returns a single row, so this loop sets
                                // TotalRows once.
                                pageDetail.TotalRows = (int)reader[0];
                            }
                        }
                    }
                }

                //get data
                StringBuilder dataStatement = new StringBuilder();
                dataStatement.Append(statement.ToString());
                // ROW_NUMBER starts at 1, so StartRowIndex is 1-based. With StartRowIndex 21 and
                // MaxRows 10 the range is 21 to 30.
                dataStatement.AppendFormat(" ) SELECT * FROM _CTE_ WHERE _PagedRowNumber_ BETWEEN {0} AND {1}",
                    pageDetail.StartRowIndex,
                    pageDetail.StartRowIndex + pageDetail.MaxRows - 1);
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Empty, conn))
                    {
                        command.CommandText = dataStatement.ToString();
                        command.Parameters.Add("@folder", System.Data.SqlDbType.NVarChar, 20).Value = folder;
                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();
                        ArrayList emails = MakeInternalEmails(reader, user.ID);
                        reader.Close();
                        command.Connection.Close();
                        // Wraps the converted mails together with the same pageDetail, which now
                        // carries TotalRows.
                        return new DataDrivenPagedCollection<InternalEmailInfo>(emails.Cast<InternalEmailInfo>().ToList(), pageDetail);
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Querying for Internal Mail for '" + user.ID.ToString() + "' in folder " + folder, ex);
                throw new FindException("Failed to find documents in internalEmail due to: " + ex.ToString());
            }
        }


        /// <summary>
        /// Unpaged version of the query above: all mail addressed to the user in the folder, with
        /// non-deleted documents, optionally unread only.
        /// </summary>
        public ArrayList FindFolderContentsSentToUser(string folder, IUserInfo user, bool unreadOnly)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Empty, conn))
                    {
                        command.CommandText = string.Format(
                            @"SELECT [internalemail].*, [document].[deleted] as documentdeleted FROM [internalEmail] left join [document] on [internalemail].[documentid]=[document].[id] WHERE toid={0} AND internalemail.folder=@folder {1} AND document.deleted = 0", user.ID, unreadOnly ? " AND unread=1" : string.Empty);
                        command.Parameters.Add("@folder", System.Data.SqlDbType.NVarChar, 20).Value = folder;
                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();
                        ArrayList emails = MakeInternalEmails(reader, user.ID);
                        reader.Close();
                        command.Connection.Close();
                        return emails;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Querying for Internal Mail for '" + user.ID.ToString() + "' in folder " + folder, ex);
                throw new FindException("Failed to find documents in internalEmail due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the user's sent mail in a folder, matched on fromid. The user's own id drives
        /// the permission checks in MakeInternalEmails.
        /// </summary>
        public ArrayList FindFolderContentsSentByUser(string folder, IUserInfo user)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Empty, conn))
                    {
                        command.CommandText =
                            @"SELECT [internalemail].*, [document].[deleted] as documentdeleted FROM [internalEmail] left join [document] on [internalemail].[documentid]=[document].[id] WHERE fromid=@fromid AND internalEmail.folder=@folder AND document.deleted = 0 ";
                        command.Parameters.Add("@fromid", System.Data.SqlDbType.Int).Value = user.ID;
                        command.Parameters.Add("@folder", System.Data.SqlDbType.NVarChar, 20).Value = folder;
                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();
                        ArrayList emails = MakeInternalEmails(reader, user.ID);
                        reader.Close();
                        command.Connection.Close();
                        return emails;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Querying for Internal Email send by '" + user.ID.ToString() + "' in folder " + folder, ex);
                throw new FindException("Failed to find documents in internalEmail due to: " + ex.ToString());
            }

        }

        /// <summary>
        /// Paged sent-mail query, built the same way as the received one but matched on fromid. Its
        /// WHERE has no document.deleted test, so deleted-document rows are counted in TotalRows
        /// and dropped only during conversion.
        /// </summary>
        public DataDrivenPagedCollection<InternalEmailInfo> FindFolderContentsSentByUser(string folder, IUserInfo user, bool unreadOnly, DataDrivenPageDetail pageDetail)
        {
            try
            {
                StringBuilder statement = new StringBuilder();
                statement.Append(" WITH _CTE_ AS (SELECT DISTINCT ");
                statement.AppendFormat(" ROW_NUMBER() OVER (ORDER BY {0} {1}) AS _PagedRowNumber_ , ", DatabaseFieldMapping(pageDetail.OrderByAttribute), pageDetail.Ascending ? "ASC" : "DESC");
                statement.AppendFormat(string.Format(
                    @" [internalemail].id, [internalemail].emaildate, [internalemail].toid, [internalemail].fromid, [internalemail].name,
                    [internalemail].documentid, [internalemail].status, cast ([internalemail].notes as [NVarChar](max)) as 'notes', [internalemail].folder, [internalemail].unread,
                    [internalemail].readdate, [internalemail].action, [document].[deleted] as documentdeleted FROM [internalEmail] left join [document] on [internalemail].[documentid]=[document].[id] WHERE fromid={0} AND [internalemail].[folder]=@folder {1}", user.ID, unreadOnly ? " AND unread=1" : string.Empty));

                StringBuilder countStatement = new StringBuilder();
                countStatement.Append(statement.ToString());
                countStatement.Append(" ) SELECT count(*) FROM _CTE_ ");

                //get count
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(countStatement.ToString(), conn))
                    {
                        command.Parameters.Add("@folder", System.Data.SqlDbType.NVarChar, 20).Value = folder;
                        command.Connection.Open();
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                pageDetail.TotalRows = (int)reader[0];
                            }
                        }
                    }
                }

                //get data
                StringBuilder dataStatement = new StringBuilder();
                dataStatement.Append(statement.ToString());
                dataStatement.AppendFormat(" ) SELECT * FROM _CTE_ WHERE _PagedRowNumber_ BETWEEN {0} AND {1}",
                    pageDetail.StartRowIndex,
                    pageDetail.StartRowIndex + pageDetail.MaxRows - 1);
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Empty, conn))
                    {
                        command.CommandText = dataStatement.ToString();
                        command.Parameters.Add("@folder", System.Data.SqlDbType.NVarChar, 20).Value = folder;
                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();
                        ArrayList emails = MakeInternalEmails(reader, user.ID);
                        reader.Close();
                        command.Connection.Close();
                        return new DataDrivenPagedCollection<InternalEmailInfo>(emails.Cast<InternalEmailInfo>().ToList(), pageDetail);
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Querying for Internal Mail for '" + user.ID.ToString() + "' in folder " + folder, ex);
                throw new FindException("Failed to find documents in internalEmail due to: " + ex.ToString());
            }

        }

        /// <summary>
        /// Returns every mail the user sent or received, in any folder; the same row cannot come
        /// back twice, since each row is tested once against the OR.
        /// </summary>
        public ArrayList FindAllUserEmails(IUserInfo user)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Empty, conn))
                    {
                        command.CommandText =
                            @"SELECT [internalemail].*, [document].[deleted] as documentdeleted FROM [internalEmail] left join [document] on [internalemail].[documentid]=[document].[id] WHERE toid=@toid OR fromid=@fromid";
                        command.Parameters.Add("@toid", System.Data.SqlDbType.Int).Value = user.ID;
                        command.Parameters.Add("@fromid", System.Data.SqlDbType.Int).Value = user.ID;
                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();
                        ArrayList emails = MakeInternalEmails(reader, user.ID);
                        reader.Close();
                        command.Connection.Close();
                        return emails;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Querying for Internal Email send and receieved by '" + user.ID.ToString() + "'", ex);
                throw new FindException("Failed to find documents in internalEmail due to: " + ex.ToString());
            }

        }

        /// <summary>
        /// Returns all mail attached to one document, whoever the sender or recipient; userId only
        /// drives the permission checks in conversion.
        /// </summary>
        public ArrayList FindByDocumentID(int documentID, int userId)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Empty, conn))
                    {
                        command.CommandText = "SELECT [internalemail].*, [document].[deleted] as documentdeleted FROM [internalEmail] left join [document] on [internalemail].[documentid]=[document].[id] WHERE documentid=@documentid";
                        command.Parameters.Add("@documentid", System.Data.SqlDbType.Int).Value = documentID;
                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();
                        ArrayList emails = MakeInternalEmails(reader, userId);
                        reader.Close();
                        command.Connection.Close();
                        return emails;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Querying for Internal Emails for " + documentID.ToString(), ex);
                throw new FindException("Failed to find internalEmail days for document " + documentID.ToString() + " due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns every mail in the table that survives conversion for the given user;
        /// PerformDbUpgrade uses it to copy mail into Sent Items.
        /// </summary>
        public ArrayList FindAll(int userId)
        {
            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Empty, conn))
                    {
                        command.CommandText = "SELECT [internalemail].*, [document].[deleted] as documentdeleted FROM [internalEmail] left join [document] on [internalemail].[documentid]=[document].[id]";
                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();
                        ArrayList emails = MakeInternalEmails(reader, userId);
                        reader.Close();
                        command.Connection.Close();

                        return emails;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Quernying for all Internal Emails.", ex);
                throw new FindException("Failed to find all Internal Emails due to: " + ex.ToString());
            }
        }

        /// <summary>
        /// Converts reader rows into InternalEmailInfo objects, skipping rows whose document is
        /// missing, deleted, not viewable, or whose case the user lacks permission on. Each feeding
        /// query must supply documentdeleted, documentid, emaildate, status, notes, id, toid,
        /// fromid, folder, unread and action. Documents, cases and clients are cached for this call
        /// only. The caller owns the reader and closes it afterward.
        /// </summary>
        protected ArrayList MakeInternalEmails(SqlDataReader reader, int userId)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            var returnValue = new ArrayList();
            var docDictionary = new Dictionary<int, IDocumentInfo>();
            var caseDictionary = new Dictionary<int, ICaseInfoDescriptor>();
            var clientDictionary = new Dictionary<int, IClientInfoDescriptor>();
            while (reader.Read())
            {
                // documentdeleted is NULL when a left join found no document row, and such mail is
                // skipped.
                if (reader["documentdeleted"] is DBNull)
                    continue;
                bool deleted = (bool)reader["documentdeleted"];
                if (deleted)
                    continue;

                int docid = (int)reader["documentid"];
                IDocumentInfo doc = null;
                if (docDictionary.ContainsKey(docid))
                {
                    doc = docDictionary[docid];
                }
                else
                {
                    // Only non-null documents are cached, so an id that returned null is fetched
                    // again each time it recurs in the result.
                    try
                    {
                        doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(docid, null);
                        if (doc != null)
                            docDictionary.Add(docid, doc);
                    }
                    catch (NotAuthorizedException)
                    {
                        // Ignore this mail as we do not have permission to view them
                        CMSLogger.Logger.Warn($"Cannot build internal email for user (id={userId}) as they do not have permission on doc id={docid}.");
                        // A NotAuthorizedException from the document lookup drops just this mail
                        // and the loop goes on.
                        continue;
                    }
                }

                if (doc == null)
                    CMSLogger.Logger.Warn("Cannot build internal email as document for id " + docid.ToString() + " is null");
                else
                {
                    string infoName = string.Empty;
                    string fsName = string.Empty;
                    // Equal InfoID and FSID means the document sits directly on a client, so both
                    // names are the client's name; otherwise InfoID is a case and FSID the client
                    // that owns it.
                    if (doc.InfoID == doc.FSID)
                    {
                        IClientInfoDescriptor info = null;
                        if (clientDictionary.ContainsKey(doc.InfoID))
                        {
                            info = clientDictionary[doc.InfoID];
                        }
                        else
                        {

                            info = ClientMgmtSession.Session.GetClientDescriptor(doc.InfoID);
                            if(info != null)
                                clientDictionary.Add(doc.InfoID, info);
                        }
                        if (info != null)
                            infoName = fsName = info.Name;
                    }
                    else
                    {
                        ICaseInfoDescriptor info = null;
                        if (caseDictionary.ContainsKey(doc.InfoID))
                        {
                            info = caseDictionary[doc.InfoID];
                        }
                        else
                        {
                            info = DDCaseMgmtSession.Session.GetCaseDescriptorById(doc.InfoID);
                            if (info != null)
                                caseDictionary.Add(doc.InfoID, info);
                        }
                        // Permission is checked only on the case branch; a case that could not be
                        // found skips the check and leaves both names empty.
                        if (info != null)
                        {
                            //check if the user actually has permission on the case
                            if (!ACLSecurityManager.Instance.HasPermission(userId, info))
                                continue;

                            infoName = info.Name;
                            IClientInfoDescriptor fsInfo = null;
                            if (clientDictionary.ContainsKey(doc.FSID))
                            {
                                fsInfo = clientDictionary[doc.FSID];
                                // A cached client is used directly; clients are only cached when
                                // non-null, so fsInfo cannot be null here.
                                fsName = fsInfo.Name;
                            }
                            else
                            {
                                fsInfo = ClientMgmtSession.Session.GetClientDescriptor(doc.FSID);
                                if (fsInfo != null)
                                {
                                    clientDictionary.Add(doc.FSID, fsInfo);
                                    fsName = fsInfo.Name;
                                }
                            }
                        }
                    }
                    // emaildate is passed through DateTimeUtil.AsUtcDt before it reaches the
                    // object; readdate is never read here.
                    var email = new InternalEmailInfo(doc, DateTimeUtil.AsUtcDt((DateTime)reader["emaildate"])/*record creation date*/, (string)reader["status"], (string)reader["notes"]);
                    email.ID = (int)reader["id"];
                    email.ToId = (int)reader["toid"];
                    email.FromId = (int)reader["fromid"];
                    email.Folder = (string)reader["folder"];
                    email.UnRead = (bool)reader["unread"];
                    email.Action = (string)reader["action"];
                    email.FsIdName = fsName;
                    email.InfoIdName = infoName;


                    returnValue.Add(email);
                }
            }

            // The timing covers only this conversion, including the document, client and case
            // lookups, and is logged at Debug level.
            sw.Stop();
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                var logString = new StringBuilder();
                logString.Append("MakeInternalEmails:Converted ");
                logString.Append(returnValue.Count);
                logString.Append(" objects in ");
                logString.Append(sw.Elapsed);
                CMSLogger.Logger.Debug(logString.ToString());
            }
            return returnValue;
        }

        /// <summary>
        /// Returns mail that has follow-ups for the user, joined on followup.info_id equal to the
        /// mail id. This path builds objects itself, without the deleted-document, permission and
        /// name steps of MakeInternalEmails, and adds the follow-up data to each. Any exception is
        /// logged and swallowed, so the caller gets whatever was collected before the failure,
        /// possibly an empty list.
        /// </summary>
        public ArrayList FindInternalEmailFollowUps(IUserInfo userInfo, DateTime start, DateTime end)
        {
            ArrayList returnValue = new ArrayList();

            try
            {
                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Empty, conn))
                    {
                        command.CommandText = "SELECT [internalemail].*, [followup].*, [document].[deleted] as documentdeleted FROM [internalemail] left join [document] on [internalemail].[documentid]=[document].[id] join [followup] on [internalemail].[id] = [followup].[info_id] WHERE [followup].[userid] = @userid";
                        command.Parameters.Add("@userid", System.Data.SqlDbType.Int).Value = userInfo.ID;
                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            // Get the document
                            int docId = (int)reader["documentid"];
                            // A document that comes back null skips the row; an exception here
                            // ends the whole loop through the catch blocks below.
                            IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId, null);
                            if (doc == null)
                                continue;

                            InternalEmailInfo internalEmail = new InternalEmailInfo(doc, DateTimeUtil.AsUtcDt((DateTime)reader["emaildate"])/*record creation date*/, (string)reader["status"], (string)reader["notes"]);

                            internalEmail.ID = (int)reader["id"];
                            internalEmail.ToId = (int)reader["toid"];
                            // fromid is resolved through the user data session and its ID read
                            // back, so a sender id with no user record throws and ends the loop.
                            internalEmail.FromId = UserDataSession.Instance.FindByPrimaryKey((int)reader["fromid"]).ID;
                            internalEmail.Folder = (string)reader["folder"];

                            // update follow up
                            internalEmail.CopyFollowUp(FollowUpDataSession.Instance.GetFollowUpByID(internalEmail.ID, internalEmail.ModelId));
                            returnValue.Add(internalEmail);
                        }
                        reader.Close();
                        command.Connection.Close();
                    }
                }
            }
            catch (SqlException e)
            {
                CMSLogger.Logger.Error("Failed to retrieve Internal Email Follow Ups", e);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to retrieve Internal Email Follow Ups", e);
            }

            return returnValue;
        }

        #endregion

        /// <summary>
        /// Returns mail whose document belongs to the given info, optionally limited to some
        /// folders, with the user's id driving the permission checks. Only the document table is
        /// joined, so mail attached through a document shortcut is not found here. Null or empty
        /// folders means no folder filter.
        /// </summary>
        public ArrayList FindAllForInfoId(int infoId, List<InternalMailFolder> folders, int userId)
        {
            StringBuilder sql = new StringBuilder(@"SELECT im.[id], im.[emaildate], im.[toid], im.[fromid], im.[name], im.[documentid],");
            sql.Append(@"im.[status], im.[notes], im.[folder], im.[unread], im.[action], [doc].[deleted] as documentdeleted  ");
            sql.Append(@"FROM [INTERNALEMAIL] im JOIN [DOCUMENT] doc ON im.[documentid]=doc.[id] WHERE doc.[info_id_fk]=");
            sql.Append(infoId);

            // Builds " AND (im.[folder]='a' OR im.[folder]='b')" from each folder's enum
            // description; for two folders the descriptions of both are placed between the quotes.
            if (folders != null && folders.Count > 0)
            {
                bool firstTime = true;
                var folderSql = new StringBuilder();
                folderSql.Append(" AND (");
                bool firstTimeInSubClause = true;
                foreach (var folder in folders)
                {
                    // All anywhere in the list cancels the whole folder clause, even when other
                    // folders came before it, so every folder is returned.
                    if (folder == InternalMailFolder.All)
                    {
                        firstTime = false;
                        break;
                    }
                    if (!firstTimeInSubClause)
                    {
                        folderSql.Append(" OR ");
                    }
                    folderSql.Append("im.[folder]='");
                    folderSql.Append(CMS.Util.EnumUtil.GetDescription(folder));
                    folderSql.Append("'");
                    firstTimeInSubClause = false;
                }
                folderSql.Append(")");
                if (firstTime)
                {
                    sql.Append(folderSql);
                }
            }
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug("About to execute SQL:" + sql.ToString());
            }

            // The statement embeds infoId and the folder descriptions as text and has no
            // parameters.
            using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand command = new SqlCommand(sql.ToString(), conn))
                {
                    command.Connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    ArrayList emails = MakeInternalEmails(reader, userId);
                    reader.Close();
                    command.Connection.Close();

                    return emails;
                }
            }
        }

        #endregion
    }
}
