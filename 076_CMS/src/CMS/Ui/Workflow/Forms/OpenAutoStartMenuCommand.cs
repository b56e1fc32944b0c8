/*
 * A popup command captioned "Open" that asks its list view to raise the open event for the
 * currently selected auto start.
 */
using System;
using CMS.Ui.MenuCommands;
using CMS.Business.Workflow;

namespace CMS.Ui.Workflow.Forms
{
    public class OpenAutoStartMenuCommand : CMSMenuCommand
    {
        AutoStartListView innerListView = null;
        public OpenAutoStartMenuCommand(AutoStartListView innerListView)
            : base("Open")
        {
            this.innerListView = innerListView;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // A null selection is ignored by OnOpenAutoStart.
            innerListView.OnOpenAutoStart(innerListView.SelectedItem);
        }
    }
}
