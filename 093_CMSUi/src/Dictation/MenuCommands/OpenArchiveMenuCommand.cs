/*
 * Menu command that opens the case archive linked to the first selected dictation in the tree, or
 * shows an error when no case is linked yet.
 */
using System;
using System.Windows.Forms;

namespace CMS.Ui.Dictation.MenuCommands
{
    public class OpenArchiveMenuCommand: CMS.Ui.Dictation.MenuCommands.BaseMenuCommand
    {
        public OpenArchiveMenuCommand(CMS.Ui.Dictation.TreeListView.DictationTreeListView innerTreeView)
            : base(innerTreeView)
        {			
			Text = "Open Document Explorer...";
            ImageIndex = CMS.Ui.Images.CMSImageList.Instance.Open;
        }

        protected override void OnClick(EventArgs e)
        {
			// The wait cursor is set before any check, so it is also set when the command returns
			// early.
			Cursor.Current = Cursors.WaitCursor;

            CMS.Ui.Dictation.TreeListView.DictationTreeListNode tln = innerTreeView.SelectedNodes[0] as CMS.Ui.Dictation.TreeListView.DictationTreeListNode;
		
			// A selected node that is not a dictation node ends the command without a message.
			if ( tln == null )
				return;

			//if dictation has not been associated to a case, there is nothing to open
			if ( tln.Dictation.CaseDescriptor == null )
			{
                // The message uses the domain's own singular word for a case, and the title uses
                // the domain name.
                MessageBox.Show("A " + CMS.Business.Domain.DomainManager.Instance.CaseSingular + " has not yet been associated with this Dictation.",
                    CMS.Business.Domain.DomainManager.Instance.Domain + " - Dictation - Open Archive", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			CMS.Ui.Controls.Archive.OpenCaseArchiveHelper helper = new CMS.Ui.Controls.Archive.OpenCaseArchiveHelper();
			helper.Open(tln.Dictation.CaseDescriptor);
        }
    }
}
