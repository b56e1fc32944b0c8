using System;

namespace CMS.Business.DataDriven
{
	#region DataDrivenQueryElement

	/// <summary>
	/// A <c>DataDrivenQueryElement</c> object holds a single condition of a query: the attribute,
	/// the comparison operator, the value and the type of the value.
	/// </summary>
	[Serializable]
	public sealed class DataDrivenQueryElement : IDataDrivenQueryElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataDrivenQueryElement"/> class.
		/// </summary>
		/// <param name="attributeName">Name of the attribute.</param>
		/// <param name="queryOperator">The comparison operator.</param>
		/// <param name="value">The value to compare with.</param>
		/// <param name="valueType">The type of the value.</param>
		public DataDrivenQueryElement( string attributeName, DataDrivenQueryOperator queryOperator, object value, DataDrivenQueryValueType valueType )
		{
			// Values are stored as given; no null or range checks are made, so a null attribute
			// name or value reaches whatever builds the query.
			AttributeName = attributeName;
			Comparison = queryOperator;
			Value = value;
			ValueType = valueType;
		}

		/// <summary>
		/// Gets the name of the attribute.
		/// </summary>
		public string AttributeName { get; private set; }

		/// <summary>
		/// Gets the comparison operator.
		/// </summary>
		public DataDrivenQueryOperator Comparison { get; private set; }

		/// <summary>
		/// Gets the value to compare with.
		/// </summary>
		public object Value { get; private set; }

		/// <summary>
		/// Gets the type of the value.
		/// </summary>
		public DataDrivenQueryValueType ValueType { get; private set; }
	}

	#endregion

	#region IDataDrivenQuerySort

	/// <summary>
	/// Sort order by one attribute; implementations expose both parts read-only.
	/// </summary>
	public interface IDataDrivenQuerySort
	{
		string SortAttributeName { get; }

		DataDrivenQuerySortOrder SortOrder { get; }
	}

	#endregion

	#region DataDrivenQuerySort

	/// <summary>
	/// A <c>DataDrivenQuerySort</c> object holds the information about the attribute and the sort
	/// order by which a query is to be sorted.
	/// </summary>
	[Serializable]
	public sealed class DataDrivenQuerySort : IDataDrivenQuerySort
	{
		#region IDataDrivenQuerySort Members


		/// <summary>
		/// Initializes a new instance of the <see cref="DataDrivenQuerySort"/> class.
		/// </summary>
		/// <param name="sortAttributeName">Name of the sort attribute.</param>
		/// <param name="sortOrder">The sort order.</param>
		public DataDrivenQuerySort( string sortAttributeName, DataDrivenQuerySortOrder sortOrder )
		{
			// Name and order are fixed at construction; the setters are private, so an instance
			// never changes after it is built.
			SortAttributeName = sortAttributeName;
			SortOrder = sortOrder;
		}

		/// <summary>
		/// Gets the name of the sort attribute.
		/// </summary>
		/// <value>The name of the sort attribute.</value>
		public string SortAttributeName { get; private set; }

		/// <summary>
		/// Gets the sort order.
		/// </summary>
		/// <value>The sort order.</value>
		public DataDrivenQuerySortOrder SortOrder { get; private set; }

		#endregion



	}

	#endregion
}
