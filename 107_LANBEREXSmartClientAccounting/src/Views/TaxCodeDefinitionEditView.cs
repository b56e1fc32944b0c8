/*
 * Edits one tax code definition through six text editors, each bound to a property of the same
 * binding source. The binding source starts with the definition's type, so the bindings can be
 * made in the constructor, and LoadDefinition later swaps in the definition to edit. OK ends the
 * edit and Cancel cancels it; each then records its result in this view's DialogResult and closes
 * the hosting form, if there is one. Callers read DialogResult after the form has closed.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Edits a tax code definition in a modal window: its code, display name, description, rate
    /// and the expressions that work out the tax and the amount without it. The editors write to
    /// the definition itself; DialogResult tells whether it was kept (OK) or given up.
    /// </summary>
    [SmartPart]
    public class TaxCodeDefinitionEditView : BaseView
    {
        /// <summary>
        /// Giving the type as the data source lets the bindings find their property names before
        /// any definition is loaded.
        /// </summary>
        private readonly BindingSource definitionBindingSource = new BindingSource { DataSource = typeof(UITaxCodeDefinition) };

        public TaxCodeDefinitionEditView()
        {
            // With two columns, each AddField call fills one row: the caption on the left and its
            // editor on the right.
            var fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            AddField(fields, "Code", "CodeName");
            AddField(fields, "Display name", "DisplayName");
            AddField(fields, "Description", "Description");
            AddField(fields, "Rate", "TaxRate");
            AddField(fields, "Tax expression", "Expression");
            AddField(fields, "Inverse expression", "InverseExpression");
            var okButton = new SimpleButton { Text = "OK", Dock = DockStyle.Right };
            var cancelButton = new SimpleButton { Text = "Cancel", Dock = DockStyle.Right };
            okButton.Click += (s, e) =>
            {
                // EndEdit commits the current edit on the binding source before the form closes
                // with OK.
                definitionBindingSource.EndEdit();
                Close(DialogResult.OK);
            };
            cancelButton.Click += (s, e) =>
            {
                definitionBindingSource.CancelEdit();
                Close(DialogResult.Cancel);
            };
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 28 };
            // The cancel button sits at the front and the OK button behind it, and docking starts
            // from the back, so OK takes the right edge and Cancel sits to its left.
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });
            Controls.AddRange(new Control[] { fields, buttons });
            Size = new System.Drawing.Size(420, 220);
        }

        /// <summary>
        /// This is the view's own property, separate from the hosting form's DialogResult, so a
        /// caller has to read it from the view.
        /// </summary>
        public DialogResult DialogResult { get; private set; }

        public void LoadDefinition(UITaxCodeDefinition definition)
        {
            definitionBindingSource.DataSource = definition;
        }

        private void AddField(TableLayoutPanel fields, string caption, string member)
        {
            var editor = new TextEdit { Dock = DockStyle.Fill };
            // OnPropertyChanged writes each change into the definition as soon as the editor's
            // value changes, not only when the editor loses focus.
            editor.DataBindings.Add("EditValue", definitionBindingSource, member, true, DataSourceUpdateMode.OnPropertyChanged);
            fields.Controls.Add(new Label { Text = caption, AutoSize = true });
            fields.Controls.Add(editor);
        }

        private void Close(DialogResult result)
        {
            // The result is stored before the form closes so that it can be read once the form has
            // gone; with no hosting form, only the result is stored.
            DialogResult = result;
            var form = FindForm();
            if (form != null)
                form.Close();
        }
    }
}
