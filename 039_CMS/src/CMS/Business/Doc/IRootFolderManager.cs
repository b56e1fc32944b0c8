using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Folder;


namespace CMS.Business.Doc
{
    /// <summary>
    /// Lower-level folder store behind the session contract. Its GetFolderPath returns a flat list
    /// rather than an IFolderPath.
    /// </summary>
    public interface IRootFolderManager
    {
        #region Folder Creation

        /// <summary>
        /// Retrieves the root folder for the information profile associated with the supplied folder parameter.
        /// </summary>
        /// <param name="folderId">The Id of any folder in the structure that identifies an information profile.</param>
        /// <returns>The root folder for the information profile.</returns>
        IFolderInfo GetRootFolder(int folderId);

        /// <summary>
        /// Creates a new folder. The folder will be created as a root folder if the supplied rootFolder parameter is set to true, otherwise it will be created as a subfolder.
        /// </summary>
        /// <param name="folderInfo">The folder being created.</param>
        /// <param name="rootFolder">If true then the folder is created as the root of the information profile, otherwise it is created as a sub-folder in the current structure.</param>
        /// <param name="matterCreation">Flag that indicates whether this method is being called as part of a matter/profile creation operation. If true then the method will exit if a models or folder structure has already been created for the information profile.</param>
        void CreateFolder(IFolderInfo folderInfo, bool rootFolder = true, bool matterCreation = false);

        /// <summary>
        /// Create the folder structure associated with the supplied information profile id.
        /// This will only be used when no folders have been configured for the profile.
        /// </summary>
        /// <param name="infoId">Information profile id</param>
        /// <param name="rootFolders">List of root folders with which to seed the new information profile</param>
        /// <param name="subfolderDict">The IFolderInfo key should be a folder in rootFolderAttachments or rootFolders parameters.
        /// This method will recursively all Folders in the dictionary and create the required folders beneath it. The value represents how many subfolders to create in total on that subtree.</param>
        /// <param name="model">The model to be applied to the folder structure. If a model is supplied then the folders will be constrained on that model.</param>
        void CreateProfile(int infoId, List<IFolderInfo> rootFolders, Dictionary<IFolderInfo, int> subfolderDict, IDataDrivenModel model);

        #endregion

        #region Folder Management

        /// <summary>
        /// Deletes a folder. All documents associated with the folder will also be deleted.
        /// </summary>
        /// <param name="folderId">The id of the folder to be deleted.</param>
        void DeleteFolder(int folderId);

        /// <summary>
        /// Saves any updates to a folder.
        /// </summary>
        /// <param name="folderInfo">The updated folder.</param>
        void UpdateFolder(IFolderInfo folderInfo);

        /// <summary>
        /// Adds a root folder to an information profile.
        /// </summary>
        /// <param name="infoId">Information profile id</param>
        /// <param name="childFolderId">Folder to be added as a root folder.</param>
        void AddRootFolder(int infoId, int childFolderId);

        /// <summary>
        /// Removes a root folder from an information profile.
        /// This does not delete the folder.
        /// </summary>
        /// <param name="infoId">Information profile id.</param>
        /// <param name="childFolderId">Root folder to be removed.</param>
        void RemoveRootFolder(int infoId, int childFolderId);

        /// <summary>
        /// Move all folders and subfolders from one profile to another
        /// </summary>
        void MoveAll(int sourceInfoId, int destinationInfoId);

        /// <summary>
        /// Retrieves the root folders for an information profile.
        /// </summary>
        /// <param name="infoId">Information profile id.</param>
        /// <returns>All root folders associated with the information profile.</returns>
        List<IFolderInfo> GetRootFolders(int infoId);

        /// <summary>
        /// Retrieves the root folders for an information profile constrained on the supplied model.
        /// </summary>
        /// <param name="infoId">Information profile id.</param>
        /// <param name="model">IDataDrivenModel that the root folders must conform to.</param>
        /// <returns>Root folders constrained by the supplied IDataDrivenModel</returns>
        List<IFolderInfo> GetRootFolders(int infoId, IDataDrivenModel model);

        /// <summary>
        /// Retrieves the root folder for an information profile with the name supplied.
        /// </summary>
        /// <param name="infoId">Information profile id.</param>
        /// <param name="folderName">The name of the folder to return.</param>
        /// <returns>The root folder with the supplied name within the information profile.</returns>
        IFolderInfo GetRootFolder(int infoId, string folderName);

        /// <summary>
        /// Retrieve the id of the information profile that contains a folder.
        /// If a sub-folder, then InfoId of the highest parent is returned.
        /// </summary>
        /// <param name="folderId">Id of the folder</param>
        /// <returns>-1 if folder does not exist</returns>
        int GetInfoIdForFolder(int folderId);

        /// <summary>
        /// Add a folder as a child of another folder
        /// </summary>
        /// <param name="parentFolderId">Parent folder</param>
        /// <param name="childFolderId">Child folder</param>
        void AddSubFolder(int parentFolderId, int childFolderId);

        /// <summary>
        /// Remove a folder from another folder
        /// </summary>
        /// <param name="parentFolderId">Parent folder</param>
        /// <param name="childFolderId">Child folder</param>
        void RemoveSubFolder(int parentFolderId, int childFolderId);

        /// <summary>
        /// Retrieves sub-folders of a folder.
        /// </summary>
        /// <param name="parentFolderId">Id of parent folder</param>
        /// <returns>Folders</returns>
        List<IFolderInfo> GetSubFolders(int parentFolderId);

        /// <summary>
        /// Gets a subfolder of a parent folder with the name supplied
        /// </summary>
        /// <param name="parentFolderId">Id of the parent folder in which to search for the folder</param>
        /// <param name="folderName">The name of the folder to be returned.</param>
        IFolderInfo GetSubFolder(int parentFolderId, string folderName);

        /// <summary>
        /// Get a list of folders that have children from a list of folders.
        /// </summary>
        List<int> GetFoldersWithChildren(List<IFolderInfo> folders);


        /// <summary>
        /// Retrieves the parent folder of a folder.
        /// </summary>
        /// <param name="folderId">The id of the folder for which the parent is to be returned.</param>
        /// <returns>The folder of the parent folder.</returns>
        IFolderInfo GetParentFolder(int folderId);

        /// <summary>
        /// Retrieves the folder path for a folder.
        /// </summary>
        /// <param name="folderId">Id of the folder</param>
        /// <returns>The collection of folders in the path</returns>
        List<IFolderInfo> GetFolderPath(int folderId);

        /// <summary>
        /// Retrieves a single folder by id.
        /// </summary>
        IFolderInfo GetFolder(int folderId);

        /// <summary>
        /// Retrieve all Folder Ids that are of type Folder.Constants.Repository.Document.ReviewFolder
        /// </summary>
        List<Int32> GetWorkflowFolderIds();

        #endregion
    }
}
