/*
 * Re-exposes the inherited command name constants under this namespace without adding any.
 */
using LANBEREX.SmartClient.BusinessCore.Interface.Constants;

namespace LANBEREX.SmartClient.BusinessCore.Constants
{
    public class CommandNames :  LANBEREX.SmartClient.BusinessCore.Interface.Constants.CommandNames
    {
    }
}
