/*
 * A serializable definition of one report column: the attribute it shows, its title, position,
 * formula, format and width, and flags for totals, requirement, hidden state and sort order. The
 * fields are plain storage, with -1 for the ids and index and empty strings for text.
 * ReportColumnComparer sorts columns by Index, and ReportsUtil.CopyColumn copies every field
 * except Id and ReportId.
 */
using System;

namespace CMS.Business.Reports
{
	[Serializable]
	public class ReportColumn : IReportColumn
	{
		#region Variables
		private	int								id					= -1;
		private int								reportId			= -1;
		private string							attribute			= string.Empty;
		private string							title				= string.Empty;
		/// <summary>
		/// Stays -1 until set. ReportColumnComparer orders by this value, so a column with no index
		/// sorts before any column at 0 or above.
		/// </summary>
		private int								index				= -1;
		private string							formula				= string.Empty;
		private ColumnFormat					format				= ColumnFormat.Auto;
		private bool							isTotalled			= false;
		private bool							isRequired			= false;
		private int								width				= 100;
		private bool							isHidden			= false;
		private bool							isOrderByColumn		= false;
		private bool							isOrderByAscending	= false;
		#endregion
		#region Constructor
		public ReportColumn()
		{
		}		
		/// <summary>
		/// For when only the attribute and position are known; all other fields keep their
		/// defaults.
		/// </summary>
		public ReportColumn(string attribute, int index)
		{
			this.Attribute	= attribute;
			this.Index		= index;
		}
		#endregion
		#region Properties

		public int Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}
		public int ReportId
		{
			get
			{
				return this.reportId;
			}
			set
			{
				this.reportId = value;
			}
		}
		public string Attribute
		{
			get
			{
				return this.attribute;
			}
			set
			{
				this.attribute = value;
			}
		}
		public string Title
		{
			get
			{
				return this.title;
			}
			set
			{
				this.title = value;
			}
		}
		public int Index
		{
			get
			{
				return this.index;
			}
			set
			{
				this.index = value;
			}
		}
		public string Formula
		{
			get
			{
				return this.formula;
			}
			set
			{
				this.formula = value;
			}
		}
		public ColumnFormat Format
		{
			get
			{
				return this.format;
			}
			set
			{
				this.format = value;
			}
		}
		public bool IsTotalled
		{
			get
			{
				return this.isTotalled;
			}
			set
			{
				this.isTotalled = value;
			}
		}
		public bool IsRequired
		{
			get
			{
				return this.isRequired;
			}
			set
			{
				this.isRequired = value;
			}
		}
		public int Width
		{
			get
			{
				return this.width;
			}
			set
			{
				this.width = value;
			}
		}
		public bool IsHidden
		{
			get
			{
				return this.isHidden;
			}
			set
			{
				this.isHidden = value;
			}
		}
		public bool IsOrderByColumn
		{
			get
			{
				return this.isOrderByColumn;
			}
			set
			{
				this.isOrderByColumn = value;
			}
		}
		public bool IsOrderByAscending
		{
			get
			{
				return this.isOrderByAscending;
			}
			set
			{
				this.isOrderByAscending = value;
			}
		}
		#endregion
		#region Methods
		public override string ToString()
		{
			// Falls back to the attribute when no title is set, so attribute Amount with an empty
			// title displays as Amount.
			return string.IsNullOrEmpty(this.title) ? this.attribute : this.title;
		}
		#endregion
	}
}
