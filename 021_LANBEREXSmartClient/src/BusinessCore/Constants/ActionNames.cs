/*
 * Re-exposes the inherited action name constants under this namespace without adding any.
 */
using LANBEREX.SmartClient.BusinessCore.Interface.Constants;

namespace LANBEREX.SmartClient.BusinessCore.Constants
{
    public class ActionNames : LANBEREX.SmartClient.BusinessCore.Interface.Constants.ActionNames
    {
    }
}
