/*
 * Names of the shell's workspaces: the layout and docking areas, MDI, modal windows, and the main,
 * context, side and settings areas.
 */
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
    public class WorkspaceNames
    {
        public const string ShellLayoutWorkspace = "ShellLayoutWorkspace";
        public const string ShellDockingWorkspace = "ShellDockingWorkspace";
        /// <summary>
        /// The value ends in 2 and the constant name does not; registration and lookup use the
        /// value.
        /// </summary>
        public const string MdiWorkspace = "MdiWorkspace2";
        public const string ModalWindows = "ModalWindows";
        public const string LayoutWorkspace = "LayoutWorkspace";
        public const string MainWorkspace = "MainWorkspace";
	    
	    /// <summary>
	    /// The value is MultitaskingContextWorkspace, not MainContextWorkspace.
	    /// </summary>
	    public const string MainContextWorkspace = "MultitaskingContextWorkspace";
        
        public const string LeftWorkspace = "LeftWorkspace";
        public const string RightWorkspace = "RightWorkspace";
        public const string SettingsViewTabbedWorkspace = "W:SettingsViewWorkspace";
    }
}
