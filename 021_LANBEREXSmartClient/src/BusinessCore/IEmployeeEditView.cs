/*
 * Employee edit screen contract: start a new record, edit or view one by id, and show supplied
 * employee data.
 */
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore
{
    public interface IEmployeeEditView
    {
        void CreateEmployee();
        void EditEmployee(long employeeId);
        void ViewEmployee(long employeeId);

        void UpdateView(FormattedEmployee employee);
    }
}
