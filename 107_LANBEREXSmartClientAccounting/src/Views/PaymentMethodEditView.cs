/*
 * Builds a small form of DevExpress editors bound through one BindingSource to a UIPaymentMethod,
 * so each edit is written to the method as soon as its value changes. A caller passes the method
 * in with LoadPaymentMethod, shows the view in a form, and reads DialogResult after the form
 * closes to learn whether OK or Cancel ended it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Edits a payment method in a modal window: its name, type, whether it must be banked and
    /// its clearance days. The editors write to the method itself; DialogResult tells whether it
    /// was kept (OK) or given up.
    /// </summary>
    [SmartPart]
    public class PaymentMethodEditView : BaseView
    {
        /// <summary>
        /// Starting with the type lets the constructor make the bindings before any method exists;
        /// LoadPaymentMethod later swaps in the real object.
        /// </summary>
        private readonly BindingSource paymentMethodBindingSource = new BindingSource { DataSource = typeof(UIPaymentMethod) };

        public PaymentMethodEditView()
        {
            var fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            var typeLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };
            // Each PaymentMethodType value is paired with its name and its value cast to short;
            // with ValueMember set to Value, the editor's EditValue is that short, while the name
            // is what the user sees.
            typeLookUpEdit.Properties.DataSource = Enum.GetValues(typeof(PaymentMethodType)).Cast<PaymentMethodType>()
                .Select(t => new { Value = (short)t, Name = t.ToString() }).ToList();
            typeLookUpEdit.Properties.ValueMember = "Value";
            typeLookUpEdit.Properties.DisplayMember = "Name";
            AddField(fields, "Name", new TextEdit { Dock = DockStyle.Fill }, "PaymentMethodName");
            AddField(fields, "Type", typeLookUpEdit, "PaymentMethodType");
            AddField(fields, "Requires banking", new CheckEdit { Dock = DockStyle.Fill }, "RequiresBanking");
            AddField(fields, "Clearance days", new TextEdit { Dock = DockStyle.Fill }, "ClearanceDays");
            var okButton = new SimpleButton { Text = "OK", Dock = DockStyle.Right };
            var cancelButton = new SimpleButton { Text = "Cancel", Dock = DockStyle.Right };
            okButton.Click += (s, e) =>
            {
                // EndEdit commits the binding source's pending edit before the form closes with
                // OK.
                paymentMethodBindingSource.EndEdit();
                Close(DialogResult.OK);
            };
            cancelButton.Click += (s, e) =>
            {
                // CancelEdit discards the binding source's pending edit before the form closes
                // with Cancel.
                paymentMethodBindingSource.CancelEdit();
                Close(DialogResult.Cancel);
            };
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 28 };
            // Both buttons dock right, and the one added last is laid out first, so OK sits at the
            // far right with Cancel to its left.
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });
            Controls.AddRange(new Control[] { fields, buttons });
            Size = new System.Drawing.Size(360, 170);
        }

        /// <summary>
        /// Holds None, the enum's default, until a button sets it, so a form closed any other way
        /// reports None.
        /// </summary>
        public DialogResult DialogResult { get; private set; }

        public void LoadPaymentMethod(UIPaymentMethod paymentMethod)
        {
            paymentMethodBindingSource.DataSource = paymentMethod;
        }

        private void AddField(TableLayoutPanel fields, string caption, BaseEdit editor, string member)
        {
            // Formatting is on and updates use OnPropertyChanged, so each change in the editor is
            // pushed to the member at once rather than when the editor loses focus.
            editor.DataBindings.Add("EditValue", paymentMethodBindingSource, member, true, DataSourceUpdateMode.OnPropertyChanged);
            // The panel has two columns, so each field's caption and editor fill one row.
            fields.Controls.Add(new Label { Text = caption, AutoSize = true });
            fields.Controls.Add(editor);
        }

        /// <summary>
        /// DialogResult is set before the form closes so it is ready when the caller reads it;
        /// outside a form only the result is set.
        /// </summary>
        private void Close(DialogResult result)
        {
            DialogResult = result;
            var form = FindForm();
            if (form != null)
                form.Close();
        }
    }
}
