/*
 * Reads and writes rows of the USERLIST table through one shared instance. GetTableDescriptors
 * gives the base data tier the table name and its CREATE statement. GetUserList selects every row
 * of one type and maps each into a UserListEntry. AddUserList inserts a list of entries one row at
 * a time. Each call opens and disposes its own connection from ConnectionManager.
 */
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Data;
using CMS.Business.Userlist;
using System.Data.SqlClient;

namespace CMS.Data.Userlist
{
    public class UserListDataTier : ASqlDataTier
    {
    	#region Singleton instance

    	private static UserListDataTier _instance;

		/// <summary>
		/// Created lazily on first access; the constructor is private, so this property is the only
		/// way to get the tier.
		/// </summary>
		public static UserListDataTier Instance
    	{
    		get
    		{
				if (_instance == null)
				{
					_instance = new UserListDataTier();
				}
    			return _instance;
    		}
    	}
    	#endregion

		private string GET_USERLIST_SQL = "SELECT * FROM [USERLIST] WHERE [type]=@type";

		private string INSERT_SQL = "INSERT INTO [USERLIST] ([id],[order],[type],[category],[name],[comment],[tag]) VALUES (@id, @order, @type, @category, @name, @comment, @tag)";

		/// <summary>
		/// Reader columns in GetUserList are looked up by these names, so they must match
		/// GetCreateSql and INSERT_SQL.
		/// </summary>
		private string SQL_USERLIST_TABLE = "USERLIST";
		private string SQL_ID_COLUMN = "id";
		private string SQL_ORDER_COLUMN = "order";
		private string SQL_TYPE_COLUMN = "type";
		private string SQL_CATEGORY_COLUMN = "category";
		private string SQL_NAME_COLUMN = "name";
		private string SQL_COMMENT_COLUMN = "comment";
		private string SQL_TAG_COLUMN = "tag";

		private UserListDataTier()
		{
		}

		protected override List<TableDescriptor> GetTableDescriptors()
		{
            TableDescriptor tableDescriptor = new TableDescriptor(SQL_USERLIST_TABLE, GetCreateSql(), null);
			
            List<TableDescriptor> descriptors = new List<TableDescriptor>();
			descriptors.Add(tableDescriptor);
			return descriptors;
		}

		/// <summary>
		/// Returns the table creation SQL
		/// </summary>
		protected string GetCreateSql()
		{
			// id is the primary key, so two entries with the same ID cannot both be inserted; the
			// text columns are NOT NULL, which lets GetUserList cast them straight to string.
			return "CREATE TABLE [dbo].[USERLIST]("
				+ "[id] [int] PRIMARY KEY NOT NULL default(-1), "
				+ "[order] [int] NOT NULL DEFAULT(''),\t"
				+ "[type] [NVarChar](50) NOT NULL DEFAULT(''), "
				+ "[category] [NVarChar](50) NOT NULL DEFAULT(''), "
				+ "[name] [NVarChar](50) NOT NULL DEFAULT(''), "
				+ "[comment] [NVarChar](200) NOT NULL DEFAULT(''), "
				+ "[tag] [NVarChar](200) NOT NULL DEFAULT(''))";
		}

		public List<IUserListEntry> GetUserList(string type)
		{
			string sql = GET_USERLIST_SQL;

			if (CMSLogger.Logger.IsDebugEnabled)
				CMSLogger.Logger.Debug("GetUserList() - Executing SQL - " + sql);

			List<IUserListEntry> userList = new List<IUserListEntry>();

			using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
			{
				using (SqlCommand cmd = new SqlCommand(sql, connection))
				{
					// A null type is sent as an empty string, so it matches rows stored with an
					// empty type.
					cmd.Parameters.AddWithValue("@type", (object)type ?? string.Empty);
					connection.Open();
					SqlDataReader rdr = cmd.ExecuteReader();

					while (rdr.Read())
					{
						UserListEntry e = new UserListEntry();
						// These casts rely on the column types in GetCreateSql: int for id and
						// order, nvarchar for the rest.
						e.ID = (int)rdr[SQL_ID_COLUMN];
						e.Order = (int)rdr[SQL_ORDER_COLUMN];
						e.Type = (string)rdr[SQL_TYPE_COLUMN];
						e.Category = (string)rdr[SQL_CATEGORY_COLUMN];
						e.Name = (string)rdr[SQL_NAME_COLUMN];
						e.Comment = (string)rdr[SQL_COMMENT_COLUMN];
						e.Tag = (string)rdr[SQL_TAG_COLUMN];

						userList.Add(e);
					}
				}
			}

			return userList;
		}

		/// <summary>
		/// All entries share one connection and one command. An exception on any entry stops the
		/// loop, and the entries already inserted stay in the table.
		/// </summary>
		public void AddUserList(List<IUserListEntry> userList)
		{
			using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = connection;

					connection.Open();
					foreach (IUserListEntry e in userList)
					{
						cmd.CommandText = INSERT_SQL;
						// The command is reused, so without clearing, the second entry would add a
						// duplicate @id parameter.
						cmd.Parameters.Clear();
						cmd.Parameters.AddWithValue("@id", e.ID);
						cmd.Parameters.AddWithValue("@order", e.Order);
						// Null text fields are sent as empty strings to satisfy the NOT NULL
						// columns.
						cmd.Parameters.AddWithValue("@type", (object)e.Type ?? string.Empty);
						cmd.Parameters.AddWithValue("@category", (object)e.Category ?? string.Empty);
						cmd.Parameters.AddWithValue("@name", (object)e.Name ?? string.Empty);
						cmd.Parameters.AddWithValue("@comment", (object)e.Comment ?? string.Empty);
						cmd.Parameters.AddWithValue("@tag", (object)e.Tag ?? string.Empty);

						if (CMSLogger.Logger.IsDebugEnabled)
							CMSLogger.Logger.Debug("AddUserList() - Executing SQL - " + INSERT_SQL);

						cmd.ExecuteNonQuery();
					}
				}
			}
		}
    }
}
