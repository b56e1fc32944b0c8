/*
 * Serializable report definitions. ReportInfo holds the category, description, allowed roles and
 * target model ids, and the lists of criteria, columns and charts; landscape layout is on by
 * default. Its properties are virtual so subclasses can override them. MultiReportInfo extends it
 * with two more lists of reports. Every list starts empty, not null.
 */
using System;
using System.Collections.Generic;

using CMS.Business.Util;

namespace CMS.Business.Reports
{
	[Serializable]
	public class ReportInfo : InfoBase, IReportInfo
	{
		#region Variables
		private string						category			= string.Empty;
		private string						description			= string.Empty;
		private List<string>				userRoles			= new List<string>();
		/// <summary>
		/// ReportsUtil.ToQueryParameters uses only the first entry and returns null when this list
		/// is empty.
		/// </summary>
		private List<string>				modelIds			= new List<string>();
		private List<IReportCriteria>		criteria			= new List<IReportCriteria>();
		private List<IReportColumn>			columns				= new List<IReportColumn>();
		private List<IReportChart>			charts				= new List<IReportChart>();
		private bool						landscape			= true;
		#endregion
		#region Constructor
		public ReportInfo()
		{
		}
		#endregion
		#region Properties

		public virtual string Category
		{
			get
			{
				return this.category;
			}
			set
			{
				this.category = value;
			}
		}
		public virtual string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				this.description = value;
			}
		}
		public virtual List<string> UserRoles
		{
			get
			{
				return this.userRoles;
			}
			set
			{
				this.userRoles = value;
			}
		}
		public virtual List<string> ModelIds
		{
			get
			{
				return this.modelIds;
			}
			set
			{
				this.modelIds = value;
			}
		}
		public virtual List<IReportCriteria> Criteria
		{
			get
			{
				return this.criteria;
			}
			set
			{
				this.criteria = value;
			}
		}
		public virtual List<IReportColumn> Columns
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
		public virtual List<IReportChart> Charts
		{
			get
			{
				return this.charts;
			}
			set
			{
				this.charts = value;
			}
		}
		public virtual bool Landscape
		{
			get
			{
				return this.landscape;
			}
			set
			{
				this.landscape = value;
			}
		}
		/// <summary>
		/// This value is fixed and has no setter, so every ReportInfo and MultiReportInfo reports
		/// this model id whatever the report holds.
		/// </summary>
		public override string ModelId
		{
			get
			{
				return "oe.report";
			}
		}
		#endregion
	}

	/// <summary>
	/// ReportsUtil.CopyReport always builds a plain ReportInfo, so a copy of a MultiReportInfo does
	/// not carry its two report lists.
	/// </summary>
	[Serializable]
	public class MultiReportInfo : ReportInfo, IMultiReportInfo
	{
		#region Variables
		private List<IReportInfo>			reports				= new List<IReportInfo>();
		private List<IReportInfo>			mreports			= new List<IReportInfo>();
		#endregion
		#region Constructor
		public MultiReportInfo()
		{
		}
		#endregion

		#region Properties
		public List<IReportInfo> Reports
		{
			get
			{
				return this.reports;
			}
			set
			{
				this.reports = value;
			}
		}
		public List<IReportInfo> MergeReports
		{
			get
			{
				return this.mreports;
			}
			set
			{
				this.mreports = value;
			}
		}
		#endregion
	}
}
