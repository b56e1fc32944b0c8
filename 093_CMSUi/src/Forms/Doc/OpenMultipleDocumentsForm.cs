/*
 * Lists documents as tickable rows, all ticked at first, and keeps the chosen ones in its own
 * list. OK has no fixed DialogResult. Its click handler checks the AtLeastOne rule, copies the
 * ticked rows into Documents, and only then closes the form. Documents holds everything that was
 * set until OK copies the ticks, so read it only after an OK result.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.Doc;

namespace CMS.Ui.Forms.Doc
{
    /// <summary>
    /// Lets the user tick which of several documents to open. Documents holds the ticked ones once
    /// the form closes with OK; with AtLeastOne set, OK needs at least one ticked.
    /// </summary>
    public class OpenMultipleDocumentsForm : Form
    {
        private readonly CheckedListBox documentList = new CheckedListBox();
        private readonly List<IDocumentInfo> documents = new List<IDocumentInfo>();

        public OpenMultipleDocumentsForm()
        {
            Text = "Open Documents";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 280);

            Label label = new Label { Text = "Select the documents to open:", Location = new Point(12, 12), AutoSize = true };
            documentList.Location = new Point(12, 34);
            documentList.Size = new Size(336, 200);
            documentList.CheckOnClick = true;
            documentList.DisplayMember = "Name";
            // With no DialogResult here, a click that fails the check leaves the form open, and
            // the handler sets DialogResult itself.
            Button okButton = new Button { Text = "OK", Location = new Point(192, 246) };
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 246) };
            okButton.Click += delegate
            {
                // Enter reaches this same check, since OK is the AcceptButton.
                if (AtLeastOne && documentList.CheckedItems.Count == 0)
                {
                    MessageBox.Show(this, "Select at least one document.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Rebuilt from the ticks in list order, replacing the full list the setter put
                // there.
                documents.Clear();
                foreach (IDocumentInfo document in documentList.CheckedItems)
                {
                    documents.Add(document);
                }
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { label, documentList, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public bool AtLeastOne { get; set; }

        public List<IDocumentInfo> Documents
        {
            get { return documents; }
            set
            {
                // Null clears both lists and leaves no rows. Otherwise the list gets a copy of the
                // items and every row starts ticked.
                documents.Clear();
                documentList.Items.Clear();
                if (value == null) return;
                documents.AddRange(value);
                foreach (IDocumentInfo document in value)
                {
                    documentList.Items.Add(document, true);
                }
            }
        }
    }
}
