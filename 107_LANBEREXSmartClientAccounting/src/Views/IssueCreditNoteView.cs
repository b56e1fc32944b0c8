/*
 * The editors are bound to a single CreditNoteInfo through one binding source, and the presenter
 * drives everything else. The IssueFor methods ask it to load the target. It calls back the
 * OnUpdateLookUps overloads to fill the tax codes, journals and divisions, and the OnUpdateData
 * overloads to set the credit note being edited and the caption above the fields. Division and
 * Journal start disabled, and only the journals-and-divisions lookup overload turns them on.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Label = System.Windows.Forms.Label;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Issues a credit note to an invoice, a matter, a supplier or a purchase: what it is credited
    /// to, the issue date, description, amount (with or without tax), tax code and, for suppliers
    /// and purchases, the division and journal; Issue posts it through the presenter.
    /// </summary>
    [SmartPart]
    public class IssueCreditNoteView : BaseView, IIssueCreditNoteView
    {
        private IssueCreditNoteViewPresenter _presenter;
        /// <summary>
        /// The source starts as the CreditNoteInfo type so the bindings can be built in the
        /// constructor before any credit note exists. OnUpdateData later swaps in the real object,
        /// and every bound editor follows it.
        /// </summary>
        private readonly BindingSource creditNoteBindingSource = new BindingSource { DataSource = typeof(CreditNoteInfo) };
        private readonly Label targetLabel = new Label { Dock = DockStyle.Top, Height = 40 };
        private readonly LookUpEdit taxCodeLookUpEdit = new LookUpEdit();
        private readonly LookUpEdit journalLookUpEdit = new LookUpEdit();
        private readonly LookUpEdit divisionLookUpEdit = new LookUpEdit();

        public IssueCreditNoteView()
        {
            // Each lookup shows a name but stores an id, so the credit note's TaxCode, DivisionID
            // and JournalID receive ids, not the listed objects.
            taxCodeLookUpEdit.Properties.DisplayMember = "DisplayName";
            taxCodeLookUpEdit.Properties.ValueMember = "TaxCodeDefinitionID";
            journalLookUpEdit.Properties.DisplayMember = "JournalName";
            journalLookUpEdit.Properties.ValueMember = "JournalID";
            divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            // AddField adds a caption and then its editor, so with two columns every row pairs a
            // caption on the left with its editor on the right.
            var fields = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, Height = 190 };
            AddField(fields, "Issue date", new DateEdit(), "IssueDate");
            AddField(fields, "Description", new TextEdit(), "Description");
            AddField(fields, "Amount", new TextEdit(), "EditAmount");
            AddField(fields, "Tax inclusive", new CheckEdit(), "TaxInclusive");
            AddField(fields, "Tax code", taxCodeLookUpEdit, "TaxCode");
            AddField(fields, "Division", divisionLookUpEdit, "DivisionID");
            AddField(fields, "Journal", journalLookUpEdit, "JournalID");
            // Both stay disabled until the presenter supplies journals and divisions, which is
            // when the target is a supplier or a purchase.
            journalLookUpEdit.Enabled = divisionLookUpEdit.Enabled = false;
            var issueButton = new SimpleButton { Text = "Issue", Dock = DockStyle.Right };
            var cancelButton = new SimpleButton { Text = "Cancel", Dock = DockStyle.Right };
            issueButton.Click += (s, e) =>
            {
                // Validate runs validation on the focused editor, so the value still being typed
                // is written to the credit note before Commit reads it.
                Validate();
                _presenter.Commit();
            };
            cancelButton.Click += (s, e) => _presenter.OnCloseView();
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.AddRange(new Control[] { cancelButton, issueButton });
            Controls.AddRange(new Control[] { fields, targetLabel, buttons });
            Size = new System.Drawing.Size(420, 280);
        }

        [CreateNew]
        public IssueCreditNoteViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // In the designer no presenter has been injected, so the call is skipped there.
            if (!DesignMode)
                _presenter.OnViewReady();
        }

        /// <summary>
        /// The IssueFor methods only forward the id. The caption and the credit note arrive later
        /// through the matching OnUpdateData overloads.
        /// </summary>
        public void IssueForInvoice(long invoiceId)
        {
            _presenter.LoadInvoice(invoiceId);
        }

        public void IssueForMatter(long matterId)
        {
            _presenter.LoadMatter(matterId);
        }

        public void IssueForSupplier(long supplierId)
        {
            _presenter.LoadSupplier(supplierId);
        }

        public void IssueForDisbursementSet(long disbursementSetId)
        {
            _presenter.LoadDisbursementSet(disbursementSetId);
        }

        public void OnUpdateLookUps(IList<TaxCodeDefinition> taxCode)
        {
            taxCodeLookUpEdit.Properties.DataSource = taxCode;
        }

        public void OnUpdateLookUps(IList<FormattedJournal> journals, IList<FormattedAccountingDivision> divisions)
        {
            journalLookUpEdit.Properties.DataSource = journals;
            divisionLookUpEdit.Properties.DataSource = divisions;
            journalLookUpEdit.Enabled = divisionLookUpEdit.Enabled = true;
        }

        public void OnUpdateData(CreditNoteInfo creditNote)
        {
            creditNoteBindingSource.DataSource = creditNote;
        }

        public void OnUpdateData(FormattedInvoice invoice)
        {
            targetLabel.Text = "Credit to " + invoice.DisplayName;
        }

        public void OnUpdateData(FormattedSupplier supplier)
        {
            targetLabel.Text = "Credit from supplier " + supplier.FullName;
        }

        public void OnUpdateData(FormattedMatter matter, decimal creditBalance, decimal officeLedgerBalance)
        {
            // The c2 format uses the current culture's currency with two decimals, so a credit
            // balance of 1234.5 shows as 1,234.50 with the currency sign. The newline splits the
            // caption over the label's two-line height.
            targetLabel.Text = string.Format("Credit to matter {0}\ncredits {1:c2}, office ledger {2:c2}", matter.DisplayName, creditBalance, officeLedgerBalance);
        }

        public void OnUpdateData(FormattedDisbursementSet targetDisbursementSet)
        {
            targetLabel.Text = string.Format("Credit from {0} ({1})", targetDisbursementSet.SupplierName, targetDisbursementSet.SupplierRef);
        }

        private void AddField(TableLayoutPanel fields, string caption, Control editor, string member)
        {
            editor.Dock = DockStyle.Fill;
            // The binding targets EditValue, so every editor passed in must expose that property.
            // Formatting is on, and OnPropertyChanged writes each change to the credit note as it
            // is made rather than when focus leaves.
            editor.DataBindings.Add("EditValue", creditNoteBindingSource, member, true, DataSourceUpdateMode.OnPropertyChanged);
            fields.Controls.Add(new Label { Text = caption, AutoSize = true });
            fields.Controls.Add(editor);
        }
    }
}
