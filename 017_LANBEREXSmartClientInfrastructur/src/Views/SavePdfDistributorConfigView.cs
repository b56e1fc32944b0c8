/*
 * Collects the settings for saving PDFs: a target folder typed or picked with a folder browser, a
 * collate flag, and a PDF name used as the collation key. InitView preselects the user's Documents
 * folder. Validate checks the folder and, when collating, the name. GetConfig copies the three
 * controls into a new SavePdfDistributorConfig.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    /// <summary>
    /// The "Save as PDF" channel's settings: the folder the PDFs go to (it must exist), and whether the items
    /// are collated into one PDF named by the collation key.
    /// </summary>
    [SmartPart]
    public class SavePdfDistributorConfigView : BaseView, IDistributorConfigUI
    {
        private readonly ButtonEdit folderButtonEdit = new ButtonEdit { Left = 110, Top = 10, Width = 300 };
        private readonly CheckEdit collateCheckEdit = new CheckEdit { Left = 10, Top = 38, Width = 300 };
        private readonly TextEdit collationKeyTextEdit = new TextEdit { Left = 110, Top = 64, Width = 300 };

        public SavePdfDistributorConfigView()
        {
            collateCheckEdit.Properties.Caption = "Collate into a single PDF";
            folderButtonEdit.ButtonClick += (s, e) => BrowseFolder();
            Controls.AddRange(new Control[]
            {
                new LabelControl { Text = "Save to folder:", Left = 10, Top = 13 }, folderButtonEdit, collateCheckEdit,
                new LabelControl { Text = "PDF name:", Left = 10, Top = 67 }, collationKeyTextEdit
            });
        }

        public void InitView(IDictionary<string, object> args)
        {
            // The args dictionary is not read, so every initialisation starts from the Documents
            // folder whatever was chosen before.
            folderButtonEdit.Text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
        }

        public bool Validate()
        {
            // Empty text short-circuits before Directory.Exists; a path naming an existing file
            // also fails, because Directory.Exists is false for files.
            bool valid = !string.IsNullOrEmpty(folderButtonEdit.Text) && Directory.Exists(folderButtonEdit.Text);
            // Passing null clears an error set by an earlier call on the folder editor.
            ErrorProvider.SetError(folderButtonEdit, valid ? null : "Choose a folder that exists.");
            // The name is checked only once the folder is valid, so a single call sets either the
            // folder error or the name error, never both.
            if (valid && collateCheckEdit.Checked && string.IsNullOrEmpty(collationKeyTextEdit.Text))
            {
                ErrorProvider.SetError(collationKeyTextEdit, "Give the PDF a name.");
                return false;
            }
            return valid;
        }

        public IDistributorConfig GetConfig()
        {
            // Reads the controls as they stand; this method does not call Validate.
            return new SavePdfDistributor.SavePdfDistributorConfig(null)
            {
                LocalFolderPath = folderButtonEdit.Text,
                CollateToSinglePdf = collateCheckEdit.Checked,
                CollationKey = collationKeyTextEdit.Text
            };
        }

        private void BrowseFolder()
        {
            // The dialog opens at the folder currently typed; cancelling it leaves the text
            // unchanged.
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = folderButtonEdit.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    folderButtonEdit.Text = dialog.SelectedPath;
                }
            }
        }
    }
}
