/*
 * Adapts a service profit and loss report for display by wrapping each of its datasets in a UI
 * data object and copying its division and cost centre names, alongside a caller-supplied
 * closing-entries flag.
 */
using System.Collections.Generic;
using System.Linq;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    public class UIProfitLossStatementDataSet
    {
        private List<UIProfitLossStatementData> _inner;
        private string _divisionName;
        private string _costCentreName;
        private bool _excludeClosingEntries;

        public UIProfitLossStatementDataSet(ProfitLossStatementDataSet inner, int depth, bool onlyShowCategories,
            bool excludeClosingEntries)
        {
            // Every dataset is wrapped with the same depth and onlyShowCategories; ToList
            // snapshots them, so later changes to inner.DataSets are not reflected.
            _inner = inner.DataSets.Select(ds => new UIProfitLossStatementData(ds, depth, onlyShowCategories)).ToList();
            _divisionName = inner.DivisionNames;
            _costCentreName = inner.CostCentresNames;
            _excludeClosingEntries = excludeClosingEntries;
        }
        /// <summary>
        /// Returns the live list, so callers' additions or removals change this set.
        /// </summary>
        public List<UIProfitLossStatementData> DataSets
        {
            get { return _inner; }
        }
        
        public string DivisionNames
        {
            get { return _divisionName; }
            set { _divisionName = value; }
        }
        public string CostCentreNames { get { return _costCentreName; } set { _costCentreName = value; } }

        public bool ExcludeClosingEntries
        {
            get { return _excludeClosingEntries; }
            set { _excludeClosingEntries = value; }
        }
    }
}
