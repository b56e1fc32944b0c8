#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;

using System.Data.SqlClient;
using CMS.Business.Exceptions;
using CMS.Business.Util;

using CMS.Business.Contact;

#endregion

namespace CMS.Data.Contact
{
    /// <summary>
    /// A middle layer class that serves as a caching layer between SqlDataSession and the real DataSession.
    /// </summary>
    public class ContactFolderDataSession : IContactFolderDataSession
    {
        /// <summary>
        /// The sole instance of this class.
        /// </summary>
        private static ContactFolderDataSession instance = new ContactFolderDataSession();

        /// <summary>
        /// Gets the ContactFolderDataSession.
        /// </summary>
        public static ContactFolderDataSession Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// The inner contact data session.
        /// </summary>
        private IContactFolderDataSession innerSession = null;

        /// <summary>
        /// A hashtable containing all the cached contactFolders.
        /// </summary>
        private Hashtable contactFolderCache = null;

        /// <summary>
        /// Used to read write lock the cache.
        /// </summary>
        private ReaderWriterLock readWriteLock = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ContactFolderDataSession"/> class.
        /// </summary>
        protected ContactFolderDataSession()
        {
            // This runs during static initialization of the singleton. A database failure here
            // makes the type unusable for the life of the process.
            innerSession = new ContactFolderSqlDataSession();
            contactFolderCache = new Hashtable();

            // A duplicate folder id makes Hashtable.Add throw and aborts construction.
            PrimeCache();

            readWriteLock = new ReaderWriterLock();
        }

        /// <summary>
        /// Cache all the contactFolders.
        /// </summary>
        protected void PrimeCache()
        {
            ArrayList objects = innerSession.FindAll();

            // Add all the objects to the cache
            foreach (ContactFolderInfo info in objects)
            {
                contactFolderCache.Add(info.ID, info);
            }
        }

        /// <summary>
        /// Adds a contact folder.
        /// </summary>
        /// <param name="folderInfo">The contact folder to add.</param>
        /// <returns>The contact folder as it was inserted.</returns>
        /// <exception cref="CreateException">If the contact folder could not be created.</exception>
        public IContactFolderInfo Create(IContactFolderInfo folderInfo)
        {
            try
            {
                readWriteLock.AcquireWriterLock(Timeout.Infinite);
                folderInfo = innerSession.Create(folderInfo);

                // Cached only after the database insert succeeds. What is stored is the object
                // returned by the inner session, not necessarily the one passed in.
                contactFolderCache.Add(folderInfo.ID, folderInfo);

                return folderInfo;
            }
            finally
            {
                readWriteLock.ReleaseWriterLock();
            }

        }

        /// <summary>
        /// Deletes a contact folder.
        /// </summary>
        /// <param name="id">The id of the contact folder to remove.</param>
        public void Delete(int id)
        {
            try
            {
                readWriteLock.AcquireWriterLock(Timeout.Infinite);

                innerSession.Delete(id);

                // An id that is not cached is ignored.
                contactFolderCache.Remove(id);
            }
            finally
            {
                readWriteLock.ReleaseWriterLock();
            }

        }

        /// <summary>
        /// Updates a contact folder.
        /// </summary>
        /// <param name="folderInfo">The contact Folder to update.</param>
        /// <exception cref="UpdateException">If the contact is not updated successfully.</exception>
        public void Update(ref IContactFolderInfo folderInfo)
        {
            try
            {
                readWriteLock.AcquireWriterLock(Timeout.Infinite);

                // The inner session may replace the object through ref. The cache stores whatever
                // it leaves there, and the caller sees the same reference.
                innerSession.Update(ref folderInfo);

                contactFolderCache[folderInfo.ID] = folderInfo;
            }
            finally
            {
                readWriteLock.ReleaseWriterLock();
            }
        }



        /// <summary>
        /// Determines whether the database contains a contact folder.
        /// </summary>
        /// <param name="checkFolder">The contact folder.</param>
        /// <returns>True if the database contains the contact folder, otherwise false.</returns>
        public bool Contains(ref IContactFolderInfo checkFolder)
        {
            try
            {
                readWriteLock.AcquireReaderLock(Timeout.Infinite);

                bool found = false;

                foreach (ContactFolderInfo info in contactFolderCache.Values)
                {
                    // There is no id exclusion here, so a folder already in the cache matches
                    // itself. The name is compared case-insensitively; the parent and category ids
                    // must match exactly.
                    if ((info.ParentFolderID == checkFolder.ParentFolderID)
                        && (CaseInsensitiveComparer.Default.Compare(info.Name, checkFolder.Name) == 0)
                        && (info.CategoryID == checkFolder.CategoryID))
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
        /// Finds a contact folder with the specified primary key.
        /// </summary>
        /// <param name="id">The primary key to search with.</param>
        /// <returns>A contact folder that has the specified primary key, or null if not found.</returns>
        public IContactFolderInfo FindByPrimaryKey(int id)
        {
            try
            {
                readWriteLock.AcquireReaderLock(Timeout.Infinite);

                // Returns null for an unknown id. Otherwise it returns the cached instance shared
                // with all callers.
                return contactFolderCache[id] as IContactFolderInfo;
            }
            finally
            {
                readWriteLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Finds all contact folder that have the specified category id.
        /// </summary>
        /// <param name="categoryID">The catogory id to search on.</param>
        /// <returns>An ArrayList of contact folders.</returns>
        public ArrayList FindFolders(int categoryID)
        {
            try
            {
                readWriteLock.AcquireReaderLock(Timeout.Infinite);

                ArrayList foundContacts = new ArrayList();

                foreach (ContactFolderInfo info in contactFolderCache.Values)
                {
                    if (info.CategoryID == categoryID)
                    {
                        foundContacts.Add(info);
                    }
                }

                return foundContacts;
            }
            finally
            {
                readWriteLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Finds all the subfolders that are in a specific folder.
        /// </summary>
        /// <param name="parentFolderId">The folder id to get subfolders for.</param>
        /// <returns>A list of the subfolders.</returns>
        public List<IContactFolderInfo> GetSubFolders(int parentFolderId)
        {

            try
            {
                readWriteLock.AcquireReaderLock(Timeout.Infinite);
                List<IContactFolderInfo> subFolders = new List<IContactFolderInfo>();

                foreach (IContactFolderInfo info in contactFolderCache.Values)
                {
                    // Only direct children are returned, one level deep.
                    if (info.ParentFolderID == parentFolderId)
                    {
                        subFolders.Add(info);
                    }
                }

                return subFolders;

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                readWriteLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Finds all contact folders.
        /// </summary>
        /// <returns>An ArrayList of all the contact folders.</returns>
        public ArrayList FindAll()
        {
            try
            {
                readWriteLock.AcquireReaderLock(Timeout.Infinite);

                // A new list over the cached instances, not copies of them.
                return new ArrayList(contactFolderCache.Values);
            }
            finally
            {
                readWriteLock.ReleaseReaderLock();
            }
        }
    }
}
