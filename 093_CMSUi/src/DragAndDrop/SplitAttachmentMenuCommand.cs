/*
 * A "Split Attachments" context-menu command. It takes the first selected list-view item and, when
 * its Tag is a dropped email, adds each of that email's attachment documents to the
 * ScanDocumentListView. It then marks the email as split.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Ui.MenuCommands;
using CMS.Ui.Scanning.Wizard;

namespace CMS.Ui.DragAndDrop
{
    public class SplitAttachmentMenuCommand : CMSMenuCommand
    {
        private ScanDocumentListView listView = null;

        public SplitAttachmentMenuCommand()
        { }

        public SplitAttachmentMenuCommand(ScanDocumentListView lview)
        {
            listView = lview;
            this.Text = "Split Attachments";
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            try
            {
                // Only the first selected item is handled. With nothing selected, this indexing
                // throws, and the exception is caught and logged below.
                ListViewItem selectedItem = listView.SelectedItems[0];

                if (selectedItem != null && selectedItem.Tag != null && selectedItem.Tag is DragAndDropEmailDocument)
                {
                    DragAndDropEmailDocument emailDandDDocument = selectedItem.Tag as DragAndDropEmailDocument;

                    // add the attachments to the view
                    foreach (DragAndDropDocument attachment in emailDandDDocument.Attachments)
                    {
                        listView.AddDocument(attachment);
                    }

                    // mark the attachments as split
                    emailDandDDocument.AttachmentsSplit = true;
                    selectedItem.Tag = emailDandDDocument;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

    }
}
