/*
 * Adds no names of its own and exposes the infrastructure's extension site names under this
 * namespace.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace SelbeRa.Management.Interface.Constants
{
    public class UIExtensionSiteNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {

    }
}
