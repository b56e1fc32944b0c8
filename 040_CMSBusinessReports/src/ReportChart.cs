/*
 * A serializable chart definition for a report: its title, its format and the columns it plots. Id
 * and ReportId start at -1, the format at Pie and the column list empty. ToString returns the
 * title, so the chart shows by name in lists.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Reports
{
	[Serializable]
	public class ReportChart : IReportChart
	{
		#region Variables
		private int							id				= -1;
		private int							reportId		= -1;
		private string						title			= string.Empty;
		private ChartFormat					format			= ChartFormat.Pie;
		/// <summary>
		/// Starts as an empty list, so callers can add columns without creating one; the setter can
		/// still replace it.
		/// </summary>
		private List<IReportColumn>			columns			= new List<IReportColumn>();
		#endregion
		#region Constructor
		public ReportChart()
		{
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
		public ChartFormat Format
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
		public List<IReportColumn> Columns
		{
			get
			{
				return this.columns;
			}
			set
			{
				this.columns = value;
			}
		}
		#endregion
		#region Methods

		public override string ToString()
		{
			return this.title;
		}

		#endregion
	}
}
