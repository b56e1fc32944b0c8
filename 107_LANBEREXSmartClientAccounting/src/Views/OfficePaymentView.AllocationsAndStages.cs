/*
 * Handles the office payment view's allocation grid and the controls around it: disbursement and
 * entity pickers, the billing stage, category and tax-code editors, the division-to-journal link,
 * the reason popup and the attachment panel. Selector handlers write into the grid's focused row
 * or append to the shared allocations list. Grid events then decide which editor each cell gets
 * and whether editing is allowed. Deleting rows, adding rows, validating a cell and toggling tax
 * inclusion each call CalculateTaxAndBalance, which recomputes the out-of-balance figure from
 * allocations and the payment amount. Deleting rows also rebuilds the attachment list from the
 * disbursement targets that remain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// View for recording an office payment.
    /// </summary>
    public partial class OfficePaymentView : RecordPaymentView, IOfficePaymentView
    {
        #region -- Event Handling Methods --

        #region Disbursements, Matters, CostCentre

        #region disbursementSelector_ItemSelectionCommitted EventHandler
        /// <summary>
        /// disbursement Selected Event
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">EventArgs.</param>
        private void disbursementSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            // A disbursement whose DisbursementID already appears in any allocation is ignored, so
            // the same disbursement cannot be allocated twice and the focused row is left
            // unchanged.
            if (!allocations.Any(fa => fa.Inner.DisbursementID == ((FormattedDisbursement)e.SelectedItem).DisbursementID))
            {
                var selectedFormattedDisbursement = (FormattedDisbursement)e.SelectedItem;

                // Fills the focused row rather than adding one: the target, then its division,
                // then its cost centre, which the presenter resolves from the disbursement's
                // CostCentreID.
                allocationGridView.SetFocusedRowCellValue(colTarget, e.SelectedItem);
                allocationGridView.SetFocusedRowCellValue(colTargetDivisionID, selectedFormattedDisbursement.DivisionID);
                allocationGridView.SetFocusedRowCellValue(colTargetCostCentre, _presenter.GetCostCentreFromId(selectedFormattedDisbursement.CostCentreID));
            }
        }
        #endregion

        #region disbursementSelector_MultipleSelectionSelected EventHandler
        /// <summary>
        /// disbursement Selected Event
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">EventArgs.</param>
        private void disbursementSelector_MultipleSelectionsCommitted(object sender, SelectEventArgs e)
        {
            // Counts only selections that pass the duplicate filter, so the first new disbursement
            // replaces the focused row and later ones are appended. Example: picking A, B and C
            // where B is already allocated puts A in the focused row, appends C and skips B.
            int index = 0;
            e.SelectedItems
                .Select(da =>
                    {
                        // Need to create an allocation
                        var allocation = _presenter.CreateAllocation();
                        allocation.AllocationTargetType = AllocationTargetTypes.ExistingDisbursement;
                        allocation.Target = da;
                        return allocation;
                    })
                .Where(fd => allocations.Any(fa => fa.Inner.DisbursementID == fd.Inner.DisbursementID) == false)
                .ForEach(fd =>
                {
                    // For the first item, only its Target is copied into the focused row, together
                    // with its division and cost centre; the allocation object built for it is not
                    // added to the list.
                    if (index == 0)
                    {
                        allocationGridView.SetFocusedRowCellValue(colTarget, fd.Target);	// replace existing row with first selected disbursement
                        var selectedFormattedDisbursement = (FormattedDisbursement)fd.Target;
                        allocationGridView.SetFocusedRowCellValue(colTargetDivisionID, selectedFormattedDisbursement.DivisionID);
                        allocationGridView.SetFocusedRowCellValue(colTargetCostCentre, _presenter.GetCostCentreFromId(selectedFormattedDisbursement.CostCentreID));
                    }
                    else
                    {
                        allocations.Add(fd);											// add a row for each subsequent selected disbursement
                    }

                    index++;
                });
        }
        #endregion

        #region entitySelector_ItemSelectionCommitted EventHandler

        /// <summary>
        /// Passes the selection straight to OnEntitySelected.
        /// </summary>
        private void entitySelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            OnEntitySelected(e);
        }
        #endregion

        /// <summary>
        /// BillingStage on closeup
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Close up event</param>
        private void stageTreeLookUpEdit_CloseUp(object sender, CloseUpEventArgs e)
        {
            
        }

        /// <summary>
        /// BillingStage on changed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void stageTreeLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Copies the chosen stage onto the focused row's allocation. Because of the 'as'
            // casts, a cleared or non-stage value sets BillingStage to null.
            TreeListLookUpEdit lkStage = (TreeListLookUpEdit)sender;
            FormattedAllocationTarget target = allocationGridView.GetRow(allocationGridView.FocusedRowHandle) as FormattedAllocationTarget;
            UIMatterBillingStage stage = lkStage.EditValue as UIMatterBillingStage;

            target.BillingStage = stage;
        }
        /// <summary>
        /// Binds billing stage data
        /// </summary>
        private void billingStageLoad()
        {
            FormattedAllocationTarget target = allocationGridView.GetRow(allocationGridView.FocusedRowHandle) as FormattedAllocationTarget;
            // Stages are loaded only when the focused row has a matter and no data source is bound
            // yet. Once a list is bound, later rows reuse it, and rows without a matter trigger no
            // load.
            if (target.Inner.MatterID.HasValue && stageTreeLookUpEdit.DataSource == null)
            {
                ShowValidBillingStages(target.Inner.MatterID);
            }
        }
        /// <summary>
        /// Resets selected billing stage
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void stageTreeLookUpEdit_DoubleClick(object sender, EventArgs e)
        {
            FormattedAllocationTarget target = allocationGridView.GetRow(allocationGridView.FocusedRowHandle) as FormattedAllocationTarget;
            // The stage is kept on double-click only when the row is one of these three types and
            // the presenter reports the billing plan as mandatory. Example: an Account row is
            // always cleared, while a MatterCredits row with a mandatory plan keeps its stage.
            List<AllocationTargetTypes> allocationTypes = new List<AllocationTargetTypes>() { AllocationTargetTypes.MatterCredits, AllocationTargetTypes.ExistingDisbursement, AllocationTargetTypes.Link };
            if (!allocationTypes.Contains(target.AllocationTargetType) || !_presenter.BillingPlanIsMandatory(target))
            {
                target.BillingStage = null;
                ((TreeListLookUpEdit)sender).EditValue = null;
            }
        }

        /// <summary>
        /// AllocationCategory on changed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void disbursementCategoryRepositoryItemLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            var disbursementLookUpEdit = (LookUpEdit)sender;
            var target = allocationGridView.GetRow(allocationGridView.FocusedRowHandle) as FormattedAllocationTarget;

            // A cleared (null) value clears the category.
            var editValue = (long?)disbursementLookUpEdit.EditValue;
            target.DisbursementCategoryID = editValue;
        }
        /// <summary>
        /// Clears the billing stage from the delete button
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void stageTreeLookUpEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Delete the text from box and clear selection
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                // Pressing Delete while the popup is closed only opens it. Pressing it with the
                // popup open closes it, clears the value and validates, so EditValueChanged can
                // clear the row's stage.
                if (((TreeListLookUpEdit)sender).IsPopupOpen)
                {
                    ((TreeListLookUpEdit)sender).ClosePopup();
                    ((TreeListLookUpEdit)sender).EditValue = null;
                    ((TreeListLookUpEdit)sender).DoValidate();
                }
                else
                {
                    ((TreeListLookUpEdit)sender).ShowPopup();
                }
            }
        }
        #endregion

        #region Tax/Balance

        private void taxExclusiveCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // The handler can fire before allocations is assigned, in which case there is nothing
            // to update.
            if (allocations == null)
            {
                return;
            }

            foreach (var a in allocations)
            {
                // The flag is the inverse of the inclusive checkbox, so each row's TaxExclusive
                // and the balance calculation read the same checkbox.
                a.TaxExclusive = !taxInclusiveCheckEdit.Checked;
            }

            // Update balance
            CalculateTaxAndBalance();
        }

        /// <summary>
        /// Returns and displays the payment amount minus the allocated total, with both rounded to
        /// 2 places. Tax is added to each row's amount only when the inclusive box is unchecked,
        /// and null amounts or taxes count as 0. Example: amount 100 with rows 50 (tax 5) and 30
        /// gives 15 when tax is exclusive and 20 when it is inclusive.
        /// </summary>
        private decimal CalculateTaxAndBalance()
        {
            var taxExclusive = !taxInclusiveCheckEdit.Checked;
            // Stays at -1 when the amount text cannot be parsed, so the box then shows -1 as
            // currency.
            var outOfBalance = -1m; // dummy default
            var allocatedTotal = allocations.Sum(ds => (ds.EditAmount ?? 0) + (taxExclusive ? (ds.Tax ?? 0) : 0));
            decimal amount;
            // The null format provider means the current culture's currency symbol and separators
            // are accepted.
            if (decimal.TryParse(amountTextEdit.Text, System.Globalization.NumberStyles.Currency, null, out amount))
            {
                outOfBalance = decimal.Round(amount, 2) - decimal.Round(allocatedTotal, 2);
            }

            txtOutOfBalance.Text = outOfBalance.ToString("c2");
            return outOfBalance;
        }

        private void allocationGridControl_KeyDown(object sender, KeyEventArgs e)
        {
            // After the rows are removed, the balance is recalculated inside DeleteSelectedRows,
            // and then the attachment list is rebuilt from the remaining allocations.
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedRows();
                UpdateTargetAttachments();
            }
        }

        private void DeleteSelectedRows()
        {
            allocationGridView.DeleteSelectedRows();
            CalculateTaxAndBalance();
        }

        private void allocationBindingSource_AddingNew(object sender, AddingNewEventArgs e)
        {
            // The current out-of-balance is used to prefill the new row.
            var newAmount = CalculateTaxAndBalance();
            
            // need to create an allocation
            var allocation = _presenter.CreateAllocation();
            // A new row takes up whatever remains unallocated. Example: amount 100 with 85
            // allocated gives 15, while an over-allocation gives -10, which is floored to 0.
            allocation.EditAmount = newAmount > 0 ? newAmount : 0;
            // The reason text is copied into the new allocation's description.
            allocation.Description = reasonPopupContainerEdit.Text;
            e.NewObject = allocation;

            // Refreshes the balance display again once the new object has been handed to the
            // binding source.
            CalculateTaxAndBalance();
        }

        private void allocationGridView_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column == colTarget)
            {
                var allocationType = allocationGridView.GetRowCellValue(e.RowHandle, colAllocationType);
                // A row without an allocation type keeps the default editor for the target column.
                if (allocationType == null)
                {
                    return;
                }

                // Each target type gets its own button editor. Types not listed here, such as
                // Link, keep the column's default editor.
                switch ((AllocationTargetTypes)allocationType)
                {
                    case AllocationTargetTypes.Associate:
                    case AllocationTargetTypes.MatterCredits:
                        e.RepositoryItem = colMatterButtonEdit;
                        break;
                    case AllocationTargetTypes.Account:
                        e.RepositoryItem = colAccountButtonEdit;
                        break;
                    case AllocationTargetTypes.DisbursementSet:
                        e.RepositoryItem = colPurchaseButtonEdit;
                        break;
                    case AllocationTargetTypes.ExistingDisbursement:
                        e.RepositoryItem = colDisbursementButtonEdit;
                        break;
                    case AllocationTargetTypes.Supplier:
                        e.RepositoryItem = colSupplierButtonEdit;
                        break;
                }
            }

            if (e.Column == colBillingStage)
            {
                // Binds the stage list for the focused row's matter before handing the tree lookup
                // to the cell.
                billingStageLoad();
                e.RepositoryItem = stageTreeLookUpEdit;
            }
        }

        private void allocationGridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            // Only the tax code column is checked here, and the check resets any earlier error
            // first.
            if (allocationGridView.FocusedColumn == colTaxCode)
            {
                e.Valid = true;
                e.ErrorText = null;
                var allocationTarget = allocationGridView.GetRow(allocationGridView.FocusedRowHandle) as FormattedAllocationTarget;
                switch (allocationTarget.AllocationTargetType)
                {
                    // Associate and DisbursementSet rows accept only tax code 1. Every other type
                    // accepts any code.
                    case AllocationTargetTypes.Associate:
                    case AllocationTargetTypes.DisbursementSet:
                        if ((long)e.Value != 1) // "Not Reportable"
                        {
                            e.Valid = false;
                            e.ErrorText = "Tax is not relevant for payment allocated to a client's credit ledger. Select 'Not Reportable'";
                        }
                        break;
                }
            }

            // Runs for every column's validation, so editing an amount or tax updates the balance
            // right away.
            CalculateTaxAndBalance();
        }

        private void allocationGridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The allocation type is read as a nullable value, so a row with no type yields null
            // and is caught by the checks below.
            var row = allocationGridView.GetRowCellValue(allocationGridView.FocusedRowHandle, colAllocationType) as AllocationTargetTypes?;
            if (allocationGridView.FocusedColumn == colTarget)
            {
                // Without a type, the target, amount and cost-centre cells are locked.
                if (!row.HasValue)
                {
                    e.Cancel = true;
                    return;
                }
                e.Cancel = row == AllocationTargetTypes.Link; // Do NOT allow editng if there's a link
            }
            else if (allocationGridView.FocusedColumn == colAmountApplied)
            {
                var disbursement = allocationGridView.GetRowCellValue(allocationGridView.FocusedRowHandle, colTarget) as FormattedDisbursement;
                if (!row.HasValue)
                {
                    e.Cancel = true;
                    return;
                }
                // The amount is locked only when the target is a disbursement whose type is
                // Disbursement. Other targets, and rows with no target, stay editable.
                e.Cancel = disbursement != null && disbursement.DisbursementType == (short)DisbursementType.Disbursement; // Do NOT allow editng for this disbursement type
            }
            else if (allocationGridView.FocusedColumn == colTargetCostCentre)
            {
                if (!row.HasValue)
                {
                    e.Cancel = true;
                    return;
                }
                // Only Account rows may have their cost centre edited.
                e.Cancel = !(row == AllocationTargetTypes.Account);
            }
            else if (allocationGridView.FocusedColumn == colTargetDivisionID)
            {
                // The division is locked for these six types. Account rows and rows with no type
                // yet stay editable, because a null type matches none of the comparisons.
                if (
                    row == AllocationTargetTypes.ExistingDisbursement ||
                    row == AllocationTargetTypes.Link ||
                    row == AllocationTargetTypes.MatterCredits ||
                    row == AllocationTargetTypes.Associate ||
                    row == AllocationTargetTypes.DisbursementSet ||
                    row == AllocationTargetTypes.Supplier)
                {
                    e.Cancel = true;
                }
            }
        }

        #endregion

        #region DivisionChanged

        private void divisionLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            var selected = (FormattedAccountingDivision)divisionLookUpEdit.EditValue;
            // Nothing happens until journals are loaded and a division is selected.
            if (_journals == null || selected == null)
            {
                return;
            }

            var jrnl = _journals.Where(jn => jn.JournalID == selected.OfficeJournalID).FirstOrDefault();
            // Uses the division's office journal when it exists. Otherwise the descending sort
            // puts journals with IsDefault true first, so the first default journal is picked.
            // With an empty journal list, the value becomes null.
            journalComboBox.EditValue = jrnl ?? _journals.OrderByDescending(jn => jn.IsDefault).FirstOrDefault();
        }

        #endregion

        #region EntityText event

        private void entityTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // destroy the link if the entity text is being edited
            if (journalEntry != null && journalEntry.Transaction != null)
            {
                // Any key pressed in the entity text clears the transaction's OtherEntityID, so
                // the typed text no longer refers to the selected entity.
                journalEntry.Transaction.OtherEntityID = null;
            }
        }

        #endregion

        #region Reason

        private void reasonPopupContainerEdit_Popup(object sender, EventArgs e)
        {
            // Pick the best match
            var match = reasons.FirstOrDefault(at => reasonPopupContainerEdit.Text.StartsWith(at.Description, StringComparison.CurrentCultureIgnoreCase));
            reasonListBox.SelectedValue = match;
        }

        private void ReasonPopupContainerEdit_Validated(object sender, EventArgs e)
        {
            // On validation, the edited text is passed to the presenter as a candidate
            // description.
            _presenter.TryUpdateEmptyDescription((sender as PopupContainerEdit).Text);
        }

        private void reasonListBox_Click(object sender, EventArgs e)
        {
            var selected = (UIAutoText)reasonListBox.SelectedValue;
            if (selected == null)
            {
                return;
            }
            // The chosen reason's short description replaces the text. A click with nothing
            // selected changes nothing.
            reasonPopupContainerEdit.Text = selected.Description;
            reasonPopupContainerEdit.ClosePopup();
        }

        private void reasonListBox_MouseMove(object sender, MouseEventArgs e)
        {
            var selected = (UIAutoText)((ListBoxControl)sender).SelectedItem;
            // Shows the long description of the selected item, not the item under the pointer, and
            // shows an empty label when nothing is selected.
            reasonLabel.Text = selected?.LongDescription ?? string.Empty;
        }
        #endregion
        #endregion

        #region -- Methods --
        private void UpdateTargetAttachments()
        {
            // Builds a single semicolon-separated string of storage IDs from disbursement targets,
            // then from disbursement-set targets.
            var targetAttachments = string.Empty;

            // get all Disbursement documents
            if (allocations.Where(a => a.Target as FormattedDisbursement != null).Any())
            {
                allocations
                    .Where(a => a.Target as FormattedDisbursement != null)
                    .ToList()
                    .ForEach(a =>
                    {
                        var disbursement = a.Target as FormattedDisbursement;
                        if (disbursement != null && !string.IsNullOrEmpty(disbursement.Inner.StorageID))
                        {
                            // The first non-empty StorageID is kept whole.
                            if (targetAttachments == string.Empty)
                            {
                                targetAttachments = disbursement.Inner.StorageID;
                            }
                            else
                            {
                                // Each later StorageID contributes only the part after its last
                                // '/', split on ';'. Example: "docs/1" followed by "docs/2;3"
                                // gives "docs/1;2;3".
                                foreach (var attachment in disbursement.Inner.StorageID.Substring(disbursement.Inner.StorageID.LastIndexOf('/') + 1).Split(';').ToList())
                                {
                                    targetAttachments += ";" + attachment;
                                }
                            }
                        }
                    }
                );
            }
            if (allocations.Where(a => a.Target as FormattedDisbursementSet != null).Any())
            {
                allocations
                    .Where(a => a.Target as FormattedDisbursementSet != null)
                    .ToList()
                    .ForEach(a =>
                    {
                        var disbursement = a.Target as FormattedDisbursementSet;
                        if (disbursement != null && !string.IsNullOrEmpty(disbursement.Inner.StorageID))
                        {
                            if (targetAttachments == string.Empty)
                            {
                                targetAttachments = disbursement.Inner.StorageID;
                            }
                            else
                            {
                                foreach (var attachment in disbursement.Inner.StorageID.Substring(disbursement.Inner.StorageID.LastIndexOf('/') + 1).Split(';').ToList())
                                {
                                    targetAttachments += ";" + attachment;
                                }
                            }
                        }
                    }
                );
            }

            // When no target has a StorageID, the empty string makes SetAttachments return, and
            // the attachment view keeps what it already shows.
            SetAttachments(targetAttachments);
        }

        public void SetAttachments(string storageID)
        {
            // Empty or whitespace IDs are ignored, so loading happens only for real storage IDs.
            if (string.IsNullOrWhiteSpace(storageID))
            {
                return;
            }
            attachmentDetailsView.LoadAttachments(storageID);
        }

        #endregion

        private void calculatePrepaymentButton_Click(object sender, EventArgs e)
        {
            // Passes the button click straight to CalculatePrepayment.
            CalculatePrepayment();
        }
    }
}
