/*
 * Lets the user rename an account category in place. LoadData keeps the caller's category and
 * shows its name. OK writes the text back into that same object and closes the hosting form, while
 * Cancel closes it and leaves the category untouched.
 */
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Names an account category in a modal window (written from its callers, the journal
    /// configuration's CreateCategory and EditCategory); DialogResult tells whether it was kept (OK).
    /// </summary>
    [SmartPart]
    public class AccountCategoryEditView : BaseView
    {
        private readonly TextBox nameTextBox = new TextBox { Dock = DockStyle.Top };
        /// <summary>
        /// This is the caller's own object, so the name set by OK is what the caller sees. LoadData
        /// must run before OK is pressed.
        /// </summary>
        private AccountCategory category;

        public AccountCategoryEditView()
        {
            var okButton = new Button { Text = "OK", Dock = DockStyle.Bottom };
            var cancelButton = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
            okButton.Click += (s, e) =>
            {
                category.CategoryName = nameTextBox.Text;
                Close(DialogResult.OK);
            };
            cancelButton.Click += (s, e) => Close(DialogResult.Cancel);
            Controls.AddRange(new Control[] { nameTextBox, cancelButton, okButton });
        }

        /// <summary>
        /// Stays None until a button is pressed. Read it after the form closes to decide whether to
        /// keep the new name.
        /// </summary>
        public DialogResult DialogResult { get; private set; }

        public void LoadData(AccountCategory category)
        {
            this.category = category;
            nameTextBox.Text = category.CategoryName;
        }

        private void Close(DialogResult result)
        {
            DialogResult = result;
            // Closes the form only when the view is hosted in one; otherwise only DialogResult
            // changes.
            FindForm()?.Close();
        }
    }
}
