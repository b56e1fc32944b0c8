/*
 * Decides whether a user may act on a document held in a document library, returning Allow, Deny
 * or Abstain. It votes only when the descriptor's model id matches this context's and the URI has
 * exactly two model ids, the first being the library context's model id. The library is then
 * looked up by the URI's first id in the shared library cache. Library ownership sets a baseline
 * verdict, and the requested action then adds a model-level permission check for the logged-on
 * user on top of it.
 */
namespace CMS.Ui.DataDriven.Archive.Security
{
    using CMS.Business.DataDriven;
    using CMS.Business.DataDriven.Archive;
    using CMS.Business.Security.Shared;
    using CMS.Business.User;
    using CMS.Security;
    using CMS.Ui.Util;
    using System;
    using System.Collections.Generic;

    public class DocumentLibraryDocumentSecurityContext : ISecurityContext
    {
        /// <summary>
        /// Used only for its ModelId, which the URI's first model tag must match for the URI to
        /// address a document inside a library.
        /// </summary>
        private DocumentLibrarySecurityContext librarySC = new DocumentLibrarySecurityContext();
        private string modelId = string.Empty;

        public DocumentLibraryDocumentSecurityContext()
        {
            this.modelId = "oe.doc";
        }

        public SecurityContext IsSupported(IDDInfoDescriptor infoDes, IDDUri uri, IUserInfo userInfo, string requestedAction)
        {
            // Abstaining rather than denying leaves URIs and models this context does not handle
            // to other security contexts.
            if (uri.IsEmpty || (infoDes.ModelId != this.modelId))
            {
                return SecurityContext.Abstain;
            }
            List<string> tags = uri.ModelIds;
            // The URI must have exactly two levels, library then document, with Ids[0] holding the
            // library id used for the cache lookup below.
            if ((tags.Count != 2) || (tags[0] != this.librarySC.ModelId))
            {
                return SecurityContext.Abstain;
            }
            IDocumentLibraryInfo library = DocumentLibraryUtil.Instance.LibraryCache[uri.Ids[0]];
            if (library == null)
            {
                return SecurityContext.Abstain;
            }
            // A public library with no owners allows every action before any model permission is
            // checked.
            if (library.IsPublic && (library.Owners.Count == 0))
            {
                return SecurityContext.Allow;
            }
            // Starts at Deny and becomes Allow once the user holds the role named by any owner. A
            // public library that has owners still reaches this point.
            SecurityContext ret = SecurityContext.Deny;
            foreach (UserRoleInfo urInfo in library.Owners)
            {
                if (userInfo.HasRole(urInfo.Name))
                {
                    ret = SecurityContext.Allow;
                    break;
                }
            }
            // Each action branch below checks the CREATE or UPDATE model permission for the
            // logged-on user, not for the userInfo argument. A failed check forces Deny; otherwise
            // the ownership verdict stands.
            IDataDrivenModel docModel = DDMdlCache.Instance.GetModel(this.ModelId);
            switch (requestedAction.ToLower())
            {
                case "create":
                    if (!RoleController.Instance.HasPermission(docModel.ModelName, new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID))
                    {
                        return SecurityContext.Deny;
                    }
                    return ret;

                case "update":
                    return (!RoleController.Instance.HasPermission(docModel.ModelName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID) ? SecurityContext.Deny : ret);

                case "delete":
                    return (!RoleController.Instance.HasPermission(docModel.ModelName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID) ? SecurityContext.Deny : ret);

                case "retrieve":
                    if (library == null)
                    {
                        return SecurityContext.Abstain;
                    }
                    // Reads from a public library are allowed even for users who hold no owner
                    // role.
                    if (library.IsPublic)
                    {
                        return SecurityContext.Allow;
                    }
                    return ret;
            }
            // Any action name other than the four handled, compared in lower case, is denied.
            return SecurityContext.Deny;
        }

        public string ModelId
        {
            get
            {
                return this.modelId;
            }
        }

        public int SecurityPriority
        {
            get
            {
                return 3;
            }
        }
    }
}
