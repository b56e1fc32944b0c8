/*
 * Stores contact folders with plain SQL, opening a new connection for each call. Every statement
 * goes through Command, which binds all four folder fields from one info object. Callers that need
 * a single field build a placeholder ContactFolderInfo, using -1 and the empty string for the
 * rest, and the SQL uses only the parameters it names. Query maps each row back to a
 * ContactFolderInfo.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using CMS.Business.Contact;
using CMS.Business.Util;

namespace CMS.Data.Contact
{
    /// <summary>
    /// The contact folders in the table contact_folder (id, name, categoryid, parentfolderid), the
    /// table that ContactCategorySqlDataSession reads for folders in use. New folders take their id
    /// from the UidGenerater.
    /// </summary>
    public class ContactFolderSqlDataSession : IContactFolderDataSession
    {
        private const string COLUMNS = "SELECT [id], [name], [categoryid], [parentfolderid] FROM [contact_folder]";

        public IContactFolderInfo Create(IContactFolderInfo folderInfo)
        {
            // Any id in the passed info is ignored. A new one comes from UidGenerater, and only
            // the returned object carries it.
            ContactFolderInfo created = new ContactFolderInfo(UidGenerater.Instance.GetUid(), folderInfo.Name, folderInfo.CategoryID, folderInfo.ParentFolderID);
            Execute("INSERT INTO [contact_folder] ([id], [name], [categoryid], [parentfolderid]) VALUES (@id, @name, @categoryid, @parentfolderid)", created);
            return created;
        }

        public void Delete(int id)
        {
            // Only @id is used by the statement; the other fields are filler.
            Execute("DELETE FROM [contact_folder] WHERE [id]=@id", new ContactFolderInfo(id, string.Empty, -1, -1));
        }

        public void Update(ref IContactFolderInfo folderInfo)
        {
            // The row is matched by ID and every other column is overwritten; the ref argument is
            // not reassigned.
            Execute("UPDATE [contact_folder] SET [name]=@name, [categoryid]=@categoryid, [parentfolderid]=@parentfolderid WHERE [id]=@id", folderInfo);
        }

        /// <summary>
        /// Whether a folder of the same name (any case) stands under the same parent and category.
        /// </summary>
        public bool Contains(ref IContactFolderInfo folderInfo)
        {
            // Matching is case-insensitive on the name and exact on both ids. A folder "Letters"
            // with category 3 and parent 7 is found by a check of "LETTERS", 3, 7, but not by
            // "Letters", 3, 8. The argument's own ID is not excluded, so a stored folder checked
            // against itself counts as contained.
            return Query(COLUMNS + " WHERE UPPER([name])=UPPER(@name) AND [categoryid]=@categoryid AND [parentfolderid]=@parentfolderid", folderInfo).Count > 0;
        }

        public IContactFolderInfo FindByPrimaryKey(int id)
        {
            ArrayList found = Query(COLUMNS + " WHERE [id]=@id", new ContactFolderInfo(id, string.Empty, -1, -1));
            // Returns null when no row has the id.
            return found.Count > 0 ? (IContactFolderInfo)found[0] : null;
        }

        public ArrayList FindFolders(int categoryID)
        {
            return Query(COLUMNS + " WHERE [categoryid]=@categoryid", new ContactFolderInfo(-1, string.Empty, categoryID, -1));
        }

        public ArrayList FindAll()
        {
            // A null info binds no parameters; the unfiltered select names none.
            return Query(COLUMNS, null);
        }

        private static SqlCommand Command(SqlConnection connection, string sql, IContactFolderInfo folderInfo)
        {
            SqlCommand command = new SqlCommand(sql, connection);
            if (folderInfo != null)
            {
                command.Parameters.Add("@id", SqlDbType.Int).Value = folderInfo.ID;
                // A null name is bound as the empty string, so the parameter always has a value.
                command.Parameters.Add("@name", SqlDbType.NVarChar, 255).Value = folderInfo.Name ?? string.Empty;
                command.Parameters.Add("@categoryid", SqlDbType.Int).Value = folderInfo.CategoryID;
                command.Parameters.Add("@parentfolderid", SqlDbType.Int).Value = folderInfo.ParentFolderID;
            }
            return command;
        }

        private static void Execute(string sql, IContactFolderInfo folderInfo)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            using (SqlCommand command = Command(connection, sql, folderInfo))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        private static ArrayList Query(string sql, IContactFolderInfo folderInfo)
        {
            ArrayList folders = new ArrayList();
            using (SqlConnection connection = ConnectionManager.NewConnection)
            using (SqlCommand command = Command(connection, sql, folderInfo))
            {
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        folders.Add(new ContactFolderInfo((int)reader["id"], (string)reader["name"], (int)reader["categoryid"], (int)reader["parentfolderid"]));
                }
            }
            return folders;
        }
    }
}
