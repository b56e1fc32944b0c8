/*
 * Menu command that loads the first selected dictation's history into a DictationHistoryForm and
 * shows that form modally.
 */
using System;
using System.Windows.Forms;

namespace CMS.Ui.Dictation.MenuCommands
{
	public class ViewDictationHistoryMenuCommand : BaseMenuCommand
	{
        public ViewDictationHistoryMenuCommand(CMS.Ui.Dictation.TreeListView.DictationTreeListView innerTreeView)
            : base(innerTreeView)
        {			
			Text = "View History...";
            ImageIndex = CMS.Ui.Images.CMSImageList.Instance.ActivityExplorer;
        }

        protected override void OnClick(EventArgs e)
        {
			Cursor.Current = Cursors.WaitCursor;

            CMS.Ui.Dictation.TreeListView.DictationTreeListNode tln = innerTreeView.SelectedNodes[0] as CMS.Ui.Dictation.TreeListView.DictationTreeListNode;

			// Nodes that are not dictation nodes are ignored without a message.
			if ( tln == null )
				return;

			CMS.Ui.Forms.DictationHistoryForm history = new CMS.Ui.Forms.DictationHistoryForm();
			history.LoadData(tln.Dictation);
			history.ShowDialog();
        }
	}
}
