/*
 * Reuses the core employee property IDs unchanged under the accounting namespace.
 */
using LANBEREX.BusinessCore.Interface.Constants;

namespace LANBEREX.Accounting.Interface.Constants {
    public class EmployeePropertyID : BusinessCore.Interface.Constants.EmployeePropertyID {}
}
