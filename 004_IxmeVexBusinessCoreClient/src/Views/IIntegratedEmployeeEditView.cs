/*
 * Contract for an employee view opened by id in create, edit or view mode; it takes updated
 * FormattedEmployee data and reports commits through EmployeeCommitted.
 */
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System;

namespace IxmeVex.BusinessCore.Client.Views
{
    public interface IIntegratedEmployeeEditView
    {
        void CreateEmployee();
        void EditEmployee(long c1EmployeeId);
        void ViewEmployee(long c1EmployeeId);
        event EventHandler<EventArgs<FormattedEmployee>> EmployeeCommitted;

        void OnUpdateData(FormattedEmployee employee);
    }
}
