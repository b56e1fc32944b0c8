/*
 * Exposes the inherited UI extension site name constants under this module's namespace and adds
 * none of its own.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Infrastructure.Module.Constants
{
    public class UIExtensionSiteNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.UIExtensionSiteNames 
    {
        public UIExtensionSiteNames() : base()
        {
        }
    }
}
