using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Infrastructure.Library.Constants
{
    /// <summary>
    /// IWorkspace name constant class (use 'new' keyword to shadow the base class)
    /// </summary>
    public class WorkspaceNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.WorkspaceNames
    {
        /// <summary>
        /// Wizard page workspace (IClosableWorkspaceView)
        /// </summary>
        public new const string WizardPageWorkspace = "WizardPageWorkspace";
    }
}
