/*
 * Exposes the inherited action name constants under this module's namespace and adds none of its
 * own.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Infrastructure.Module.Constants
{
    public class ActionNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.ActionNames
    {
        public ActionNames() : base()
        {
        }
    }
}
