/*
 * Edits opening balances for supplier invoices with a master grid and a detail grid. The entries
 * grid is bound to a list of UITransactionEntry, and the lines grid follows the current entry's
 * Allocation list through a chained BindingSource. The presenter, injected with the view, adds a
 * supplier selector and a matter selector to its work item; committing a choice writes the
 * supplier to the current entry or the matter to the current line. OnLoad asks the presenter for
 * data, which arrives through OnUpdateLookup and OnUpdateData, and Process passes the saving to
 * the presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The opening balances' page of unpaid supplier invoices (written from its callers: its presenter
    /// fills the tax codes and line types and the entries' list, the opening balances screen hosts it
    /// and processes it). An entry's supplier and a line's matter are picked with their selectors.
    /// </summary>
    [SmartPart]
    public class PurchaseBalancesPageView : UserControl
    {
        private PurchaseBalancesPageViewPresenter _presenter;
        private readonly BindingSource entriesBindingSource = new BindingSource();
        private readonly BindingSource linesBindingSource = new BindingSource();
        /// <summary>
        /// AllowUserToAddRows is off in both grids, so rows are added only by the two buttons,
        /// which call AddNew on the binding sources.
        /// </summary>
        private readonly DataGridView entriesGrid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false };
        private readonly DataGridView linesGrid = new DataGridView { Dock = DockStyle.Bottom, Height = 150, AutoGenerateColumns = false, AllowUserToAddRows = false };
        /// <summary>
        /// A line's AllocationTargetType is picked from the list OnUpdateLookup binds; the Type
        /// column shows each item's DisplayName and stores its Value.
        /// </summary>
        private readonly DataGridViewComboBoxColumn typeColumn = new DataGridViewComboBoxColumn { DataPropertyName = "AllocationTargetType", HeaderText = "Type", DisplayMember = "DisplayName", ValueMember = "Value" };
        private readonly ButtonEdit supplierButtonEdit = new ButtonEdit { Dock = DockStyle.Top };
        private readonly ButtonEdit matterButtonEdit = new ButtonEdit { Dock = DockStyle.Bottom };
        private readonly Button addEntryButton = new Button { Text = "Add Invoice", Dock = DockStyle.Top };
        private readonly Button addLineButton = new Button { Text = "Add Line", Dock = DockStyle.Bottom };

        public PurchaseBalancesPageView()
        {
            entriesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ReferenceNumber", HeaderText = "Invoice Number" });
            entriesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "TransactionDate", HeaderText = "Date" });
            entriesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Balance", HeaderText = "Balance" });
            // Status can only be read.
            entriesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Status", HeaderText = "Status", ReadOnly = true });
            linesGrid.Columns.Add(typeColumn);
            linesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Description", HeaderText = "Description" });
            linesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "EditAmount", HeaderText = "Amount" });
            // Binding to the type lets the entries grid and the chained lines source resolve their
            // columns and the Allocation member before any entries exist.
            entriesBindingSource.DataSource = typeof(UITransactionEntry);
            entriesGrid.DataSource = entriesBindingSource;
            // With entriesBindingSource as its source and Allocation as its member, the lines
            // source shows the Allocation list of whichever entry is current; moving to another
            // entry switches the lines shown.
            linesBindingSource.DataSource = entriesBindingSource;
            linesBindingSource.DataMember = "Allocation";
            linesGrid.DataSource = linesBindingSource;
            // Docked controls are laid out from the last added: at the bottom the add-line button
            // sits lowest with the matter editor and the lines grid above it; at the top the
            // add-invoice button sits uppermost with the supplier editor below it; the entries
            // grid fills the middle.
            Controls.Add(entriesGrid);
            Controls.Add(supplierButtonEdit);
            Controls.Add(addEntryButton);
            Controls.Add(linesGrid);
            Controls.Add(matterButtonEdit);
            Controls.Add(addLineButton);
            // The lines AddNew adds to the Allocation list of the current entry.
            addEntryButton.Click += (s, e) => entriesBindingSource.AddNew();
            addLineButton.Click += (s, e) => linesBindingSource.AddNew();
        }

        [CreateNew]
        public PurchaseBalancesPageViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                var supplierSelector = new SupplierSelector(supplierButtonEdit);
                // The work item's Items collection holds a reference to each selector.
                _presenter.WorkItem.Items.Add(supplierSelector);
                // A committed supplier becomes the current entry's AllocationTarget; with no
                // current entry the choice is ignored.
                supplierSelector.ItemSelectionCommitted += (s, e) => { if (entriesBindingSource.Current is UITransactionEntry entry) entry.AllocationTarget = e.SelectedItem; };
                var matterSelector = new MatterSelector(matterButtonEdit);
                _presenter.WorkItem.Items.Add(matterSelector);
                // A committed matter becomes the Target of the current line; with no current line
                // the choice is ignored.
                matterSelector.ItemSelectionCommitted += (s, e) => { if (linesBindingSource.Current is FormattedAllocationTarget line) line.Target = e.SelectedItem; };
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Once the control loads, the presenter is asked for the lookups and the entries.
            _presenter.OnViewReady();
        }

        public void OnUpdateLookup(IList<TaxCodeDefinition> taxCodes, IList<AllocationTargetTypeInfo> types)
        {
            // Only the types reach the grid, as the Type column's choices.
            typeColumn.DataSource = types.ToList();
        }

        public void OnUpdateData(BindingList<UITransactionEntry> entries)
        {
            // Replacing the list keeps the chained lines source, which then follows the new list's
            // current entry.
            entriesBindingSource.DataSource = entries;
        }

        /// <summary>Saves the entries not yet processed in the division and journal, as at the balance date.</summary>
        public void Process(long divisionId, long journalId, DateTime balanceDate)
        {
            _presenter.Process(divisionId, journalId, balanceDate);
        }
    }
}
