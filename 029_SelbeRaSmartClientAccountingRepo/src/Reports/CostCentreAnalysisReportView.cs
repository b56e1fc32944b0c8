using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>
    /// The cost centre analysis in its plainest form: a grid of the period's amounts, a line for each account and cost
    /// centre, in the order of the accounts' categories and the accounts.
    /// </summary>
    [SmartPart]
    public class CostCentreAnalysisReportView : XtraUserControl
    {
        private readonly GridControl grid = new GridControl { Dock = DockStyle.Fill };

        public CostCentreAnalysisReportView()
        {
            Controls.Add(grid);
        }

        public void SetData(UICostCentreReportData data)
        {
            grid.DataSource = data.Rows
                .OrderBy(r => r.Category.SortKey).ThenBy(r => r.Account.SortKey).ThenBy(r => r.CostCentre.Name)
                .Select(r => new { Category = r.Category.Name, Account = r.Account.Name, CostCentre = r.CostCentre.Name, r.Amount })
                .ToList();
        }
    }
}
