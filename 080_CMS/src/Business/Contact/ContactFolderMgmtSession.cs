/*
 * Manages contact folders on the server by passing create, update, delete and lookup calls to
 * ContactFolderDataSession and announcing each change through NotificationMgmtSession. Startup
 * phase 1 takes the data session singleton and phase 2 resolves the notification session, so the
 * write methods return false until both phases have run. Write methods log and return false on
 * failure and read methods return null, with GetSubFolders the one method that throws a
 * CMSException instead. Each successful write fires a CONTACT event carrying the folder object and
 * the acting user's ID.
 */
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.Process;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Data.Contact;

namespace CMS.Business.Contact
{
    public class ContactFolderMgmtSession : AMgmtSession
    {
        /// <summary>
        /// Set in ComponentStartupPhase1; every method checks it for null except GetSubFolders.
        /// </summary>
        protected ContactFolderDataSession contactFolderDataSession = null;
        /// <summary>
        /// Resolved by name in ComponentStartupPhase2; stays null if resolution fails or phase 2
        /// has not run, which makes Create, Update and Delete return false.
        /// </summary>
        protected NotificationMgmtSession notificationConnection = null;

        public ContactFolderMgmtSession() { }

        public override string Name
        {
            get { return "ContactFolderMgmtSession"; }
        }

        public override bool ComponentStartupPhase1()
        {
            this.contactFolderDataSession = ContactFolderDataSession.Instance;
            return true;
        }

        public override bool ComponentStartupPhase2()
        {
            notificationConnection = SessionResolver.Resolve(typeof(NotificationMgmtSession), "NotificationMgmtSession") as NotificationMgmtSession;
            return true;
        }

        public bool CreateFolder(ref IContactFolderInfo folderInfo, IUserInfo userInfo)
        {
            // Checks run in a fixed order and stop at the first failure, each logging and
            // returning false without throwing; userInfo is needed because its ID goes into the
            // event.
            if (this.notificationConnection == null)
            {
                CMSLogger.Logger.Warn("ContactFactoryMgmtSession:: Invalid Notification Connection.");
                return false;
            }

            if (this.contactFolderDataSession == null)
            {
                CMSLogger.Logger.Warn("ContactFactoryMgmtSessiom:: Invalid Contact Folder Data Session.");
                return false;
            }

            if (folderInfo == null)
            {
                CMSLogger.Logger.Warn("ContactFolderMgmtSession:: Invalid Folder Info.");
                return false;
            }

            if (userInfo == null)
            {
                CMSLogger.Logger.Error("Associated user was null.");
                return false;
            }

            try
            {
                // Duplicate guard: a folder the data session already reports as present is
                // refused, but ContainsFolder turns its own errors into false, so a failed check
                // lets creation go ahead.
                if (this.ContainsFolder(ref folderInfo))
                {
                    CMSLogger.Logger.Warn("This folder already exists in the contact.");
                    return false;
                }
                else
                {
                    // folderInfo is replaced through ref with the object the data session returns,
                    // so both the caller and the CREATE event see that returned object.
                    folderInfo = this.contactFolderDataSession.Create(folderInfo);
                    object notificationIInfo = folderInfo;
                    ObjectEventArgs e = new ObjectEventArgs(NotificationClass.CONTACT, NotificationType.CREATE, notificationIInfo, userInfo.ID);
                    // Fired only after the write; if Fire throws, the catch returns false even
                    // though the folder has already been created.
                    this.notificationConnection.Fire(e);
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        public bool UpdateFolder(ref IContactFolderInfo folderInfo, IUserInfo userInfo)
        {
            if (this.notificationConnection == null)
            {
                CMSLogger.Logger.Warn("ContactFactoryMgmtSession:: Invalid Notification Connection.");
                return false;
            }

            if (this.contactFolderDataSession == null)
            {
                CMSLogger.Logger.Warn("ContactFactoryMgmtSessiom:: Invalid Archvie Folder Data Session.");
                return false;
            }

            if (folderInfo == null)
            {
                CMSLogger.Logger.Warn("ContactFolderMgmtSession:: Invalid Folder Info.");
                return false;
            }

            if (userInfo == null)
            {
                CMSLogger.Logger.Error("Associated user was null.");
                return false;
            }

            try
            {
                // Update takes the info by ref, so the data session may replace the caller's
                // object, and the UPDATE event carries whatever it holds afterwards.
                this.contactFolderDataSession.Update(ref folderInfo);
                object notificationIInfo = folderInfo;
                ObjectEventArgs e = new ObjectEventArgs(NotificationClass.CONTACT, NotificationType.UPDATE, notificationIInfo, userInfo.ID);
                this.notificationConnection.Fire(e);
                return true;
            }
            catch (System.Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        public bool DeleteFolder(ref IContactFolderInfo folderInfo, IUserInfo userInfo)
        {
            if (this.notificationConnection == null)
            {
                CMSLogger.Logger.Warn("ContactFactoryMgmtSession:: Invalid Notification Connection.");
                return false;
            }

            if (this.contactFolderDataSession == null)
            {
                CMSLogger.Logger.Warn("ContactFactoryMgmtSessiom:: Invalid Archvie Folder Data Session.");
                return false;
            }

            if (folderInfo == null)
            {
                CMSLogger.Logger.Warn("ContactFolderMgmtSession:: Invalid Folder Info.");
                return false;
            }

            if (userInfo == null)
            {
                CMSLogger.Logger.Error("Associated user was null.");
                return false;
            }

            try
            {
                // Only the ID goes to the data session; the DELETE event carries the caller's
                // object unchanged.
                this.contactFolderDataSession.Delete(folderInfo.ID);
                object notificationIInfo = folderInfo;
                ObjectEventArgs e = new ObjectEventArgs(NotificationClass.CONTACT, NotificationType.DELETE, notificationIInfo, userInfo.ID);
                this.notificationConnection.Fire(e);
                return true;
            }
            catch (System.Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        public bool ContainsFolder(ref IContactFolderInfo folderInfo)
        {
            if (this.contactFolderDataSession == null)
            {
                CMSLogger.Logger.Warn("ContactFolderMgmtSession:: Contact Folder Data Session is null.");
                return false;
            }

            try
            {
                // Presence is decided by ContactFolderDataSession.Contains, which receives the
                // info by ref; any exception counts as not present.
                return this.contactFolderDataSession.Contains(ref folderInfo);
            }
            catch (System.Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        public IContactFolderInfo GetFolderByID(int folderID)
        {
            if (this.contactFolderDataSession == null)
            {
                CMSLogger.Logger.Warn("ContactFolderMgmtSession:: Contact Folder Data Session is null.");
                return null;
            }

            try
            {
                // A null return may mean the session was not ready or that an exception was
                // logged; the return value alone does not say which.
                return this.contactFolderDataSession.FindByPrimaryKey(folderID);
            }
            catch (System.Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return null;
            }
        }

        public ContactFolderIterator GetAllFolders(IContactCategoryInfo categoryInfo)
        {
            if (this.contactFolderDataSession == null)
            {
                CMSLogger.Logger.Warn("ContactFolderMgmtSession:: Contact Folder Data Session is null.");
                return null;
            }

            try
            {
                // categoryInfo must be non-null: a null one raises NullReferenceException inside
                // the try, which is logged and gives null.
                return new ContactFolderIterator(this.contactFolderDataSession.FindFolders(categoryInfo.ID));
            }
            catch (System.Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return null;
            }
        }

        public System.Collections.Generic.List<IContactFolderInfo> GetSubFolders(int contactFolderId)
        {
            try
            {
                // There is no session check here, so if phase 1 has not run, the resulting
                // NullReferenceException is wrapped in the CMSException below like any data error.
                return this.contactFolderDataSession.GetSubFolders(contactFolderId);
            }
            catch (System.Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("Failed to retrieve contact sub folders", ex);
            }

        }
    }
}
