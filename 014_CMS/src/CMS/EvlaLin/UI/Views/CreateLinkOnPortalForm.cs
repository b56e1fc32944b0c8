/*
 * A dialog built in code that lists a portal link for each document it was given. The user enters
 * the portal's base address and an expiry day, which can be no earlier than tomorrow and defaults
 * to a week ahead. Generate checks the address and asks the master document session for one link
 * per document with that address and date. It shows the results one per line and also copies them
 * to the clipboard. The window title starts with the current domain from DomainManager.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.Domain;

namespace CMS.EvlaLin.UI.Views
{
    /// <summary>
    /// Generates the client portal's download links of the chosen documents: the portal's address and
    /// the day the links stop working are entered, and the document session builds each link (its
    /// token carries the document and the expiry).
    /// </summary>
    public class CreateLinkOnPortalForm : Form
    {
        private readonly List<IDocumentInfo> documents;
        private readonly TextBox portalAddressTextBox = new TextBox { Dock = DockStyle.Fill };
        private readonly DateTimePicker expiryPicker = new DateTimePicker { Dock = DockStyle.Fill };
        private readonly TextBox linksTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };

        public CreateLinkOnPortalForm(List<IDocumentInfo> documents)
        {
            // A null list counts as no documents, and Generate then produces nothing.
            this.documents = documents ?? new List<IDocumentInfo>();
            this.Text = DomainManager.Instance.Domain + " - Generate link";
            this.Size = new System.Drawing.Size(560, 320);
            this.StartPosition = FormStartPosition.CenterParent;
            // MinDate is set first: tomorrow is the earliest expiry that can be picked, and the
            // one-week default stays within range.
            this.expiryPicker.MinDate = DateTime.Today.AddDays(1);
            this.expiryPicker.Value = DateTime.Today.AddDays(7);

            var generateButton = new Button { Text = "Generate", Dock = DockStyle.Right };
            generateButton.Click += (s, e) => this.GenerateLinks();
            var closeButton = new Button { Text = "Close", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            var buttons = new Panel { Dock = DockStyle.Fill, Height = 28 };
            buttons.Controls.Add(generateButton);
            buttons.Controls.Add(closeButton);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            // A fixed 34-pixel row for the buttons, below the links box that takes the remaining
            // height.
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 34));
            layout.Controls.Add(new Label { Text = "Portal address:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(this.portalAddressTextBox, 1, 0);
            layout.Controls.Add(new Label { Text = "Link expires:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(this.expiryPicker, 1, 1);
            layout.Controls.Add(this.linksTextBox, 0, 2);
            layout.SetColumnSpan(this.linksTextBox, 2);
            layout.Controls.Add(buttons, 0, 3);
            layout.SetColumnSpan(buttons, 2);
            this.Controls.Add(layout);
            // Enter generates; Esc or Close closes the dialog through Close's Cancel result when
            // the dialog is shown modally.
            this.AcceptButton = generateButton;
            this.CancelButton = closeButton;
        }

        /// <summary>
        /// One line a document, its name and its link; the links are put on the clipboard too.
        /// </summary>
        private void GenerateLinks()
        {
            // Surrounding spaces and every trailing slash are removed, so an address ending in
            // "//" reaches the session with no trailing slash.
            string baseUrl = this.portalAddressTextBox.Text.Trim().TrimEnd('/');
            // Only an absolute, well-formed address goes on. An empty box fails this check too,
            // and the user is warned with the links left as they were.
            if (!Uri.IsWellFormedUriString(baseUrl, UriKind.Absolute))
            {
                MessageBox.Show(this, "Enter the client portal's address, e.g. https://portal.example.com", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var links = new StringBuilder();
            foreach (IDocumentInfo document in this.documents)
            {
                // Only the picker's date is passed and its time is dropped, so every document gets
                // the same expiry day.
                links.AppendLine(document.Name + ": " + DocumentMgmtSessionSingleton.MasterSession.GetWebPortalDocumentLink(document, baseUrl, this.expiryPicker.Value.Date));
            }
            this.linksTextBox.Text = links.ToString();
            // With no documents the text is empty and the clipboard is left alone, since
            // Clipboard.SetText rejects empty text.
            if (links.Length > 0)
            {
                Clipboard.SetText(links.ToString());
            }
        }
    }
}
