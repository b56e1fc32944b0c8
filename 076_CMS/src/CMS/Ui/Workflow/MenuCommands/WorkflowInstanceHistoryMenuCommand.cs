/*
 * Menu command that opens the audit history dialog for one workflow instance. The wait cursor
 * covers only the building of the form and is reset before the modal ShowDialog, so the cursor is
 * normal while the dialog waits for input.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Forms;
using CMS.Ui.Images;
using CMS.Business.Workflow;
using CMS.Business.Localisation;

namespace CMS.Ui.Workflow.MenuCommands
{
	public class WorkflowInstanceHistoryMenuCommand : CMSMenuCommand
	{
		private WorkflowInstanceInfo wiInfo = null;

		public WorkflowInstanceHistoryMenuCommand(WorkflowInstanceInfo wiInfo)
		{
			this.Text = Local.Instance.GetText((int)LocalisationCode.SHOW_HISTORY_MENU);
			this.ImageIndex = CMSImageList.Instance.ShowHistory;
			this.wiInfo = wiInfo;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			Cursor.Current = Cursors.WaitCursor;
			WorkflowInstanceAuditForm formWorkflowInstanceHistory = new WorkflowInstanceAuditForm();
			formWorkflowInstanceHistory.WorkflowInstance = wiInfo;
			formWorkflowInstanceHistory.StartPosition = FormStartPosition.CenterParent;
			Cursor.Current = Cursors.Default;
			formWorkflowInstanceHistory.ShowDialog();
		}
	}
}
