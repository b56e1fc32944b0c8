/*
 * Employee billing tab contract that can commit. It receives the employee with its budgets, plus
 * lookups for fee earner budget types, cost centres and rate sets.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IEmployeeBillingView : ICommitableView
    {
        void OnUpdateData(FormattedEmployee formattedEmployee, IList<EmployeeBudget> budgets);

        void OnUpdateLookUp(IList<FeeEarnerBudgetTypeInfo> budgetTypes, IList<UICostCentre> costCentres, IList<UIRateSet> rateSets);
    }
}
