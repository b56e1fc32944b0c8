/*
 * A popup command captioned "Delete" that asks its list view to raise the delete event for the
 * currently selected auto start.
 */
using System;
using CMS.Ui.MenuCommands;
using CMS.Business.Workflow;

namespace CMS.Ui.Workflow.Forms
{
    public class DeleteAutoStartMenuCommand : CMSMenuCommand
    {
        AutoStartListView innerListView = null;
        public DeleteAutoStartMenuCommand(AutoStartListView innerListView)
            : base("Delete")
        {
            this.innerListView = innerListView;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // A null selection is ignored by OnDeleteAutoStart.
            innerListView.OnDeleteAutoStart(innerListView.SelectedItem);
        }
    }
}
