/*
 * Sorts attributes ascending by their model's Index; every dummy-backed attribute has Index 1.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
	public class DataDrivenAttributeComparer : IComparer<IDataDrivenAttribute> {
		public int Compare(IDataDrivenAttribute x, IDataDrivenAttribute y) {
			return x.Model.Index.CompareTo(y.Model.Index);
		}
	}
}
