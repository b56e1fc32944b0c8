/*
 * Report view of an expenses report: it wraps each top-level expense summary in a
 * UIExpenseAccountSummary, and through that class the whole account tree. Flatten can then replace
 * the top-level list with every node of the tree, for display as a flat list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace SelbeRa.SmartClient.Accounting.Report.BusinessEntities
{
    public class UIExpensesReportData : Decorator<ExpensesReportData>
    {
        public UIExpensesReportData(ExpensesReportData inner) : base(inner) { }

        private List<UIExpenseAccountSummary> _accountSummaries;

        protected override void OnDecorate(ExpensesReportData inner)
        {
            _accountSummaries = Inner.ExpenseSummary
                                         .Select(acs => new UIExpenseAccountSummary(acs))
                                         .ToList();
        }

        public String Journal { get { return Inner.Journal; } }
        public DateTime? MinDate { get { return Inner.MinDate; } }
        public DateTime? MaxDate { get { return Inner.MaxDate; } }
        public virtual List<UIExpenseAccountSummary> AccountSummaries { get { return _accountSummaries; } }

        /// <summary>
        /// Expands the list in place. Children stay attached to their parents, so calling this a
        /// second time adds every descendant again.
        /// </summary>
        public void Flatten()
        {
            _accountSummaries = Flatten(_accountSummaries);              
        }

        /// <summary>
        /// Lists every item of a level first, then recurses into each item's children in turn:
        /// roots A(A1(A1a), A2) and B(B1) give A, B, A1, A2, A1a, B1.
        /// </summary>
        private List<UIExpenseAccountSummary> Flatten(IList<UIExpenseAccountSummary> list)
        {
            var result = new List<UIExpenseAccountSummary>();
            result.AddRange(list);
            foreach (var item in list)
            {
               result.AddRange(Flatten(item.ChildAccounts));
            }
            return result;
        }

    }
}
