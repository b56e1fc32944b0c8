/*
 * Declares storage for contact folders. Update and Contains take the folder by ref, so an
 * implementation may replace the caller's reference. FindFolders selects folders by category id.
 */
using System.Collections;
using CMS.Business.Contact;

namespace CMS.Data.Contact
{
	public interface IContactFolderDataSession
	{
		IContactFolderInfo Create(IContactFolderInfo folderInfo);
		void Delete(int id);
		void Update(ref IContactFolderInfo folderInfo);
		bool Contains(ref IContactFolderInfo folderInfo);
		IContactFolderInfo FindByPrimaryKey(int id);
		ArrayList FindFolders(int categoryID);
		ArrayList FindAll();
	}//End of IContactFolderDataSession
}//End of namespace
