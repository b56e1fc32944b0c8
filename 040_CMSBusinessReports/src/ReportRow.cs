/*
 * A report row is a list of cells with a total flag and an id. ReportRowComparer sorts rows by
 * their first cell. GetCell finds a cell by its title.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Reports
{
	[Serializable]
	public class ReportRow : IReportRow
	{
		#region Variables
		private List<IReportCell>			cells			= new List<IReportCell>();
		private bool						isTotal			= false;
		private int							id				= -1;
		#endregion
		#region Properties

		public int ID
		{
			get	{ return this.id; }
			set { this.id = value;}
		}
		public List<IReportCell> Cells
		{
			get
			{
				return this.cells;
			}
			set
			{
				this.cells = value;
			}
		}
		public bool IsTotal
		{
			get
			{
				return this.isTotal;
			}
			set
			{
				this.isTotal = value;
			}
		}
		#endregion
		#region Methods

		/// <summary>
		/// Matches the argument against each cell's Title, not its Attribute, with case-sensitive
		/// comparison. Returns the first match, or null.
		/// </summary>
		public IReportCell GetCell(string attribute)
		{
			foreach(IReportCell cell in this.cells)
			{
				if(string.Compare(cell.Title, attribute, false) == 0)
				{
					return cell;
				}
			}
			return null;
		}
		#endregion
	}

	public class ReportRowComparer : IComparer<IReportRow>
	{
		public int Compare(IReportRow x, IReportRow y)
		{
			// A row with no cells gives null. ReportCell itself never returns null from Value, so
			// for that class null comes only from an empty row.
			object cellX	= x.Cells.Count != 0 ? x.Cells[0].Value : null;
			object cellY	= y.Cells.Count != 0 ? y.Cells[0].Value : null;
			if(cellX == null || cellY == null)
			{
				return 0;
			}
			else
			{
				// Both values must have the same type. Mixed types, such as int 5 against long 7,
				// and any other type all compare as equal (0).
				if(cellX is decimal	&& cellY is decimal)		return ((decimal)cellX).CompareTo((decimal)cellY);
				else if(cellX is int	&& cellY is int)		return ((int)cellX).CompareTo((int)cellY);
				else if(cellX is long	&& cellY is long)		return ((long)cellX).CompareTo((long)cellY);
				else if(cellX is double	&& cellY is double)		return ((double)cellX).CompareTo((double)cellY);
				else if(cellX is string	&& cellY is string)		return ((string)cellX).CompareTo((string)cellY);
				else if(cellX is DateTime && cellY is DateTime)	return ((DateTime)cellX).CompareTo((DateTime)cellY);
				else											return 0;
			}
		}
	}
}
