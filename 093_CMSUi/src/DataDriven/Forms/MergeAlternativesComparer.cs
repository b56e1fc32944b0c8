/*
 * Orders merge alternatives so those whose primary model ID matches ENTITY (ignoring case) come
 * first. The rest sort by a case-sensitive comparison of their model IDs, and two ENTITY entries
 * are equal.
 */
using CMS.Business.DataDriven;


using System.Collections.Generic;



namespace CMS.Ui.DataDriven.Forms
{
	public class MergeAlternativesComparer : IComparer<MergeAlternatives>
	{
		public int Compare(MergeAlternatives x, MergeAlternatives y)
		{
			int result;
			if (string.Compare(x.Primary.ModelId, KnownDataDrivenEntities.ENTITY, true) == 0 && string.Compare(y.Primary.ModelId, KnownDataDrivenEntities.ENTITY, true) == 0)
			{
				result = 0;
			}
			else
			{
				if (string.Compare(x.Primary.ModelId, KnownDataDrivenEntities.ENTITY, true) == 0 && string.Compare(y.Primary.ModelId, KnownDataDrivenEntities.ENTITY, true) != 0)
				{
					// x is ENTITY and y is not, so x comes first.
					result = -1;
				}
				else
				{
					if (string.Compare(x.Primary.ModelId, KnownDataDrivenEntities.ENTITY, true) != 0 && string.Compare(y.Primary.ModelId, KnownDataDrivenEntities.ENTITY, true) == 0)
					{
						result = 1;
					}
					else
					{
						// Neither is ENTITY, so the model IDs decide the order.
						result = x.Primary.ModelId.CompareTo(y.Primary.ModelId);
					}
				}
			}
			return result;
		}
	}
}
