using System.Collections.Generic;
using System.ComponentModel;

namespace LANBEREX.Infrastructure.Infrastructure
{
	/// <summary>
	/// Compares two items by the value of one property, in the given direction (used to sort a
	/// bound list).
	/// </summary>
	public class PropertyComparer<T> : IComparer<T>
	{
		private readonly PropertyDescriptor property;
		private readonly ListSortDirection direction;

		public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
		{
			this.property = property;
			this.direction = direction;
		}

		public int Compare(T x, T y)
		{
			var result = Comparer<object>.Default.Compare(this.property.GetValue(x), this.property.GetValue(y));

			return this.direction == ListSortDirection.Ascending ? result : -result;
		}
	}
}
