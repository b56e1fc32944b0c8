/*
 * Re-exposes the inherited UI extension site constants under this namespace without adding any new
 * names.
 */
using LANBEREX.SmartClient.BusinessCore.Interface.Constants;

namespace LANBEREX.SmartClient.BusinessCore.Constants
{
    public class UIExtensionSiteNames : LANBEREX.SmartClient.BusinessCore.Interface.Constants.UIExtensionSiteNames
    {
    }
}
