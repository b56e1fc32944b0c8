/*
 * Decides document-explorer access for items of the "oe.doc" model whose URI names exactly two
 * models, and abstains for everything else so another security context can decide. Administrators
 * get every action. For other users, create, update and delete follow the logged-on user's role
 * permissions on the document model, retrieve is always allowed and any other action is denied.
 * The library model ID it compares against is read once, when the context is constructed.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Data.Archive;
using CMS.Business.DataDriven.Archive;
using CMS.Security;
using CMS.Business.User;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.Util;

namespace CMS.Ui.Doc
{
    public class DocumentExplorerSecurityContext : ISecurityContext
    {
        #region ISecurityContext Members
        string _modelId = "oe.doc";
        string _libraryModelId = String.Empty;
        public DocumentExplorerSecurityContext()
        {
            IDataDrivenDocumentLibraryMgmtSession libraryMgmtSession =
            SessionResolver.Resolve(typeof(IDataDrivenDocumentLibraryMgmtSession), "DocumentLibraryDataDrivenMgmtSession") as
            IDataDrivenDocumentLibraryMgmtSession;

            // A library instance is built only to read its model ID, which is kept for the check
            // in IsSupported.
            IDataDrivenInfo docLibraryInfo = libraryMgmtSession.MakeDocumentLibraryInstance();
            _libraryModelId = docLibraryInfo.Model.ID;
        }

        public string ModelId
        {
            get { return _modelId; }
        }

        public int SecurityPriority
        {
            get { return 3; }
        }

        public SecurityContext IsSupported(IDDInfoDescriptor infoDes, IDDUri uri, IUserInfo userInfo, string requestedAction)
        {
            if (uri.IsEmpty || infoDes.ModelId != _modelId )
            {
                return SecurityContext.Abstain;
            }
            List<string> modelIds = uri.ModelIds;

            // Abstains when the URI has other than two model IDs or when its first model is the
            // document library, leaving those cases to another context.
            if (modelIds.Count != 2 || String.Compare(modelIds[0],_libraryModelId)==0)
            {
                return SecurityContext.Abstain;
            }
            //If logged on user is administrator give complete permission
            if (Authentication.Instance.LoggedOnUser.HasRole("Administrator"))
            {
                return SecurityContext.Allow;
            }

            IDataDrivenModel docModel = DDMdlCache.Instance.GetModel(_modelId);

            // Lowercasing makes the match case-insensitive, so "Update" and "UPDATE" both reach
            // the update check; the permission names passed to RoleController stay upper-case.
            switch (requestedAction.ToLower())
            {
                case "create":
                    if (RoleController.Instance.HasPermission(docModel.ModelName, new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID))
                    {
                        return SecurityContext.Allow;
                    }
                    else
                    {
                        return SecurityContext.Deny;
                    }

                case "update":
                    if (RoleController.Instance.HasPermission(docModel.ModelName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID))
                    {
                        return SecurityContext.Allow;
                    }
                    else
                    {
                        return SecurityContext.Deny;
                    }

                case "delete":
                    if (RoleController.Instance.HasPermission(docModel.ModelName, new string[] { "DELETE" }, Authentication.Instance.LoggedOnUser.ID))
                    {
                        return SecurityContext.Allow;
                    }
                    else
                    {
                        return SecurityContext.Deny;
                    }

                case "retrieve":
                    return SecurityContext.Allow;

                // Unrecognised actions are denied rather than abstained, because by this point the
                // item has passed this context's model and URI checks.
                default:
                    return SecurityContext.Deny;
            }
        }


        #endregion
    }
}
