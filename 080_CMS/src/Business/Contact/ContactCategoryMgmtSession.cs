using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Data.Contact;
using CMS.Business;

namespace CMS.Business.Contact
{
    /// <summary>
    /// This is a singleton class and provides the only access to ContactCategoryMgmtSession.
    /// </summary>
    public class ContactCategoryMgmtSessionSingleton
    {
        /// <summary>
        /// Cached after the first successful resolve. A failed resolve leaves it null, so the next
        /// access tries again.
        /// </summary>
        private static ContactCategoryMgmtSession _instance = null;

        public static ContactCategoryMgmtSession Session
        {
            get 
            {
                if (_instance == null)
                {
                    try
                    {
                        Type type = typeof(ContactCategoryMgmtSession);
                        if (type == null)
                        {
                            throw new CMSException("Failed to resolve Contact Category Mgmt Session");
                        }
                        _instance = (ContactCategoryMgmtSession)SessionResolver.Resolve(type, "ContactCategoryMgmtSession");
                        if (_instance == null)
                        {
                            throw new CMSException("Failed to resolve Contact Category Mgmt Session");
                        }
                    }
                    catch (Exception e)
                    {
                        // Every failure here, including the two CMSExceptions above, is logged and
                        // rethrown wrapped in a new CMSException.
                        string message = "Failed to resolve Contact Category Mgmt Session";
                        CMSLogger.Logger.Error(message, e);
                        throw new CMSException(message, e);
                    }
                }
                return _instance;
            }
        }

    }

    /// <summary>
    /// ContactCategoryMgmtSession provides an Enterprise Service to a login User who wants to
    /// manage the Contact Categories in the system.  Note that this is a stateless session object.
    /// </summary>
    public class ContactCategoryMgmtSession : AMgmtSession
    {
        /// <summary>
        /// Set in startup phase 1, while notificationConnection is set in phase 2. Until both are
        /// set, create, update and delete return false.
        /// </summary>
        protected ContactCategoryDataSession dataConnection = null;
        protected Notification.NotificationMgmtSession notificationConnection = null;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public ContactCategoryMgmtSession() {}

        public override string Name
        {
            get { return "ContactCategoryMgmtSession"; }
        }

        public override bool ComponentStartupPhase1()
        {
            dataConnection = ContactCategoryDataSession.Instance;
            return true;
        }

        public override bool ComponentStartupPhase2()
        {
            notificationConnection = (NotificationMgmtSession)SessionResolver.Resolve(typeof(NotificationMgmtSession), "NotificationMgmtSession");
            return true;
        }

        /// <summary>
        /// Get the Folders that was supllied to the method call, and retrieves also
        /// any subsequent child Folders.
        /// </summary>
        /// <param name="folderIds">A List of integers</param>
        /// <returns>A List of integers</returns>
        public List<int> GetFoldersWithChildren(List<int> folderIds)
        {
            // Uses ContactCategoryDataSession.Instance directly rather than dataConnection, so it
            // does not depend on startup phase 1.
            return ContactCategoryDataSession.Instance.GetFoldersWithChildren(folderIds);
        }

        /// <summary>
        /// Get the categories that was supllied to the method call, and retrieves also
        /// any subsequent child categories.
        /// </summary>
        /// <param name="categoryIds">A List of integers</param>
        /// <returns>A List of integers</returns>
        public List<int> GetCategoriesWithChildren(List<int> categoryIds)
        {
            return ContactCategoryDataSession.Instance.GetCategoriesWithChildren(categoryIds);
        }


        /// <summary>
        /// CreateContactCategory creates a given Contact Category record in the system and a
        /// DataNotification is issued from this function as well.
        /// </summary>
        /// <param name="contactCategory"></param>
        /// <returns></returns>
        public bool CreateContactCategory(ref ContactCategoryInfo contactCategory, IUserInfo userInfo)
        {
            // Create, update and delete never throw. Bad input or a failure gives false, and the
            // cause is only in the log.
            if (contactCategory == null)
            {
                CMSLogger.Logger.Warn("ContactCategoryMgmtSession: A Valid Contact Category must be supplied for a Create.");
                return false;
            }

            if (dataConnection == null)
            {
                CMSLogger.Logger.Warn("ContactCategoryMgmtSession: The Contact Category Data Connection is null.");
                return false;
            }

            if (notificationConnection == null)
            {
                CMSLogger.Logger.Warn("ContactCategoryMgmtSession: The Notification Connection is null.");
                return false;
            }
            if (userInfo == null)
            {
                CMSLogger.Logger.Error("Associated user was null.");
                return false;
            }
            try
            {
                // Create and save the given object - Notice the ID is 
                // being set to the newly generated ID.
                contactCategory = dataConnection.Create(contactCategory);

                // Fire a notification system event.
                ObjectEventArgs obj = new ObjectEventArgs(NotificationClass.CONTACTCATEGORY, NotificationType.CREATE,
                                                            contactCategory, userInfo.ID);
                // Fired only after the record is stored. If Fire throws, the category exists but
                // the method still returns false.
                notificationConnection.Fire(obj);
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }
        /// <summary>
        /// UpdateContactCategory updates a given Contact Category record in the system and a
        /// DataNotification is issued from this function as well.
        /// </summary>
        /// <param name="contactCategory"> An instance of the contact Category</param>
        /// <param name="userInfo">The user that updated the information</param>
        /// <returns>A boolean</returns>
        public bool UpdateContactCategory(ref ContactCategoryInfo contactCategory, IUserInfo userInfo)
        {
            if (contactCategory == null)
            {
                CMSLogger.Logger.Warn("ContactCategoryMgmtSession: A Valid Contact Category must be supplied for an Update.");
                return false;
            }

            if (dataConnection == null)
            {
                CMSLogger.Logger.Warn("ContactCategoryMgmtSession: The Contact Category Data Connection is null.");
                return false;
            }

            if (notificationConnection == null)
            {
                CMSLogger.Logger.Warn("ContactCategoryMgmtSession: The Notification Connection is null.");
                return false;
            }
            if (userInfo == null)
            {
                CMSLogger.Logger.Error("Associated user was null.");
                return false;
            }
            try
            {
                // Same order as create: the update is stored before the notification, so a failing
                // Fire leaves the change saved but returns false.
                dataConnection.Update(contactCategory);

                ObjectEventArgs obj = new ObjectEventArgs(NotificationClass.CONTACTCATEGORY, NotificationType.UPDATE,
                                                            contactCategory, userInfo.ID);
                notificationConnection.Fire(obj);
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// DeleteContactCategory deletes a given Contact Category record in the database and a
        /// DataNotification is issued from this function as well.
        /// </summary>
        /// <param name="contactCategory"></param>
        /// <returns></returns>
        public bool DeleteContactCategory(ContactCategoryInfo contactCategory, IUserInfo userInfo)
        {
            if (contactCategory == null)
            {
                CMSLogger.Logger.Warn("ContactCategoryMgmtSession: A Valid Contact Category must be supplied for a Delete.");
                return false;
            }

            if (dataConnection == null)
            {
                CMSLogger.Logger.Warn("ContactCategoryMgmtSession: The Contact Category Data Connection is null.");
                return false;
            }

            if (notificationConnection == null)
            {
                CMSLogger.Logger.Warn("ContactCategoryMgmtSession: The Notification Connection is null.");
                return false;
            }
            if (userInfo == null)
            {
                CMSLogger.Logger.Error("Associated user was null.");
                return false;
            }
            try
            {
                // Deletes by ID only; the notification carries the caller's object as passed in.
                dataConnection.Delete(contactCategory.ID);
                ObjectEventArgs obj = new ObjectEventArgs(NotificationClass.CONTACTCATEGORY, NotificationType.DELETE,
                                                            contactCategory, userInfo.ID);

                notificationConnection.Fire(obj);
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }
        /// <summary>
        /// ContainsCategory checks to see if a given Contact Category record is in the database.
        /// </summary>
        /// <param name="contactCategory"></param>
        /// <returns>true if Contact Category exists, throws exception if the check fails</returns>
        public bool ContainsCategory(ContactCategoryInfo contactCategory)
        {
            // A null category is reported as present (true). Unlike create, update and delete, a
            // failed check throws CMSException.
            if (contactCategory == null)
            {
                CMSLogger.Logger.Warn("A valid Contact Category must be supplied.");
                return true;
            }
            try
            {
                return dataConnection.Contains(contactCategory);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("Failed to check ContainsCategory");
            }
        }

        /// <summary>
        /// isNameOrPrefixInConflict checks to see if a given Contact Category record is in conflict with another record.
        /// </summary>
        /// <param name="contactCategory"></param>
        /// <returns>true if the name or prefix is in conflict, throws exception if the check fails</returns>
        public bool isNameOrPrefixInConflict(ContactCategoryInfo contactCategory)
        {
            // A null category is reported as a conflict.
            if (contactCategory == null)
            {
                CMSLogger.Logger.Warn("A valid Contact Category must be supplied.");
                return true;
            }
            try
            {
                // Conflict rule, the same for name and prefix: two or more matches are always a
                // conflict, and one match conflicts only when its ID differs. For example,
                // updating category 7 "Legal" where only 7 matches gives no conflict; a new
                // category (ID -1) matching 7 conflicts. The name is checked before the prefix.
                ArrayList infoNameList = dataConnection.FindByName(contactCategory.Name);

                if (infoNameList.Count > 1)
                {
                    return true;
                }

                if (infoNameList.Count == 1)
                {
                    // A match that is not a ContactCategoryInfo is not counted as a conflict.
                    ContactCategoryInfo tempContactCategoryInfo = infoNameList[0] as ContactCategoryInfo;

                    if (tempContactCategoryInfo != null && tempContactCategoryInfo.ID != contactCategory.ID)
                    {
                        return true;
                    }
                }

                ArrayList infoPrefixList = dataConnection.FindByPrefix(contactCategory.ReplacementPrefix);

                if (infoPrefixList.Count > 1)
                {
                    return true;
                }

                if (infoPrefixList.Count == 1)
                {
                    ContactCategoryInfo tempContactCategoryInfo = infoPrefixList[0] as ContactCategoryInfo;

                    if (tempContactCategoryInfo != null && tempContactCategoryInfo.ID != contactCategory.ID)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("Failed to check isNameOrPrefixInConflict");
            }
        }

        /// <summary>
        /// Return all Contact Category in the system.
        /// </summary>
        /// <returns></returns>
        public ContactCategoryIterator GetAllContactCategorys()
        {
            if (dataConnection == null)
            {
                CMSLogger.Logger.Warn("ContactCategoryMgmtSession: The Contact Category Data Connection is null.");
                return null;
            }
            try
            {
                // Any failure gives null rather than an empty iterator.
                return new ContactCategoryIterator(dataConnection.FindAll());
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Retrieve the information about a given Contact Category by its ID.
        /// </summary>
        /// <param name="id">int</param>
        /// <returns>A Contact Category instance</returns>
        public ContactCategoryInfo GetContactCategoryByID(int id)
        {
            if (dataConnection == null)
            {
                CMSLogger.Logger.Warn("ContactCategoryMgmtSession: The Contact Category Data Connection is null.");
                return null;
            }
            try
            {
                return dataConnection.FindByPrimaryKey(id);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Retrieve the information about a given Contact Category by its name.
        /// </summary>
        /// <param name="category">The category name</param>
        /// <returns>A Contact Category instance</returns>
        public ContactCategoryInfo GetContactCategoryName(string category)
        {
            if (dataConnection == null)
            {
                CMSLogger.Logger.Warn("ContactCategoryMgmtSession: The Contact Category Data Connection is null.");
                return null;
            }
            if (category == null)
            {
                CMSLogger.Logger.Warn("ContactCategoryMgmtSession: The Contact category reference cannot be empty.");
                return null;
            }
            
            try
            {
                ArrayList list = dataConnection.FindByName(category);

                ContactCategoryInfo contactCategory = null;
                if (list.Count != 0)
                {
                    // Returns the first match; further matches are only logged.
                    contactCategory = list[0] as ContactCategoryInfo;
                }
                if (list.Count > 1)
                {
                    CMSLogger.Logger.Warn("ContactCategoryMgmtSession: Theres more than one Contact Category with the name: " + category);
                }

                return contactCategory;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Retrieve the information about a given Contact Category by its name. Create it if it doesn't exist.
        /// </summary>
        /// <param name="category">The category name</param>
        /// <param name="userInfo">The user performing this action</param>
        /// <param name="created">If the category has been created, this flag will be set to true</param>
        /// <returns>A Contact Category instance</returns>
        public ContactCategoryInfo GetOrCreateContactCategory(string category, IUserInfo userInfo, out bool created)
        {
            // Set first because an out parameter must be assigned on every path, including the
            // throws below.
            created = false;

            // Argument problems throw ArgumentNullException before the try, so they reach the
            // caller. Failures inside the try, including the CMSException thrown below, are logged
            // and give null.
            if (dataConnection == null)
            {
                CMSLogger.Logger.Error("ContactCategoryMgmtSession: The Contact Category Data Connection is null.");
                throw new ArgumentNullException("ContactCategoryMgmtSession: The Contact Category Data Connection is null.");
            }
            if (category == null)
            {
                CMSLogger.Logger.Error("ContactCategoryMgmtSession: The Contact category reference cannot be empty.");
                throw new ArgumentNullException("ContactCategoryMgmtSession: The Contact category reference cannot be empty.");
            }
            if (userInfo == null)
            {
                CMSLogger.Logger.Error("ContactCategoryMgmtSession: The UserInfo reference cannot be empty.");
                throw new ArgumentNullException("ContactCategoryMgmtSession: The UserInfo reference cannot be empty.");
            }

            try
            {
                // Returns null both when no category has that name and when the lookup fails, so a
                // lookup failure also leads to a create attempt.
                ContactCategoryInfo contactCategory = GetContactCategoryName(category);

                if (contactCategory == null)
                {
                    contactCategory = new ContactCategoryInfo();
                    contactCategory.Name = category;
                    // The replacement prefix defaults to the category name.
                    contactCategory.ReplacementPrefix = category;

                    // Also checks the ID, in case Create reported success without assigning a
                    // stored ID.
                    if (!CreateContactCategory(ref contactCategory, userInfo) || (contactCategory.ID == InfoBase.INVALID_ID))
                    {
                        string strError = "Failed to create contact category - " + category;
                        CMSLogger.Logger.Error(strError);
                        throw new CMSException(strError);
                    }

                    created = true;
                }

                return contactCategory;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }
    } //End of class.
} //End of namespace
