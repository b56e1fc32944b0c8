/*
 * Search criteria for the account search bar; GetServiceCriteria returns a new service
 * AccountSearchCriteria with none of its fields set.
 */
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class UIAccountSearchCriteria : SearchCriteria
    {
        public AccountSearchCriteria GetServiceCriteria()
        {
            return new AccountSearchCriteria();
        }
    }
}
