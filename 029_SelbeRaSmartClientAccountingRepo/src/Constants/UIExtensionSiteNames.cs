/*
 * Exposes the inherited extension site names under this report namespace.
 */
namespace SelbeRa.SmartClient.Accounting.Report.Constants
{
    public class UIExtensionSiteNames : LANBEREX.SmartClient.Accounting.Constants.UIExtensionSiteNames
    {
    }
}
