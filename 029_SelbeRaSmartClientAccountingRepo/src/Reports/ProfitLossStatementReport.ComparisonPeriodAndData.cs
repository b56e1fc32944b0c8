/*
 * Part of a DevExpress profit and loss report. It lets callers pick the comparison period, which
 * relabels the comparison column headers, and attach a letterhead subreport. SetData binds a data
 * set and then builds the document.
 */
#region Using directives.

using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;
using DevExpress.XtraReports.UI;
using System.Windows.Forms;

#endregion Using directives.

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
	public partial class ProfitLossStatementReport : XtraReport
	{
		#region Public Properties
		/// <summary>
		/// Indicates which period the second column set shows.
		/// </summary>
		public GLReportPeriodType ColumnSet2PeriodType
		{
			get { return this._columnSet2PeriodType; }
			set
			{
				this._columnSet2PeriodType = value;
				// Any period type other than these three leaves both header texts as they were.
				if (_columnSet2PeriodType == GLReportPeriodType.MonthToDate)
				{
					this.comparisonValueColumnHeaderCell.Text = "MTD Amount";
					this.comparisonBudgetColumnHeaderCell.Text = "MTD Budget";
				}
				else if (_columnSet2PeriodType == GLReportPeriodType.YearToDate)
				{
					this.comparisonValueColumnHeaderCell.Text = "YTD Amount";
					this.comparisonBudgetColumnHeaderCell.Text = "YTD Budget";
				}
				else if (_columnSet2PeriodType == GLReportPeriodType.SamePeriodLastYear)
				{
					this.comparisonValueColumnHeaderCell.Text = "SPLY Amount";
					this.comparisonBudgetColumnHeaderCell.Text = "SPLY Budget";
				}
			}
        }

		///<summary>
		///Letterhead document for this report
		///</summary>
		[ReportDependency("report://BusinessCore/CompactLetterhead")]
		public XtraReport Letterhead
		{
			// The letterhead is stored as the report source of a subreport control, so getting it
			// returns whatever that control currently holds.
			get { return this.xrLetterhead.ReportSource; }
			set { this.xrLetterhead.ReportSource = value; }
        }

        #endregion

        #region Public Methods
		public void SetData(UIProfitLossStatementDataSet data)
		{
			profitLossDataBindingSource.DataSource = data;
			// The data is bound first so that CreateDocument builds pages from the new data set.
			CreateDocument();
		}

        protected override void OnSaveComponents(SaveComponentsEventArgs e)
        {
            base.OnSaveComponents(e);
            // Before the binding source is added to the saved components, it is pointed at the
            // data set type rather than a data instance.
            profitLossDataBindingSource.DataSource = typeof (UIProfitLossStatementDataSet);
            e.Components.Add(profitLossDataBindingSource);
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
