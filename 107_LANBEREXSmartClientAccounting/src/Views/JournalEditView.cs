/*
 * LoadData must be called before OK is clicked, since OK writes the name and type straight into
 * the loaded journal. Cancel leaves the journal unchanged. Close records DialogResult and then
 * closes the hosting form, if there is one.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Names a new journal and chooses its type in a modal window (written from its caller, the
    /// journal configuration's AddJournal); DialogResult tells whether it was kept (OK).
    /// </summary>
    [SmartPart]
    public class JournalEditView : BaseView
    {
        private readonly TextBox nameTextBox = new TextBox { Dock = DockStyle.Top };
        private readonly ComboBox typeComboBox = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private FormattedJournal journal;

        public JournalEditView()
        {
            // The combo lists every JournalType value, and DropDownList limits the choice to those
            // values.
            typeComboBox.DataSource = Enum.GetValues(typeof(JournalType)).Cast<JournalType>().ToList();
            var okButton = new Button { Text = "OK", Dock = DockStyle.Bottom };
            var cancelButton = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
            okButton.Click += (s, e) =>
            {
                journal.JournalName = nameTextBox.Text;
                // The chosen value is unboxed to JournalType and then stored as a short, which is
                // the form the journal holds its type in.
                journal.JournalType = (short)(JournalType)typeComboBox.SelectedItem;
                Close(DialogResult.OK);
            };
            cancelButton.Click += (s, e) => Close(DialogResult.Cancel);
            Controls.AddRange(new Control[] { typeComboBox, nameTextBox, cancelButton, okButton });
        }

        public DialogResult DialogResult { get; private set; }

        public void LoadData(FormattedJournal journal)
        {
            this.journal = journal;
            nameTextBox.Text = journal.JournalName;
            // The stored short is cast back to the enum so it can match one of the combo's items.
            typeComboBox.SelectedItem = (JournalType)journal.JournalType;
        }

        private void Close(DialogResult result)
        {
            DialogResult = result;
            // With no hosting form only DialogResult is set, and the control stays open.
            FindForm()?.Close();
        }
    }
}
