/*
 * A serializable filter condition for a report: the attribute to test, how to compare it, how it
 * joins with other criteria, an optional default value and a private flag.
 * ReportsUtil.CopyCriteria copies everything except Id and ReportId. ToQueryParameters turns the
 * attribute, comparison and operator into a query parameter.
 */
using System;

namespace CMS.Business.Reports
{
	[Serializable]
	public class ReportCriteria : IReportCriteria
	{
		#region Variables
		private int					id					= -1;
		private int					reportId			= -1;
		private string				title				= string.Empty;
		private string				attribute			= string.Empty;
		/// <summary>
		/// With these defaults, ReportsUtil.ToString renders a new criterion as " = " joined by "
		/// AND ".
		/// </summary>
		private AttributeComparison comparison			= AttributeComparison.EqualTo;
		private AttributeOperator	op					= AttributeOperator.And;
		private object				defaultValue		= null;
		private bool				isPrivate			= false;
		#endregion
		#region Constructor
		public ReportCriteria()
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
		public AttributeComparison Comparison
		{
			get
			{
				return this.comparison;
			}
			set
			{
				this.comparison = value;
			}
		}
		public AttributeOperator Operator
		{
			get
			{
				return this.op;
			}
			set
			{
				this.op = value;
			}
		}
		public object DefaultValue
		{
			get
			{
				return this.defaultValue;
			}
			set
			{
				this.defaultValue = value;
			}
		}
		public bool IsPrivate
		{
			get
			{
				return this.isPrivate;
			}
			set
			{
				this.isPrivate = value;
			}
		}
		#endregion
		#region Methods
		public override string ToString()
		{
			// Shows the attribute when no title has been given.
			return string.IsNullOrEmpty(this.title) ? this.attribute : this.title;
		}
		#endregion
	}
}
