using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
namespace CMS.Ui.OE.DD.Contact
{

	/// <summary>
	/// Summary description for IContactPagedListController.
	/// </summary>
	public interface IContactPagedListController : IPagedListViewController
	{
		void SetCategoryFilter(string category);
		void SetNameFilter(string name);

		bool NameFilterEnabled {set; get;}
		bool CategoryFilterEnabled {set; get;}


		// view calls this when a contact item is selected
		
		void SetSelectedContact(IDDInfoDescriptor contactOid);
	}

	/// <summary>
	/// Summary description for IContactPagedListFormView.
	/// </summary>
	public interface IContactPagedListFormView
	{
		IPagedListView PagedListView {get;}

		event EventHandler ContactNameSearch;
		event EventHandler ContactSelected;
		/// <summary>
		/// Write-only: the controller supplies the category choices and the view only displays
		/// them.
		/// </summary>
		List<string> ContactCategories {set;}
		string SelectedContactCategory{set; get;}

		/// <summary>
		/// set and get the name filter value
		/// </summary>
		string ContactNameFindFilter {set; get;}

		bool CategoryFilterEnabled {set; get;}
		bool NameFilterEnabled {set; get;}

	}
}
