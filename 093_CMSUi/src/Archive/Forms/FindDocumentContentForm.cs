/*
 * A small fixed dialog with one text box; the caller reads Content after Find closes the dialog
 * with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Archive.Forms
{
    /// <summary>
    /// Asks for the words that documents are found by in their contents; Find is offered only when
    /// something is typed.
    /// </summary>
    public class FindDocumentContentForm : Form
    {
        private readonly Label contentLabel = new Label();
        private readonly TextBox contentText = new TextBox();
        private readonly Button findButton = new Button();
        private readonly Button cancelButton = new Button();

        public FindDocumentContentForm()
        {
            Text = CMS.Business.Domain.DomainManager.Instance.Domain + " - Find Documents By Contents";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(340, 96);
            contentLabel.Text = "Words in the document:";
            contentLabel.SetBounds(12, 14, 316, 16);
            contentText.SetBounds(12, 34, 316, 20);
            // Uses the trimmed text, so spaces alone keep Find disabled.
            contentText.TextChanged += (s, e) => findButton.Enabled = Content.Length > 0;
            findButton.Text = "&Find";
            findButton.DialogResult = DialogResult.OK;
            // Starts disabled because the box starts empty.
            findButton.Enabled = false;
            findButton.SetBounds(172, 64, 75, 23);
            cancelButton.Text = "&Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(253, 64, 75, 23);
            Controls.AddRange(new Control[] { contentLabel, contentText, findButton, cancelButton });
            // Enter and Escape act as Find and Cancel.
            AcceptButton = findButton;
            CancelButton = cancelButton;
        }

        /// <summary>The words typed, without the blanks around them.</summary>
        public string Content
        {
            get { return contentText.Text.Trim(); }
            // Null becomes an empty string; setting new text raises TextChanged, which brings
            // Find's enabled state in line.
            set { contentText.Text = value ?? string.Empty; }
        }
    }
}
