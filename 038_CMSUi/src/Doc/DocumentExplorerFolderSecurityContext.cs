/*
 * Decides whether a data-driven request on the "oe.folder" model is allowed, denied, or left to
 * other security contexts. The constructor resolves the document library session once to learn the
 * library's model ID. IsSupported rules only on URIs with exactly two model IDs whose first is not
 * that library ID. Inside that case, administrators are allowed at once; otherwise create, update
 * and delete depend on a role permission on "oe.doc.folder", retrieve is allowed and any other
 * action is denied.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Security.Shared;
using CMS.Security;
using CMS.Ui.Util;

namespace CMS.Ui.Doc
{
	/// <summary>
	/// This class handles the Document Explorer Folder Security Context.
	/// </summary>
	public class DocumentExplorerFolderSecurityContext : ISecurityContext
	{
		#region Fields (2)

		private string _modelId = "oe.folder";
		private string _libraryModelId = string.Empty;

		#endregion Fields

		#region Constructors (1)

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentExplorerFolderSecurityContext"/> class.
		/// </summary>
		public DocumentExplorerFolderSecurityContext()
		{
			IDataDrivenDocumentLibraryMgmtSession session = Business.Util.SessionResolver.Resolve(typeof(IDataDrivenDocumentLibraryMgmtSession), "DocumentLibraryDataDrivenMgmtSession") as IDataDrivenDocumentLibraryMgmtSession;
			// Read once here and kept for every later IsSupported call on this instance.
			_libraryModelId = session.MakeDocumentLibraryInstance().Model.ID;
		}

		#endregion Constructors

		#region Properties (2)

		/// <summary>
		/// Gets the ModelId.
		/// </summary>
		public string ModelId
		{
			get { return _modelId; }
		}

		/// <summary>
		/// Gets the priority.
		/// </summary>
		public int SecurityPriority
		{
			get { return 3; }
		}

		#endregion Properties

		#region Methods (1)

		/// <summary>
		/// IsSupported the specified info des.
		/// </summary>
		/// <param name="infoDes">The info des.</param>
		/// <param name="uri">The uri.</param>
		/// <param name="userInfo">The user info.</param>
		/// <param name="requestedAction">The requested action.</param>
		/// <returns>SecurityContext.</returns>
		public SecurityContext IsSupported(IDDInfoDescriptor infoDes, IDDUri uri, Business.User.IUserInfo userInfo, string requestedAction)
		{
			if (!uri.IsEmpty && infoDes.ModelId == _modelId)
			{
				var ids = uri.ModelIds;
				// For IDs ["A","B"] with A not the library model ID, this context decides; with A
				// equal to it, or with one or three IDs, it abstains.
				if (ids.Count == 2 && string.Compare(ids[0], _libraryModelId) != 0)
				{
					if (Authentication.Instance.LoggedOnUser.HasRole("Administrator"))
					{
						return SecurityContext.Allow;
					}

					IDataDrivenModel ddmodel = DDMdlCache.Instance.GetModel("oe.doc.folder");
					// Lower-casing lets "Create" or "CREATE" match; the permission key is
					// upper-cased, so DDKeyAccess.Update is checked as "UPDATE".
					switch (requestedAction.ToLower())
					{
						case "create":
							return RoleController.Instance.HasPermission(ddmodel.ModelName, new[] { DDKeyAccess.Create.ToString().ToUpper() }, Authentication.Instance.LoggedOnUser.ID)
								? SecurityContext.Allow : SecurityContext.Deny;
						case "update":
							return RoleController.Instance.HasPermission(ddmodel.ModelName, new[] { DDKeyAccess.Update.ToString().ToUpper() }, Authentication.Instance.LoggedOnUser.ID)
								? SecurityContext.Allow : SecurityContext.Deny;
						case "delete":
							return RoleController.Instance.HasPermission(ddmodel.ModelName, new[] { DDKeyAccess.Delete.ToString().ToUpper() }, Authentication.Instance.LoggedOnUser.ID)
								? SecurityContext.Allow : SecurityContext.Deny;
						case "retrieve":
							return SecurityContext.Allow;
						default:
							return SecurityContext.Deny;
					}
				}
			}

			// Abstain here means an empty URI, another model or a non-matching URI shape, leaving
			// the decision to other contexts.
			return SecurityContext.Abstain;
		}

		#endregion Methods
	}
}
