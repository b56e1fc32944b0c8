/*
 * Re-exposes the accounting interface's UI extension site names here and adds none.
 */
namespace LANBEREX.SmartClient.Accounting.Constants
{
    public class UIExtensionSiteNames : LANBEREX.SmartClient.Accounting.Interface.Constants.UIExtensionSiteNames
    {
        
    }
}
