/*
 * Builds the cost centre analysis view. The parameter view is constructed and registered on first
 * read, and criteria are taken after validation. DisplayReport queries the accounting service
 * itself and turns each account row into a UI row carrying account, negated amount, parent
 * category and cost centre. It then binds the rows to the view and shows that view non-modally in
 * the "ModalWindows" workspace. Execute stores its own service result in the data field.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
	public class CostCentreAnalysisReportController : XtraReportController
	{
		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }

		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		private CostCentreAnalysisParameterView _view;
		private CostCentreAnalysisReportView _report;
		private CostCentreAnalysisDataSet data;
		private CostCentreAnalysisReportCriteria criteria;

		public override object ParameterView
		{
			get
			{
				if (_view == null)
				{
					// Constructed directly and then added to SmartParts, rather than created
					// through AddNew.
					_view = new CostCentreAnalysisParameterView();
					WorkItem.SmartParts.Add(_view);
				}
				return _view;
			}
		}

		public override void ConstructReport(ReportContext context)
		{
			// The report here is a smart part view shown in a workspace, not a report constructed
			// by name.
			_report = WorkItem.SmartParts.AddNew<CostCentreAnalysisReportView>();
		}

		public override bool PrepareCriteria(ReportContext context)
		{
			if (_view != null && _view.ValidateChildren())
			{
				criteria = _view.GetCriteria();
				return true;
			}
			return false;
		}

		public override void DisplayReport(ReportContext context)
		{
			var dataSet = AccountingService.GetCostCentreAnalysisReport(criteria);
			// Only the first data set is read; an empty DataSets collection makes this throw.
			IList<GLAccountSummaryData> data = dataSet.DataSets[0].Accounts;
			IEnumerable<GLAccountSummaryData> costCentreGroup = data.Where(gl => gl.CategoryID.HasValue);
			// Rows that carry a category are grouped by CategoryID, and the first row of each
			// group stands for that category. It supplies the name and HierarchyKey that the
			// lookups by ParentCategoryID use below.
			Dictionary<long, GLAccountSummaryData> categoryNameMap = costCentreGroup.GroupBy(gl => gl.CategoryID.Value).Select(gp => new {CategoryID = gp.Key, Node = gp.First()}).ToDictionary(gl => gl.CategoryID, gl => gl.Node);
			// When categories 6 and 5 both exist, category 6's representative row gets
			// HierarchyKey "+5" and category 5's gets "+6". That changes the category SortKey
			// those two receive below.
			if (categoryNameMap.ContainsKey(6) && categoryNameMap.ContainsKey(5))
			{
				categoryNameMap[6].HierarchyKey = "+" + 5.ToString();
				categoryNameMap[5].HierarchyKey = "+" + 6.ToString();	
			}
			// Only rows with an AccountID become report rows. For example, code "1200" and name
			// "Bank" give the name "1200 Bank" and the SortKey "<HierarchyKey>-1200-Bank", and a
			// PeriodAmount of 150 becomes Amount -150. A ParentCategoryID missing from the map
			// throws KeyNotFoundException. A row with no parent gets an empty category name and
			// key, and a null cost centre name becomes "Unspecified".
			var result = data.Where(gl => gl.AccountID.HasValue).Select(a => new UICostCentreReportRow
			{
				Account = new CCAccount{Name = string.Format("{0} {1}", a.AccountCode, a.AccountName).Trim(), SortKey = a.HierarchyKey + "-" + a.AccountCode + "-" + a.AccountName},
				Amount = -a.PeriodAmount,
				Category = new CCAccountCategory{Name = a.ParentCategoryID.HasValue ? categoryNameMap[a.ParentCategoryID.Value].CategoryName : "", SortKey = a.ParentCategoryID.HasValue ? categoryNameMap[a.ParentCategoryID.Value].HierarchyKey : ""},
				CostCentre = new CCCostCentre{Name = a.CostCentreName ?? "Unspecified"}
			}).ToList();
			var viewData = new UICostCentreReportData{ Rows = result.ToList() };
			_report.SetData(viewData);
			
			// show the costcentre analysis report in a floating window instead of in the tabbed workspace.
			Microsoft.Practices.CompositeUI.SmartParts.IWorkspace workspace = this.WorkItem.Workspaces["ModalWindows"];
			// The workspace must be registered under "ModalWindows"; Modal = false makes the 800
			// by 600 window float without blocking the rest of the application.
			workspace.Show(_report, new LANBEREX.SmartClient.Infrastructure.Library.UI.WindowSmartPartInfo { Title = "Cost Centre Analysis View", Modal = false, Width = 800, Height = 600 });
			_report.Disposed += (sender, e) => 
			{ 
				System.Console.WriteLine("Just checking this is closed"); };
			
		}

		public override void Execute(ReportContext context, CancellationToken cancellationToken)
		{
			// Runs on the criteria set by PrepareCriteria and keeps the result in the data field.
			data = AccountingService.GetCostCentreAnalysisReport(criteria);
		}

		public override object Report
		{
			get { return _report; }
		}
	}
}
