/*
 * Re-exposes the accounting interface's action names in this namespace and adds none.
 */
namespace LANBEREX.SmartClient.Accounting.Constants
{
    public class ActionNames : LANBEREX.SmartClient.Accounting.Interface.Constants.ActionNames
    {
        
    }
}
