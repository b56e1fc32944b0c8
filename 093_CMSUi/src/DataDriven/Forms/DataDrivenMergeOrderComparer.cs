/*
 * Orders data-driven controls for a merge: controls whose model ID matches the ENTITY model
 * (ignoring case) sort after all others. Controls that are both non-ENTITY sort by a
 * case-sensitive comparison of their model IDs, and two ENTITY controls are equal.
 */
using CMS.Business.DataDriven;


using System.Collections.Generic;



namespace CMS.Ui.DataDriven.Forms
{
	public class DataDrivenMergeOrderComparer : IComparer<DataDrivenControlEx>
	{
		public int Compare(DataDrivenControlEx x, DataDrivenControlEx y)
		{
			int result;
			if (string.Compare(x.DataDrivenModel.ID, KnownDataDrivenEntities.ENTITY, true) == 0 && string.Compare(y.DataDrivenModel.ID, KnownDataDrivenEntities.ENTITY, true) == 0)
			{
				result = 0;
			}
			else
			{
				if (string.Compare(x.DataDrivenModel.ID, KnownDataDrivenEntities.ENTITY, true) == 0 && string.Compare(y.DataDrivenModel.ID, KnownDataDrivenEntities.ENTITY, true) != 0)
				{
					// x is ENTITY and y is not, so x comes later.
					result = 1;
				}
				else
				{
					if (string.Compare(x.DataDrivenModel.ID, KnownDataDrivenEntities.ENTITY, true) != 0 && string.Compare(y.DataDrivenModel.ID, KnownDataDrivenEntities.ENTITY, true) == 0)
					{
						result = -1;
					}
					else
					{
						// Neither control is ENTITY, so their model IDs decide the order.
						result = x.DataDrivenModel.ID.CompareTo(y.DataDrivenModel.ID);
					}
				}
			}
			return result;
		}
	}
}
