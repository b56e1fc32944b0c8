/*
 * Handles the invoice list's toolbar and menu actions that work on the grid's selected rows:
 * instalment plans, notes, merging, LEDES export, approval, approval history and labels. Most
 * handlers first check that the binding source has a current item, then map the grid's selected
 * row handles to FormattedInvoice objects and check the count the action needs before opening a
 * modal window or calling the presenter. Modal views are each created in a new child WorkItem and
 * shown through the "ModalWindows" workspace, and their DialogResult is read once Show returns.
 * The create and view instalment handlers share the instalmentPlan field and call each other after
 * an OK result, so a plan saved in one dialog opens in the other.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Win32;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Library.Constants;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using DevExpress.XtraCharts.Native;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class InvoiceListView : ItemListView, IInvoiceListView
    {

        /// <summary>
        /// Opens the instalment dialog for one selected invoice, seeded with the plan in the
        /// instalmentPlan field or with a new default plan, and on OK stores the edited plan and
        /// opens it in the view dialog.
        /// </summary>
        private void createInstalmentsBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (itemBindingSource.Current == null)
                return;

            // Each selected row handle is turned into its bound FormattedInvoice, so the array
            // follows the grid's selection, not just the binding source's current item.
            var invoices = invoiceDataGridView.GetSelectedRows()
                .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                .ToArray();

            // An empty selection ends the action quietly, and multi-selection is rejected.
            if (invoices.Length == 0)
                return;

            if (invoices.Count() > 1)
            {
                _presenter.ShowMessageDialog("This action can only be performed on 1 invoice at a time", "Create Instalment Plans",
                    MessageBoxIcon.Error);
                return;
            }
                     

            var invoice = invoices[0];

            // The view lives in its own child WorkItem, so each opening gets a fresh
            // CreateInstalmentPlanView instance.
            var workItem = this.WorkItem.WorkItems.AddNew<WorkItem>();
            var createInstalmentPlanView = workItem.SmartParts;
            var view = createInstalmentPlanView.AddNew<CreateInstalmentPlanView>();

            // The Icon wrapper made from the resource's handle is needed only while the window is
            // shown, so it is disposed at the end of this block.
            using (var icon = System.Drawing.Icon.FromHandle(IconResources.Invoice_16.GetHicon()))
            {
                this.WorkItem.SmartParts.Add(view);
                // The title depends on the shared field: a plan already loaded, for example by the
                // view handler, gives "Amend Instalments".
                var info = new WindowSmartPartInfo
                {
                    Title = instalmentPlan != null ? "Amend Instalments" : "Create Instalments",
                    MinimizeBox = false,
                    MaximizeBox = false,
                    Modal = true,
                    Width = view.Width,
                    Height = view.Height,
                    Icon = icon
                };

                if (instalmentPlan == null)
                {
                    // With no plan loaded, the dialog starts from today, 28 days between payments,
                    // a single instalment and zero amounts, linked to the selected invoice.
                    instalmentPlan = new InvoiceInstalmentPlan
                    {
                        InvoiceID = invoice.InvoiceID,
                        StartDate = DateTime.Now,
                        DaysBetween = 28,
                        InstalmentNumber = 1,
                        InstalmentAmount = 0,
                        TotalAmount = 0

                    };
                }

                view.InitView(invoice, instalmentPlan);

                info.Keys["StartPosition"] = FormStartPosition.CenterScreen;
                WorkItem.Workspaces["ModalWindows"].Show(view, info);
            }

            // Only an OK result keeps the dialog's plan; on any other result the field keeps
            // whatever it held before, including the default plan made above.
            if (view.DialogResult == DialogResult.OK)
            {
                instalmentPlan = view.InstalmentPlan;
               // Hands over to the view handler, which finds the field already set and shows the
               // plan just saved without another lookup.
               viewInstalmentsBarButtonItem_ItemClick(sender, e);
            }

        }

        /// <summary>
        /// Shows the instalment plan of one selected invoice; when the field is empty it asks the
        /// presenter for the invoice's stored plan, and on OK either reopens the create dialog for
        /// a change or clears the field after a delete.
        /// </summary>
        private void viewInstalmentsBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (itemBindingSource.Current == null)
                return;

            var invoices = invoiceDataGridView.GetSelectedRows()
                .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                .ToArray();

            if (invoices.Length == 0)
                return;

            if (invoices.Count() > 1)
            {
                _presenter.ShowMessageDialog("This action can only be performed on 1 invoice at a time", "View Instalment Plans",
                    MessageBoxIcon.Error);
                return;
            }

            var invoice = invoices[0];

            var workItem = this.WorkItem.WorkItems.AddNew<WorkItem>();
            var viewInstalmentPlanCollection = workItem.SmartParts;
            var view = viewInstalmentPlanCollection.AddNew<ViewInstalmentPlanView>();

            // The shared field is reused when set, so the presenter is asked for a plan only when
            // no plan is held yet.
            if (instalmentPlan == null)
            {
                instalmentPlan = _presenter.FindInvoiceInstalmentPlan(invoice.InvoiceID);
            }


            // A null result from the presenter means the invoice has no plan yet, so the user is
            // told to create one first and no window opens.
            if (instalmentPlan == null)
            {
                MessageBox.Show("This action can only be performed when an instalment plan has been created", "View Instalment Plan",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // CanModifyInstalmentPlan is passed in so the view can decide whether change or delete
            // actions are offered.
            view.InitView(invoice, instalmentPlan, CanModifyInstalmentPlan);

            using (var icon = System.Drawing.Icon.FromHandle(IconResources.Invoice_16.GetHicon()))
            {
                this.WorkItem.SmartParts.Add(view);
                var info = new WindowSmartPartInfo
                {
                    Title = "View Instalments",
                    MinimizeBox = false,
                    MaximizeBox = false,
                    Modal = true,
                    Width = view.Width,
                    Height = view.Height,
                    Icon = icon
                };

                info.Keys["StartPosition"] = FormStartPosition.CenterScreen;
                WorkItem.Workspaces["ModalWindows"].Show(view, info);
            }

            if (view.DialogResult == DialogResult.OK)
            {
                // A change request opens the create dialog, which titles itself "Amend
                // Instalments" because the field still holds the plan; a delete drops the cached
                // plan so the next view goes back to the presenter.
                if (view.IsChange)
                {
                    createInstalmentsBarButtonItem_ItemClick(sender,e );
                }
                else if (view.IsDelete)
                {
                    instalmentPlan = null;
                }

            }

        }

        private void noteBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            DisplayInvoiceNotesView();
        }

        /// <summary>
        /// Shared by the toolbar button and the grid's button-edit cell, so both paths open the
        /// same notes dialog for a single selected invoice.
        /// </summary>
        private void DisplayInvoiceNotesView()
        {
            if (itemBindingSource.Current == null)
                return;

            var invoices = invoiceDataGridView.GetSelectedRows()
                .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                .ToArray();

            // More than one selected invoice is rejected here, before FirstOrDefault could
            // silently pick just one of them.
            if (invoices.Count() > 1)
            {
                _presenter.ShowMessageDialog("This action can only be performed on 1 invoice at a time", "Invoice Note",
                    MessageBoxIcon.Error);
                return;
            }

            var invoice = invoices.FirstOrDefault();

            // An empty selection, or a handle that GetRow finds no data row for, gives a null
            // invoice, which ends the action quietly.
            if (invoice == null)
                return;

            var workItem = this.WorkItem.WorkItems.AddNew<WorkItem>();
            var invoiceNoteCollection = workItem.SmartParts;
            var view = invoiceNoteCollection.AddNew<InvoiceNoteView>();

            // The dialog gets the invoice's current note collection; its count before the dialog
            // is the baseline for the save check below.
            view.InitView(invoice.InvoiceID, invoice.InvoiceNotes);

            using (var icon = System.Drawing.Icon.FromHandle(IconResources.Note_16.GetHicon()))
            {
                this.WorkItem.SmartParts.Add(view);
                var info = new WindowSmartPartInfo
                {
                    Title = "Invoice Note",
                    MinimizeBox = false,
                    MaximizeBox = false,
                    Modal = true,
                    Width = view.Width,
                    Height = view.Height,
                    Icon = icon
                };

                info.Keys["StartPosition"] = FormStartPosition.CenterScreen;
                WorkItem.Workspaces["ModalWindows"].Show(view, info);
            }

            // Only a growth in the number of notes counts as a change: with 2 notes on the invoice
            // and 3 returned by the view the notes are saved, while 2 returned saves nothing.
            var isDirty = view.Notes.Count() > invoice.InvoiceNotes.Count;

            if (view.DialogResult == DialogResult.OK && isDirty)
            {
                _presenter.ModifyInvoiceNote(invoice, view.Notes);
            }
        }

        /// <summary>
        /// Merges the selected invoices under the matter held in _contextMatter; when that is null
        /// ConsolidateSelected does nothing.
        /// </summary>
        private void consolidateBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            ConsolidateSelected(_contextMatter);
        }

        /// <summary>
        /// Runs when the matter look-up editor in the issue menu closes; a picked matter triggers a
        /// merge under it.
        /// </summary>
        private void matterSearchLookUpBarEditItem_HiddenEditor(object sender, ItemClickEventArgs e)
        {
            var matter = mergeUnderMatterSearchLookUpEdit.EditValue as FormattedMatter;
            if (matter == null)
                return;

            // The popup menu is closed before the confirmation dialogs in ConsolidateSelected
            // appear.
            issueInvoicesPopupMenu.HidePopup();

            ConsolidateSelected(matter);

            // Clearing the editor means the next time it closes without a new pick, the null check
            // above ends the handler.
            mergeUnderMatterSearchLookUpEdit.EditValue = null;

        }

        /// <summary>
        /// Merges the selected invoices into one composite invoice under the given matter, after
        /// checking there are at least two and asking the user to confirm.
        /// </summary>
        private void ConsolidateSelected(FormattedMatter matter)
        {

            if (matter == null)
                return;

            if (itemBindingSource.Current == null)
                return;

            var invoices = invoiceDataGridView.GetSelectedRows()
                .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                .ToArray();

            // A merge needs two or more invoices, so a single selection gets a warning and nothing
            // is sent.
            if (invoices.Length < 2)
            {
                _presenter.ShowMessageDialog("Please select a at least two invoices to merge together.", "Merge Invoice",
                    MessageBoxIcon.Warning);
                return;
            }

            // The second button, No, is the default, so pressing Enter on the question does not
            // start a merge.
            if (_presenter.ShowMessageDialog(
                "Are you sure you want to merge the selected invoices into a composite invoice?", "Merge Invoice",
                MessageBoxIcon.Warning, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                _presenter.ConsolidateInvoices(matter, invoices);
            }



        }

        /// <summary>
        /// Exports the selection in the LEDES 1998B layout by passing false as the format flag.
        /// </summary>
        private async void ledes1998bExportBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            ledesExportBarButton_ItemClick(sender, e, false);
        }

        /// <summary>
        /// Exports the selection in the LEDES 1998BI layout by passing true as the format flag.
        /// </summary>
        private async void ledes1998biExportBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            ledesExportBarButton_ItemClick(sender, e, true);
        }


        /// <summary>
        /// Asks for a target .txt file and has the presenter write the selected invoices to it, in
        /// the 1998BI layout when useBIformat is true and in 1998B otherwise.
        /// </summary>
        private async void ledesExportBarButton_ItemClick(object sender, ItemClickEventArgs e, bool useBIformat)
        {
            if (itemBindingSource.Current == null)
                return;


            var invoices = invoiceDataGridView.GetSelectedRows()
                .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                .ToArray();

            if (invoices.Length == 0)
            {
                _presenter.ShowMessageDialog("Please select at least an invoice to export to LEDES", "Export to LEDES", MessageBoxButtons.OK);
                return;
            }

            var saveDialog = new SaveFileDialog()
            {
                Title = "Export to LEDES File",
                AddExtension = true,
                DefaultExt = "*.txt",
                Filter = "LEDES Files|*.txt"
            };

            // Cancelling the save dialog leaves the buttons untouched and exports nothing.
            var result = saveDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                try
                {
                    // Both export buttons are disabled while the awaited export runs, so another
                    // export cannot start from this view until it ends.
                    ledes1998bExportBarButton.Enabled = false;
                    ledes1998biExportBarButton.Enabled = false;
                    await _presenter.ExportLedes(invoices, saveDialog.FileName, useBIformat);                    
                }
                finally
                {
                    // Re-enabling sits in finally so the buttons come back even when ExportLedes
                    // throws.
                    ledes1998bExportBarButton.Enabled = true;
                    ledes1998biExportBarButton.Enabled = true;
                }
            
            }

        }

        

        /// <summary>
        /// The grid's button-edit cell opens the same notes dialog as the toolbar.
        /// </summary>
        private void repositoryItemButtonEdit1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DisplayInvoiceNotesView();
        }

        /// <summary>
        /// Approves the selected invoices when every one is pending approval, using the approval
        /// tasks found for them, then refreshes the current employee's approval state for those
        /// invoices.
        /// </summary>
        private async void approveBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (itemBindingSource.Current == null)
                return;

            var selectedInvoices = invoiceDataGridView.GetSelectedRows()
                .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                .ToArray();

            if (selectedInvoices == null || selectedInvoices.Count() == 0)
                return;

            // All must pass: one invoice in any other status blocks the whole batch.
            var isPendingApproval = selectedInvoices.All(invs =>
                invs.Status == (short)InvoiceStatusType.PendingApproval);

            if (!isPendingApproval)
            {
                _presenter.ShowMessageDialog("This action can only be performed on invoices that are pending approval.", "Reject Invoice",
                    MessageBoxIcon.Error);
                return;
            }

            // The approval task lookup runs off the UI thread, and the handler resumes here once
            // it finishes.
            var approvableTasks = await this.GetApprovableTasks(selectedInvoices);

            // The presenter's approve call also runs on a worker thread, so
            // UpdateCurrentEmployeeApprovalStatus is only called after it has finished.
            await Task.Run(() =>
            {
                _presenter.ApproveInvoices(selectedInvoices, approvableTasks);
            });

            this.UpdateCurrentEmployeeApprovalStatus(selectedInvoices);
        }

        /// <summary>
        /// Rejects the selected invoices under the same all-pending rule and task lookup as
        /// approval; here the presenter call runs on the UI thread after the awaited lookup.
        /// </summary>
        private async void rejectBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (itemBindingSource.Current == null)
                return;

            var selectedInvoices = invoiceDataGridView.GetSelectedRows()
                .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                .ToArray();

            if (selectedInvoices == null || selectedInvoices.Count() == 0)
                return;

            var isPendingApproval = selectedInvoices.All(invs =>
                invs.Status == (short)InvoiceStatusType.PendingApproval);

            if (!isPendingApproval)
            {
                _presenter.ShowMessageDialog("This action can only be performed on invoices that are pending approval.", "Reject Invoice",
                    MessageBoxIcon.Error);
                return;
            }

            var approvableTasks = await this.GetApprovableTasks(selectedInvoices);

            _presenter.RejectInvoices(selectedInvoices, approvableTasks);

            this.UpdateCurrentEmployeeApprovalStatus(selectedInvoices);
        }

        /// <summary>
        /// Opens the approval history for one selected invoice, looking up its approval job by
        /// invoice ID and the "InvoiceFinalise" subject type.
        /// </summary>
        private void historyBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (itemBindingSource.Current == null)
                return;

            var selectedInvoices = invoiceDataGridView.GetSelectedRows()
                            .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                            .ToArray();

            if (selectedInvoices == null || selectedInvoices.Count() == 0)
                return;

            if(selectedInvoices.Count() > 1)
            {
                _presenter.ShowMessageDialog("This action can only be performed on 1 invoice at a time", "Invoice Approval History",
                    MessageBoxIcon.Warning);
                return;
            }

            var approvalJob = _presenter.AccountingService.GetApprovalJob(new LANBEREX.Accounting.Interface.DataTypes.ApprovalJobCriteria(
                                                                                                                        selectedInvoices.First().InvoiceID, "InvoiceFinalise"));

            // The null-conditional covers both a null response and a response without a job, and
            // either case means the invoice never went through approval.
            if (approvalJob?.ApprovalJob == null)
            {
                _presenter.ShowMessageDialog("This action can only be performed on invoices that have gone through the approval process.", "Invoice Approval History",
                   MessageBoxIcon.Warning);
                return;
            }

            // The history window is opened through the action catalog by command name, with the
            // job's ID as its argument.
            this._presenter.ActionCatalog.Execute("O:Accounting.ShowApprovalHistory", this.WorkItem, this,
                approvalJob.ApprovalJob.ApprovalJobID);

        }

        /// <summary>
        /// Runs the approval task search on a worker thread and returns the search as a Task, so
        /// callers can await it without blocking the UI.
        /// </summary>
        private Task<PagedList<LANBEREX.Accounting.Interface.DataTypes.ApprovalTaskAggregate>> GetApprovableTasks(FormattedInvoice[] selectedInvoices)
        {
            return Task.Run(()=>{

                // Matches tasks for every selected invoice ID of subject type "InvoiceFinalise"
                // whose status is the enum's default value.
                var approvalTaskCriteria = new ApprovalTaskCriteria
                {
                    SubjectIDs = selectedInvoices.Select(si => si.InvoiceID).ToArray(),
                    SubjectType = new[] { "InvoiceFinalise" },
                    ApprovalStatuses = new ApprovalStatus[] { default(ApprovalStatus) }
                };

                // 0 and Int32.MaxValue are passed as the paging arguments, so the result is a
                // single page with no practical size limit.
                return _presenter.AccountingService.FindApprovalTasks(approvalTaskCriteria,
                                    new PageInfo(0, Int32.MaxValue));
            });
                
        }

        /// <summary>
        /// Lets the user pick labels for one selected invoice and, on OK, has the presenter apply
        /// them to that invoice.
        /// </summary>
        private void addLabelBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (itemBindingSource.Current == null)
                return;

            var invoices = invoiceDataGridView.GetSelectedRows()
                .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                .ToArray();

            if (invoices.Length == 0)
                return;

            if (invoices.Count() > 1)
            {
                _presenter.ShowMessageDialog("This action can only be performed on 1 invoice at a time", "Invoice Note",
                    MessageBoxIcon.Error);
                return;
            }

            // The context menu is closed before the modal label form is shown.
            this.invoiceListPopupMenu.HidePopup();
     
            // The form gets the accounting service from the presenter.
            var addLabelForm = new AddLabelForm(this._presenter.AccountingService);
            if (addLabelForm.ShowDialog() == DialogResult.OK)
            {
                this._presenter.ModifyInvoiceLabel(invoices[0], addLabelForm.SelectedLabels);
            }
        }
    }
}
