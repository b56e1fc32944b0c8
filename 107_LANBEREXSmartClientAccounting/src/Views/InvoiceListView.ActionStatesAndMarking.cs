/*
 * Works out which invoice-list toolbar and popup actions the selected grid rows allow, and handles
 * clicks on several of those actions. When the grid selection changes, each selected
 * FormattedInvoice goes through GetValidActions. That method combines the invoice status, the
 * view's Can* permission flags and an approval-stream query to the accounting service into an
 * InvoiceActionState, and the selection handler copies those flags onto the bar items. The click
 * handlers read the selected rows back from the grid, filter them with the same approval-stream
 * query where needed, and hand them to the presenter. The mark-as popup primes its sent date and
 * approved tick when it opens, and those two controls feed UpdateSelectedDate and the approved
 * handler.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;

    using Microsoft.Practices.CompositeUI.SmartParts;
    using DevExpress;
    using DevExpress.Utils;
    using DevExpress.Data;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Repository;
    using DevExpress.XtraBars;

    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Accounting.Interface.Constants;
    using LANBEREX.Infrastructure.Library;
    using LANBEREX.Infrastructure.Resources;
    using LANBEREX.Infrastructure.Security;
    using LANBEREX.WebService.ServiceContracts;
    using LANBEREX.SmartClient.Infrastructure.Interface;
    using LANBEREX.SmartClient.Infrastructure.Library;
    using LANBEREX.SmartClient.Infrastructure.Library.Views;
    using LANBEREX.SmartClient.Infrastructure.CABDevExpress;
    using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
    using LANBEREX.SmartClient.Accounting.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// Summary description for InvoiceListView.
    /// </summary>
    public partial class InvoiceListView : ItemListView, IInvoiceListView
    {
        #region Private Classes

        /// <summary>
        /// Builds the allowed-action flags for one invoice. View, Print and OpenMatter are true for
        /// every status, and each other flag comes from Status, the Can* permission properties and,
        /// for draft approval, the logged-in employee. Each call queries the accounting service
        /// once, so the selection handler makes one service call per selected row, plus one more
        /// for the first row when several are selected.
        /// </summary>
        protected virtual InvoiceActionState GetValidActions(FormattedInvoice current)
        {
            var actionState = new InvoiceActionState { OpenMatter = true, View = true, Print = true};

            // Only ApproveDraft uses this id, where it is matched against the matter's acting and
            // responsible person.
            var loggedInEmployeeId = BDIdentity.GetCurrent().Employee.EmployeeID;

            // Cancelled invoices can never be cancelled again. Drafts need CanDraft, rejected
            // invoices need no permission, and issued or approved invoices need CanCancelFinalise.
            // For example, an Approved invoice with CanCancelFinalise false gives Cancel = false.
            actionState.Cancel =
                current.Status != (short)InvoiceStatusType.Cancelled &&
                ((current.Status == (short)InvoiceStatusType.Draft && CanDraft) || current.Status == (short)InvoiceStatusType.Rejected
                || ((current.Status == (short)InvoiceStatusType.Issued || current.Status == (short)InvoiceStatusType.Issued || current.Status == (short)InvoiceStatusType.Approved) && CanCancelFinalise));

            // Receipt and ApplyCredit always share one value: any status other than cancelled,
            // draft or rejected, together with CanOfficePost. An Issued invoice with CanOfficePost
            // true enables both.
            actionState.Receipt = actionState.ApplyCredit =
                current.Status != (short)InvoiceStatusType.Cancelled &&
                current.Status != (short)InvoiceStatusType.Draft &&
                current.Status != (short)InvoiceStatusType.Rejected &&
                CanOfficePost;

            // Uses the same status rule as Receipt, but is gated by CanWriteOff instead of
            // CanOfficePost.
            actionState.WriteOff =
                current.Status != (short)InvoiceStatusType.Cancelled &&
                current.Status != (short)InvoiceStatusType.Draft &&
                current.Status != (short)InvoiceStatusType.Rejected &&
                CanWriteOff;

            // Drafts need CanDraft, rejected invoices are always editable, and issued or approved
            // invoices need CanFinalise. Cancelled and pending-approval invoices give false.
            actionState.Edit = 
                ((current.Status == (short)InvoiceStatusType.Draft && CanDraft) || current.Status == (short)InvoiceStatusType.Rejected ||
                 (current.Status == (short)InvoiceStatusType.Issued && CanFinalise) || (current.Status == (short)InvoiceStatusType.Approved && CanFinalise) || (current.Status == (short)InvoiceStatusType.Issued && CanFinalise));

            // The service is given a one-element id list, so a non-empty result means this invoice
            // is subject to the approval-stream step.
            var instalmentPlan = this._presenter.AccountingService.InvoicesSubjectToApprovalStreamStep(new List<long>() { current.InvoiceID });
            actionState.SubjectToApproval = instalmentPlan.Count() > 0;

            // Finalise requires an empty approval-stream result, so Finalise and SubjectToApproval
            // are never both true. A draft that the service lists is offered Seek Approval instead
            // of Finalise.
            actionState.Finalise = instalmentPlan.Count() == 0 && (current.Status == (short) InvoiceStatusType.Draft && CanFinalise);

            // A credit note can be issued only against issued or approved invoices, and only with
            // CanOfficePost.
            actionState.IssueCredit = (current.Status == (short)InvoiceStatusType.Issued || current.Status == (short)InvoiceStatusType.Approved) && CanOfficePost;

            // Only drafts qualify. CanApprove is enough on its own, while the narrower permissions
            // apply only when the logged-in employee is the matter's acting or responsible person.
            // For example, CanApprove false, CanApproveWhenActingFor true and an employee id equal
            // to ActingPersonID gives true.
            actionState.ApproveDraft = current.Status == (short)InvoiceStatusType.Draft &&
                ((CanApprove) || 
                    (CanApproveWhenActingFor && loggedInEmployeeId == current.Matter.ActingPersonID) ||
                    (CanApproveWhenResponsibleFor && loggedInEmployeeId == current.Matter.ResponsiblePersonID)
                );
            // Approve and Reject depend only on the PendingApproval status; no permission flag is
            // checked here.
            actionState.Approve = current.Status == (short) InvoiceStatusType.PendingApproval;
            
            actionState.Reject = current.Status == (short)InvoiceStatusType.PendingApproval;

            // The sent date can be set only on issued invoices, and only with CanSend.
            actionState.MarkSent = current.Status == (short)InvoiceStatusType.Issued && CanSend;
            
            actionState.AddNote = CanModifyNotes;

            actionState.Split = current.Status == (short) InvoiceStatusType.Draft && CanDraft;

            actionState.ModifyInstalmentPlan = CanModifyInstalmentPlan;

            return actionState;
        }

        /// <summary>
        /// Plain bag of flags, each defaulting to false, filled in by GetValidActions and read by
        /// the selection handler.
        /// </summary>
        protected class InvoiceActionState
        {
            public bool View = false;

            public bool Print = false;

            public bool Receipt = false;

            public bool OpenMatter = false;

            public bool ApplyCredit = false;

            public bool WriteOff = false;

            public bool Cancel = false;

            public bool Edit = false;

            public bool Finalise = false;

            public bool IssueCredit = false;

            public bool ApproveDraft = false;

            public bool Approve = false;

            public bool Reject = false;

            public bool MarkSent = false;

            public bool AddNote = false;

            public bool Split = false;

            public bool SubjectToApproval = false;

            public bool ModifyInstalmentPlan = false;

        }
        #endregion

        /// <summary>
        /// Passes to FinaliseInvoices only those selected invoices that the service reports as
        /// subject to the approval-stream step; the other selected rows are left out.
        /// </summary>
        private void seekApprovalInvoiceBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.itemBindingSource.Current == null)
                return;

            var selectedInvoices = this.invoiceDataGridView.GetSelectedRows()
                .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                .ToArray();

            var ids = this._presenter.AccountingService.InvoicesSubjectToApprovalStreamStep(selectedInvoices.Select(x => x.InvoiceID).ToList());            
            var selectedInvoicesToApprove = new List<FormattedInvoice>();

            foreach (var item in selectedInvoices)
            {
                if (ids.Contains(item.InvoiceID))
                    selectedInvoicesToApprove.Add(item);
            }

            this._presenter.FinaliseInvoices(selectedInvoicesToApprove.ToArray());
        }

        /// <summary>
        /// Is the complement of the seek-approval filter. For example, if invoices 1, 2 and 3 are
        /// selected and the service returns {2}, invoices 1 and 3 are finalised here, and 2 is the
        /// one seek approval would send.
        /// </summary>
        private void finaliseInvoiceBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.itemBindingSource.Current == null)
                return;

            var selectedInvoices = this.invoiceDataGridView.GetSelectedRows()
                .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                .ToArray();

            var instalmentPlanRequiredIds = this._presenter.AccountingService.InvoicesSubjectToApprovalStreamStep(selectedInvoices.Select(x => x.InvoiceID).ToList());
            var selectedInvoicesToFinalise = new List<FormattedInvoice>();

            foreach (var item in selectedInvoices)
            {
                // Membership is tested per invoice against the id collection returned for the
                // whole selection.
                if(!instalmentPlanRequiredIds.Contains(item.InvoiceID))
                    selectedInvoicesToFinalise.Add(item);
            }

            this._presenter.FinaliseInvoices(selectedInvoicesToFinalise.ToArray());
        }

        private void writeOffBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Nothing is written off unless the user answers Yes; each invoice then gets its own
            // presenter call.
            if (this._presenter.ShowMessageDialog("Are you sure you want to write-off the selected invoices?", "Write-Off Invoice", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                foreach (var invoice in this.SelectedInvoices)
                {
                    this._presenter.WriteOffInvoice(invoice);
                }
            }
        }

        private void issueCreditBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only the first selected row gets a credit note, even when several rows are selected.
            var firstInvoice = this.invoiceDataGridView.GetSelectedRows()
                    .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle)).FirstOrDefault();

            if (firstInvoice != null)
                this._presenter.IssueCreditNote(firstInvoice);
        }

        private void invoiceDataGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            var rowHandles = this.invoiceDataGridView.GetSelectedRows();

            FormattedInvoice[] selection = rowHandles.Select(handle => 
                                                             (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                                                             .ToArray();
            if (selection == null)
                return;

            // Every action is disabled first, so anything the branches below do not set stays off;
            // with no selected rows, all of these remain disabled.
            viewInvoiceBarButtonItem.Enabled = false;
            cancelInvoiceBarButtonItem.Enabled = false;
            payInvoiceBarButtonItem.Enabled = false;
            finaliseInvoiceBarButtonItem.Enabled = false;
            printInvoiceBarButtonItem.Enabled = false;
            editInvoiceBarButtonItem.Enabled = false;
            editInvoiceBarButton.Enabled = false;
            openMatterBarButtonItem.Enabled = false;
            issueCreditBarButtonItem.Enabled = false;
            applyCreditsBarButtonItem.Enabled = false;
            writeOffBarButton.Enabled = false;         
            noteBarButtonItem.Enabled = false;
            consolidateBarButton.Enabled = false;
            splitInvoiceBarButton.Enabled = false;
            approveBarButtonItem.Enabled = false;
            rejectBarButtonItem.Enabled = false;
            seekApprovalBarButtonItem.Enabled = false;
            approvedBarCheckItem.Enabled = false;
            sentDateBarEdit.Enabled = false;
            createInstalmentPlanBarButtonItem.Enabled = false;

            if (selection.Count() == 1)
            {
                // The single-row case reads the invoice from the binding source's current item
                // rather than from the selected-row array.
                var current = this.itemBindingSource.Current as FormattedInvoice;
                var actionState = this.GetValidActions(current);
                        
                this.openMatterBarButtonItem.Enabled = actionState.OpenMatter;
                this.viewInvoiceBarButtonItem.Enabled = actionState.View;
                this.printInvoiceBarButtonItem.Enabled = actionState.Print;
                this.cancelInvoiceBarButtonItem.Enabled = actionState.Cancel;
                this.payInvoiceBarButtonItem.Enabled = actionState.Receipt;
                this.issueCreditBarButtonItem.Enabled = actionState.IssueCredit;
                this.applyCreditsBarButtonItem.Enabled = actionState.ApplyCredit;
                this.writeOffBarButton.Enabled = actionState.WriteOff;
                // One Edit flag drives both edit controls.
                this.editInvoiceBarButton.Enabled = this.editInvoiceBarButtonItem.Enabled = actionState.Edit;
                this.finaliseInvoiceBarButtonItem.Enabled = actionState.Finalise;
                this.approvedBarCheckItem.Enabled = actionState.ApproveDraft;
                this.approveBarButtonItem.Enabled = actionState.Approve;
                this.rejectBarButtonItem.Enabled = actionState.Reject;
                this.sentDateBarEdit.Enabled = actionState.MarkSent;
                // The Mark As entry is shown only when the approved tick or the sent date is
                // usable.
                this.markAsBarButton.Visibility = approvedBarCheckItem.Enabled | sentDateBarEdit.Enabled ? BarItemVisibility.Always : BarItemVisibility.Never;
                this.noteBarButtonItem.Enabled = actionState.AddNote;
                this.splitInvoiceBarButton.Enabled = actionState.Split;
                this.createInstalmentPlanBarButtonItem.Enabled = actionState.ModifyInstalmentPlan;
                this.seekApprovalBarButtonItem.Enabled = actionState.SubjectToApproval;
            }

            // This branch sets only Receipt, Print, the approved tick, the sent date, Seek
            // Approval and Finalise. Cancel, Edit, Write-Off, Issue Credit and the other actions
            // stay disabled from the reset above.
            if (selection.Count() > 1)
            {
                // Holds one action state per selected row, so that the all/any rules below can be
                // applied across the selection.
                var actionStates = new List<InvoiceActionState>();
                foreach (var current in selection)
                {
                    var actionState = this.GetValidActions(current);
                    actionStates.Add(actionState);
                }

                // With several rows selected, Receipt and Print follow only the first row, while
                // Seek Approval and Finalise are enabled if any row allows them. The per-invoice
                // finalise and approval filters then handle the rest of the selection. The
                // approved tick and the sent date mark every selected row, so all must allow them.
                var first = GetValidActions(selection[0]);
                payInvoiceBarButtonItem.Enabled = first.Receipt;
                printInvoiceBarButtonItem.Enabled = first.Print;
                approvedBarCheckItem.Enabled = actionStates.All(x => x.ApproveDraft);
                sentDateBarEdit.Enabled = actionStates.All(x => x.MarkSent);
                this.seekApprovalBarButtonItem.Enabled = actionStates.Any(x => x.SubjectToApproval) ? true : false;
                finaliseInvoiceBarButtonItem.Enabled = actionStates.Any(x => x.Finalise) ? true : false;
            }

            try
            {
                instalmentPlan = null;
                // Counts the selected rows that have no child invoices. Consolidate and Merge
                // Selected are enabled only when at least two such rows exist. For example, three
                // rows where one already has children gives a count of 2, so both are enabled.
                long invoicesThatCanBeConsolidatedCount = this.invoiceDataGridView.GetSelectedRows()
                    .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                    .Where(iv => iv.ChildInvoices == null || iv.ChildInvoices.Count() == 0).Count();
                
                if (invoicesThatCanBeConsolidatedCount > 1)
                {
                    consolidateBarButton.Enabled = true;
                    mergeSelectedPopupItem.Enabled = true;
                }
                else
                {
                    consolidateBarButton.Enabled = false;
                    mergeSelectedPopupItem.Enabled = false;
                }

            }
            catch (Exception)
            {
            }

            // The main menu is refreshed after all enabled states for this selection have been
            // set.
            this._presenter.RefreshMainMenu();
        }

        private void printListingBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Previews the whole grid control under the title "Invoice List".
            _presenter.PrintingService.ShowPrintPreview("Invoice List", this.invoiceListGridControl);
        }

        private void sentDateRepositoryItem_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Only the left predefined button applies the sent date; the other buttons on the
            // editor do nothing here.
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Left)
            {
                UpdateSelectedDate(sender,
                    (invoices, date) => this._presenter.SendInvoice(invoices, date));
            }
        }

        private void sentDateRepositoryItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Return applies the sent date the same way the left button does.
            if (e.KeyCode == Keys.Return)
            {
                UpdateSelectedDate(sender,
                    (invoices, date) => this._presenter.SendInvoice(invoices, date));
            }
        }

        /// <summary>
        /// Reads the date from whichever control raised the event: the toolbar bar edit item or an
        /// in-place DateEdit. Any other sender leaves the date null, which is the same value Not
        /// Sent passes. The date and all selected invoices are then handed to updateFn.
        /// </summary>
        private void UpdateSelectedDate(object sender, Action<IList<FormattedInvoice>, DateTime?> updateFn)
        {
            if (this.itemBindingSource.Current == null)
                return;

            var selectedInvoices = this.invoiceDataGridView.GetSelectedRows()
                .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                .ToArray();

            DateTime? dateTime = null;

            if (sender is BarEditItem)
            {
                dateTime = ((BarEditItem)sender).EditValue as DateTime?;
            }
            else if (sender is DateEdit)
            {
                DateEdit dateEdit = (DateEdit)sender;
                // DoValidate commits typed text into EditValue before it is read; without it, an
                // unconfirmed edit could be ignored.
                dateEdit.DoValidate();
                dateTime = dateEdit.EditValue as DateTime?;
            }

            if (dateTime.HasValue)
            {
                dateTime = dateTime.Value.UpdateTimeComponent();
            }

            updateFn(selectedInvoices, dateTime);

            // Closes every popup that can host the date editor, so no menu stays open after the
            // date is applied.
            this.editInvoicePopupMenu.HidePopup();
            this.markAsPopupMenu.HidePopup();
            this.invoiceListPopupMenu.HidePopup();
        }

        private void notSentBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.itemBindingSource.Current == null)
                return;

            var selectedInvoices = this.invoiceDataGridView.GetSelectedRows()
                .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                .ToArray();

            // Sends a null sent date for all selected rows.
            this._presenter.SendInvoice(selectedInvoices, null);
        }

        private void markAsPopupMenu_Popup(object sender, EventArgs e)
        {
            // Each time the popup opens, the sent date resets to today and the approved tick
            // resets to unchecked.
            this.sentDateBarEdit.EditValue = DateTime.Today;

            this.approvedBarCheckItem.Checked = false;
            if (this.itemBindingSource.Current != null)
            {
                var selectedInvoices = this.invoiceDataGridView.GetSelectedRows()
                    .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                    .ToArray();

                if(selectedInvoices.FirstOrDefault() == null)
                        return;

                // The tick reflects only the first selected invoice's DraftApprovedDate, even when
                // more rows are selected.
                if (selectedInvoices.FirstOrDefault().DraftApprovedDate.HasValue)
                {
                        this.approvedBarCheckItem.Checked = true;
                    }
            }
        }

        private void approvedBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.itemBindingSource.Current == null)
                return;

            var selectedInvoices = this.invoiceDataGridView.GetSelectedRows()
                .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                .ToArray();

            DateTime? dateTime = null;

            // When checked, the approval date is the current time. When unchecked, the Approver is
            // cleared on each selected row object in memory and a null date is passed instead.
            if (this.approvedBarCheckItem.Checked == true)
            {
                dateTime = DateTime.Now;
            }
            else
            {
                selectedInvoices.ForEach(si => si.Approver = null);
            }

            this._presenter.ApproveDraftInvoice(selectedInvoices, dateTime);
            // Runs after the presenter call, on the same selected invoices.
            UpdateCurrentEmployeeApprovalStatus(selectedInvoices);
        }
    }
}
