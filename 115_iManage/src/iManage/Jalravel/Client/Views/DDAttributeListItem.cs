/*
 * Wraps an attribute model as a list entry with separate display and value text.
 */
using CMS.Business.DataDriven;

namespace iManage.Jalravel.Client.Views
{
	public class DDAttributeListItem
	{
		public IDataDrivenAttributeModel Model { get; set; }

		public DDAttributeListItem(IDataDrivenAttributeModel model)
		{
			Model = model;
		}

		public override string ToString()
		{
			return Model != null ? EntityUtil.GetNameOrTitle(Model) : "";
		}
		/// <summary>
		/// Uses Name rather than the display text; empty when there is no model.
		/// </summary>
		public string Value => Model != null ? Model.Name : "";
	}
}
