/*
 * Contract for a committable view that edits employee-to-matter assignments. Callers push a
 * tracked assignment list and an employee list in, then read the tracked list back through
 * GetEmployeeMatters.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IMatterAccountingSetupView : ICommitableView
    {
        void UpdateView(ItemTrackingList<FormattedEmployeeMatter> employeeMatters);
        void UpdateView(IList<FormattedEmployee> employees);
        ItemTrackingList<FormattedEmployeeMatter> GetEmployeeMatters();
    }
}
