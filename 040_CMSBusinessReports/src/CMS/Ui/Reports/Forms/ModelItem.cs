/*
 * Wraps a data-driven model for report form lists and sets a select-all label shared by all
 * instances.
 */
using System;

using CMS.Business.DataDriven;
using CMS.Business.Domain;

namespace CMS.Ui.Reports.Forms
{
	public class ModelItem : IComparable
	{
		public static string		SELECT_ALL_TEXT;
		public IDataDrivenModel		model =	null;
		#region Constructor
		public ModelItem()
		{
			// The label is built only once, from the plural case name current at the first
			// construction.
			if(SELECT_ALL_TEXT == null)
			{
				SELECT_ALL_TEXT = string.Format("(All {0})", DomainManager.Instance.CasePlural);
			}
		}
		public ModelItem(IDataDrivenModel model) : this()
		{
			this.model = model;
		}
		#endregion
		#region Methods

		public int CompareTo(object obj)
		{
			return this.ToString().CompareTo(obj.ToString());
		}
		#endregion

	}
}
