/*
 * Display node for one line of an expense report, which stands for either an account or an account
 * category. OnDecorate turns each period summary into a readable date-range label paired with its
 * amount, and wraps every child summary in a new instance of this class, so one call builds the
 * whole subtree. UniqueID and Name pick the account or the category fields, depending on whether
 * an account ID is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace SelbeRa.SmartClient.Accounting.Report.BusinessEntities
{
    public class UIExpenseAccountSummary : Decorator<ExpenseAccountSummary>
    {
        public UIExpenseAccountSummary(ExpenseAccountSummary inner) : base(inner) { }

        private List<KeyValuePair<string, decimal>> _periodSummaries;
        private List<UIExpenseAccountSummary> _childAccounts;
        
        /// <summary>
        /// The two lists are set only here; until this runs, PeriodSummaries and ChildAccounts stay
        /// null.
        /// </summary>
        protected override void OnDecorate(ExpenseAccountSummary inner)
        {
            // The label is built from the key's Min and Max dates in short date form, using the
            // current culture.
            _periodSummaries = inner.PeriodSummaries
                                    .Select(ps => new KeyValuePair<string, decimal>(
                                        String.Format("{0} to {1}", ps.Key.Min.ToShortDateString(), ps.Key.Max.ToShortDateString()), 
                                        ps.Value))
                                    .ToList();


            _childAccounts = inner.ChildSummaries
                                        .Select(ea => new UIExpenseAccountSummary(ea))
                                        .ToList();

                                      
        }

        /// <summary>
        /// Accounts map to negative IDs and categories to positive ones, so the two numbering
        /// spaces stay apart: AccountID 12 gives -12, CategoryID 12 gives 12. If neither ID has a
        /// value, reading CategoryID.Value throws.
        /// </summary>
        public Int64 UniqueID 
        { 
            get 
            {
                if (Inner.AccountID.HasValue)
                {
                    return -1 * Inner.AccountID.Value;
                }
                else
                {
                    return Inner.CategoryID.Value;
                }
            }             
        }

        public Int64? ParentCategoryID { get { return Inner.ParentCategoryID; } }

        public String Name 
        {
            get
            {
                if (Inner.AccountID.HasValue)
                {
                    return Inner.AccountName;
                }
                else
                {
                    return Inner.AccountCategory;
                }
            }
        }
        public String AccountCode { get { return Inner.AccountCode; } }
        /// <summary>
        /// Amount of the first period summary only, or 0 when there are none.
        /// </summary>
        public decimal PeriodAmount
        {
            get
            {
                return this.PeriodSummaries.Select(ps => ps.Value).FirstOrDefault();
            }
        }

        public List<KeyValuePair<string, decimal>> PeriodSummaries {  get { return _periodSummaries; } }
        public List<UIExpenseAccountSummary> ChildAccounts { get { return _childAccounts; } }
     }
}
