/*
 * Budget editing contract: a journal is loaded by id, and the view receives lookup lists of
 * journals, divisions, cost centres and budget sets, plus the formatted budget rows.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IAccountBudgetEditView
    {
        void LoadJournal(long JournalID);
        void UpdateData(IList<Journal> journals, IList<Division> divisions, IList<CostCentre> costCentre, IList<AccountBudgetSet> budgetSets);
        void UpdateBudgets(IList<FormattedAccountBudget> budgetList);
    }
}
