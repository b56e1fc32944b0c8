using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.Doc.Folder
{
    /// <summary>
    /// Folder operations are keyed by integer ids. Root folders belong to an information profile,
    /// and sub-folders belong to a parent folder.
    /// </summary>
    public interface IDocumentFolderMgmtSession
    {
        #region Folder Creation

        /// <summary>
        /// Creates a new root folder
        /// </summary>
        /// <param name="parentInfoId">LoadConfiguration this folder with this information profile</param>
        /// <param name="folderName">Folder name</param>
        /// <param name="asAdmin">indicates if the administrator rules are to be appllied to the creation of the folder</param>
        /// <returns>The created Folder object</returns>
        IFolderInfo CreateRootFolder(int parentInfoId, string folderName, bool asAdmin = false);

        /// <summary>
        /// Creates a new child folder
        /// </summary>
        /// <param name="parentFolderId">Folder</param>
        /// <param name="folderName">Folder name</param>
        /// <returns>The created Folder object</returns>
        IFolderInfo CreateSubFolder(int parentFolderId, string folderName);

        /// <summary>
        /// Create the folder structure associated with the supplied information profile id.
        /// This will only be used when no folders have been configured for the profile.
        /// </summary>
        /// <param name="infoId">Information profile id</param>
        /// <param name="folderNames">An array that contains the names of folders to be created</param>
        /// <exception cref="InvalidOperationException">Thrown when the supplied information profile id is invalid</exception>
        void CreateFolderProfile(int infoId, string[] folderNames);

        /// <summary>
        /// Creates a folder structure based on the model.
        /// This will only be run when no folders have been configured for the profile.
        /// Currently this method only looks up the first set of folders in the model and will not recursively add subfolders.
        /// The current use is for Templates which have no subfolders at creation.
        /// </summary>
        void CreateFolderProfile(int infoId, string[] folderNames, IDataDrivenModel model);

        /// <summary>
        /// Specifies the desired position for a folder
        /// </summary>
        /// <param name="infoId">A valid Information Profile Id</param>
        /// <param name="parentFolderId">A valid folder Id, or -1 to indicate the desired position is the root of information profile.</param>
        /// <param name="folderPath">The desired folder path. Where the individual path components are separated by forward-slash  ("/") marks, 
        /// which are translated into backslashes ("\") components. Spaces around path components and forward-slash characters are ignored. </param>
        /// <param name="createIfMissing">Indicates whether folders that do not exist in the path should be created. Otherwise an exception will be thrown if a folder in the path does not exist.</param>
        /// <returns>IFolderPath object containing the fold path and the leaf folder</returns>
        IFolderPath GetFolderPath(int infoId, int parentFolderId, string folderPath, Boolean createIfMissing);

        /// <summary>
        /// Returns one path per requested folder id. The mapping of missing ids is not defined by
        /// this contract.
        /// </summary>
        List<IFolderPath> GetFolderPaths(List<int> folderIds);

        #endregion

        #region Folder Management

        /// <summary>
        /// Deletes a folder
        /// </summary>
        /// <param name="folderId">Id of folder to be deleted</param>
        void DeleteFolder(int folderId);

        /// <summary>
        /// Saves update to a folder
        /// </summary>
        /// <param name="folderInfo">Updated folder</param>
        void UpdateFolder(IFolderInfo folderInfo);

        /// <summary>
        /// Add a root folder to an information profile
        /// </summary>
        /// <param name="infoId">Information profile id</param>
        /// <param name="childFolderId">Root folder</param>
        void AddRootFolder(int infoId, int childFolderId);

        /// <summary>
        /// Remove root folder from information profile
        /// </summary>
        /// <param name="parentInfoId">Information profile id</param>
        /// <param name="rootFolderId">Root folder to remove</param>
        void RemoveRootFolder(int parentInfoId, int rootFolderId);

        /// <summary>
        /// Retrieves root folders for an information profile 
        /// </summary>
        /// <param name="infoId">Information profile id</param>
        /// <returns>All root folders</returns>
        List<IFolderInfo> GetRootFolders(int infoId);

        /// <summary>
        /// Retrieves root folders for the information profiles 
        /// </summary>
        /// <param name="infoIds">Information profile ids</param>
        /// <returns>All root folders for the supplied information profile ids</returns>
        List<IFolderInfo> GetRootFolders(List<int> infoIds);

        /// <summary>
        /// Retrieves root folders for an information profile constrained on the supplied model.
        /// </summary>
        /// <param name="infoId">Information profile id</param>
        /// <param name="model">IDataDrivenModel</param>
        /// <returns>Root folders constrained by the supplied IDataDrivenModel</returns>
        List<IFolderInfo> GetRootFolders(int infoId, IDataDrivenModel model);

        /// <summary>
        /// Retrieves root folders for an information profile constrained on the supplied string model id.
        /// </summary>
        /// <param name="infoId">Information profile id</param>
        /// <param name="modelId">String representation of IDataDrivenModel</param>
        /// <returns>Root folders constrained by the supplied IDataDrivenModel</returns>
        List<IFolderInfo> GetRootFolders(int infoId, string modelId);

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
        /// Retrieves sub-folders of a folder
        /// </summary>
        /// <param name="parentFolderId">Id of parent folder</param>
        /// <returns>Folders</returns>
        List<IFolderInfo> GetSubFolders(int parentFolderId);

        /// <summary>
        /// Recursively retrieves all subfolders of a parent folder
        /// </summary>
        List<IFolderInfo> GetSubFoldersRecursive(int parentFolderId);

        /// <summary>
        /// Recursively retrieves all subfolders for a list of parent folders.
        /// Eliminates any duplicate subfolders.
        /// </summary>
        List<IFolderInfo> GetSubFoldersRecursive(List<int>parentFolderIds);

        /// <summary>
        /// Retrieves a folder
        /// </summary>
        /// <param name="folderId">Id of the folder</param>
        /// <returns>Folder</returns>
        IFolderInfo GetFolder(int folderId);

        /// <summary>
        /// Retrieves the parent folder of a folder
        /// </summary>
        /// <param name="folderId">Id of the folder</param>
        /// <returns>Parent folder or <c>null</c> if folder has no parent i.e. is a root folder</returns>
        IFolderInfo GetParentFolder(int folderId);

        /// <summary>
        /// Get a list of folders that have children from a list of folders.
        /// </summary>
        List<int> GetFoldersWithChildren(List<IFolderInfo> folders);

        /// <summary>
        /// Retrieve the id of the information profile that contains a folder.
        /// If a sub-folder, then InfoId of the highest parent is returned.
        /// </summary>
        /// <param name="folderId">Id of the folder</param>
        /// <returns>-1 if folder does not exist</returns>
        int GetInfoIdForFolder(int folderId);

        /// <summary>
        /// Retrieves the folder path for a folder.
        /// </summary>
        /// <param name="folderId">Id of the folder</param>
        /// <returns>The leaf folder and folder path</returns>
        IFolderPath GetFolderPath(int folderId);

        /// <summary>
        /// Retrieve all Folder Ids that are of type Folder.Constants.Repository.Document.ReviewFolder
        /// </summary>
        List<Int32> GetWorkflowFolderIds();

        /// <summary>
        /// Removes a folder and optionally  deletes it. If the folder is a non-empty leaf folder, no action is taken.
        /// </summary>
        void RemoveFolder(int folderId, bool delete);

        /// <summary>
        /// Moves a document from its current folder into another folder
        /// </summary>
        void Move(IFolderInfo folderToMove, IFolderInfo newParentFolder);

        #endregion
    }

    /// <summary>
    /// Represents the path to a folder that begins at a parent information profile and ends at the parent folder of the specified folder.
    /// </summary>
    public interface IFolderPath
    {
        /// <summary>
        /// The path to folder
        /// </summary>
        List<IFolderInfo> Path { get; }

        /// <summary>
        /// Folder at the end of the path
        /// </summary>
        IFolderInfo LeafFolder { get; }
    }
}
