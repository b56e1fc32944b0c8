/*
 * Declares storage for contact categories. Create returns the stored category, and lookups work by
 * id, name or prefix. A containment check and two filters over id lists complete the contract.
 */
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Contact;

namespace CMS.Data.Contact
{
	public interface IContactCategoryDataSession
	{
		ContactCategoryInfo Create(ContactCategoryInfo contactCategory);
		void Delete(int contactCategoryID);
		void Update(ContactCategoryInfo contactCategory);
		bool Contains(ContactCategoryInfo contactCategory);
		ContactCategoryInfo FindByPrimaryKey(int id);
		ArrayList FindByName(string name);
		ArrayList FindByPrefix(string prefix);
		ArrayList FindAll();
		/// <summary>
		/// Takes a list of ids and returns a list of ids, so many folders can be checked in one
		/// call. GetCategoriesWithChildren below does the same for categories.
		/// </summary>
		List<int> GetFoldersWithChildren(List<int> folderIds);
		List<int> GetCategoriesWithChildren(List<int> catgeoryIds);
	}//End of IContactCategoryDataSession
}//End of namespace
