/*
 * Orders risk tabs by the integer value of GetRiskTabType, ascending, and then by tab name. The
 * Risk Centre form sorts its plugin tabs with it before adding them.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using CMS.Business.Risk;
using CMS.Business.Plugin;

namespace CMS.Ui.Risk
{
	/// <summary>
	/// Summary description for RiskTabComparer.
	/// </summary>
	public class RiskTabComparer : IComparer
	{

		#region IComparer Members

		public int Compare(object x, object y)
		{

			IRiskTab one = x as IRiskTab;
			
			if(one == null)
			{
				return -1;
			}

			IRiskTab two = y as IRiskTab;

			if(two == null)
			{
				return 1;
			}

			int rank1 = (int) one.GetRiskTabType();
			int rank2 = (int) two.GetRiskTabType();

			if(rank1 < rank2)
			{
				return -1;
			} 
			else if(rank1 > rank2)
			{
				return 1;
			} 
			else
			{
				// Tabs of the same type are ordered by string CompareTo on their names.
				return one.GetTabName().CompareTo(two.GetTabName());
			}
		}

		#endregion
	}
}
