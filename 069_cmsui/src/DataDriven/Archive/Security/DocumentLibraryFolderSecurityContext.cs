/*
 * A security context that votes on actions against library folders, for descriptors of the folder
 * model. It abstains unless the URI holds exactly two model IDs, with a library first, and that
 * library is in the library cache. A public library with no owners allows every action. Otherwise
 * the user must hold one of the library's owner roles. Create, update and delete then also need a
 * permission on the document model. Retrieve is allowed once the owner check has passed, and any
 * other action is denied.
 */
using System.Collections.Generic;
using CMS.Business.Doc;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Ui.Util;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Security;

namespace CMS.Ui.DataDriven.Archive.Security
{
    public class DocumentLibraryFolderSecurityContext : ISecurityContext
    {
        /// <summary>
        /// Used only for its model ID, to check that the first URI segment is a library.
        /// </summary>
        private DocumentLibrarySecurityContext librarySC = new DocumentLibrarySecurityContext();
        private string modelId = string.Empty;

        public DocumentLibraryFolderSecurityContext()
        {
            this.modelId = "oe.folder";
        }

        #region ISecurityContext Members

        public string ModelId
        {
            get { return this.modelId; }
        }

        public int SecurityPriority
        {
            get { return 3; }
        }

        public SecurityContext IsSupported(IDDInfoDescriptor infoDes, IDDUri uri, IUserInfo userInfo, string requestedAction)
        {
            // A descriptor of another model, or an empty URI, abstains and leaves the vote to
            // other contexts.
            if (uri.IsEmpty || infoDes.ModelId != this.modelId)
            {
                return SecurityContext.Abstain;
            }

            List<string> modelIds = uri.ModelIds;
            // The URI must hold exactly two model IDs with the library first, for example library
            // then folder; a URI with one or with three entries abstains.
            if (modelIds.Count != 2 || modelIds[0] != this.librarySC.ModelId)
            {
                return SecurityContext.Abstain;
            }

            // Ids[0] is the library's ID. The library must already be cached, so an uncached
            // library abstains instead of being fetched.
            IDocumentLibraryInfo libraryInfo = DocumentLibraryUtil.Instance.LibraryCache[uri.Ids[0]];
            if (libraryInfo == null)
            {
                return SecurityContext.Abstain;
            }
            
            // A public library without owners is open to every action, before any role or
            // permission test.
            if (libraryInfo.IsPublic && libraryInfo.Owners.Count == 0)
            {
                return SecurityContext.Allow;
            }

            // The vote starts at Deny and turns to Allow as soon as the user holds any owner role;
            // a user with none is denied here, whatever the action.
            SecurityContext sc = SecurityContext.Deny;
            foreach (UserRoleInfo role in libraryInfo.Owners)
            {
                if (userInfo.HasRole(role.Name))
                {
                    sc = SecurityContext.Allow;
                    break;
                }
            }

            if (sc != SecurityContext.Allow)
            {
                return sc;
            }

            // Document permissions are checked against the doc model's name and for the logged-on
            // user's ID, not the userInfo argument.
            IDataDrivenModel dataModel = DDMdlCache.Instance.GetModel("oe.doc");
            // Case is ignored, so CREATE and create reach the same branch.
            switch (requestedAction.ToLower())
            {
                case "create":
                    if (!RoleController.Instance.HasPermission(dataModel.ModelName, new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID))
                    {
                        return SecurityContext.Deny;
                    }
                    else
                    {
                        return sc;
                    }
                case "update":
                    if (!RoleController.Instance.HasPermission(dataModel.ModelName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID))
                    {
                        return SecurityContext.Deny;
                    }
                    else
                    {
                        return sc;
                    }
                case "delete":
                    if (!RoleController.Instance.HasPermission(dataModel.ModelName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID))
                    {
                        return SecurityContext.Deny;
                    }
                    else
                    {
                        return sc;
                    }
                // Retrieve needs no document permission once the owner check above has passed.
                case "retrieve":
                    if (libraryInfo == null)
                    {
                        return SecurityContext.Abstain;
                    }

                    if (libraryInfo.IsPublic)
                    {
                        return SecurityContext.Allow;
                    }

                    foreach (UserRoleInfo role in libraryInfo.Owners)
                    {
                        if (userInfo.HasRole(role.Name))
                        {
                            return SecurityContext.Allow;
                        }
                    }

                    return SecurityContext.Deny;
                // Unknown action names are denied, not abstained.
                default:
                    return SecurityContext.Deny;                        
            }      
        }

        #endregion ISecurityContext Members
    }
}
