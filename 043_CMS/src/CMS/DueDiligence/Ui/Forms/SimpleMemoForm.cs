/*
 * Edits a memo text and shows who entered it and when in read-only labels, with a link for
 * choosing an attached document. Callers set the properties before showing the form and read
 * MemoText and AttachmentID after OK. The link opens a document picker for the parent given by
 * ParentID and stores the ID of the chosen document.
 */
using System;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Ui.Archive;

namespace CMS.DueDiligence.Ui.Forms
{
    /// <summary>
    /// The justification of an AML level: its text, who entered it and when, and for a risk level
    /// the document attached to it (one of the case's or client's documents, ParentID; -1 none).
    /// </summary>
    public class SimpleMemoForm : Form
    {
        private readonly TextBox memo = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private readonly Label enteredBy = new Label { AutoSize = true };
        private readonly Label enteredOn = new Label { AutoSize = true };
        private readonly LinkLabel docLink = new LinkLabel { AutoSize = true };
        /// <summary>
        /// -1 means no attachment; ShowAttachment turns the value into the link text.
        /// </summary>
        private int attachmentID = -1;

        public SimpleMemoForm()
        {
            Width = 460;
            Height = 320;
            var info = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            info.Controls.AddRange(new Control[] { new Label { Text = "Entered by:", AutoSize = true }, enteredBy, new Label { Text = "on:", AutoSize = true }, enteredOn, docLink });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // OK and Cancel both close the form through DialogResult; AcceptButton and
            // CancelButton map them to Enter and Esc.
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            // The Fill text box is added first, so the Top and Bottom panels are laid out before
            // it and it takes the space between them.
            Controls.Add(memo);
            Controls.Add(info);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            docLink.LinkClicked += OnDocLinkClicked;
            // Called once here so the link shows the attach prompt before any AttachmentID is set.
            ShowAttachment();
        }

        public string MemoText { get { return memo.Text; } set { memo.Text = value; } }

        public string EnteredByText { get { return enteredBy.Text; } set { enteredBy.Text = value; } }

        public string EnteredOnText { get { return enteredOn.Text; } set { enteredOn.Text = value; } }

        public int ParentID { get; set; }

        /// <summary>
        /// The setter refreshes the link text each time, so the link always matches the stored ID.
        /// </summary>
        public int AttachmentID { get { return attachmentID; } set { attachmentID = value; ShowAttachment(); } }

        /// <summary>
        /// Only hides the link; AttachmentID keeps its value.
        /// </summary>
        public void HideDocLink()
        {
            docLink.Visible = false;
        }

        private void ShowAttachment()
        {
            // For example, 57 gives "Attached document 57".
            docLink.Text = attachmentID == -1 ? "Attach a document..." : "Attached document " + attachmentID;
        }

        private void OnDocLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The picker is scoped to the descriptor resolved from ParentID.
            IDDInfoDescriptor parent = ArchiveHelper.ResolveCaseOrClientDescriptor(ParentID);
            using (var form = new CMS.Ui.DocumentSelectionForm(parent, false, true, false, false))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                // Cancelling, or closing without a selection, leaves the current attachment
                // unchanged.
                if (form.ShowDialog(this) == DialogResult.OK && form.SelectedDocument != null)
                {
                    AttachmentID = form.SelectedDocument.ID;
                }
            }
        }
    }
}
