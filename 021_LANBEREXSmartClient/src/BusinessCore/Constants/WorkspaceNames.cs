/*
 * Re-exposes the inherited workspace name constants under this namespace without adding any.
 */
namespace LANBEREX.SmartClient.BusinessCore.Constants
{
    public class WorkspaceNames : LANBEREX.SmartClient.BusinessCore.Interface.Constants.WorkspaceNames
    {
    }
}
