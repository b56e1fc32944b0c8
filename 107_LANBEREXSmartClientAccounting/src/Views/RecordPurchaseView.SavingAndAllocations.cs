/*
 * Handles the purchase-recording screen's user actions: editing allocation lines, keeping the
 * unallocated balance current, and saving the purchase directly or as a scheduled job. The
 * allocation grid edits the lines in _disbursementSet.Disbursements, and CalculateTaxAndBalance
 * compares their tax-inclusive total with the typed amount each time the amount, the tax mode or
 * the lines change. Both save handlers follow the same order: post the open cell editor, validate,
 * trim scheduleList with UpdatePrepaymentLines, commit attachments, commit through the presenter,
 * raise OnTransactionCommitted, then close. Choosing a division selects its office journal, and
 * the journal choice is passed to the account selector and the disbursement set. State shared
 * across handlers includes _disbursementSet, scheduleList, _scheduledJob, _creditNoteMode and
 * _accountSelector.
 */
using System;
using BaseView = LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using LANBEREX.SmartClient.Infrastructure.Interface;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Accounting.Views;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class RecordPurchaseView : BaseView, IRecordPurchaseView
    {
        /// <summary>
        /// Only the Plus button does anything. If the popup is open, it closes it, clears the value
        /// and calls DoValidate so the cleared stage is committed; otherwise it opens the popup.
        /// </summary>
        private void stageTreeLookUpEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if ((e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Plus))
            {
                if (((DevExpress.XtraEditors.TreeListLookUpEdit)(sender)).IsPopupOpen)
                {
                    ((DevExpress.XtraEditors.TreeListLookUpEdit)(sender)).ClosePopup();
                    ((DevExpress.XtraEditors.TreeListLookUpEdit)(sender)).EditValue = null;
                    ((DevExpress.XtraEditors.TreeListLookUpEdit)(sender)).DoValidate();
                }
                else
                {
                    ((DevExpress.XtraEditors.TreeListLookUpEdit)(sender)).ShowPopup();
                }
            }
        }

        /// <summary>
        /// Writes the chosen item into the Allocate To cell of the focused row, then reopens the
        /// editor so the user stays on that cell.
        /// </summary>
        private void AccountSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            allocationGridView.SetFocusedRowCellValue(colAllocateTo, e.SelectedItem);
            allocationGridView.ShowEditor();
        }

        private void SaveBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The cell being edited is posted first so that a value still in the editor is
            // included in validation and the commit. The save-and-new handler does the same.
            allocationGridView.PostEditor();

            // The && stops ValidateChildren from running once Validate fails; if either fails,
            // nothing is committed and the view stays open.
            if (Validate() && ValidateChildren())
            {
                // Runs before the commit so the scheduleList passed to the presenter already
                // follows the single-allocation rule.
                UpdatePrepaymentLines();

                // Both casts need the division and journal editors to hold a
                // FormattedAccountingDivision and a FormattedJournal, which the validation above
                // must guarantee.
                long divisionID = ((FormattedAccountingDivision)divisionLookUpEdit.EditValue).DivisionID;
                long journalID = ((FormattedJournal)officeJournalComboBox.EditValue).JournalID;

                // Attachments are committed against the supplier's entity ID before the
                // transaction, and the XML they return goes into the commit. This step needs
                // _disbursementSet.Supplier to be set.
                string attachmentDataXML = attachmentDetailsView.CommitAttachmentData("Entity", _disbursementSet.Supplier.EntityID);

                long transactionID = _presenter.Commit(divisionID, journalID, attachmentDataXML, scheduleList);

                //Notify whoever wanted to know whether the transaction record has been committed
                OnTransactionCommitted(new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<long>(transactionID));

                // Closing comes after the notification, so listeners get the transaction ID while
                // the view is still open.
                CloseView();
            }
        }

        /// <summary>
        /// Same sequence as the plain save, except that it calls CommitAndNew and then asks the
        /// action catalog for a fresh purchase view.
        /// </summary>
        private void SaveNewBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            allocationGridView.PostEditor();

            if (Validate() && ValidateChildren())
            {
                UpdatePrepaymentLines();

                long divisionID = ((FormattedAccountingDivision)divisionLookUpEdit.EditValue).DivisionID;
                long journalID = ((FormattedJournal)officeJournalComboBox.EditValue).JournalID;
                string attachmentDataXML = attachmentDetailsView.CommitAttachmentData("Entity", _disbursementSet.Supplier.EntityID);

                long transactionID = _presenter.CommitAndNew(divisionID, journalID, attachmentDataXML, scheduleList);

                //Notify whoever wanted to know whether the transaction record has been committed
                OnTransactionCommitted(new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<long>(transactionID));

                // The division and journal IDs were captured before closing, so the new view
                // opened below can start with the same selections.
                CloseView();

                //Attempt to open new view with same set Division and Journal options
                _presenter.ActionCatalog.Execute("O:Accounting.RecordPurchase", WorkItem.Parent, this,
                                                 new RecordPurchaseActionTarget { DivisionID = divisionID, JournalID = journalID });
            }
        }

        /// <summary>
        /// A prepayment schedule is kept only when the set has at most one line and no line targets
        /// anything but an office disbursement. For example, two lines, or one matter disbursement,
        /// set scheduleList to null, so the commit gets no schedule. A null or empty schedule
        /// returns at once without change.
        /// </summary>
        private void UpdatePrepaymentLines()
        {
            //Make sure we adopt single allocation
            if (scheduleList == null || !scheduleList.Any())
            {
                return;
            }


            if (_disbursementSet.Disbursements.Count > 1 || _disbursementSet.Disbursements.Any(a => a.AllocationTargetType != AllocationTargetTypes.OfficeDisbursement))
            {
                scheduleList = null;
                return;
            }

            // Reached only when the schedule survives the checks above.
            CalculatePrepayment();
        }


        private void AmountTextBox_EditValueChanged(object sender, EventArgs e)
        {
            CalculateTaxAndBalance();
        }

        /// <summary>
        /// When the amount editor is entered while empty or zero, it is prefilled with the
        /// unallocated balance. Example: an amount of 500 with lines totalling 350 fills in 150.
        /// Math.Max turns an over-allocated balance or the -1 parse sentinel into 0. The cast needs
        /// a non-null EditValue to be a decimal.
        /// </summary>
        private void ApplyAmountTextEdit_Enter(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.BaseEdit textEdit = (DevExpress.XtraEditors.BaseEdit)sender;
            if (textEdit.EditValue == null || decimal.Zero == (decimal)textEdit.EditValue)
            {
                textEdit.EditValue = Math.Max(0, CalculateTaxAndBalance());
            }
        }

        /// <summary>
        /// The presenter gets the new tax mode first, then the balance is worked out again.
        /// </summary>
        private void TaxExclusiveCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            _presenter.SetTaxInclusive(taxInclusiveCheckEdit.Checked);
            CalculateTaxAndBalance();
        }

        private void CloseBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _presenter.OnViewClose();
        }

        /// <summary>
        /// The Delete key goes through the same confirmation as the context-menu delete.
        /// </summary>
        private void AllocationGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedRows();
            }
        }

        /// <summary>
        /// Works only on the payments tab, and does nothing when no ledger entry row is focused.
        /// </summary>
        private void ViewTransactionBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (xtraTabControl.SelectedTabPage != paymentsXtraTabPage)
            {
                return;
            }

            FormattedLedgerEntry theEntry = ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle) as FormattedLedgerEntry;
            if (theEntry == null) { return; }

            _presenter.ViewTransaction(theEntry.Transaction.TransactionID); ;
        }


        /// <summary>
        /// If the binding source supplies no object, the presenter creates one. Either way, the
        /// line gets its defaults from CreateAllocation.
        /// </summary>
        private void DisbursementsBindingSource_AddingNew(object sender, AddingNewEventArgs e)
        {
            // set attributes for new allocation
            FormattedDisbursement newAlloc = (FormattedDisbursement)e.NewObject;
            if (newAlloc == null)
            {
                newAlloc = _presenter.CreateLineItem();
            }

            e.NewObject = CreateAllocation(newAlloc);
        }

        /// <summary>
        /// Sets the due date to the original date plus the supplier's credit-terms days; for
        /// example, 30 days gives a due date 30 days after the original date. The due date is left
        /// alone when the supplier or its terms are missing. This needs originalDateEdit to hold a
        /// DateTime.
        /// </summary>
        private void SetDueDateBasedOnSupplierCreditTerms(long supplierID)
        {
            var supplier = _presenter.AccountingService.GetSupplier(supplierID);
            var creditTermsDays = supplier?.Supplier?.CreditTermsDays;
            if (creditTermsDays != null)
                dueDateEdit.EditValue = ((DateTime)originalDateEdit.EditValue).AddDays((double)supplier.Supplier.CreditTermsDays);
        }

        /// <summary>
        /// Fills in defaults for a new line. With a context matter, the line becomes a matter
        /// disbursement for that matter. The tax code falls back from the supplier's code to the
        /// configured default, then to 1L. The amount is the current unallocated balance, floored
        /// at zero; for example, an amount of 1000 with 600 already allocated gives 400.
        /// </summary>
        private FormattedDisbursement CreateAllocation(FormattedDisbursement newAllocation)
        {
            if (_contextMatter != null)
            {
                newAllocation.AllocationTargetType = AllocationTargetTypes.MatterDisbursement;
                newAllocation.Matter = _contextMatter;
            }

            newAllocation.TaxCode = _supplierTaxCode ?? _presenter.AccountingConfig.DefaultTaxableCodeID ?? 1L;
            newAllocation.EditAmount = Math.Max(CalculateTaxAndBalance(), 0);
            return newAllocation;
        }

        /// <summary>
        /// Creates a new allocation and returns the newly allocated line item
        /// </summary>
        /// <returns>The configured line item</returns>
        public FormattedDisbursement NewAllocation()
        {
            // Unlike the AddingNew path, this does not go through CreateAllocation, so the new
            // line gets no matter, tax-code or amount defaults.
            FormattedDisbursement newAllocation = _presenter.CreateLineItem();
            _disbursementSet.Disbursements.Add(newAllocation);

            return newAllocation;
        }

        /// <summary>
        /// The supplier is looked up and applied before the amount, reference and dates are
        /// written. A null invoice date becomes the current time, and a null due date is stored as
        /// null.
        /// </summary>
        public void SetPurchaseProperties(long? supplierID, string supplierName, string supplierAddress, DateTime? dueDate,
                                          string invoiceNumber, string invoiceDescription, DateTime? invoiceDate, decimal totalAmount)
        {
            _disbursementSet.SupplierName = supplierName;
            _disbursementSet.SupplierAddress = supplierAddress;

            if (supplierID != null)
            {
                _selectedSupplier = _presenter.AccountingClientServices.GetSupplierByID((long)supplierID);
                SetSelectedSupplier(_selectedSupplier, false);
            }

            _disbursementSet.TotalAmount = totalAmount;
            _disbursementSet.SupplierRef = invoiceNumber;
            _disbursementSet.Comment = invoiceDescription;
            _disbursementSet.OriginalDate = invoiceDate ?? System.DateTime.Now;
            _disbursementSet.DueDate = dueDate;
        }

        /// <summary>
        /// Calculates the total tax amount (excl/incl) and displays 
        /// the amount that is unallocated
        /// </summary>
        private decimal CalculateTaxAndBalance()
        {
            _disbursementSet.EndUpdate();

            // The sentinel stays -1 whenever the amount text fails to parse.
            decimal outOfBalance = -1; // value to indicate total not able to be calculated
            decimal allocationTotal = _disbursementSet.Disbursements.Sum(ds => ds.TotalAmountIncTax);

            decimal totalAmount;

            // A null provider means the current culture; NumberStyles.Currency accepts its
            // currency symbol, group separators and parentheses for negatives. For example,
            // "$1,234.50" parses to 1234.50 under a dollar culture.
            if (decimal.TryParse(amountTextBox.Text, NumberStyles.Currency, null, out totalAmount))
            {

                // Both sides are rounded to two places before subtracting, so an allocation total
                // of 100.004 against an amount of 100.00 gives a balance of 0.00 rather than
                // 0.004. A positive result means part of the amount is still unallocated; a
                // negative one means the lines exceed the amount.
                outOfBalance = decimal.Round(totalAmount, 2) - decimal.Round(allocationTotal, 2);
            }


            // Formats as currency in the current culture with two decimals; for example, 150 shows
            // as "$150.00" under a dollar culture.
            txtOutOfBalance.Text = outOfBalance.ToString("c2");

            return outOfBalance;
        }

        /// <summary>
        /// Chooses each cell's editor and read-only state. Allocate To uses the button editor for
        /// the row's target type and becomes read-only on lines whose target is fixed. Billing
        /// status and billing tax code are editable only on matter disbursements. Tax code is
        /// always editable. Reference number follows the fixed-target rule. Billing stage always
        /// gets the stage tree editor, because it is a separate check.
        /// </summary>
        private void AllocationGridView_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            FormattedDisbursement theEntry = allocationGridView.GetRow(e.RowHandle) as FormattedDisbursement;

            if (e.Column == colAllocateTo)
            {
                AllocationTargetTypes? allocationType = allocationGridView.GetRowCellValue(e.RowHandle, colAllocationType) as AllocationTargetTypes?;

                RepositoryItemButtonEdit editButton;
                // A target type with no entry leaves the grid's default editor in place.
                AllocationTargetTypeForEditButton().TryGetValue(allocationType, out editButton);
                if (editButton != null)
                    e.RepositoryItem = editButton;

                // The repository item is shared by many cells, so its ReadOnly flag is set again
                // on every call for the row being edited.
                e.RepositoryItem.ReadOnly = theEntry != null && theEntry.IsTargetFixed;
            }
            else if (e.Column == colBillingStatus || e.Column == colBillingTaxCode)
            {
                AllocationTargetTypes? allocationType = allocationGridView.GetRowCellValue(e.RowHandle, colAllocationType) as AllocationTargetTypes?;
                e.RepositoryItem.ReadOnly = !(allocationType == AllocationTargetTypes.MatterDisbursement); // this handles case when not matter
            }
            else if (e.Column == colTaxCode)
            {
                e.RepositoryItem.ReadOnly = false;
            }
            else if ((e.Column == colReferenceNumber1))
            {
                e.RepositoryItem.ReadOnly = theEntry != null && theEntry.IsTargetFixed;
            }

            if (e.Column == colBillingStage)
            {
                e.RepositoryItem = stageTreeLookUpEdit;
            }
        }

        /// <summary>
        /// Builds a new map on each call. Prepayment lines share the matter editor with matter
        /// disbursements.
        /// </summary>
        private Dictionary<AllocationTargetTypes?, RepositoryItemButtonEdit> AllocationTargetTypeForEditButton()
        {
            return new Dictionary<AllocationTargetTypes?, RepositoryItemButtonEdit>
                       {
                           {AllocationTargetTypes.MatterDisbursement, matterButtonEdit}, 
                           {AllocationTargetTypes.Prepayment, matterButtonEdit},
                           {AllocationTargetTypes.OfficeDisbursement,accountsButtonEdit},
                           {AllocationTargetTypes.ExistingDisbursement,disbursementButtonEdit},
                       };
        }

        /// <summary>
        /// Unlike the toolbar action, this passes the whole ledger entry to the presenter rather
        /// than its transaction ID.
        /// </summary>
        private void LedgerGridView_DoubleClick(object sender, EventArgs e)
        {
            var ledgerEntry = (FormattedLedgerEntry)ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle);
            if (ledgerEntry != null)
            {
                _presenter.ViewTransaction(ledgerEntry);
            }
        }

        /// <summary>
        /// A right-click on a valid row first focuses that row, so later actions such as delete act
        /// on it. It then shows the custom popup at the cursor, and Allow = false suppresses the
        /// grid's own menu. Other menu types keep their default behaviour.
        /// </summary>
        private void AllocationGridView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            GridView targetGridView = sender as GridView;
            GridHitInfo gridHitInfo = targetGridView.CalcHitInfo(e.Point);

            if (e.MenuType == GridMenuType.Row && e.HitInfo.InRow && e.HitInfo.IsValid)
            {
                targetGridView.FocusedRowHandle = gridHitInfo.RowHandle;
                contextPopupMenu.ShowPopup(Cursor.Position);
                e.Allow = false;
            }
        }

        private void DeleteGridBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            DeleteSelectedRows();
        }


        /// <summary>
        /// Only a Yes answer deletes. The balance and the attachments are then brought up to date
        /// with the smaller line set.
        /// </summary>
        private void DeleteSelectedRows()
        {
            if (DialogResult.Yes == MessageBox.Show(@"Are you sure you want to delete the selected line item?", @"Delete Line Item", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1))
            {
                allocationGridView.DeleteSelectedRows();
                CalculateTaxAndBalance();
                UpdateAttachements();
            }
        }

        /// <summary>
        /// Picks the selected division's office journal from the division list. Nothing changes
        /// when the division is null, the set is missing or no match is found.
        /// </summary>
        private void DivisionLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            FormattedAccountingDivision selectedDivision = divisionLookUpEdit.EditValue as FormattedAccountingDivision;
            if (selectedDivision == null) return;

            // Example: a division whose office journal ID is 12 selects journal 12. If the journal
            // list has no journal 12, FirstOrDefault yields null and the journal editor is
            // cleared.
            long? officeJournalId = divisionBindingSource.Cast<FormattedAccountingDivision>().Where(ad => ad.DivisionID == selectedDivision.DivisionID).Select(ad => (long?)ad.OfficeJournalID).FirstOrDefault();

            if (_disbursementSet == null || officeJournalId == null)
                return;

            if (officeJournalId != null)
                officeJournalComboBox.EditValue = journalsBindingSource.Cast<FormattedJournal>().FirstOrDefault(jn => jn.JournalID == (long)officeJournalId);

        }

        /// <summary>
        /// Updates the assocaited accounts selector to nominate the context journal id
        /// So that the integrity of DisbursementsLedger <-> ClientLedger transdaction 
        /// set/series is constrained to a single journal id
        /// </summary>
        /// <param name="sender">UI source of event</param>
        /// <param name="e">Event Args</param>
        private void OfficeJournalComboBox_EditValueChanged(object sender, EventArgs e)
        {
            // A cleared journal is ignored, so the account selector and the set keep their
            // previous journal.
            FormattedJournal theJournal = officeJournalComboBox.EditValue as FormattedJournal;
            if (theJournal == null) return;

            // Update any associated account selector context journal id
            if (_accountSelector != null)
            {
                // The chained assignment gives the selector's source and context journal the same
                // ID.
                _accountSelector.SourceJournalId = _accountSelector.ContextJournalID = theJournal.JournalID;
            }

            if (_creditNoteMode)
            {
                // In credit-note mode, the presenter is asked to make sure a discount-taken line
                // exists for the newly chosen journal.
                _presenter.EnsureDiscountTakenLineItem(theJournal);
            }

            // Also update the disbursement set journal id
            if (_disbursementSet != null)
            {
                _disbursementSet.JournalID = theJournal.JournalID;
            }
        }

        /// <summary>
        /// Loads any accounting event passed in (IE by a presenter handling a nominated accounting workflow action)
        /// </summary>
        /// <param name="eventInfo">The raw payload to convert into a fully fledged accounting event</param>
        public void LoadEvent(AccountingEvent eventInfo, Guid? scheduledJobId)
        {
            // Wraps the raw payload, hands it to the presenter, and then selects the event's
            // division and journal. An ID of 0 leaves that editor as it is.
            var accountEvent = new PurchaseEvent(eventInfo);
            _presenter.LoadEventData(accountEvent);

            if (accountEvent.EventInfo.DivisionID != 0)
            {
                divisionLookUpEdit.EditValue = divisionBindingSource.Cast<FormattedAccountingDivision>().SingleOrDefault(dv => dv.DivisionID == accountEvent.EventInfo.DivisionID);
            }
            if (accountEvent.EventInfo.JournalID != 0)
            {
                officeJournalComboBox.EditValue = journalsBindingSource.Cast<FormattedJournal>().FirstOrDefault(jn => jn.JournalID == accountEvent.EventInfo.JournalID);
            }

            // When a scheduled job is being edited, both direct-save buttons are disabled, so the
            // only way to save is the schedule action.
            if (scheduledJobId.HasValue)
            {
                _scheduledJob = _presenter.GetScheduledJob(scheduledJobId.Value);
                saveBarButtonItem.Enabled = false;
                saveNewBarButtonItem.Enabled = false;
            }
        }

        /// <summary>
        /// Ends the pending binding edit, then works out a position that centres the dialog over
        /// the parent form. Example: a parent at (100,100) sized 800x600 and a view sized 400x300
        /// give (300,250). Without a parent form, the position stays at Point.Empty.
        /// </summary>
        private void SaveAsScheduleBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            disbursementsBindingSource.EndEdit();
            Point centre = Point.Empty;
            if (ParentForm != null)
            {
                centre = ParentForm.Location;
                centre.Offset((ParentForm.Size.Width - Size.Width) / 2, (ParentForm.Size.Height - Size.Height) / 2);
            }

            if (Validate() && ValidateChildren())
            {
                UpdatePrepaymentLines();
                // An existing _scheduledJob, such as one loaded by LoadEvent, is reused. Otherwise
                // a new job is named and titled according to credit-note mode.
                if (_scheduledJob == null)
                {
                    _scheduledJob = new UIScheduledJob
                    {
                        JobName = _creditNoteMode ? "SupplierCreditNote" : "OfficePayment",
                        Title = _creditNoteMode ? "Supplier Credit Note" : AccountingEventType.OfficePayment.GetDisplayName(),
                        Description = memoEdit1.Text
                    };
                }

                RecurrenceEditView recurrenceView = new RecurrenceEditView(_scheduledJob);
                WorkItem.SmartParts.Add(recurrenceView);
                Icon scheduleIcon =
                    System.Drawing.Icon.
                    FromHandle((IconUtils.ResizeBitmap(
                                    LANBEREX.SmartClient.Accounting.IconResources.ApplicationIcon_16, 16, 16)).GetHicon());

                WorkItem.Workspaces["ModalWindows"].Show(
                    recurrenceView, new LANBEREX.SmartClient.Infrastructure.Library.UI.WindowSmartPartInfo
                                        {
                                            Title = _creditNoteMode ? "Supplier Credit Note" : "Schedule Purchase",
                                            Modal = true,
                                            Location = centre,
                                            Icon = scheduleIcon
                                        });

                // Only an OK result schedules the job with the current division and journal and
                // closes the view. Any other result leaves the view open and keeps _scheduledJob.
                if (recurrenceView.DialogResult == DialogResult.OK)
                {
                    _presenter.ScheduleJob(_scheduledJob, (FormattedAccountingDivision)divisionLookUpEdit.EditValue, (FormattedJournal)officeJournalComboBox.EditValue);
                    //Cleanly close the view
                    _presenter.OnCloseView();
                }
            }
        }

        /// <summary>
        /// Cost Centre can be edited only on office disbursement lines, and a row with no type
        /// cancels editing. Division is blocked on existing, prepayment and matter disbursement
        /// lines; any other type, including none, may edit it.
        /// </summary>
        private void AllocationGridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            AllocationTargetTypes? allocationType = allocationGridView.GetRowCellValue(allocationGridView.FocusedRowHandle, colAllocationType) as AllocationTargetTypes?;

            // Make Cost Centre column editable on nominated line item types
            if (allocationGridView.FocusedColumn == colCostCentre)
            {
                if (allocationType == null)
                {
                    e.Cancel = true;
                    return;
                }

                e.Cancel = allocationType != AllocationTargetTypes.OfficeDisbursement;
            }

            // Make Division Column editable on nominated line item types
            if (allocationGridView.FocusedColumn == colDivisionID)
            {
                if (allocationType == AllocationTargetTypes.ExistingDisbursement
                    || allocationType == AllocationTargetTypes.Prepayment
                    || allocationType == AllocationTargetTypes.MatterDisbursement)
                    e.Cancel = true;
            }
        }
    }
}
