/*
 * Edits one disbursement through bound editors and saves it via the presenter. The presenter
 * setter creates a supplier selector, and its committed choice is written onto the current
 * disbursement. OnLoad tells the presenter the view is ready. CreateDisbursement or
 * LoadDisbursement asks the presenter for the record, which comes back through OnUpdateData and
 * becomes the binding source's data. Save validates, so the focused editor's value reaches the
 * disbursement, and then lets the presenter commit. The supplier has no binding: OnUpdateData sets
 * its editor by hand, and it is read back only through the selector event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Label = System.Windows.Forms.Label;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// A matter's disbursement, anticipated (new) or loaded to modify (written from its caller, the
    /// office work item controller, and its presenter): its supplier, reference, date, description,
    /// amount, tax code and category; Save commits it through the presenter.
    /// </summary>
    [SmartPart]
    public class DisbursementEditView : BaseView, IDisbursementEditView
    {
        private DisbursementEditViewPresenter _presenter;
        private SupplierSelector supplierSelector;
        private FormattedDisbursement disbursement;
        /// <summary>
        /// Typed by FormattedDisbursement before any record exists, so the bindings below can
        /// resolve their member names when the view is constructed.
        /// </summary>
        private readonly BindingSource disbursementBindingSource = new BindingSource { DataSource = typeof(FormattedDisbursement) };
        private readonly ButtonEdit supplierButtonEdit = new ButtonEdit { Dock = DockStyle.Fill };
        private readonly TextEdit referenceTextEdit = new TextEdit { Dock = DockStyle.Fill };
        private readonly DateEdit entryDateEdit = new DateEdit { Dock = DockStyle.Fill };
        private readonly TextEdit descriptionTextEdit = new TextEdit { Dock = DockStyle.Fill };
        private readonly TextEdit amountTextEdit = new TextEdit { Dock = DockStyle.Fill };
        private readonly LookUpEdit taxCodeLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };
        private readonly LookUpEdit categoryLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };
        private readonly Button saveButton = new Button { Text = "Save", Dock = DockStyle.Bottom };

        public DisbursementEditView()
        {
            taxCodeLookUpEdit.Properties.DisplayMember = "Name";
            taxCodeLookUpEdit.Properties.ValueMember = "TaxCodeDefinitionID";
            categoryLookUpEdit.Properties.DisplayMember = "DisbursementCategoryName";
            categoryLookUpEdit.Properties.ValueMember = "DisbursementCategoryID";
            // The trailing true turns on formatting, so values convert between editor and property
            // types. For example, text in the amount box is converted to the Amount property's
            // type.
            referenceTextEdit.DataBindings.Add("EditValue", disbursementBindingSource, "ReferenceNumber", true);
            entryDateEdit.DataBindings.Add("EditValue", disbursementBindingSource, "EntryDate", true);
            descriptionTextEdit.DataBindings.Add("EditValue", disbursementBindingSource, "Description", true);
            amountTextEdit.DataBindings.Add("EditValue", disbursementBindingSource, "Amount", true);
            // Each look-up writes its ValueMember into the bound property: TaxCodeDefinitionID
            // goes into TaxCode, and DisbursementCategoryID goes into the field of the same name.
            taxCodeLookUpEdit.DataBindings.Add("EditValue", disbursementBindingSource, "TaxCode", true);
            categoryLookUpEdit.DataBindings.Add("EditValue", disbursementBindingSource, "DisbursementCategoryID", true);
            // Two columns put each label beside its editor, one pair per row.
            var fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            fields.Controls.AddRange(new Control[]
            {
                new Label { Text = "Supplier", AutoSize = true }, supplierButtonEdit,
                new Label { Text = "Reference", AutoSize = true }, referenceTextEdit,
                new Label { Text = "Date", AutoSize = true }, entryDateEdit,
                new Label { Text = "Description", AutoSize = true }, descriptionTextEdit,
                new Label { Text = "Amount", AutoSize = true }, amountTextEdit,
                new Label { Text = "Tax code", AutoSize = true }, taxCodeLookUpEdit,
                new Label { Text = "Category", AutoSize = true }, categoryLookUpEdit
            });
            Controls.Add(fields);
            Controls.Add(saveButton);
            saveButton.Click += (s, e) => Save();
        }

        [CreateNew]
        public DisbursementEditViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                supplierSelector = new SupplierSelector(supplierButtonEdit);
                _presenter.WorkItem.Items.Add(supplierSelector);
                supplierSelector.ItemSelectionCommitted += (s, e) =>
                {
                    // A supplier chosen before any disbursement has arrived is dropped.
                    if (disbursement == null)
                        return;
                    disbursement.Supplier = e.SelectedItem as FormattedSupplier;
                    // The ID follows the object, so clearing the supplier also sets SupplierID to
                    // null.
                    disbursement.SupplierID = disbursement.Supplier?.SupplierID;
                };
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
                _presenter.OnViewReady();
        }

        public void CreateDisbursement(FormattedMatter matter)
        {
            _presenter.CreateDisbursement(matter);
        }

        /// <summary>When editable is false, the disbursement is shown and nothing may be changed.</summary>
        public void LoadDisbursement(long disbursementId, bool editable)
        {
            _presenter.LoadDisbursement(disbursementId);
            // Only the top-level controls (the field table and the Save button) are toggled.
            // Disabling the table also disables every editor inside it.
            foreach (Control control in Controls)
                control.Enabled = editable;
        }

        public void OnUpdateData(FormattedDisbursement disbursement)
        {
            this.disbursement = disbursement;
            disbursementBindingSource.DataSource = disbursement;
            // Set by hand because the supplier editor is not part of the binding source.
            supplierButtonEdit.EditValue = disbursement.Supplier;
        }

        public void OnUpdateLookup(IList<TaxCodeDefinition> taxCodes, IList<FormattedDisbursementCategory> categories)
        {
            taxCodeLookUpEdit.Properties.DataSource = taxCodes;
            categoryLookUpEdit.Properties.DataSource = categories;
        }

        /// <summary>Saves the disbursement (the presenter closes the view).</summary>
        public void Save()
        {
            // Validate pushes the focused editor's pending value into the disbursement before the
            // presenter's commit reads it.
            Validate();
            _presenter.Commit();
        }
    }
}
