/*
 * Drives the invoice-adjustment page of a wizard. It lists the run's matters, shows the selected
 * matter's prepared invoice and lets the user edit, add, defer, reorder and bulk-adjust its items.
 * The view handles controls and grid events and hands each action to its presenter. The presenter
 * reports back through UpdateLookUp, UpdateInvoice, UpdateMatterSummary and UpdateInvoiceItems,
 * and each of these first checks that its data belongs to the matter still selected. The selected
 * matter, its invoice, the bound item list and the original fee total are kept in fields that most
 * handlers read, so a handler depends on a matter having been chosen first.
 */
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using DevExpress.XtraGrid;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.EventBroker;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraEditors;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class AdjustInvoiceView :
        WizardPageView, IAdjustInvoiceView
    {
        #region Fields and page

        // The page's own members, written from the pieces that use them (this piece was not shipped).
        private AdjustInvoiceViewPresenter _presenter;
        /// <summary>
        /// The matter whose invoice is on screen. Presenter callbacks compare against it to drop
        /// results for any other matter.
        /// </summary>
        private MatterInvoiceAggregate selectedMatterInvoice;
        /// <summary>
        /// The selected matter's prototype invoice. Handlers that change status, tax display or
        /// billing entity write straight to it.
        /// </summary>
        private FormattedInvoice selectedInvoice;
        /// <summary>
        /// The list bound to the main grid. UpdateInvoiceItems replaces it, and the per-employee
        /// totals and reordering read whichever list was bound last.
        /// </summary>
        private System.Collections.Generic.IList<FormattedInvoiceItem> invoiceItems = new System.Collections.Generic.List<FormattedInvoiceItem>();
        private System.Collections.Generic.IList<UIAutoText> autoTexts = new System.Collections.Generic.List<UIAutoText>();
        private System.Collections.Generic.Dictionary<GridColumn, bool> columnSortOrderMap = new System.Collections.Generic.Dictionary<GridColumn, bool>();
        private DragDropData downHitInfo;
        /// <summary>
        /// Sum of OriginalLineTotal over fee items only. For example, fees of 100 and 50 plus a
        /// disbursement of 30 give 150. It seeds the to-amount editor and goes into every
        /// adjustment instruction.
        /// </summary>
        private decimal _originalTotal;
        private bool _adjustByEmployee;
        private string dictionaryCulture;

        /// <summary>
        /// Binds the auto-text list before anything fills it, so the list box shows whatever
        /// autoTexts holds. It defaults the first adjust-by choice and percentage mode.
        /// </summary>
        public AdjustInvoiceView()
        {
            InitializeComponent();
            autoTextListBox.DataSource = autoTexts;
            adjustByComboBoxEdit.SelectedIndex = 0;
            adjustMethodComboBoxEdit.SelectedIndex = (int)AdjustmentMethod.InPercentage;
        }

        /// <summary>
        /// The ObjectBuilder attribute makes the container inject a new presenter. The setter links
        /// the presenter back to this view, so presenter callbacks reach it.
        /// </summary>
        [Microsoft.Practices.ObjectBuilder.CreateNew]
        public AdjustInvoiceViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// The run's invoices are listed and prepared; the first is shown.
        /// </summary>
        protected override void OnActivate()
        {
            // The matter list is bound before the presenter prepares invoices. That way,
            // OnMatterChanged below finds the first matter as Current and loads it.
            matterBindingSource.DataSource = _presenter.TargetInvoices;
            _presenter.PrepareInvoices();
            OnMatterChanged();
        }

        protected override void OnCommit()
        {
            _presenter.Commit();
        }

        /// <summary>
        /// The chosen matter's invoice is prepared ahead of the others and its summary fetched.
        /// </summary>
        private void OnMatterChanged()
        {
            var current = matterBindingSource.Current as MatterInvoiceAggregate;
            // Returns when nothing is current, or when the same matter is picked again, so
            // re-selecting a row does not reload its invoice and summary.
            if (current == null || current == selectedMatterInvoice)
            {
                return;
            }
            // Set before the loads so that UpdateInvoice and UpdateMatterSummary accept results
            // for this matter and reject any that arrive for a matter left earlier.
            selectedMatterInvoice = current;
            _presenter.LoadInvoice(current);
            _presenter.LoadMatterSummary(current);
        }

        /// <summary>
        /// Of the lookups handed in, only the invoice templates are used by this view.
        /// </summary>
        public void UpdateLookUp(System.Collections.Generic.IList<InvoiceItemTypeInfo> invoiceItemTypes, System.Collections.Generic.IList<InvoiceStatusTypeInfo> invoiceStatusTypes, System.Collections.Generic.IList<TaxCodeDefinition> taxCodes, System.Collections.Generic.IList<ReportVariationInfo> invoiceTemplates, System.Collections.Generic.IList<UIDebtorPlan> debtorPlans)
        {
            templateLookUpEdit.Properties.DataSource = invoiceTemplates;
        }

        /// <summary>
        /// Shows a prepared invoice when it is the chosen matter's; the others wait until chosen.
        /// </summary>
        public void UpdateInvoice(MatterInvoiceAggregate matterInvoice)
        {
            // Drops invoices for a matter that is no longer selected, and matters whose prototype
            // invoice is not ready yet.
            if (matterInvoice != selectedMatterInvoice || matterInvoice.PrototypeInvoice == null)
            {
                return;
            }
            selectedInvoice = matterInvoice.PrototypeInvoice;
            invoiceBindingSource.DataSource = selectedInvoice;
            invoiceNumberTextEdit.EditValue = selectedInvoice.InvoiceNumber;
            invoiceDateEdit.EditValue = selectedInvoice.InvoiceDate;
            dueDateEdit.EditValue = selectedInvoice.DueDate;
            // The template lookup works with string values. templateApplyButton_Click parses the
            // value back into a Guid.
            templateLookUpEdit.EditValue = matterInvoice.InvoiceTemplateID.ToString();
            UpdateInvoiceItems(selectedInvoice.RootInvoiceItems);
            // Computed after the items are bound, from the root items of the invoice itself. Only
            // Fee items count.
            _originalTotal = selectedInvoice.RootInvoiceItems.Where(item => item.ItemType == (short)InvoiceItemType.Fee).Sum(item => item.OriginalLineTotal);
            // Every fee earner on the bill, after "All" (-1), as the adjustment by employee offers them.
            adjustEmployeeLookUpEdit.Properties.DataSource = new[] { new NameValuePair { Name = "All", Value = -1L } }
                .Concat(invoiceItems.Where(item => item.Biller != null).Select(item => item.Biller).GroupBy(b => b.EmployeeID)
                    .Select(g => new NameValuePair { Name = g.First().FullName, Value = g.Key })).ToList();
        }

        /// <summary>
        /// Shows the cleared trust balance as the available amount, but only for the selected
        /// matter and only when a summary exists. Otherwise the previous value stays.
        /// </summary>
        public void UpdateMatterSummary(MatterInvoiceAggregate matterInvoice)
        {
            if (matterInvoice == selectedMatterInvoice && matterInvoice.MatterAccountSummary != null)
            {
                availableAmountTextEdit.EditValue = matterInvoice.MatterAccountSummary.ClearedTrustBalance;
            }
        }

        /// <summary>
        /// Replacing the field as well as the data source keeps the employee totals and the
        /// reordering working on the rows the grid shows.
        /// </summary>
        public void UpdateInvoiceItems(System.Collections.Generic.IList<FormattedInvoiceItem> invoiceItems)
        {
            this.invoiceItems = invoiceItems;
            invoiceItemBindingSource.DataSource = invoiceItems;
            mainInvoiceItemGridView.RefreshData();
        }

        #endregion

        #region Events

        /// <summary>
        /// Decides per cell whether an item can be edited. Biller, units and unit price are
        /// editable only on fee or cap-hourly fee lines that have no work item entry and no child
        /// items. Units and price are also locked on the office surcharge line. Tax needs only the
        /// type and no children. Line total and adjusted values are locked on disbursements,
        /// service provider items and the office surcharge.
        /// </summary>
        private void mainInvoiceItemGridView_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            FormattedInvoiceItem item = (FormattedInvoiceItem)mainInvoiceItemGridView.GetRow(e.RowHandle);
            if (e.Column == colBiller)
            {
                if ((item.ItemType == (short)InvoiceItemType.Fee ||
                    item.ItemType == (short)InvoiceItemType.CapHourlyFeeItem) &&
                    !item.WorkItemEntryID.HasValue && item.InvoiceItems.Count == 0)
                {
                    // Swaps in the employee picker instead of unlocking the default editor, so the
                    // biller is chosen from employees rather than typed.
                    e.RepositoryItem = employeeButtonEdit;
                }
                else
                {
                    e.RepositoryItem.ReadOnly = true;
                }
            }
            else if(e.Column == colUnitPrice || e.Column == colUnits)
            {
                if ((item.ItemType == (short)InvoiceItemType.Fee ||
                    item.ItemType == (short)InvoiceItemType.CapHourlyFeeItem) &&
                    !item.WorkItemEntryID.HasValue && item.InvoiceItems.Count == 0 &&
                    item.Summary != "OfficeSurcharge")
                {
                    e.RepositoryItem.ReadOnly = false;
                }
                else
                {
                    e.RepositoryItem.ReadOnly = true;
                }
            }
            else if (e.Column == colTax)
            {
                if ((item.ItemType == (short)InvoiceItemType.Fee ||
                    item.ItemType == (short)InvoiceItemType.CapHourlyFeeItem) &&
                    item.InvoiceItems.Count == 0)
                {
                    e.RepositoryItem.ReadOnly = false;
                }
                else
                {
                    e.RepositoryItem.ReadOnly = true;
                }
            }
            else if(e.Column == colLineTotal || e.Column == colAdjustedUnits ||
                e.Column == colAdjustedUnitPrice)
            {
                e.RepositoryItem.ReadOnly = item.ItemType == (short)InvoiceItemType.Disbursement ||
                    item.ItemType == (short)InvoiceItemType.ServiceProviderItem ||
                    item.Summary == "OfficeSurcharge";
            }
        }

        /// <summary>
        /// The title column always uses the memo button editor, for display as well as editing.
        /// </summary>
        private void mainInvoiceItemGridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column == colMainTitle)
            {
                e.RepositoryItem = memoButtonEdit;
            }
        }

        private void MainInvoiceItemGridView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Only line-total edits trigger the checks. Group discounts are re-checked first for
            // the selected rows and then for the whole invoice.
            if (e.Column == colLineTotal)
            {
                _presenter.CheckForGroupDiscountItem(mainInvoiceItemGridView.GetSelectedRows()
                    .Select(a => (FormattedInvoiceItem)mainInvoiceItemGridView.GetRow(a)).ToList());
                _presenter.CheckForGroupDiscount((FormattedInvoice)invoiceBindingSource.Current);
            }
        }

        private void addDiscountBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FormattedInvoice invoice = (FormattedInvoice)invoiceBindingSource.Current;
            if (invoice == null)
            {
                return;
            }

            // The presenter creates the item and adds it to the invoice. AddInvoiceItem then finds
            // it among the bound rows.
            FormattedInvoiceItem extraItem = _presenter.AddAdditionalDiscountItem(invoice);
    
            AddInvoiceItem(extraItem);
        }

        private void addChargeBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FormattedInvoice invoice = (FormattedInvoice)invoiceBindingSource.Current;
            if (invoice == null)
            {
                return;
            }

            FormattedInvoiceItem extraItem = _presenter.AddAdditionalChargeItem(invoice);
            AddInvoiceItem(extraItem);
        }

        private void addProfessionalFees_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FormattedInvoice invoice = (FormattedInvoice)invoiceBindingSource.Current;
            if (invoice == null)
            {
                return;
            }


            FormattedInvoiceItem extraItem = _presenter.AddAdditionalProfessionalFee(invoice);
            AddInvoiceItem(extraItem);
        }

        private void addCostRecovery_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FormattedInvoice invoice = (FormattedInvoice)invoiceBindingSource.Current;
            if (invoice == null)
            {
                return;
            }

            FormattedInvoiceItem extraItem = _presenter.AddAdditionalCostRecovery(invoice);
            AddInvoiceItem(extraItem);
        }

        private void addOfficeSurcharge_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FormattedInvoice invoice = (FormattedInvoice)invoiceBindingSource.Current;
            if (invoice == null)
            {
                return;
            }

            // actionState 1 means there is no professional fee to base a surcharge on, and 2 means
            // a surcharge already exists. Any other value means extraItem was added.
            FormattedInvoiceItem extraItem = _presenter.AddOfficeSurcharge(invoice, out int actionState);

            if (actionState == 1)
            {
                MessageBox.Show("There is no professional fee in the item list.", "Adjust Invoice", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else if (actionState == 2)
            {
                // Answering No leaves the existing surcharge unchanged and skips the EndUpdate
                // call at the end.
                if (MessageBox.Show("There is an office surcharge already in the professional fees. Do you want to update it?", "Adjust Invoice", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    extraItem = _presenter.UpdateOfficeSurcharge(invoice);
                    AddInvoiceItem(extraItem);
                }
                else
                {
                    return;
                }
            }
            else
            {
                AddInvoiceItem(extraItem);
            }

            selectedInvoice.EndUpdate();
        }

        /// <summary>
        /// Finds the new item by its position in the binding source, then focuses and selects only
        /// that row, scrolls it into view and opens its editor so the user can type at once. It
        /// ends the invoice's update last.
        /// </summary>
        private void AddInvoiceItem(FormattedInvoiceItem extraItem)
        {
            FormattedInvoice invoice = (FormattedInvoice)invoiceBindingSource.Current;
            if (invoice == null)
            {
                return;
            }

            mainInvoiceItemGridView.FocusedRowHandle = mainInvoiceItemGridView.GetRowHandle(invoiceItemBindingSource.IndexOf(extraItem));
            mainInvoiceItemGridView.ClearSelection();
            mainInvoiceItemGridView.SelectRow(mainInvoiceItemGridView.FocusedRowHandle);

            mainInvoiceItemGridView.RefreshData();
            mainInvoiceItemGridView.MakeRowVisible(mainInvoiceItemGridView.FocusedRowHandle, true);
            mainInvoiceItemGridView.ShowEditor();
            invoice.EndUpdate();
        }

        /// <summary>
        /// Fills the to-amount editor with the current LineTotal of fee items for the chosen
        /// biller, or of all fee items for "All" (-1). With fees of 100 by employee 7 and 50 by
        /// employee 8, choosing 7 gives 100 and "All" gives 150.
        /// </summary>
        private void adjustEmployeeLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            NameValuePair assignee = (NameValuePair)adjustEmployeeLookUpEdit.EditValue;
            if (assignee == null)
            {
                return;
            }

            long employeeId = Convert.ToInt64(assignee.Value);

            var total = invoiceItems
                .Where(item => item.ItemType == (short)InvoiceItemType.Fee && (employeeId == -1 || item.Biller != null && item.Biller.EmployeeID == employeeId))
                .Sum(ii => ii.LineTotal);
            adjustToAmountTextEdit.EditValue = total;
        }

        /// <summary>
        /// Only one of the two inputs is visible and enabled at a time. Percentage mode resets the
        /// ratio to 1, shown as 100%. Amount mode prefills the original fee total, formatted as
        /// currency.
        /// </summary>
        private void adjustMethodComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (adjustMethodComboBoxEdit.SelectedIndex == (int)AdjustmentMethod.InPercentage)
            {
                adjustPercentageSpinEdit.Enabled = true;
                adjustToAmountTextEdit.Enabled = false;

                adjustPercentageSpinEdit.Visible = true;
                adjustToAmountTextEdit.Visible = false;
                adjustToAmountTextEdit.SendToBack();

                totalIncludedLabel.Text = "Total Fee Percentage Included:";
                totalIncludedTextEdit.EditValue = string.Format("{0:p}", 1);
                adjustPercentageSpinEdit.EditValue = 1;
            }
            else
            {
                adjustPercentageSpinEdit.Enabled = false;
                adjustToAmountTextEdit.Enabled = true;

                adjustPercentageSpinEdit.Visible = false;
                adjustToAmountTextEdit.Visible = true;
                adjustToAmountTextEdit.EditValue = _originalTotal;
                adjustPercentageSpinEdit.SendToBack();

                totalIncludedLabel.Text = "Total Fee Amount Included:";
                totalIncludedTextEdit.EditValue = string.Format("{0:c2}", _originalTotal);
            }
        }

        /// <summary>
        /// Builds one adjustment instruction from the controls and applies it to the selected
        /// invoice. "All" becomes a null EmployeeID.
        /// </summary>
        private void adjustActionButton_Click(object sender, EventArgs e)
        {
            NameValuePair employee = (NameValuePair)adjustEmployeeLookUpEdit.EditValue;
               
            if(employee == null)
            {
                return;
            }
            long employeeId = Convert.ToInt64(employee.Value);


            // Unbilled fees are added before adjusting whenever the adjustment is not by employee,
            // so they share in the adjustment.
            if(!_adjustByEmployee)
            {
                MatterInvoiceAggregate selectedMatterInvoice = (MatterInvoiceAggregate)matterBindingSource.Current;
                _presenter.AddUnbilledFees(selectedMatterInvoice);
            }

            AdjustmentInstruction instruction = new AdjustmentInstruction()
            {
                EmployeeID = employeeId != -1 ? employeeId : null,
                AdjustByEmployee = _adjustByEmployee,
                OriginalTotal = _originalTotal
            };

            if (adjustMethodComboBoxEdit.SelectedIndex == (int)AdjustmentMethod.InPercentage)
            {
                instruction.AdjustByRatio = Convert.ToDecimal(adjustPercentageSpinEdit.EditValue);
            }
            else if(adjustMethodComboBoxEdit.SelectedIndex == (int)AdjustmentMethod.ToAmount)
            {
                // Parsed as currency under the current culture, so "$1,200.00" becomes 1200 with a
                // US culture. If parsing fails, AdjustToAmount is left unset.
                if (decimal.TryParse(adjustToAmountTextEdit.Text, NumberStyles.Currency, null, out decimal amount))
                {
                    instruction.AdjustToAmount = amount;
                }
            }

            if(allFeeTaxFreeCheckEdit.Checked)
            {
                // Falls back to tax code 1 when the configuration has no default tax-free code.
                instruction.AdjustToTaxCode = _presenter.AccountingConfig.DefaultTaxFreeCodeID ?? 1;
            }
            // Group discounts are re-checked before the total is adjusted, so the adjustment sees
            // the current discount lines.
            _presenter.CheckForGroupDiscount((FormattedInvoice)invoiceBindingSource.Current);
            decimal totalWithoutTax = _presenter.AdjustTotal(selectedInvoice, instruction);

            // The presenter's result is shown as a percentage or as currency, matching the chosen
            // method.
            if (adjustMethodComboBoxEdit.SelectedIndex == (int)AdjustmentMethod.InPercentage)
            {
                totalIncludedTextEdit.EditValue = string.Format("{0:p}", totalWithoutTax);
            }
            else if (adjustMethodComboBoxEdit.SelectedIndex == (int)AdjustmentMethod.ToAmount)
            {
                totalIncludedTextEdit.EditValue = string.Format("{0:c2}", totalWithoutTax);
            }
            mainInvoiceItemGridView.RefreshData();
        }

        /// <summary>
        /// Blocks moving to another matter row while any child control fails validation, which
        /// keeps the user on an invalid invoice.
        /// </summary>
        private void mattersAdvBandedGridView_BeforeLeaveRow(object sender, DevExpress.XtraGrid.Views.Base.RowAllowEventArgs e)
        {
            e.Allow = ValidateChildren();
        }

        private void invoiceItemBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Selects exactly the given items in the main grid, focusing each in turn, and then runs
        /// the same path as a manual selection.
        /// </summary>
        public void BillItemsLater(FormattedInvoiceItem[] formattedInvoiceItems)
        {
            mainInvoiceItemGridView.ClearSelection();
            foreach (FormattedInvoiceItem mii in formattedInvoiceItems)
            {
                mainInvoiceItemGridView.FocusedRowHandle = mainInvoiceItemGridView.GetRowHandle(invoiceItemBindingSource.IndexOf(mii));
                mainInvoiceItemGridView.SelectRow(mainInvoiceItemGridView.FocusedRowHandle);
            }
            BillSelectedItemsLater();
        }

        private void BillSelectedItemsLater()
        {
            // Group discount items are checked while the selected rows still exist, before any row
            // is deleted.
            _presenter.CheckForGroupDiscountItem(mainInvoiceItemGridView.GetSelectedRows()
                 .Select(handle => (FormattedInvoiceItem)mainInvoiceItemGridView.GetRow(handle)).ToList());
            try
            {
                // The grid update is ended in finally, so returning early on a null invoice still
                // re-enables the grid.
                mainInvoiceItemGridView.BeginDataUpdate();


                FormattedInvoice invoice = (FormattedInvoice)invoiceBindingSource.Current;
                if (invoice == null)
                {
                    return;
                }

                // A selection in the child grid takes priority. Main-grid rows are deferred only
                // when no child rows are selected, and only that path re-checks the invoice-level
                // group discount.
                if (childInvoiceItemGridView.SelectedRowsCount > 0)
                {
                    _presenter.BillItemsLater(invoice,
                        childInvoiceItemGridView.GetSelectedRows()
                            .Select(handle => (FormattedInvoiceItem)childInvoiceItemGridView.GetRow(handle))
                            .ToArray());
                    childInvoiceItemGridView.DeleteSelectedRows();
                }
                else if (mainInvoiceItemGridView.SelectedRowsCount > 0)
                {
                    _presenter.BillItemsLater(invoice,
                        mainInvoiceItemGridView.GetSelectedRows()
                            .Select(handle => (FormattedInvoiceItem)mainInvoiceItemGridView.GetRow(handle))
                            .ToArray());
                    mainInvoiceItemGridView.DeleteSelectedRows();
                    _presenter.CheckForGroupDiscount(invoice);
                }

                // Recomputed because deferred fee items no longer count toward the original total
                // used by later adjustments.
                _originalTotal = selectedInvoice.RootInvoiceItems
                .Where(item => item.ItemType == (short)InvoiceItemType.Fee).Sum(item => item.OriginalLineTotal);
            }
            finally
            {
                mainInvoiceItemGridView.EndDataUpdate();
            }
        }

        private void autoGenInvoiceCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // An automatic number shows the finalized invoice's number if there is one, and is
            // blank otherwise. Unchecking makes the field editable again but keeps its value.
            if (autoGenInvoiceCheckEdit.Checked)
            {
                if (selectedMatterInvoice.FinalizedInvoice != null)
                {
                    invoiceNumberTextEdit.EditValue = selectedMatterInvoice.FinalizedInvoice.InvoiceNumber;
                }
                else
                {
                    invoiceNumberTextEdit.EditValue = null;
                }
                invoiceNumberTextEdit.Properties.ReadOnly = true;
            }
            else
            {
                invoiceNumberTextEdit.Properties.ReadOnly = false;
            }
        }

        private void finaliseCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox switches the selected invoice between Finalised and Draft.
            selectedInvoice.Status = finaliseCheckEdit.Checked ? (short)InvoiceStatusType.Finalised : (short)InvoiceStatusType.Draft;
        }

        /// <summary>
        /// After an auto text is picked, selects everything typed past the item's title. With title
        /// "Travel" and text "Travel time", selection starts at 6 with length 5.
        /// </summary>
        private void autoTextComboBox_Closed(object sender, ClosedEventArgs e)
        {
            TextEdit te = (TextEdit)mainInvoiceItemGridView.ActiveEditor;
            FormattedInvoiceItem item = (FormattedInvoiceItem)mainInvoiceItemGridView.GetRow(mainInvoiceItemGridView.FocusedRowHandle);

            if (item == null || te == null)
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(item.Title))
            {
                te.SelectionStart = item.Title.Length;
                te.SelectionLength = te.Text.Length - te.SelectionStart;
            }
        }

        /// <summary>
        /// Preselects the first auto text whose description begins the current title, comparing
        /// case-insensitively in the current culture. The value is null when none matches.
        /// </summary>
        private void autoTextPopupContainerEdit_Popup(object sender, EventArgs e)
        {
            string currentTitle = mainInvoiceItemGridView.GetFocusedValue() as string;
            if(string.IsNullOrWhiteSpace(currentTitle))
            {
                return;
            }

            UIAutoText matched =
                autoTexts.FirstOrDefault(tt=> currentTitle.StartsWith(tt.Description, StringComparison.CurrentCultureIgnoreCase));
            autoTextListBox.SelectedValue = matched;
        }

        /// <summary>
        /// Writes the chosen auto text's description into the active popup editor and closes it.
        /// This expects the grid's active editor to be a PopupBaseEdit.
        /// </summary>
        private void reasonListBox_Click(object sender, EventArgs e)
        {
            UIAutoText autoText = (UIAutoText)autoTextListBox.SelectedValue;
            if(autoText == null)
            {
                return;
            }

            PopupBaseEdit pbe = (PopupBaseEdit)mainInvoiceItemGridView.ActiveEditor;
            pbe.Text = autoText.Description;
            pbe.ClosePopup();
        }

        /// <summary>
        /// Shows the long description of the list's selected item rather than the one under the
        /// pointer. The label is empty when nothing is selected.
        /// </summary>
        private void reasonListBox_MouseMove(object sender, MouseEventArgs e)
        {
            UIAutoText autoText = (UIAutoText)((ListBoxControl)sender).SelectedItem;
            autoTextLabel.Text = autoText?.LongDescription ?? string.Empty;
        }

        private void billingEntitySelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            var entity = (FormattedEntity)e.SelectedItem;
            // The entity and its binding are set even when null. Name and address are copied only
            // for a real entity, and a missing billing address is stored as an empty string rather
            // than null.
            selectedInvoice.BillingEntity = entity;
            billingEntityBindingSource.DataSource = entity;
            if (entity != null)
            {
                selectedInvoice.BillingEntityName = entity.PreferredName;
                selectedInvoice.BillingEntityAddress = entity.BillingAddress ?? "";
            }
        }

        private void showIncTaxCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Set on both the formatted invoice and its inner invoice. Both grids are then
            // refreshed so their totals show with or without tax.
            selectedInvoice.IncludesTax = showIncTaxCheckEdit.Checked;
            selectedInvoice.Inner.IncludesTax = showIncTaxCheckEdit.Checked;
            mainInvoiceItemGridView.RefreshData();
            childInvoiceItemGridView.RefreshData();
        }

        private void templateLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
        }

        private void templateApplyButton_Click(object sender, EventArgs e)
        {
            // A non-empty value must be a Guid string, or the constructor throws. An empty value
            // clears the template to Guid.Empty.
            if (!string.IsNullOrEmpty((string)templateLookUpEdit.EditValue))
            {
                selectedMatterInvoice.InvoiceTemplateID = new Guid((string)templateLookUpEdit.EditValue);
            }
            else
            {
                selectedMatterInvoice.InvoiceTemplateID = Guid.Empty;
            }
            _presenter.ApplyTemplate(selectedMatterInvoice, selectedMatterInvoice.PrototypeInvoice, true);
        }

        private void moveUpButton_Click(object sender, EventArgs e)
        {
            FormattedInvoiceItem[] currentRows = mainInvoiceItemGridView.GetSelectedRows()
                .Select(handle => (FormattedInvoiceItem)mainInvoiceItemGridView.GetRow(handle)).ToArray();
            if (currentRows.Length == 0)
            {
                return;
            }

            // The target index is one before the first selected row in the bound list. If the
            // first selected row is at 3, the target is 2. If it is at 0, the target is -1.
            ReorderRows(invoiceItems.IndexOf(currentRows[0]) - 1 , currentRows);
        }
        #endregion
    }
}
