/*
 * A menu command that asks a workflow instance drill-down control to reload its data, showing the
 * wait cursor while the refresh runs.
 */
using CMS.Ui.MenuCommands;
using CMS.Ui.Images;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow.MenuCommands
{
    public class WorkflowRefreshMenuCommand : CMSMenuCommand
    {
        /// <summary>
        /// The control to refresh. It is set once in the constructor and used on each click.
        /// </summary>
        private Forms.WorkflowInstanceDrilldownControl view = null;
        
        public WorkflowRefreshMenuCommand(Forms.WorkflowInstanceDrilldownControl view)
        {
            Text = Local.Instance.GetText(8000009);
            ImageIndex = CMSImageList.Instance.Refresh;
            this.view = view;
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick (e);
            
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            view.OnRefreshInvoked();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
    }
}
