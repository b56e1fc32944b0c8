/*
 * A "Remove" context-menu command. For each selected list-view item whose Tag is a dropped
 * document, it asks the ScanDocumentListView to remove that document by its file path.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Ui.MenuCommands;
using CMS.Ui.Scanning.Wizard;

namespace CMS.Ui.DragAndDrop
{
    public class RemoveEmailItemMenuCommand : CMSMenuCommand
    {
        private ScanDocumentListView _listView = null;

        public RemoveEmailItemMenuCommand(ScanDocumentListView listView)
        {
            _listView = listView;
            this.Text = "Remove";
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try
            {
                // Walks the selection from last to first, so that if removal shrinks
                // SelectedItems, the indexes still to be visited stay valid.
                for (int i = _listView.SelectedItems.Count; i > 0; i--)
                {
                    ListViewItem selectedItem = _listView.SelectedItems[i - 1];

                    if (selectedItem != null && selectedItem.Tag != null && selectedItem.Tag is DragAndDropDocument)
                    {
                        DragAndDropDocument dandDocument = selectedItem.Tag as DragAndDropDocument;

                        // remove from view
                        _listView.RemoveDocument(dandDocument.FilePath, true);
                    }
                }

            }
            catch (Exception ex)
            {
                // A failure stops the loop part-way; documents already removed before it stay
                // removed.
                CMSLogger.Logger.Error(ex);
            }
        }

    }
}
