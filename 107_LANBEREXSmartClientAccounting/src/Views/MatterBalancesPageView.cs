using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The opening balances' page of matters (written from its presenter, beside the purchase
    /// balances page): the matters queued, picked with the matter selector; the chosen one's unpaid
    /// invoices with their lines by item type, its unbilled disbursements, unapplied credits and
    /// trust balance.
    /// </summary>
    [SmartPart]
    public class MatterBalancesPageView : UserControl
    {
        private MatterBalancesPageViewPresenter _presenter;
        private MatterBalances _balances;
        private readonly BindingSource mattersBindingSource = new BindingSource();
        private readonly BindingSource invoicesBindingSource = new BindingSource();
        private readonly BindingSource linesBindingSource = new BindingSource();
        private readonly BindingSource disbursementsBindingSource = new BindingSource();
        private readonly DataGridView mattersGrid = new DataGridView { Dock = DockStyle.Left, Width = 220, AutoGenerateColumns = false, AllowUserToAddRows = false, ReadOnly = true };
        private readonly DataGridView invoicesGrid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false };
        private readonly DataGridView linesGrid = new DataGridView { Dock = DockStyle.Bottom, Height = 120, AutoGenerateColumns = false, AllowUserToAddRows = false };
        private readonly DataGridView disbursementsGrid = new DataGridView { Dock = DockStyle.Bottom, Height = 120, AutoGenerateColumns = false, AllowUserToAddRows = false };
        private readonly NumericUpDown unappliedCreditsEdit = new NumericUpDown { Dock = DockStyle.Bottom, DecimalPlaces = 2, Maximum = decimal.MaxValue, Minimum = decimal.MinValue };
        private readonly NumericUpDown trustBalanceEdit = new NumericUpDown { Dock = DockStyle.Bottom, DecimalPlaces = 2, Maximum = decimal.MaxValue, Minimum = decimal.MinValue };
        private readonly DataGridViewComboBoxColumn lineTaxCodeColumn = new DataGridViewComboBoxColumn { DataPropertyName = "TaxCode", HeaderText = "Tax Code", DisplayMember = "CodeName", ValueMember = "TaxCodeDefinitionID" };
        private readonly DataGridViewComboBoxColumn disbursementTaxCodeColumn = new DataGridViewComboBoxColumn { DataPropertyName = "TaxCode", HeaderText = "Tax Code", DisplayMember = "CodeName", ValueMember = "TaxCodeDefinitionID" };
        private readonly ButtonEdit matterButtonEdit = new ButtonEdit { Dock = DockStyle.Top };

        public MatterBalancesPageView()
        {
            mattersGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "MatterNumber", HeaderText = "Matter" });
            invoicesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ReferenceNumber", HeaderText = "Invoice Number" });
            invoicesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "TransactionDate", HeaderText = "Date" });
            invoicesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Balance", HeaderText = "Balance" });
            invoicesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Status", HeaderText = "Status", ReadOnly = true });
            linesGrid.Columns.Add(new DataGridViewComboBoxColumn { DataPropertyName = "Target", HeaderText = "Item Type", DataSource = Enum.GetValues(typeof(InvoiceItemType)).Cast<object>().ToList() });
            linesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "EditAmount", HeaderText = "Amount" });
            linesGrid.Columns.Add(lineTaxCodeColumn);
            disbursementsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "EntryDate", HeaderText = "Date" });
            disbursementsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "OtherEntityName", HeaderText = "Paid To" });
            disbursementsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Description", HeaderText = "Description" });
            disbursementsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "EditAmount", HeaderText = "Amount" });
            disbursementsGrid.Columns.Add(disbursementTaxCodeColumn);
            disbursementsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Status", HeaderText = "Status", ReadOnly = true });
            mattersGrid.DataSource = mattersBindingSource;
            invoicesBindingSource.DataSource = typeof(UITransactionEntry);
            invoicesGrid.DataSource = invoicesBindingSource;
            linesBindingSource.DataSource = invoicesBindingSource;
            linesBindingSource.DataMember = "Allocation";
            linesGrid.DataSource = linesBindingSource;
            disbursementsGrid.DataSource = disbursementsBindingSource;
            mattersBindingSource.CurrentChanged += (s, e) => _presenter.LoadMatter(mattersBindingSource.Current as UIMatterAccountSummary);
            unappliedCreditsEdit.ValueChanged += (s, e) => { if (_balances != null) _balances.UnappliedCredits = unappliedCreditsEdit.Value; };
            trustBalanceEdit.ValueChanged += (s, e) => { if (_balances != null) _balances.TrustBalance = trustBalanceEdit.Value; };

            Controls.Add(invoicesGrid);
            Controls.Add(AddButton("Add Invoice", invoicesBindingSource));
            Controls.Add(linesGrid);
            Controls.Add(AddButton("Add Line", linesBindingSource));
            Controls.Add(disbursementsGrid);
            Controls.Add(AddButton("Add Disbursement", disbursementsBindingSource));
            Controls.Add(new System.Windows.Forms.Label { Text = "Unapplied Credits", Dock = DockStyle.Bottom });
            Controls.Add(unappliedCreditsEdit);
            Controls.Add(new System.Windows.Forms.Label { Text = "Trust Balance", Dock = DockStyle.Bottom });
            Controls.Add(trustBalanceEdit);
            Controls.Add(mattersGrid);
            Controls.Add(matterButtonEdit);
        }

        [CreateNew]
        public MatterBalancesPageViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                var matterSelector = new MatterSelector(matterButtonEdit);
                _presenter.WorkItem.Items.Add(matterSelector);
                matterSelector.ItemSelectionCommitted += (s, e) =>
                {
                    if (e.SelectedItem is FormattedMatter matter)
                        mattersBindingSource.Position = mattersBindingSource.Add(new UIMatterAccountSummary(new MatterAccountSummary(), matter));
                };
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _presenter.OnViewReady();
        }

        public void OnUpdateLookup(IList<TaxCodeDefinition> taxCodes)
        {
            lineTaxCodeColumn.DataSource = taxCodes.ToList();
            disbursementTaxCodeColumn.DataSource = taxCodes.ToList();
        }

        public void OnUpdateData(BindingList<UIMatterAccountSummary> batch)
        {
            mattersBindingSource.DataSource = batch;
        }

        /// <summary>Shows a matter's balances; none clears the page.</summary>
        public void OnUpdateData(MatterBalances balances)
        {
            _balances = null;
            invoicesBindingSource.DataSource = balances != null ? balances.Invoices : typeof(UITransactionEntry);
            disbursementsBindingSource.DataSource = balances != null ? balances.Disbursements : typeof(UIDisbursementEntry);
            unappliedCreditsEdit.Value = balances?.UnappliedCredits ?? 0;
            trustBalanceEdit.Value = balances?.TrustBalance ?? 0;
            _balances = balances;
        }

        /// <summary>Saves the queued matters' balances not yet processed in the journal, as at the balance date.</summary>
        public void Process(long journalId, DateTime balanceDate)
        {
            _presenter.Process(journalId, balanceDate);
        }

        private Button AddButton(string text, BindingSource list)
        {
            var button = new Button { Text = text, Dock = DockStyle.Bottom };
            button.Click += (s, e) => list.AddNew();
            return button;
        }
    }
}
