using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Collections;

using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// This represents a grouping query items together via brackets
	/// </summary>
	[Serializable]
	public class DDQueryGroup
	{
		/// <summary>
		/// Get or set the model being queried for
		/// </summary>
		public string ModelId { get; set; }

		/// <summary>
		/// Get or set the query groups
		/// </summary>
		public List<DDQueryGroup> QueryGroups
		{
			get { return groups; }
			set { groups = value; }
		}

		/// <summary>
		/// Get or set the query parameters
		/// </summary>
		public List<DDQueryParameter> Parameters
		{
			get { return parameters; }
			set { parameters = value; }
		}

		/// <summary>
		/// Get or set the logical operator
		/// </summary>
		public string Op
		{
			get { return op; }
			set { op = value; }
		}

		/// <summary>
		/// Get or set the resulting page size
		/// </summary>
		public int PageSize
		{
			get { return pageSize; }
			set { pageSize = value; }
		}

		/// <summary>
		/// Get or set the column to order results by
		/// </summary>
		public string OrderBy
		{
			get { return orderBy; }
			set { orderBy = value; }
		}

		/// <summary>
		/// Get or set the order direction
		/// </summary>
		public DDQueryOrderDirection OrderDirection
		{
			get { return orderDirection; }
			set { orderDirection = value; }
		}

		/// <summary>
		/// Get whether there are parameters in this group or in any of its descendants
		/// </summary>
		public bool HasParameters
		{
			// Walks the whole group tree; a null Parameters list counts as empty.
			get { return _HasParameters(this); }
		}

		private List<DDQueryGroup> groups = new List<DDQueryGroup>();
		private List<DDQueryParameter> parameters = new List<DDQueryParameter>();
		/// <summary>
		/// Groups are joined with OR unless set otherwise; spaces are included so the operator can
		/// be concatenated directly.
		/// </summary>
		private string op = " OR ";
		private int pageSize = 200;
		/// <summary>
		/// Results are ordered by the name role ascending, 200 per page, by default.
		/// </summary>
		private string orderBy = KnownEntityAttributeRoles.NAME;
		private DDQueryOrderDirection orderDirection = DDQueryOrderDirection.Asc;

		/// <summary>
		/// Constructor creates an empty query group
		/// </summary>
		public DDQueryGroup() { }

		/// <summary>
		/// Constructor creates a query group with the specified parameters
		/// </summary>
		/// <param name="parameters">parameters to use in constructing the query group</param>
		public DDQueryGroup(List<DDQueryParameter> parameters)
		{
			// Keeps the given list itself rather than a copy, so later changes by the caller show
			// up here.
			this.parameters = parameters;
		}

		/// <summary>
		/// Given a query group, let us know whether it has any parameters including all its descendants
		/// </summary>
		/// <param name="group">The query group to check</param>
		/// <returns>True if it has parameters, false otherwise</returns>
		private bool _HasParameters(DDQueryGroup group)
		{
			// This is the check in case the group is null
			if (group == null)
			{
				return false;
			}

			// Check if there are parameters in this group
			if (group.Parameters != null && group.Parameters.Count > 0)
			{
				return true;
			}

			// Check recursively whether any of the child query groups have any parameters
			foreach (DDQueryGroup subGroup in group.QueryGroups)
			{
				if (subGroup.HasParameters)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Search for any parameters that is referencing the provided column name
		/// </summary>
		/// <param name="columnName">The column name</param>
		/// <returns>The list of DDQueryParameter corresponding to the query</returns>
		public List<DDQueryParameter> FindParameter(string columnName)
		{
			List<DDQueryParameter> result = new List<DDQueryParameter>();
			if (parameters != null && parameters.Count > 0)
			{
				foreach (DDQueryParameter param in parameters)
				{
					if (String.Compare(param.Column, columnName, true) == 0)
					{
						result.Add(param);
					}
				}
			}

			foreach (DDQueryGroup subGroup in QueryGroups)
			{
				result.AddRange(subGroup.FindParameter(columnName));
			}

			return result;
		}
	}

	/// <summary>
	/// This represents a 'JOIN' clause to be put in the query
	/// </summary>
	public class DDQueryJoin
	{
		public string JoinType
		{
			get { return joinType; }
			set { joinType = value; }
		}

		public string TableName
		{
			get { return tablename; }
			set { tablename = value; }
		}

		public string JoineeTableName
		{
			get { return joineeTableName; }
			set { joineeTableName = value; }
		}

		public string On
		{
			get { return on; }
			set { on = value; }
		}

		public string Where
		{
			get { return @where; }
			set { @where = value; }
		}

		public SqlParameter WhereParameter
		{
			get { return whereParameter; }
			set { whereParameter = value; }
		}

		public bool OverrideModel
		{
			get { return overrideModel; }
			set { overrideModel = value; }
		}

		private string joinType = "INNER JOIN";
		private string tablename = string.Empty;
		private string joineeTableName = string.Empty;
		private string on = string.Empty;
		private string @where = string.Empty;
		private SqlParameter whereParameter = null;
		private bool overrideModel = false;

		public DDQueryJoin()
		{
		}

		/// <summary>
		/// Builds a join with no WHERE text or parameter and no model override.
		/// </summary>
		public DDQueryJoin(string tablename, string on)
			: this(tablename, on, string.Empty, null, false)
		{
		}

		public DDQueryJoin(
            string tablename, string on,
			string @where, SqlParameter whereParameter,
			bool overrideModel = false)
		{
			this.tablename = tablename;
			this.on = on;
			this.@where = @where;
			this.whereParameter = whereParameter;
			this.overrideModel = overrideModel;
		}
	}

	/// <summary>
	/// This is a triplet specifying a condition to match when querying
	/// </summary>
	[Serializable]
	public class DDQueryParameter
	{
		/// <summary>
		/// The minimum range of date time should be no earlier than 1 January 1900 because of SQL Server. 
		/// date can be null, but sql server doesn't handle it.
		/// </summary>
		public static DateTime MIN_VALUE = new DateTime(1900, 1, 1, 0, 0, 0, 0).Date;

		public static int MAX_PARAMETERS = 2000;

		/// <summary>
		/// Get or Set the value to match against in this parameter
		/// </summary>
		public object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		/// <summary>
		/// Get or Set the column to match against in this parameter
		/// </summary>
		public string Column
		{
			get { return column; }
			set { column = value; }
		}

		/// <summary>
		/// Get or Set the comparison operator; e.g. >, >=, <, <=
		/// </summary>
		public string ComparisonOp
		{
			get { return comparisionOp; }
			set { comparisionOp = value; }
		}

		/// <summary>
		/// Get or Set the boolean operator; e.g. and, or
		/// </summary>
		public string BoolOp
		{
			get { return boolOp; }
			set { boolOp = value; }
		}

		/// <summary>
		/// Get or Set the string format of the value
		/// </summary>
		public string ValueStringFormat
		{
			get { return format; }
			set { format = value; }
		}

		/// <summary>
		/// Get a string representation of the value
		/// </summary>
		public string ValueString
		{
			get
			{
				if (value == null)
				{
					// A null value shows as the literal word null.
					return "null";
				}
				else if (value is ICollection)
				{
					StringBuilder newValue = new StringBuilder();
					foreach (var val in value as ICollection)
					{
						if (newValue.Length > 0)
						{
							newValue.Append("; ");
						}

						// Collection items are joined with "; "; info objects show their Name,
						// null items show as empty text.
						newValue.Append(val == null ? string.Empty : (val is IInfo) ? (val as IInfo).Name : val.ToString());
					}
					return newValue.ToString();
				}
				else if (value is DateTime)
				{
					DateTime dt = (DateTime)value;
					// UTC times are shown in local time before formatting and before the minimum
					// date check.
					if (dt.Kind == DateTimeKind.Utc)
					{
						dt = dt.ToLocalTime();
					}

					if (dt.Date <= MIN_VALUE)
					{
						return "Empty";
					}

					return dt.ToString(format);
				}
				else
				{
                    if (value is string)
                    {
                        // Strings are quoted so an empty string still shows visibly, as ''.
                        return string.Format("'{0}'", value);
                    }

                    return value.ToString();
				}
			}
		}

		private object value = null;
		private string column = string.Empty;
		private string comparisionOp = "";
		private string boolOp = "";
		private string format = string.Empty;

		/// <summary>
		/// Constructor for an empty DDQueryParameter
		/// </summary>
		public DDQueryParameter()
		{
		}

		/// <summary>
		/// Constructor for a DDQueryParameter with specified column and value
		/// </summary>
		/// <param name="column">The column name</param>
		/// <param name="value">The target value associated with the column</param>
		public DDQueryParameter(string column, object value)
			: this(column, value, " AND ", " = ")
		{
		}

		/// <summary>
		/// Constructor for a DDQueryParameter with specified column and value
		/// </summary>
		/// <param name="column">The column name</param>
		/// <param name="value">The target value associated with the column</param>
		/// <param name="boolOp">The boolean operator</param>
		/// <param name="comparisonOp">The comparison operator</param>
		public DDQueryParameter(string column, object value, string boolOp, string comparisonOp)
		{
			Column = column;
			Value = value;
			BoolOp = boolOp;
			ComparisonOp = comparisonOp;
		}

		public override string ToString()
		{
			// Uses the raw value, not ValueString, so strings are unquoted and dates unformatted
			// here.
			return string.Format("{0} {1} {2} {3}", boolOp, column, comparisionOp, value);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
