#region Using Directives

using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;

using System.Data.SqlClient;
using CMS.Business.Exceptions;
using CMS.Business.Util;

using CMS.Business.Contact;
using CMS.Business.DataDriven;

#endregion

namespace CMS.Data.Contact
{
    /// <summary>
    /// A middle layer class that serves as a caching layer between SqlDataSession and the real DataSession.
    /// </summary>
    public class ContactCategoryDataSession : IContactCategoryDataSession
    {
        /// <summary>
        /// The sole instance of this class.
        /// </summary>
        private static ContactCategoryDataSession instance = new ContactCategoryDataSession();

        /// <summary>
        /// Gets the ContactCategoryDataSession.
        /// </summary>
        public static ContactCategoryDataSession Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// The inner contact category data session.
        /// </summary>
        private IContactCategoryDataSession innerSession = null;

        /// <summary>
        /// A hashtable containing all the cached contact categories.
        /// </summary>
        private Hashtable contactCategoryCache = null;

        /// <summary>
        /// Used to read write lock the cache.
        /// </summary>
        private ReaderWriterLock readWriteLock = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ContactCategoryDataSession"/> class.
        /// </summary>
        protected ContactCategoryDataSession()
        {
            // The instance is built by the static field initializer, so this database read runs on
            // first use of the type. A failure there leaves the type unusable for the life of the
            // process.
            innerSession = new ContactCategorySqlDataSession();
            contactCategoryCache = new Hashtable();

            // A duplicate id returned by FindAll makes Hashtable.Add throw, which aborts
            // construction.
            PrimeCache();

            // Creating the lock after priming works only because no other thread can reach the
            // instance until the static initializer finishes.
            readWriteLock = new ReaderWriterLock();
        }

        /// <summary>
        /// Cache all the contactCategorys.
        /// </summary>
        protected void PrimeCache()
        {
            ArrayList objects = innerSession.FindAll();

            // Add all the objects to the cache

            foreach (ContactCategoryInfo info in objects)
            {
                contactCategoryCache.Add(info.ID, info);
            }
        }



        /// <summary>
        /// Returns the contacts folder structure for the folderIds in the parameter list
        /// The ids of all the found folders(both the parentids from the params and the children ids) are returned.
        /// </summary>
        /// <param name="folderIds">The ids of the folders</param>
        /// <returns>All folders under the params folders including the the params folders.</returns>
        public List<int> GetFoldersWithChildren(List<int> folderIds)
        {
            // Not cached; every call goes to the database.
            return innerSession.GetFoldersWithChildren(folderIds);
        }

        /// <summary>
        /// Returns the contacts structure for the categoryIds in the parameter list
        /// The ids of all the found folders(including the folders belonging to the params categories) are returned.
        /// </summary>
        /// <param name="catgeoryIds">The ids of the categories</param>
        /// <returns>All folders under the params folders including the the params folders.</returns>
        public List<int> GetCategoriesWithChildren(List<int> catgeoryIds)
        {
            return innerSession.GetCategoriesWithChildren(catgeoryIds);
        }

        /// <summary>
        /// Adds a contact category.
        /// </summary>
        /// <param name="contactCategory">The contactCategory to add.</param>
        /// <returns>The Key that the contactCategory was inserted using.</returns>
        /// <exception cref="CreateException">If the contactCategory could not be created.</exception>
        public ContactCategoryInfo Create(ContactCategoryInfo contactCategory)
        {
            try
            {
                // The writer lock is held across the database call, so cache readers wait for the
                // round trip. Running the database call first means a failure leaves the cache
                // untouched.
                readWriteLock.AcquireWriterLock(Timeout.Infinite);
                contactCategory = innerSession.Create(contactCategory);

                // The cache keeps the same object the caller holds, so later changes to it by the
                // caller show up in the cache.
                contactCategoryCache.Add(contactCategory.ID, contactCategory);

                return contactCategory;
            }
            finally
            {
                readWriteLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Deletes a contact category.
        /// </summary>
        /// <param name="contactCategoryID">The id of the contact category to remove.</param>
        public void Delete(int contactCategoryID)
        {
            try
            {
                readWriteLock.AcquireWriterLock(Timeout.Infinite);

                innerSession.Delete(contactCategoryID);

                // Removing an id that is not cached does nothing.
                contactCategoryCache.Remove(contactCategoryID);
            }
            finally
            {
                readWriteLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Updates a contact category.
        /// </summary>
        /// <param name="contactCategory">The contactCategory to update.</param>
        /// <exception cref="UpdateException">If the contactCategory is not updated successfully.</exception>
        public void Update(ContactCategoryInfo contactCategory)
        {
            try
            {
                readWriteLock.AcquireWriterLock(Timeout.Infinite);

                innerSession.Update(contactCategory);

                // The indexer adds the entry if it is missing, so an id updated in the database is
                // cached either way.
                contactCategoryCache[contactCategory.ID] = contactCategory;
            }
            finally
            {
                readWriteLock.ReleaseWriterLock();
            }
        }        

        /// <summary>
        /// Determines whether the database contains a contact category.
        /// </summary>
        /// <param name="checkContactCategory">The checkContactCategory.</param>
        /// <returns>True if the database contains the contact category, otherwise false.</returns>
        public bool Contains(ContactCategoryInfo checkContactCategory)
        {
            try
            {
                readWriteLock.AcquireReaderLock(Timeout.Infinite);

                bool found = false;

                foreach (ContactCategoryInfo info in contactCategoryCache.Values)
                {
                    // && binds tighter than ||. A case-insensitive name match or prefix match counts
                    // only for a different id. Two null values
                    // compare equal.
                    if (((CaseInsensitiveComparer.Default.Compare(info.Name, checkContactCategory.Name) == 0)
                         ||
                         (CaseInsensitiveComparer.Default.Compare(info.ReplacementPrefix,
                                                                    checkContactCategory.ReplacementPrefix) == 0))
                                                                    &&
                        (info.ID != checkContactCategory.ID))
                    {
                        found = true;
                        break;
                    }
                }
                return found;
            }
            finally
            {
                readWriteLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Finds a contact category with the specified primary key.
        /// </summary>
        /// <param name="id">The primary key to search with.</param>
        /// <returns>A contact Category that has the specified primary key, or null if not found.</returns>
        public ContactCategoryInfo FindByPrimaryKey(int id)
        {
            try
            {
                readWriteLock.AcquireReaderLock(Timeout.Infinite);

                // A missing id yields null from the Hashtable indexer. A found entry is the cached
                // instance itself, not a copy.
                return contactCategoryCache[id] as ContactCategoryInfo;
            }
            finally
            {
                readWriteLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Finds all contact categories that have the specified name.
        /// </summary>
        /// <param name="name">The name to search with.</param>
        /// <returns>An ArrayList of contact categorys.</returns>
        public ArrayList FindByName(string name)
        {
            try
            {
                readWriteLock.AcquireReaderLock(Timeout.Infinite);

                ArrayList foundContactCategorys = new ArrayList();

                foreach (ContactCategoryInfo info in contactCategoryCache.Values)
                {
                    if (CaseInsensitiveComparer.Default.Compare(info.Name, name) == 0)
                    {
                        foundContactCategorys.Add(info);
                    }
                }

                return foundContactCategorys;
            }
            finally
            {
                readWriteLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Finds all contact categories with the specified prefix.
        /// </summary>
        /// <param name="prefix">The prefix to search with.</param>
        /// <returns>An ArrayList of contact categories that have the specified prefix.</returns>
        public ArrayList FindByPrefix(string prefix)
        {
            try
            {
                readWriteLock.AcquireReaderLock(Timeout.Infinite);

                ArrayList foundContactCategorys = new ArrayList();

                foreach (ContactCategoryInfo info in contactCategoryCache.Values)
                {
                    if (CaseInsensitiveComparer.Default.Compare(info.ReplacementPrefix, prefix) == 0)
                    {
                        foundContactCategorys.Add(info);
                    }
                }

                return foundContactCategorys;
            }
            finally
            {
                readWriteLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Finds all contact categorys.
        /// </summary>
        /// <returns>An ArrayList of all the contact categorys.</returns>
        public ArrayList FindAll()
        {
            try
            {
                readWriteLock.AcquireReaderLock(Timeout.Infinite);

                // The list is new, but its elements are the cached objects themselves.
                return new ArrayList(contactCategoryCache.Values);
            }
            finally
            {
                readWriteLock.ReleaseReaderLock();
            }
        }
    }
}
