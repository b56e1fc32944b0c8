/*
 * Employee summary view contract that shows one employee and gets the job title and department
 * lookup properties.
 */
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public interface IEmployeeCoverView
    {
        void UpdateData(FormattedEmployee employee);
        void OnUpdateLookUp(UIProperty jobTitleList, UIProperty departmentList);
    }
}
