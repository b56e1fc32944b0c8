namespace LANBEREX.SmartClient.Infrastructure
{
    /// <summary>The names of the shell's workspaces as the modules' work items look them up.</summary>
    public static class WorkspaceLocator
    {
        public class WorkspaceNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.WorkspaceNames
        {
        }
    }
}
