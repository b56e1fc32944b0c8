/*
 * Renames a dictation from its list context menu: clicking opens a modal dialog for the new name,
 * then moves the dictation file within its folder and updates the list item to match. The item is
 * changed only after the move succeeds; any failure is logged and shown to the user.
 */
using CMS.DocumentAccess.Common;
using CMS.Server.Workflow;
using CMS.Ui.Common;
using CMS.Ui.Dictation.ListView;
using CMS.Ui.Dictation.Util;
using CMS.Ui.Document.DictationListView;
using System;
using System.IO;
using System.Windows.Forms;

namespace CMS.Ui.Dictation
{
    public class RenameDictationMenuItem : MenuItem
    {

        private DictationListItem dictationItem = null;
        public RenameDictationMenuItem(DictationListItem dictation, String text)
            : base(text)
        {
            dictationItem = dictation;
        }

        protected override void OnClick(EventArgs e)
        {
            RenameDictationForm renameDictationForm = new RenameDictationForm();
            renameDictationForm.StartPosition = FormStartPosition.CenterParent;
            // Pre-fills the dialog with the current name so the user edits rather than retypes it.
            renameDictationForm.DictationName = dictationItem.Dictation.Name;
            // Cancelling leaves both the file and the list item untouched.
            if (renameDictationForm.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            try
            {
                FileInfo dictationFileInfo = new FileInfo(dictationItem.DictationFilename);
                string dirName = dictationFileInfo.DirectoryName;
                // Keeps the folder and extension and replaces only the base name; for example,
                // C:\d\old.wav renamed to "new" becomes C:\d\new.wav.
                string newFilename = dirName + Path.DirectorySeparatorChar + renameDictationForm.DictationName + dictationFileInfo.Extension;
                // After a successful move this FileInfo refers to the new path, so its FullName
                // below gives the renamed file.
                dictationFileInfo.MoveTo(newFilename);
                dictationItem.DictationName = renameDictationForm.DictationName;
                dictationItem.DictationFilename = dictationFileInfo.FullName;
            }
            catch (Exception ex)
            {
                Business.Util.CMSLogger.Logger.Error("Failed to rename diction to " + dictationItem.DictationName, ex);
                MessageBox.Show("Unexpected failure in renaming dictation.", "Rename Dictation", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
