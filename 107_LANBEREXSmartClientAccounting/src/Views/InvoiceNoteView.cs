using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// An invoice's notes, newest first, and a box to add one (written from its caller: the invoice
    /// list opens it in a modal window and saves the notes when it closes with OK).
    /// </summary>
    [SmartPart]
    public class InvoiceNoteView : BaseView
    {
        private readonly ListBox notesListBox = new ListBox { Dock = DockStyle.Fill };
        private readonly TextBox noteTextBox = new TextBox { Dock = DockStyle.Bottom, Multiline = true, Height = 60 };
        private readonly Button okButton = new Button { Text = "OK", Dock = DockStyle.Bottom };
        private readonly List<InvoiceNote> notes = new List<InvoiceNote>();
        private long invoiceId;

        public InvoiceNoteView()
        {
            Width = 400;
            Height = 300;
            Controls.Add(notesListBox);
            Controls.Add(noteTextBox);
            Controls.Add(okButton);
            okButton.Click += (sender, e) => Commit();
        }

        public DialogResult DialogResult { get; set; }

        /// <summary>The invoice's notes and the one added, newest first.</summary>
        public IEnumerable<InvoiceNote> Notes
        {
            get { return notes; }
        }

        public void InitView(long invoiceId, IEnumerable<InvoiceNote> invoiceNotes)
        {
            this.invoiceId = invoiceId;
            notes.Clear();
            notes.AddRange(invoiceNotes);
            notesListBox.DataSource = notes.Select(n => n.CreatedOn.ToShortDateString() + " " + n.CreatedBy + " - " + n.Note).ToList();
        }

        /// <summary>
        /// Adds the typed note (if any) at the top and closes with OK.
        /// </summary>
        public void Commit()
        {
            if (!string.IsNullOrWhiteSpace(noteTextBox.Text))
            {
                notes.Insert(0, new InvoiceNote { InvoiceID = invoiceId, Note = noteTextBox.Text, CreatedOn = DateTime.Now });
            }
            DialogResult = DialogResult.OK;
            CloseView();
        }
    }
}
