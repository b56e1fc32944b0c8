/*
 * A security context that votes on actions against document libraries themselves. It abstains for
 * descriptors of other models. For libraries, create is allowed only to Administrator or Template
 * Administrator, while update and delete need the Library permission checked below plus one of the
 * library's owner roles. Retrieve is allowed for a public library or an owner. Library details
 * come from the library cache, so an uncached library abstains for update, delete and retrieve,
 * and any other action is denied.
 */
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Ui.Util;
using CMS.Security;
using CMS.Business.User;
using CMS.Business.Security.Shared;

namespace CMS.Ui.DataDriven.Archive.Security
{
    public class DocumentLibrarySecurityContext : ISecurityContext
    {
        private string modelId = string.Empty;

        public DocumentLibrarySecurityContext()
        {
            // The model ID is taken from a new library instance made by the library session, so
            // constructing this context calls the session.
            this.modelId = DocumentLibraryUtil.Instance.Session.MakeDocumentLibraryInstance().Model.ID;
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
            // Only the descriptor's model is compared here; the URI argument is not used anywhere
            // in this method.
            if (infoDes.ModelId != this.modelId)
            {
                return SecurityContext.Abstain;
            }

            // Case is ignored, so Retrieve and retrieve reach the same branch.
            switch (requestedAction.ToLower())
            {
                case "create":
                    // Create looks only at the logged-on user's roles, not at the userInfo
                    // argument or any library record.
                    if (!Authentication.Instance.LoggedOnUser.HasRole("Template Administrator")
                        && !Authentication.Instance.LoggedOnUser.HasRole("Administrator"))
                    {
                        return SecurityContext.Deny;
                    }
                    else
                    {
                        return SecurityContext.Allow;
                    }
                case "update":
                    // The permission is checked first, so a user without it is denied even when
                    // holding an owner role.
                    if (!RoleController.Instance.HasPermission("Library", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID))
                    {
                        return SecurityContext.Deny;
                    }

                    // The owner lookup uses the descriptor's ID; a library missing from the cache
                    // abstains rather than being denied.
                    IDocumentLibraryInfo library = DocumentLibraryUtil.Instance.LibraryCache[infoDes.ID];
                    if (library == null)
                    {
                        return SecurityContext.Abstain;
                    }
                    
                    // Unlike retrieve, a public library grants no update rights here; an owner
                    // role is required.
                    foreach (UserRoleInfo role in library.Owners)
                    {
                        if (userInfo.HasRole(role.Name))
                        {
                            return SecurityContext.Allow;
                        }
                    }

                    return SecurityContext.Deny;
                case "delete":
                    if (!RoleController.Instance.HasPermission("Library", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID))
                    {
                        return SecurityContext.Deny;
                    }

                    IDocumentLibraryInfo library1 = DocumentLibraryUtil.Instance.LibraryCache[infoDes.ID];
                    if (library1 == null)
                    {
                        return SecurityContext.Abstain;
                    }

                    foreach (UserRoleInfo role in library1.Owners)
                    {
                        if (userInfo.HasRole(role.Name))
                        {
                            return SecurityContext.Allow;
                        }
                    }

                    return SecurityContext.Deny;
                case "retrieve":
                    // Retrieve checks no permission: a public library allows anyone, otherwise an
                    // owner role is needed.
                    IDocumentLibraryInfo library2 = DocumentLibraryUtil.Instance.LibraryCache[infoDes.ID];
                    if (library2 == null)
                    {
                        return SecurityContext.Abstain;
                    }
                    
                    if (library2.IsPublic)
                    {
                        return SecurityContext.Allow;
                    }

                    foreach (UserRoleInfo role in library2.Owners)
                    {
                        if (userInfo.HasRole(role.Name))
                        {
                            return SecurityContext.Allow;
                        }
                    }

                    return SecurityContext.Deny;
                // Any other action name is denied.
                default:
                    return SecurityContext.Deny;                        
            }            
        }

        #endregion ISecurityContext Members
    }
}
