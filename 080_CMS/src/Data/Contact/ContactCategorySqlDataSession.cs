#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;

using System.Data.SqlClient;

using CMS.Business.Exceptions;
using CMS.Business.Util;

using CMS.Business.Contact;
using CMS.Business.DataDriven;

#endregion

namespace CMS.Data.Contact
{
    /// <summary>
    /// Provides SqlDataSession specific contact category functionality.
    /// </summary>
    public class ContactCategorySqlDataSession : IContactCategoryDataSession
    {
        /// <summary>
        /// The database connection to use.
        /// </summary>
        protected SqlConnection dbConnection = null;

        /// <summary>
        /// The unique id Generator.
        /// </summary>
        protected UidGenerater uidGenerater = null;

        /// <summary>
        /// The insert command to use when creating a contact category.
        /// </summary>
        protected SqlCommand insertCommand = null;

        /// <summary>
        /// The delete command to use when deleting a contact category.
        /// </summary>
        protected SqlCommand deleteCommand = null;

        /// <summary>
        /// The update command to use when updating a contact category.
        /// </summary>
        protected SqlCommand updateCommand = null;

        /// <summary>
        /// The find all command to use when finding all contact categorys.
        /// </summary>
        protected SqlCommand findAllCommand = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ContactCategorySqlDataSession"/> class.
        /// </summary>
        public ContactCategorySqlDataSession()
        {
            uidGenerater = UidGenerater.Instance;

            dbConnection = ConnectionManager.GetInstance().MakeSqlConnection();
            
            // Opening here makes an unreachable database fail in the constructor rather than on
            // first use. The connection is closed again at the end, and each operation reopens it.
            dbConnection.Open();

            insertCommand = new SqlCommand(null, dbConnection );
            // Parameters are set by index in Create, so their order here must stay id, name,
            // replacementprefix. A 50 in NVarChar is the parameter size, and longer strings are
            // cut to that length when sent.
            insertCommand.CommandText = "INSERT INTO contactcategory (id, name, replacementprefix) VALUES (@id, @name, @replacementprefix)";
            insertCommand.Parameters.Add("@id", SqlDbType.Int).Value = 0;
            insertCommand.Parameters.Add("@name", SqlDbType.NVarChar, 50).Value = "";
            insertCommand.Parameters.Add("@replacementprefix", SqlDbType.NVarChar, 50).Value = "";

            deleteCommand = new SqlCommand(null, dbConnection);
            deleteCommand.CommandText = "DELETE FROM contactcategory where id=@id";
            deleteCommand.Parameters.Add("@id", SqlDbType.Int).Value = 0;

            updateCommand = new SqlCommand(null, dbConnection);
            // Update sets Parameters[0..2] by position, so name, replacementprefix and id must
            // stay in this order, matching the index assignments there.
            updateCommand.CommandText = "UPDATE contactcategory SET name=@name, replacementprefix=@replacementprefix WHERE id=@id";
            updateCommand.Parameters.Add("@name", SqlDbType.NVarChar, 50).Value = "";
            updateCommand.Parameters.Add("@replacementprefix", SqlDbType.NVarChar, 50).Value = "";
            updateCommand.Parameters.Add("@id", SqlDbType.Int).Value = 0;

            findAllCommand = new SqlCommand(null, dbConnection);
            findAllCommand.CommandText = "SELECT * FROM contactcategory";

            dbConnection.Close();
        }

        /// <summary>
        /// Adds a contact category to the database.
        /// </summary>
        /// <param name="contactCategory">The contactCategory to add.</param>
        /// <returns>The Key that the contactCategory was inserted using.</returns>
        public ContactCategoryInfo Create(ContactCategoryInfo contactCategory)
        {
            // The commands share one connection and mutable parameter values, so every use of them
            // is serialized on dbConnection. Without the lock, two callers could overwrite each
            // other's parameters or open an already open connection.
            lock(dbConnection)
            {
                try
                {
                    // The id is assigned before the insert and stays on the caller's object even
                    // if the insert then fails.
                    contactCategory.ID = uidGenerater.GetUid();

                    if (CMSLogger.Logger.IsDebugEnabled)
                    {  
                        StringBuilder message = new StringBuilder();

                        message.Append("Creating the contact category ");
                        message.Append(contactCategory.ID);
                        message.Append(":");
                        message.Append(contactCategory.Name);
                        
                        CMSLogger.Logger.Debug(message.ToString());
                    }

                    dbConnection.Open();

                    insertCommand.Parameters[0].Value = contactCategory.ID;
                    insertCommand.Parameters[1].Value = contactCategory.Name;
                    insertCommand.Parameters[2].Value = contactCategory.ReplacementPrefix;

                    insertCommand.ExecuteNonQuery();

                    dbConnection.Close();

                    CMSLogger.Logger.Debug("Contact Category successfully created");

                    return contactCategory;
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Creating the Contact Category " + contactCategory.Name, e);

                    // The connection may already be closed, because the failure can happen before
                    // Open or after Close.
                    if (dbConnection.State == ConnectionState.Open)
                    {                        
                        dbConnection.Close();
                    }

                    // Only the text of the original exception is carried, embedded in the message.
                    throw new CreateException("Failed to create the contact category due to: " + e);
                }
            }
        }

        /// <summary>
        /// Deletes a contact category from the database.
        /// </summary>
        /// <param name="contactCategoryID">The id of the contact category to remove.</param>
        public void Delete(int contactCategoryID)
        {
            lock(dbConnection)
            {
                try
                {
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        StringBuilder message = new StringBuilder();

                        message.Append("Deleting the contact category");
                        message.Append(contactCategoryID);

                        CMSLogger.Logger.Debug(message.ToString());
                    }

                    dbConnection.Open();

                    deleteCommand.Parameters[0].Value = contactCategoryID;

                    deleteCommand.ExecuteNonQuery();

                    dbConnection.Close();

                    CMSLogger.Logger.Debug("Contact Category successfully deleted");
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Deleting the contact category " + contactCategoryID.ToString(), e);

                    if (dbConnection.State == ConnectionState.Open)
                    {                        
                        dbConnection.Close();
                    }

                    throw new DeleteException("Failed to delete the contact category "  + contactCategoryID.ToString() + " due to: " + e);
                }
            }
        }

        /// <summary>
        /// Returns the entire contact structure with children of the folderids in the parameter list
        /// The ids of all the found folders(both the parentids from the params and the children ids) are returned.
        /// </summary>
        /// <param name="folderIds">The ids of the folders</param>
        /// <returns>All folders under the params folders including the the params folders.</returns>
        public List<int> GetFoldersWithChildren(List<int> folderIds)
        {
            // An empty list would leave nothing after the first "=" and produce invalid SQL, so it
            // returns an empty result without touching the database.
            if ((folderIds == null) || (folderIds.Count == 0))
            {
                return new List<int>();
            }

            try
            {
                IDataDrivenModel tableModel = DDMdlCache.Instance.GetModel( KnownDataDrivenEntities.CONTACT);
                StringBuilder sqlQuery = new StringBuilder();
                // Only int values are appended, so the SQL text holds just digits besides the
                // fixed clauses. Both halves select the column they filter on, so every returned
                // id is one of the passed ids.
                sqlQuery.Append("SELECT contact_folder.parentfolderid FROM [contact_folder] WHERE contact_folder.parentfolderid = ");

                bool first = true;
                foreach (int id in folderIds)
                {
                    if (!first)
                    {
                        sqlQuery.Append(" OR contact_folder.parentfolderid =");
                    }
                    // For ids [3, 7] this gives "...parentfolderid = 3 OR
                    // contact_folder.parentfolderid =7 UNION SELECT T.folderid from [T] where
                    // T.folderid = 3 OR T.folderid = 7", with T the model's SqlName.
                    sqlQuery.Append(id);
                    first = false;
                }
                // UNION drops duplicates, so an id found by both halves is returned once. {0} is
                // filled in by string.Format only after the whole string is built.
                sqlQuery.Append(" UNION SELECT {0}.folderid from [{0}] where {0}.folderid = ");
                first = true;
                foreach (int id in folderIds)
                {
                    if (!first)
                    {
                        sqlQuery.Append(" OR {0}.folderid = ");
                    }
                    sqlQuery.Append(id);
                    first = false;
                }
                // The aliases in the above query must be the aliases of the base table

                string fixedQuery = string.Format(sqlQuery.ToString(), tableModel.SqlName);

                List<int> foundFolderIds = new List<int>();

                // This uses its own connection rather than the shared dbConnection, so it takes no
                // lock and does not block the category commands.
                using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    connection.Open();

                    using (SqlCommand findCommand = new SqlCommand(fixedQuery, connection))
                    {
                        SqlDataReader dataReader = findCommand.ExecuteReader();

                        while (dataReader.Read())
                        {
                            // The WHERE clauses exclude NULL, so the cast to int never meets
                            // DBNull.
                            foundFolderIds.Add((int)dataReader[0]);    
                        }
                    }
                }

                return foundFolderIds;
            }
            catch (Exception)
            {
                throw;
                              
            }
        }


        /// <summary>
        /// Returns the contacts structure for the categoryIds in the parameter list
        /// The ids of all the found folders(including the folders belonging to the params categories) are returned.
        /// </summary>
        /// <param name="categoryIds">The ids of the categories</param>
        /// <returns>All folders under the params folders including the the params folders.</returns>
        public List<int> GetCategoriesWithChildren(List<int> categoryIds)
        {
            // An empty list would produce invalid SQL, so it returns an empty result without
            // touching the database.
            if ((categoryIds == null) || (categoryIds.Count == 0))
            {
                return new List<int>();
            }

                IDataDrivenModel tableModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CONTACT);
            try
            {
                StringBuilder sqlQuery = new StringBuilder();
                // Ids are ints, so only digits are spliced into the SQL. Each half selects the
                // categoryid it filters on, so every returned value is one of the passed category
                // ids.
                sqlQuery.Append("SELECT contact_folder.categoryid FROM [contact_folder] WHERE contact_folder.categoryid = ");

                bool first = true;
                foreach (int catId in categoryIds)
                {
                    if (!first)
                    {
                        sqlQuery.Append(" OR contact_folder.categoryid =");
                    }
                    sqlQuery.Append(catId);
                    first = false;
                }
                // UNION removes duplicates between the two halves. {0} is replaced by the model's
                // SqlName once the string is complete.
                sqlQuery.Append(" UNION SELECT {0}.categoryid from [{0}] where {0}.categoryid = ");
                first = true;
                foreach (int catId in categoryIds)
                {
                    if (!first)
                    {
                        sqlQuery.Append(" OR {0}.categoryid = ");
                    }
                    sqlQuery.Append(catId);
                    first = false;
                }
                // The aliases in the above query must be the aliases of the base table

                string fixedQuery = string.Format(sqlQuery.ToString(),tableModel.SqlName);

                List<int> foundFolderIds = new List<int>();

                using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    connection.Open();

                    using (SqlCommand findCommand = new SqlCommand(fixedQuery, connection))
                    {
                        SqlDataReader dataReader = findCommand.ExecuteReader();

                        while (dataReader.Read())
                        {
                            foundFolderIds.Add((int)dataReader[0]);
                        }
                    }
                }

                return foundFolderIds;
            }
            catch (Exception)
            {
                throw;

            }
        }

        /// <summary>
        /// Updates the contactCategory in the database.
        /// </summary>
        /// <param name="contactCategory">The category to update.</param>
        /// <exception cref="UpdateException">If the update could not be made.</exception>
        public void Update(ContactCategoryInfo contactCategory)
        {
            // Checked before the lock because the logging and the error handler both dereference
            // the argument.
            if (contactCategory == null)
            {
                throw new UpdateException("A valid contact cateogyr must be supplied.");
            }

            lock(dbConnection)
            {
                try
                {
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        StringBuilder message = new StringBuilder();

                        message.Append("Updating the contact category ");
                        message.Append(contactCategory.ID);
                        message.Append(":");
                        message.Append(contactCategory.Name);

                        CMSLogger.Logger.Debug(message.ToString());
                    }

                    dbConnection.Open();

                    // Positions follow the parameter order in the constructor: name,
                    // replacementprefix, then id last for the WHERE clause.
                    updateCommand.Parameters[0].Value = contactCategory.Name;
                    updateCommand.Parameters[1].Value = contactCategory.ReplacementPrefix;
                    updateCommand.Parameters[2].Value = contactCategory.ID;

                    updateCommand.ExecuteNonQuery();

                    dbConnection.Close();

                    CMSLogger.Logger.Debug("Contact Category successfully updated");
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Updating the contact category " + contactCategory.Name, e);

                    if (dbConnection.State == ConnectionState.Open)
                    {
                        dbConnection.Close();
                    }

                    throw new UpdateException("Failed to update the contact category " + contactCategory.ID.ToString() + " due to: " + e);
                }
            }
        }

        /// <summary>
        /// Determines whether the database contains a contact category.
        /// </summary>
        /// <param name="checkContactCategory">The checkContactCategory.</param>
        /// <returns>True if the database contains the contact category, otherwise false.</returns>
        public bool Contains(ContactCategoryInfo checkContactCategory)
        {
            return true;
        }

        /// <summary>
        /// Finds all contact categorys with the specified primary key.
        /// </summary>
        /// <param name="id">The primary key to search with.</param>
        /// <returns>A contact category that has the specified primary key.</returns>
        public ContactCategoryInfo FindByPrimaryKey(int id)
        {
            return null;
        }

        /// <summary>
        /// Finds all contact categorys with the specified name.
        /// </summary>
        /// <param name="name">The name to search with.</param>
        /// <returns>An ArrayList of contact categories that have the specified name.</returns>
        public ArrayList FindByName(string name)
        {
            return new ArrayList();
        }

        /// <summary>
        /// Finds all contact categorys with the specified prefix.
        /// </summary>
        /// <param name="prefix">The prefix to search with.</param>
        /// <returns>An ArrayList of contact categories that have the specified prefix.</returns>
        public ArrayList FindByPrefix(string prefix)
        {
            return new ArrayList();
        }

        /// <summary>
        /// Finds all contact categorys.
        /// </summary>
        /// <returns>An ArrayList of all the contact categories.</returns>
        public ArrayList FindAll()
        {
            lock(dbConnection)
            {
                try
                {
                    CMSLogger.Logger.Debug("Querying for all contact categories");

                    dbConnection.Open();

                    // The reader runs on the shared connection, so it has to be fully consumed and
                    // closed before the connection is closed below.
                    SqlDataReader dataReader = findAllCommand.ExecuteReader();

                    ArrayList objects = MakeContactCategorys(dataReader);

                    dataReader.Close();
                    
                    dbConnection.Close();

                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        StringBuilder message = new StringBuilder();

                        message.Append(objects.Count);
                        message.Append(" contact categories found");

                        CMSLogger.Logger.Debug(message.ToString());
                    }

                    return objects;
                }
                catch (Exception exc)
                {
                    CMSLogger.Logger.Error("Querying for all contacts categories", exc);

                    if (dbConnection.State == ConnectionState.Open)
                    {
                        dbConnection.Close();
                    }

                    throw new FindException("Failed to find all contact categories due to: " + exc);
                }
            }
        }

        /// <summary>
        /// Makes the contact categorys from a data reader.
        /// </summary>
        /// <param name="reader">The data reader to process.</param>
        /// <returns>A ArrayList of contact categorys.</returns>
        protected ArrayList MakeContactCategorys(SqlDataReader reader)
        {
            // Ticks are 100 ns units, so 2,500,000 elapsed ticks print as 00:00:00.2500000.
            long start = DateTime.Now.Ticks;
            ArrayList contactCategories = new ArrayList();

            while (reader.Read())
            {
                // All three columns are cast directly, so a NULL in any of them throws
                // InvalidCastException and fails the whole FindAll.
                ContactCategoryInfo contactCategory = new ContactCategoryInfo(
                    (int) reader["id"],
                    (string) reader["name"],
                    (string) reader["replacementprefix"]);

                contactCategories.Add(contactCategory);
            }

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder message = new StringBuilder();

                message.Append("MakeContactCategorys:Converted ");
                message.Append(contactCategories.Count);
                message.Append(" objects in ");
                message.Append(new TimeSpan(DateTime.Now.Ticks - start).ToString());

                CMSLogger.Logger.Debug(message.ToString());

            }

            return contactCategories;
        }
    }
}
