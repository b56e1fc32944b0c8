/*
 * A context-menu command that switches a dropped email between being imported as an email and as a
 * Word document. The constructor picks the menu text from the item's current mode. A click flips
 * the mode on the DragAndDropEmailDocument in the ListViewItem's Tag, renames the document to
 * suit, and refreshes the item's icon and text.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.Doc.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.DragAndDrop
{
    public class ImportEmailMenuCommand : CMSMenuCommand
    {
        private ListViewItem selectedItem = null;

        public ImportEmailMenuCommand()
        { }

        private static string IMPORT_AS_WORD = "Import as MS Word Document";
        private static string IMPORT_AS_MSG = "Import as Email";

        public ImportEmailMenuCommand(ListViewItem listViewItem)
        {
            selectedItem = listViewItem;

            // Items whose Tag is not an email document get the "Import as Email" label, and
            // OnClick then returns without changing them.
            if (selectedItem.Tag != null && selectedItem.Tag is DragAndDropEmailDocument && (selectedItem.Tag as DragAndDropEmailDocument).EmailType == EmailImportType.EMAIL)
            {
                this.Text = IMPORT_AS_WORD;
            }
            else
            {
                this.Text = IMPORT_AS_MSG;
            }
        }


        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            try
            {
                if (selectedItem != null && selectedItem.Tag != null)
                {
                    DragAndDropEmailDocument dandDocument = selectedItem.Tag as DragAndDropEmailDocument;
                    if (dandDocument == null) return;

                    if (dandDocument.EmailType == EmailImportType.EMAIL)
                    {
                        dandDocument.EmailType = EmailImportType.WORD;
                        // Strips one extension and appends ".msg.doc". For example, "Report.msg"
                        // becomes "Report" and then "Report.msg.doc".
                        dandDocument.DocumentName = System.IO.Path.GetFileNameWithoutExtension(dandDocument.DocumentName) + ".msg.doc";

                    }
                    else
                    {
                        dandDocument.EmailType = EmailImportType.EMAIL;
                        // Two extensions are stripped to undo the WORD rename. For example,
                        // "Report.msg.doc" gives "Report.msg", then "Report", and the result is
                        // "Report.msg".
                        string name = System.IO.Path.GetFileNameWithoutExtension(dandDocument.DocumentName);
                        name = System.IO.Path.GetFileNameWithoutExtension(name);
                        dandDocument.DocumentName = name + ".msg";
                    }

                    selectedItem.Tag = dandDocument;
                    // Recomputes the icon from the new name so it follows the switched import
                    // mode.
                    selectedItem.ImageIndex = DocumentImageUtil.GetImageIndex(dandDocument.DocumentName);

                    selectedItem.Text = dandDocument.DocumentName;
                }
            }
            catch (Exception ex)
            {
                // Errors inside the toggle are logged here rather than propagated out of the click
                // handler.
                CMSLogger.Logger.Error(ex);
            }

        }

    }
}
