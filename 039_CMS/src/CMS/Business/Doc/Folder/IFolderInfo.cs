using CMS.Business.Security.Shared;
using CMS.Business.Util;

namespace CMS.Business.Doc.Folder
{
    /// <summary>
    /// A folder is an info item that carries its own access control list and a link to its parent
    /// folder id.
    /// </summary>
    public interface IFolderInfo : IInfo, IMutableAccessControlList
    {
        /// <summary>
        /// Root folders hang off an information profile rather than a folder, so this value is not
        /// meaningful for them.
        /// </summary>
        int ParentFolderId { get; set; }

        AccessControlList AccessControlList { get; }
    }

    /// <summary>
    /// IFolderInfo that contains its parent information profile id
    /// </summary>
    public interface IParentFolderInfo : IFolderInfo
    {
        /// <summary>
        /// Lets a folder carry its owning profile id alongside the parent folder id.
        /// </summary>
        int ParentInfoId { get; set; }
    }
}
