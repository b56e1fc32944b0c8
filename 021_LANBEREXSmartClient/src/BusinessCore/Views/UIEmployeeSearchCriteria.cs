/*
 * Employee search criteria from the UI, adding a Show Inactive flag to the base keyword.
 */
using LANBEREX.Infrastructure.Library.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class UIEmployeeSearchCriteria : SearchCriteria
    {
        public bool ShowInactive { get; set; }
        public EmployeeSearchCriteria GetServiceCriteria()
        {
            // Builds a new service criteria on each call, with the base Keyword as
            // QuickSearchText.
            return new EmployeeSearchCriteria()
            {
                ShowInactive = ShowInactive
                , 
                QuickSearchText = Keyword
            };
        }
    }
}
