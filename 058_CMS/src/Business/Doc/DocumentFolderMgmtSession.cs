/*
 * Manages a tree of document folders that belong to an entity identified by an info ID. Folders
 * hang either directly under the info as root folders or under another folder as sub folders.
 * Creating a folder takes two steps: the folder record is written with an access control list
 * built from the roles mapped to the folder model's feature, and then the parent relationship is
 * stored. If that second step fails, the folder record is deleted again. Most public methods
 * reject -1 IDs, delegate to DocumentFolderDataTierManager, log failures and rethrow them as
 * CMSException. Create, update and delete fire FOLDER notifications carrying the current user's
 * ID.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Folder.Impl;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Config;
using CMS.Data.Doc;
using CMS.Business.Exceptions;
using CMS.Business.Feature.Shared;
using log4net;
using System.Linq;
using static CMS.Business.Util.CMSLogger;

namespace CMS.Business.Doc
{
    /// <summary>
    /// Session component that exposes folder operations to other business sessions. It holds no
    /// state of its own: every call reads from or writes to the data tier singletons directly.
    /// </summary>
    public class DocumentFolderMgmtSession : AMgmtSession, Folder.IDocumentFolderMgmtSession
    {
        public DocumentFolderMgmtSession()
        {
        }

        /// <summary>
        /// Fixed name for this session component.
        /// </summary>
        override public string Name
        {
            get
            {
                return "DocumentFolderMgmtSession";
            }
        }
        /// <summary>
        /// Gets the data tier singleton during startup phase one and always reports success.
        /// </summary>
        public override bool ComponentStartupPhase1()
        {
            DocumentFolderDataTier dataTier = DocumentFolderDataTier.Instance;
            return true;
        }
        /// <summary>
        /// Phase two has no work to do and always reports success.
        /// </summary>
        public override bool ComponentStartupPhase2()
        {
            return true;
        }

        #region IDocumentFolderMgmtSession Members

        /// <summary>
        /// Collects every descendant of one folder, depth first. A parent ID that resolves to no
        /// folder yields an empty list. An ID of -1 makes GetFolder throw, and the catch below
        /// turns that into a CMSException. Each folder in the tree costs one GetSubFolders query.
        /// </summary>
        public List<Folder.IFolderInfo> GetSubFoldersRecursive(int parentFolderId)
        {
            try
            {
                List<Folder.IFolderInfo> folders = new List<Folder.IFolderInfo>();
                Folder.IFolderInfo parentFolder = GetFolder(parentFolderId);
                if (parentFolder == null)
                    return folders;
                // A fresh accumulator is passed in, so the parent itself is not part of the
                // result, only its descendants.
                return RecursiveGetSubFolders(parentFolder, new List<Folder.IFolderInfo>());
            }
            catch (Exception  e)
            {
                string msg = string.Format("Failed to execute GetSubFoldersRecursive fir folder id {0}", parentFolderId);
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg, e) ;
            }
        }

        /// <summary>
        /// Collects descendants level by level, with one data tier query per level. For example,
        /// ids [1] returns children [2,3]; the call with [2,3] returns [4]; the call with [4]
        /// returns nothing. The result is [2,3,4]. A null list throws at Count, and exceptions are
        /// not wrapped here.
        /// </summary>
        public List<Folder.IFolderInfo> GetSubFoldersRecursive(List<int> parentFolderIds)
        {
            List<Folder.IFolderInfo> folders = new List<Folder.IFolderInfo>();
            // An empty ID list returns an empty list. This is also what ends the recursion once a
            // level has no children.
            if (parentFolderIds.Count == 0) return folders;
            {
                folders.AddRange(DocumentFolderDataTier.Instance.GetSubFolders(parentFolderIds));
                // At this point folders holds only this level's children, so their IDs become the
                // parents for the next level's query.
                folders.AddRange(GetSubFoldersRecursive(folders.Select(sf=>sf.ID).ToList()));
                return folders;
            }
        }

        /// <summary>
        /// Creates a folder directly under an info. A -1 info ID or an empty name throws
        /// ArgumentNullException, and names over 200 characters throw CMSException. The CREATE
        /// permission on the folder model is checked for the current user before anything is
        /// written. asAdmin is passed through to the data tier's CreateFolder.
        /// </summary>
        public Folder.IFolderInfo CreateRootFolder(int parentInfoId, string folderName, bool asAdmin=false)
        {
            if (parentInfoId == -1 || string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException();
            }

            // Check if the folder name is greater than 200 chars
            if (folderName.Length > 200)
            {
                throw new CMSException("Folder name exceeds max length");
            }

            // Both the permission check and the access control list use this single folder data
            // model from the cache, whatever the owning entity's own model is.
            IDataDrivenModel ddm = DDMdlCache.Instance.GetModel("oe.doc.folder");
            IDataDrivenModel model = ddm;

            // Just use the Permissions of the Folder Model
            RoleController.Instance.Check(model.ModelName, new[] { "CREATE" }, UserLogonContextHelper.LogonContext.UserId);

            // Add new folder
            Folder.IFolderInfo folder = null;
            try
            {
                // The new folder's ID is taken from the doc_fldr ID generator before the record is
                // written.
                int childFolderId = UidGenerater.GetInstance("doc_fldr").Next;
                // A parent folder ID of -1 marks the folder as having no parent folder. The info
                // ID records the entity that owns it.
                folder = new FolderWithParentInfo(childFolderId, folderName, -1, parentInfoId);
                if (model != null)
                {
                    // A model without a matching feature throws here, and the catch below reports
                    // that as a failed root folder creation.
                    IFeature feature = FeatureCache.Instance.GetFeature(model.ModelName);
                    if (feature == null)
                    {
                        throw new Exception(string.Format("Cannot find feature for model with name {0}", model.ModelName));
                    }
                    // ROLES TO FEATURES
                    if (folder == null)
                    {
                        throw new Exception("This object does not support the ability to edit Access Control Lists");
                    }
                    ISecurityMgmtSession ss = SessionResolver.Resolve<ISecurityMgmtSession>("SecurityMgmtSession");
                    // Each role mapped to the feature contributes one entry with the same
                    // permissions, so the folder starts with the feature's role permissions. No
                    // mappings means an empty list.
                    List<IRoleToFeature> rtfs = ss.GetRolesToFeatures(feature.Id);
                    List<AccessControlEntry> entries = new List<AccessControlEntry>();
                    foreach (IRoleToFeature rtf in rtfs)
                    {
                        entries.Add(new AccessControlEntry(rtf.RoleId, rtf.Permissions));
                    }
                    ((IMutableAccessControlList)folder).AccessControlList = new AccessControlList(entries);
                }

                // create the entry in Db
                DocumentFolderDataTierManager.Instance.CreateFolder(folder, true,asAdmin);
            }
            catch (Exception e)
            {
                // The caller gets only the inner message appended to this text. The full exception
                // is kept only in the log.
                string msg = "Failed to create root folder.\n" + e.Message;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }

            // now persist the relationships
            try
            {
                // The notification is fired inside the same try as the link. So a failure in
                // either the link or the notification leads to the folder record being deleted and
                // a CMSException.
                DocumentFolderDataTierManager.Instance.AddRootFolder(parentInfoId, folder.ID);

                // now fire event
                NotificationMgmtSessionSingleton.Session.Fire(
                    new ObjectEventArgs(
                        NotificationClass.FOLDER,
                        NotificationType.CREATE,
                        folder,
                        UserLogonContextHelper.LogonContext.UserId));

                return folder;
            }
            catch (Exception e)
            {
                string msg = "Failed to link root folder to domain object.\n" + e.Message;
                CMSLogger.Logger.Error(msg, e);
                // Cleanup is best effort. Its own failure is ignored so that the linking error is
                // what the caller sees.
                try
                {
                    // remove from db if the linking failed
                    DocumentFolderDataTierManager.Instance.DeleteFolder(folder.ID);
                }
                catch (Exception) { }
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Creates a folder under another folder. It uses the same validation, permission check and
        /// access control list as CreateRootFolder, but always passes false for both data tier
        /// flags.
        /// </summary>
        public Folder.IFolderInfo CreateSubFolder(int parentFolderId, string folderName)
        {
            if (parentFolderId == -1 || string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException();
            }

            // Check if the folder name is greater than 200 chars
            if (folderName.Length > 200)
            {
                throw new CMSException("Folder name exceeds max length");
            }
            IDataDrivenModel ddm = DDMdlCache.Instance.GetModel("oe.doc.folder");
            IDataDrivenModel model = ddm;

            // Just use the Permissions of the Folder Model
            RoleController.Instance.Check(model.ModelName, new[] { "CREATE" }, UserLogonContextHelper.LogonContext.UserId);

            // Add new folder
            Folder.IFolderInfo folder = null;
            try
            {
                int childFolderId = UidGenerater.GetInstance("doc_fldr").Next;
                // The new sub folder takes the parent folder's info ID, so every folder in a tree
                // records the same owning entity.
                int parentInfoId = DocumentFolderDataTierManager.Instance.GetInfoIdForFolder(parentFolderId);
                folder = new FolderWithParentInfo(childFolderId, folderName, parentFolderId, parentInfoId);
                if (model != null)
                {
                    IFeature feature = FeatureCache.Instance.GetFeature(model.ModelName);
                    if (feature == null)
                    {
                        throw new Exception(string.Format("Cannot find feature for model with name {0}", model.ModelName));
                    }
                    // ROLES TO FEATURES
                    if (folder == null)
                    {
                        throw new Exception("This object does not support the ability to edit Access Control Lists");
                    }
                    ISecurityMgmtSession ss = SessionResolver.Resolve<ISecurityMgmtSession>("SecurityMgmtSession");
                    List<IRoleToFeature> rtfs = ss.GetRolesToFeatures(feature.Id);
                    List<AccessControlEntry> entries = new List<AccessControlEntry>();
                    foreach (IRoleToFeature rtf in rtfs)
                    {
                        entries.Add(new AccessControlEntry(rtf.RoleId, rtf.Permissions));
                    }
                    ((IMutableAccessControlList)folder).AccessControlList = new AccessControlList(entries);
                }

                // create the entry in Db
                DocumentFolderDataTierManager.Instance.CreateFolder(folder, false, false);
            }
            catch (Exception e)
            {
                string msg = "Failed to create sub folder.\n" + e.Message;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }

            // now add the relationship
            try
            {
                // The relationship and notification follow the same rollback pattern as in
                // CreateRootFolder: on failure the new folder record is deleted.
                DocumentFolderDataTierManager.Instance.AddSubFolder(parentFolderId, folder.ID);

                // now fire event
                NotificationMgmtSessionSingleton.Session.Fire(
                    new ObjectEventArgs(
                        NotificationClass.FOLDER,
                        NotificationType.CREATE,
                        folder,
                        UserLogonContextHelper.LogonContext.UserId));

                return folder;
            }
            catch (Exception e)
            {
                string msg = "Failed to link sub folder to domain object.\n" + e.Message;
                CMSLogger.Logger.Error(msg, e);
                try
                {
                    // remove from db if the linking failed
                    DocumentFolderDataTierManager.Instance.DeleteFolder(folder.ID);
                }
                catch (Exception) { }
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Detaches a folder and reattaches it under a new parent, or as a root when
        /// newParentFolder is null. All calls go through the shared session singleton. RemoveFolder
        /// is called with false, so the folder record itself is kept.
        /// </summary>
        public void Move(Folder.IFolderInfo folderToMove, Folder.IFolderInfo newParentFolder)
        {
            try
            {
                // The info ID is read before the relationship is cleared. It is then used to
                // reattach the folder as a root of the same entity.
                int infoId=Folder.DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(folderToMove.ID);
                // clear existing relationship
                Folder.DocumentFolderMgmtSessionSingleton.Instance.RemoveFolder(folderToMove.ID,false);
                if (newParentFolder == null)
                {
                    // attach as root
                    Folder.DocumentFolderMgmtSessionSingleton.Instance.AddRootFolder(infoId, folderToMove.ID);
                }
                else
                {
                    // attach as subfolder
                    Folder.DocumentFolderMgmtSessionSingleton.Instance.AddSubFolder(newParentFolder.ID, folderToMove.ID);
                }
            }
            catch (Exception e)
            {
                String errorMessage = "Failed to Move folder";
                CMSLogger.Logger.Error(errorMessage, e);
                throw new CMSException(errorMessage);
            }
        }

        /// <summary>
        /// Builds a whole folder structure for an info from backslash-separated names and persists
        /// it in a single CreateProfile call. Shared leading segments create one folder only. For
        /// example, ["A\B", "A\C", "D"] yields root folders [A, D] and parent links {B→A, C→A}. No
        /// permission check, access control list or notification happens in this method.
        /// </summary>
        public void CreateFolderProfile(int infoId, string[] folderNames, IDataDrivenModel model)
        {
            if (infoId == -1)
            {
                throw new ArgumentNullException();
            }
            try
            {
                // Tracks All folder by folder names
                Dictionary<string, Folder.IFolderInfo> FolderDictionary = new Dictionary<string, Folder.IFolderInfo>();
                // Infos that dont have a parent
                List<Folder.IFolderInfo> RootFolders = new List<Folder.IFolderInfo>();
                // Info has a parent, stores Infos and parent Ids for bulk creation
                Dictionary<Folder.IFolderInfo, int> FolderParentIds = new Dictionary<Folder.IFolderInfo, int>();

                // A null list is treated as empty, so CreateProfile still runs with empty
                // collections.
                if (folderNames == null)
                    folderNames = new string[]{};
                for(int ifold = 0; ifold<folderNames.Length;ifold++)
                {
                    string foldername = folderNames[ifold];
                    char delimiter = '\\';
                    // a folder name may hold nested folders
                    string[] folders = folderNames[ifold].Split(delimiter);
                    // runningname accumulates the segments seen so far in this name. It is the
                    // dictionary key that lets later names reuse folders created earlier: "A\B"
                    // stores "A" and then "AB", and "A\C" finds "A" again.
                    string runningname = string.Empty;
                    // track the parent folder object, so I can account for my newly created folders
                    Folder.IFolderInfo parentfolder = null;
                    // parentfolder restarts as null for each name, so the first segment is always
                    // looked up or created as a root.
                    foreach( string f in folders)
                    {
                        runningname = runningname + f;
                        if (FolderDictionary.ContainsKey(runningname))
                        {
                            // folder exists
                            parentfolder = FolderDictionary[runningname];
                        }
                        else
                        {
                            // create new stuff
                            string foldername_actual = f;
                            // Over-long segments are truncated to 200 characters instead of
                            // rejected. The dictionary key still uses the untruncated segment.
                            if (foldername_actual.Length > 200)
                            {
                                foldername_actual = foldername_actual.Substring(0, 200);
                            }

                            int childFolderId = UidGenerater.GetInstance("doc_fldr").Next;
                            // Every folder created here gets the same info ID, whatever its depth.
                            // Only the first segment of a name gets parent ID -1.
                            Folder.IFolderInfo fldr = new FolderWithParentInfo(childFolderId, foldername_actual, parentfolder == null ? -1 : parentfolder.ID, infoId);

                            // IMPORTANT CLASSIFIER
                            if (parentfolder != null)
                            {
                                // Child-to-parent links are keyed by the folder object itself, so
                                // the data tier can create the parents first and then link the
                                // children.
                                FolderParentIds[fldr] = parentfolder.ID;
                            }
                            else
                            {
                                RootFolders.Add(fldr);
                            }

                            // The folder just created becomes the parent for the next segment of
                            // the same name.
                            parentfolder = fldr;
                            FolderDictionary.Add(runningname, parentfolder); // cached for later
                        }
                    } // End of Foreach folder
                } // End of for all folder names

                DocumentFolderDataTierManager.Instance.CreateProfile(infoId, RootFolders, FolderParentIds, model);
            }
            catch (Exception e)
            {
                string msg = "Failed to create the profile folder structure.\n" + e.Message;
                CMSLogger.Logger.Error(msg, e);

                throw new CMSException(msg);
            }
        }
        /// <summary>
        /// Creates the profile without a model, so null reaches the data tier's CreateProfile.
        /// </summary>
        public void CreateFolderProfile(int infoId, string[] folderNames)
        {
            CreateFolderProfile(infoId, folderNames, null);
        }
        /// <summary>
        /// Resolves a backslash path to a list of folders, optionally creating missing ones. With
        /// parentFolderId -1, the first segment is a root folder of the info. Otherwise every
        /// segment is looked up under the given folder, which is not included in the result. For
        /// example, "A\B" with -1 returns the path [A, B]. A missing segment returns null unless
        /// createIfMissing is true.
        /// </summary>
        public Folder.IFolderPath GetFolderPath(int infoId, int parentFolderId, string folderPath, bool createIfMissing)
        {
            if (string.IsNullOrEmpty(folderPath))
            {
                throw new ArgumentNullException();
            }

            List<Folder.IFolderInfo> folders = new List<Folder.IFolderInfo>();
            try
            {
                char delimiter = '\\';
                string[] pathParts = folderPath.Split(delimiter);
                int pathCounter = 0;
                int parentIdToUse = parentFolderId;

                // This is the root lookup for the first segment. If the info has no such root and
                // the combine setting is on, the root of the info's client entity is tried
                // instead. A client ID of -1 means there is no client, and the fallback is
                // skipped.
                if (parentFolderId == -1)
                {
                    // get the root folder from info
                    Folder.IFolderInfo rootInfo = DocumentFolderDataTierManager.Instance.GetRootFolder(infoId, pathParts[0]);
                    // fall back to the combined workspace when enabled
                    if (rootInfo == null && CMSConfigurationSettings.GetConfigBoolean("cms.imanage.workspace.combine", false) && ClientMgmtSessionSingleton.Session.GetClientIdForEntity(infoId) != -1)
                        rootInfo = DocumentFolderDataTierManager.Instance.GetRootFolder(ClientMgmtSessionSingleton.Session.GetClientIdForEntity(infoId), pathParts[0]);

                    // A missing root is created under infoId, never under the client entity, and
                    // it is created with the admin flag. The CREATE permission check inside
                    // CreateRootFolder still applies.
                    if (rootInfo == null && createIfMissing)
                    {
                        rootInfo = CreateRootFolder(infoId, pathParts[0], true);
                    }
                    else if (rootInfo == null)
                        return null;
                    folders.Add(rootInfo);
                    parentIdToUse = rootInfo.ID;

                    // Starting the loop at 1 skips the segment already resolved as the root.
                    pathCounter = 1; // skip first part since we already have it above
                }

                // now for each parent folder find the sub folder
                for (; pathCounter < pathParts.Length; pathCounter++)
                {
                    string partToFind = pathParts[pathCounter];
                    // Each segment is searched only among the children of the folder found for the
                    // previous segment, so names are matched level by level.
                    Folder.IFolderInfo info = DocumentFolderDataTierManager.Instance.GetSubFolder(parentIdToUse, partToFind);
                    if (info == null && createIfMissing)
                    {
                        // Errors from CreateSubFolder are caught below and wrapped again with the
                        // path in the message.
                        info = CreateSubFolder(parentIdToUse, partToFind);
                    }
                    else if (info == null)
                        return null;

                    parentIdToUse = info.ID;
                    folders.Add(info);
                }
            }
            catch (Exception e)
            {
                string msg = "Failed to GetFolderPath failure for path-" + folderPath;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
            // Folders are added from the outermost to the innermost, so the path runs root to
            // leaf.
            return new FolderPath(folders);
        }

        /// <summary>
        /// Deletes a folder record and fires a DELETE notification. A -1 ID throws
        /// ArgumentNullException. A folder that cannot be found makes the catch below throw
        /// CMSException, with the lookup error attached as its inner exception.
        /// </summary>
        public void DeleteFolder(int folderId)
        {
            if (folderId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                // need the folder so we can fire the event
                Folder.IFolderInfo folderToDelete = GetFolder(folderId);
                if (folderToDelete == null)
                {
                    throw new CMSException("Failed to lookup folder-" + folderId);
                }

                // The folder and its info ID are read before deletion because the event needs
                // its name, parent and info.
                int parentInfoId = DocumentFolderDataTierManager.Instance.GetInfoIdForFolder(folderId);
                // The data tier call runs only after the folder and its info ID have been read,
                // because both are gone afterwards.
                DocumentFolderDataTierManager.Instance.DeleteFolder(
                    folderId);

                // now fire event
                FolderWithParentInfo folderInfoToFire = new FolderWithParentInfo
                    (
                    folderToDelete.ID,
                    folderToDelete.Name,
                    folderToDelete.ParentFolderId,
                    parentInfoId
                    );

                // now fire event
                NotificationMgmtSessionSingleton.Session.Fire(
                    new ObjectEventArgs(
                        NotificationClass.FOLDER,
                        NotificationType.DELETE,
                        folderInfoToFire,
                        UserLogonContextHelper.LogonContext.UserId));
            }
            catch (Exception e)
            {
                string msg = "Failed to delete folder - " + folderId;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg, e);
            }
        }

        /// <summary>
        /// Writes a changed folder and fires an UPDATE notification. An empty name or one over 200
        /// characters is rejected here, not truncated as in CreateFolderProfile.
        /// </summary>
        public void UpdateFolder(Folder.IFolderInfo folderInfo)
        {
            if (folderInfo == null)
            {
                throw new ArgumentNullException();
            }

            // Check if the folder name is greater than 200 chars
            if (string.IsNullOrEmpty(folderInfo.Name) || folderInfo.Name.Length > 200)
            {
                throw new CMSException("Folder update failed as name is invalid");
            }

            try
            {
                DocumentFolderDataTierManager.Instance.UpdateFolder(folderInfo);

                // The info ID is read after the update, so the event carries the stored info
                // alongside the caller's name and parent.
                int parentInfoId = DocumentFolderDataTierManager.Instance.GetInfoIdForFolder(folderInfo.ID);
                FolderWithParentInfo folderInfoToFire = new FolderWithParentInfo
                    (
                    folderInfo.ID,
                    folderInfo.Name,
                    folderInfo.ParentFolderId,
                    parentInfoId
                    );

                // now fire event
                NotificationMgmtSessionSingleton.Session.Fire(
                    new ObjectEventArgs(
                        NotificationClass.FOLDER,
                        NotificationType.UPDATE,
                        folderInfoToFire,
                        UserLogonContextHelper.LogonContext.UserId));
            }
            catch (Exception e)
            {
                string msg = "Failed to update folder - " + folderInfo.ID;
                CMSLogger.Logger.Error(msg, e);

                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Stores only the link between an info and an existing folder. Nothing is created and no
        /// notification is fired.
        /// </summary>
        public void AddRootFolder(int infoId, int childFolderId)
        {
            if (infoId == -1 || childFolderId == -1)
            {
                throw new ArgumentNullException();
            }
            
            try
            {
                DocumentFolderDataTierManager.Instance.AddRootFolder(
                    infoId,
                    childFolderId);
            }
            catch (Exception e)
            {
                string msg = "Failed to add root folder relationship";
                CMSLogger.Logger.Error(msg, e);

                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Removes only the root link. The folder record is left in place.
        /// </summary>
        public void RemoveRootFolder(int parentInfoId, int rootFolderId)
        {
            if (parentInfoId == -1 || rootFolderId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                DocumentFolderDataTierManager.Instance.RemoveRootFolder(
                    parentInfoId,
                    rootFolderId);
            }
            catch (Exception e)
            {
                string msg = "Failed to remove root folder relationship.\n" + e.Message;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Detaches a folder from wherever it hangs and, if delete is true, then deletes it through
        /// DeleteFolder, which fires the DELETE notification. A folder with no parent folder is
        /// treated as a root of its info. When its info ID is -1, nothing is unlinked, but the
        /// deletion still runs if requested.
        /// </summary>
        public void RemoveFolder(int folderId, bool delete)
        {
            try
            {
                // find parent first
                Folder.IFolderInfo parentFolder = GetParentFolder(folderId);
                if (parentFolder == null)
                {
                    // get the parent associated with the folderId
                    int parentInfoId = GetInfoIdForFolder(folderId);
                    if (parentInfoId != -1)
                    {
                        // now remove the root folder relationship
                        RemoveRootFolder(parentInfoId, folderId);
                    }
                }
                else
                {
                    // A folder that has a parent folder is unlinked only from that parent.
                    RemoveSubFolder(parentFolder.ID, folderId);
                }

                if (delete)
                {
                    // now delete the folder
                    DeleteFolder(folderId);
                }
            }
            catch (Exception e)
            {
                string msg = "Failed to get remove folder.\n" + e.Message;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Returns an info's root folders, creating its profile structure the first time a model is
        /// given and no roots exist yet. With a null model, no profile is created and no aggregate
        /// folders are added. For aggregate models, the aggregated workspace's root folders are
        /// appended after the entity's own.
        /// </summary>
        public List<Folder.IFolderInfo> GetRootFolders(int infoId, IDataDrivenModel model)
        {
            if (infoId == -1)
            {
                throw new ArgumentNullException();
            }

            List<Folder.IFolderInfo> folders = new List<Folder.IFolderInfo>();
            try
            {
                // Get my root folder
                folders = DocumentFolderDataTierManager.Instance.GetRootFolders(infoId, model);

                // If Its null , need to take care of profile folder
                if (model != null && folders.Count == 0)
                {
                    // Create profile folder
                    List<string> microflow_profile = DataDrivenModelProfilePersistence.Instance.Get(model.ID);
                    // The profile to create is chosen as follows. Start with the default
                    // "<ModelName> Documents". If the model defines its own profile, a stored
                    // profile for the model ID takes precedence over it. If the model has no
                    // profile, a stored profile is used when present. For example, a model "Case"
                    // with neither gets ["Case Documents"].
                    string[] profile = new string[] { string.Format("{0} Documents", model.ModelName) };
                    if (model.Profile.Length != 0)
                    {
                        profile = (microflow_profile == null ? model.Profile : microflow_profile.ToArray());
                    }
                    else if (microflow_profile != null)
                    {
                        profile = microflow_profile.ToArray();
                    }
                    CreateFolderProfile(infoId, profile, model);

                    // The roots are read again after creation so the new folders are returned.
                    // This second read does not pass the model.
                    folders = DocumentFolderDataTierManager.Instance.GetRootFolders(infoId);
                }

                //Check for fake folders
                if (model != null && EntityUtil.IsAggregateModel(model.ID, true))
                {
                    // The current entity is loaded by model and info ID to find its aggregated
                    // workspace. A null workspace adds nothing.
                    IDataDrivenInfo workspace = EntityUtil.GetAggregatedEntity(EntityUtil.Instance.FindByPrimaryKey(model.ID, infoId, null));
                    if (workspace != null)
                        folders.AddRange(Folder.DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(workspace.ID, workspace.ModelId));
                }

                // If a CustomDMSAuthenticationException is raised above, the catch below returns
                // the list as it stands without logging. The list is empty if the first query
                // failed, or partly filled if the failure came during aggregation.
                return folders;
            }
            catch(CustomDMSAuthenticationException)
            {
                // Do nothing.
                return folders;
            }
            catch (Exception e)
            {
                string msg = "Failed to get root folders.\n" + e.Message;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        public List<Folder.IFolderInfo> GetRootFolders(int infoId)
        {
            // An empty model ID resolves to a null model, so this overload never creates a profile
            // or adds aggregate folders.
            return GetRootFolders(infoId, string.Empty);
        }

        public List<Folder.IFolderInfo> GetRootFolders(int infoId, string modelId)
        {
            // A null or empty model ID skips the cache lookup and passes a null model.
            return GetRootFolders(infoId, string.IsNullOrEmpty(modelId) ? null : DDMdlCache.Instance.GetModel(modelId));
        }

        /// <summary>
        /// Queries the data tier directly for many infos at once, without the ID validation,
        /// profile creation or exception wrapping that the other overloads have.
        /// </summary>
        public List<Folder.IFolderInfo> GetRootFolders(List<int> infoIds)
        {
            return DocumentFolderDataTier.Instance.GetRootFolders(infoIds);
        }
        /// <summary>
        /// Stores only the parent-child link between two existing folders. No notification is
        /// fired.
        /// </summary>
        public void AddSubFolder(int parentFolderId, int childFolderId)
        {
            if (parentFolderId == -1 || childFolderId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                DocumentFolderDataTierManager.Instance.AddSubFolder(
                    parentFolderId,
                    childFolderId);
            }
            catch (Exception e)
            {
                string msg = "Failed to add sub folder relationship";
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }
        /// <summary>
        /// Removes only the parent-child link. Both folder records remain.
        /// </summary>
        public void RemoveSubFolder(int parentFolderId, int childFolderId)
        {
            if (parentFolderId == -1 || childFolderId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                DocumentFolderDataTierManager.Instance.RemoveSubFolder(
                    parentFolderId,
                    childFolderId);
            }
            catch (Exception e)
            {
                string msg = "Failed to remove sub folder relationship";
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Returns only the direct children of a folder. RecursiveGetSubFolders calls this once per
        /// folder.
        /// </summary>
        public List<Folder.IFolderInfo> GetSubFolders(int parentFolderId)
        {
            if (parentFolderId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                return DocumentFolderDataTierManager.Instance.GetSubFolders(parentFolderId);
            }
            catch (Exception e)
            {
                string msg = "Failed to get sub folders.\n" + e.Message;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// A null or empty list returns an empty list without querying the data tier. The result
        /// holds the IDs of the given folders that the data tier reports as having children.
        /// </summary>
        public List<int> GetFoldersWithChildren(List<Folder.IFolderInfo> folders)
        {
            if (folders == null || folders.Count == 0)
                return new List<int>();

            try
            {
                return DocumentFolderDataTierManager.Instance.GetFoldersWithChildren(folders);
            }
            catch (Exception e)
            {
                string msg = "Failed to identify which folders have children.\n" + e.Message;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// RemoveFolder treats a null result as meaning that the folder is a root attached to an
        /// info.
        /// </summary>
        public Folder.IFolderInfo GetParentFolder(int folderId)
        {
            if (folderId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                return DocumentFolderDataTierManager.Instance.GetParentFolder(folderId);
            }
            catch (Exception e)
            {
                string msg = "Failed to get parent folder.\n" + e.Message;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Builds one path per folder ID, with one query per ID. A null or empty list throws, and
        /// any single failure aborts the whole call.
        /// </summary>
        public List<Folder.IFolderPath> GetFolderPaths(List<int> folderIds)
        {
            if (folderIds == null || folderIds.Count == 0)
            {
                throw new ArgumentNullException();
            }

            List<Folder.IFolderPath> folderPaths = new List<Folder.IFolderPath>();
            try
            {
                foreach (int folderId in folderIds)
                {
                    folderPaths.Add(GetFolderPath(folderId));
                }
                return folderPaths;
            }
            catch (Exception e)
            {
                string msg = "Failed to get folder paths.\n" + e.Message;
                CMSLogger.Logger.Error(msg, e);

                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// The data tier returns the folders of the path, and they are wrapped as a folder path in
        /// the order it gives them.
        /// </summary>
        public Folder.IFolderPath  GetFolderPath(int folderId)
        {
            if (folderId == -1)
            {
                throw new ArgumentNullException();
            }
          
            try
            {
                List<Folder.IFolderInfo> paths = DocumentFolderDataTierManager.Instance.GetFolderPath(folderId);
                return new FolderPath(paths);
            }
            catch (Exception e)
            {
                string msg = "Failed to get folder path.\n" + e.Message;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// The result can be null for an unknown ID. GetSubFoldersRecursive and DeleteFolder both
        /// check for that.
        /// </summary>
        public Folder.IFolderInfo GetFolder(int folderId)
        {
            if (folderId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                return DocumentFolderDataTierManager.Instance.GetFolder(folderId);
            }
            catch (Exception e)
            {
                string msg = "Failed to get folder.\n" + e.Message;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// RemoveFolder treats a -1 result as meaning that the folder has no owning info to unlink
        /// from.
        /// </summary>
        public int GetInfoIdForFolder(int folderId)
        {
            if (folderId == -1)
            {
                throw new ArgumentNullException();
            }

            try
            {
                return DocumentFolderDataTierManager.Instance.GetInfoIdForFolder(folderId);
            }
            catch (Exception e)
            {
                string msg = "Failed to get infoId for folder.\n" + e.Message;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Takes no arguments and passes the data tier's list of IDs through unchanged, wrapping
        /// any failure in a CMSException.
        /// </summary>
        public List<int> GetWorkflowFolderIds()
        {
            try
            {
                return DocumentFolderDataTierManager.Instance.GetWorkflowFolderIds();
            }
            catch (Exception e)
            {
                string msg = "Failed to get infoId for folder.\n" + e.Message;
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        #endregion

        /// <summary>
        /// Depth-first pre-order walk that adds each child before its own descendants into the
        /// shared list. For example, if A has children B and C and B has child D, the result for A
        /// is [B, D, C]. The same list object is filled and returned at every level.
        /// </summary>
        private List<Folder.IFolderInfo> RecursiveGetSubFolders(Folder.IFolderInfo parentFolderInfo, List<Folder.IFolderInfo> folders)
        {
            List<Folder.IFolderInfo> subfolders = GetSubFolders(parentFolderInfo.ID);
            foreach (Folder.IFolderInfo subfolder in subfolders)
            {
                folders.Add(subfolder);
                RecursiveGetSubFolders(subfolder, folders);
            }
            return folders;
        }
        
    }
    /// <summary>
    /// Exception that GetRootFolders catches and answers by returning its folder list so far
    /// instead of failing.
    /// </summary>
    public class CustomDMSAuthenticationException : Exception
    {
        public CustomDMSAuthenticationException()
        {}
    }
}
