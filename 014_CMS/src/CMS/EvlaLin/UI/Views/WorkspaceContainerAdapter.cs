/*
 * Routes child controls to a workspace: adding a control shows it there, and removing one closes
 * it there.
 */
namespace CMS.EvlaLin.UI.Views
{
    using Microsoft.Practices.CompositeUI.SmartParts;
    using System.Windows.Forms;

    public class WorkspaceContainerAdapter : ContainerControl
    {
        private IWorkspace _workspace;

        public WorkspaceContainerAdapter(IWorkspace workspace)
        {
            this._workspace = workspace;
        }

        /// <summary>
        /// Neither override calls the base method, so the ControlAdded and ControlRemoved events
        /// are not raised.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            this._workspace.Show(e.Control);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            this._workspace.Close(e.Control);
        }
    }
}
