using CMS.Ui.Client.Util;
using CMS.Business.Localisation;

namespace CMS.Ui.Util
{
	public class FindClientOnComboItem
	{
		/// <summary>
		/// Property:  On
		/// </summary>
		public CMS.Ui.Client.Util.FindClientOn On
		{
			get {return on;}
		}
		/// <summary>
		/// Name is the fallback search field when no value is given.
		/// </summary>
		private CMS.Ui.Client.Util.FindClientOn on = CMS.Ui.Client.Util.FindClientOn.Name;

		/// <summary>
		/// ToString returns this label, so it is the text the combo box shows for the item.
		/// </summary>
		private string text = "";

		public FindClientOnComboItem(CMS.Ui.Client.Util.FindClientOn on, string text)
		{
			this.on = on;
			this.text = text;
		}

		public override string ToString()
		{
			return text;
		}
	}

	/// <summary>
	/// Typesafe: FindClientOnType
	/// </summary>
	public class FindClientOnComboBox : AutoCompleteComboBox 
	{
		public FindClientOnComboBox() 
		{
		}

		/// <summary>
		/// Property: the selected item as a FindClientOn item
		/// </summary>
		public CMS.Ui.Client.Util.FindClientOn SelectedFindClientOn
		{
			get 
			{
				// When nothing is selected, or the item is of a different type, the search falls
				// back to Name.
				if (SelectedItem == null) return FindClientOn.Name;
				FindClientOnComboItem item = SelectedItem as FindClientOnComboItem;
				if (item == null) return FindClientOn.Name;
				return item.On;
			}
		}

		public void InitializeData() 
		{
			Items.Clear();
			// The order here sets the default: SelectedIndex 0 makes Name the initial choice.
			Items.Add(new FindClientOnComboItem(FindClientOn.Name,Local.Instance.GetText(200027)));
			Items.Add(new FindClientOnComboItem(FindClientOn.Address,Local.Instance.GetText(200028)));
			Items.Add(new FindClientOnComboItem(FindClientOn.Reference,Local.Instance.GetText(200029)));
			Items.Add(new FindClientOnComboItem(FindClientOn.PPS,Local.Instance.GetText(200030)));
			Items.Add(new FindClientOnComboItem(FindClientOn.Phone,Local.Instance.GetText(200031)));
			Items.Add(new FindClientOnComboItem(FindClientOn.DOB,"DOB"));
			SelectedIndex = 0;
		}

		/// <summary>
		/// To stop a FindClientOn item being shown; used on find by top as top buttons are disabled
		/// </summary>
		/// <param name="on"></param>
		public void HideItem(FindClientOn on)
		{
			// The items are copied before Clear, because enumerating Items while removing from it
			// would fail.
			System.Collections.ArrayList items = new System.Collections.ArrayList(Items);
			Items.Clear();
			// Every item must be a FindClientOnComboItem, or the cast throws.
			foreach (FindClientOnComboItem item in items)
			{
				if (item.On == on) continue;
				Items.Add(item);
			}
		}
	}
}
