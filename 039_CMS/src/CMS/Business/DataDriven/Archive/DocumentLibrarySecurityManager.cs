/*
 * Decides whether a user may see a document library. Libraries with numeric names are personal to
 * the user with that ID. Non-public libraries with owners need a matching role, and every other
 * library is open.
 */
namespace CMS.Business.DataDriven.Archive
{
	using CMS.Business.User;

	public class DocumentLibrarySecurityManager
	{
		public static bool AllowAccess(IUserInfo userInfo, IDocumentLibraryInfo libraryInfo, bool includePersonalLibraries = true)
		{
			if (userInfo == null || libraryInfo == null)
			{
				return false;
			}

			var userId = 0;
			if (int.TryParse(libraryInfo.Name, out userId))
			{
				return (userId == userInfo.ID && libraryInfo.IsFeature) && includePersonalLibraries;
			}

			if (!libraryInfo.IsPublic)
			{
				if (libraryInfo.Owners.Count != 0)
				{
					foreach (IUserRoleInfo role in libraryInfo.Owners)
					{
						if (userInfo.HasRole(role.Name)) return true;
					}
					return false;
				}
			}

			return true;
		}
	}
}
