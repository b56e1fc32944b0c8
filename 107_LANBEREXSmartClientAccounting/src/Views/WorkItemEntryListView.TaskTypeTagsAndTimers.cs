/*
 * Handles task-type selection, work-item tag entry and timer toggling for the work-item entry
 * grid. Choosing a task type, from the popup list or by validating the task type cell, copies
 * billing status, item type, tax code and rates onto the focused entry, lets the matter's
 * non-billable and tax-free properties override them, and rewrites the narration in the open
 * editor. Tag lookups show only active tags while the popup is open, and typed tags are created or
 * reactivated through the accounting service. Timer actions go through the presenter, then commit
 * the grid and refresh the button and row panel, using the shared TimedEntries map to tell running
 * entries apart.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Module;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPrinting;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using IxmeVex.Infrastructure.Client.Interface;
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Security;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using LANBEREX.SmartClient.Infrastructure.Library.Services;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class WorkItemEntryListView : LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView, IWorkItemEntryListView, IItemListView, IRibbonTabPageView, IAvailableTimeEntryView
    {
        #region Delegates/Event Handlers

        /// <summary>
        /// A null selection clears the focused entry's task type and returns before the editor text
        /// is touched. Picking the task type the entry already has returns early, so its rates and
        /// narration are not reset.
        /// </summary>
        private void OnTaskTypeSelected(FormattedTaskType selectedTaskType)
        {
            FormattedWorkItemEntry entry = this.entryListDataGridView.GetRow(this.entryListDataGridView.FocusedRowHandle) as FormattedWorkItemEntry;

            if (selectedTaskType is null)
            {
                if (entry is not null)
                {
                    entry.TaskType = null;
                }

                return;
            }

            FormattedTaskType matchedTaskType = null;
            string narrationText = null;

            if (entry is not null)
            {
                // Do Nothing if no changes.
                if (entry.TaskTypeID == selectedTaskType.TaskTypeID)
                {
                    return;
                }

                entry.TaskType = selectedTaskType.Inner;

                if (selectedTaskType.BillingStatus is not null)
                {
                    short billingStatus = selectedTaskType.BillingStatus.Value;

                    if (entry.Matter is not null)
                    {
                        // A non-billable matter overrides the task type's billing status, but only
                        // when the task type defines a billing status at all.
                        MatterPropertyValue matterProperty = entry.Matter.GetMatterProperty(MatterPropertyID.MatterNonBillable);
                        if (matterProperty is not null && (matterProperty.PropertyValue.BooleanValue ?? false))
                        {
                            billingStatus = (short)BillingStatusType.NonBillable;
                        }
                    }

                    entry.BillingStatus = billingStatus;
                }

                if (selectedTaskType.ItemType is not null)
                {
                    entry.WorkItemTypeID = selectedTaskType.ItemType.Value;
                }

                if (selectedTaskType.TaxCodeDefinitionID is not null)
                {
                    long taxCode = selectedTaskType.TaxCodeDefinitionID.Value;
                    if (entry.Matter is not null)
                    {
                        MatterPropertyValue matterProperty = entry.Matter.GetMatterProperty(MatterPropertyID.MatterTaxFree);
                        // A tax-free matter replaces the task type's tax code with the configured
                        // default tax-free code, or 1 when the configuration has none.
                        bool isNonGST = matterProperty is not null && (matterProperty.PropertyValue.BooleanValue ?? false);
                        if (isNonGST)
                        {
                            taxCode = this._presenter.AccountingConfig.DefaultTaxFreeCodeID ?? 1L;
                        }
                    }

                    entry.TaxCode = taxCode;
                }

                // The prefix is matched against the title before it is rewritten. The result is
                // the first task type whose narration starts the current title, ignoring case,
                // which tells which old prefix to strip.
                matchedTaskType =
                    this.taskTypes.FirstOrDefault(tt => entry.Title is not null && entry.Title.StartsWith(tt.Narration, StringComparison.CurrentCultureIgnoreCase));

                narrationText = entry.Title;

                // Rates are looked up only for non-quantum items. The first unadjusted and the
                // first adjusted definition are used, and a missing one leaves that rate null.
                if (entry.WorkItemTypeID != (short)WorkItemType.Quantum)
                {
                    RateInfo rateDefinition = this._presenter.FindRateDefinitions(entry, false).FirstOrDefault();
                    RateInfo adjustedRateDefinition = this._presenter.FindRateDefinitions(entry, true).FirstOrDefault();

                    entry.Rate = rateDefinition?.Amount;
                    entry.AdjustedRate = adjustedRateDefinition?.Amount;
                    // BillAsItemised is false only for a timed fee whose adjusted rate is missing
                    // or not itemised. Every other item type gets true.
                    entry.BillAsItemised = !(entry.WorkItemTypeID == (short)WorkItemType.TimedFee && (adjustedRateDefinition is null || !adjustedRateDefinition.BillAsItemised));
                }

                // This check runs after the item type may have been changed above, so a task type
                // that sets Quantum also clears both rates.
                if (entry.WorkItemTypeID == (short)WorkItemType.Quantum)
                {
                    entry.Rate = entry.AdjustedRate = null;
                }
            }

            // Example: title "Drafting letter", matched narration "Drafting", selected narration
            // "Review" gives "Review letter". A title with no matching prefix is kept as it is,
            // and an empty title, or no focused entry, gives just the selected narration.
            if (!string.IsNullOrEmpty(narrationText) && matchedTaskType is not null)
            {
                narrationText = selectedTaskType.Narration + " " + narrationText.Substring(matchedTaskType.Narration.Length).Trim();
            }
            else if (string.IsNullOrEmpty(narrationText))
            {
                narrationText = selectedTaskType.Narration;
            }

            // The narration only reaches the grid through the active editor. With no open editor,
            // it is computed and then dropped.
            if (this.entryListDataGridView.ActiveEditor is not null)
            {
                this.entryListDataGridView.ActiveEditor.EditValue = narrationText;
            }
        }

        /// <summary>
        /// Preselects the list item whose narration starts the focused cell's text. If no narration
        /// matches, the selection is set to null, and an empty cell leaves the previous selection
        /// untouched.
        /// </summary>
        private void taskTypePopupContainerEdit_Popup(object sender, EventArgs e)
        {
            string currentTaskName = this.entryListDataGridView.GetFocusedValue() as string;
            if (string.IsNullOrEmpty(currentTaskName))
            {
                return;
            }

            FormattedTaskType matchedTaskType =
                this.taskTypes.FirstOrDefault(tt => currentTaskName.StartsWith(tt.Narration, StringComparison.CurrentCultureIgnoreCase));

            this.taskTypeListBox.SelectedValue = matchedTaskType;
        }

        private void entryListDataGridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            if (this.entryListDataGridView.FocusedColumn == this.colTaskTypeID)
            {
                // The edited value is compared as a nullable task type ID. When no task type
                // matches, null is passed on, which clears the entry's task type.
                FormattedTaskType matchedTaskType = this.taskTypes.FirstOrDefault(tt => tt.TaskTypeID == (long?)e.Value);
                this.OnTaskTypeSelected(matchedTaskType);
            }
        }

        private void billingStageComboBox_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
        }

        private void billingStageComboBox_FormatEditValue(object sender, ConvertEditValueEventArgs e)
        {
        }

        /// <summary>
        /// Any item type other than timed fee posts the edit and stops the entry's timer. A timed
        /// fee only closes the editor. Quantum, in addition, clears the matter and rate and forces
        /// the entry to billable.
        /// </summary>
        private void itemTypeLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            TextEdit textEdit = this.entryListDataGridView.ActiveEditor as TextEdit;
            FormattedWorkItemEntry workItemEntry = this.entryListDataGridView.GetRow(this.entryListDataGridView.FocusedRowHandle) as FormattedWorkItemEntry;

            if (workItemEntry is null || textEdit is null)
            {
                return;
            }

            // EditValue is unboxed straight to short, so this handler relies on the item type
            // editor holding a short value.
            if ((short)textEdit.EditValue != (short)WorkItemType.TimedFee)
            {
                this.entryListDataGridView.PostEditor();
                this.StopTimer(workItemEntry);
            }
            else
            {
                this.entryListDataGridView.CloseEditor();
            }

            if ((short)textEdit.EditValue == (short)WorkItemType.Quantum)
            {
                workItemEntry.Matter = null;
                workItemEntry.Rate = null;
                workItemEntry.BillingStatus = (short)BillingStatusType.Billable;
            }
        }

        /// <summary>
        /// Only edits to Units react here. They stop the timer through the presenter with duration
        /// calculation turned off, commit, and reformat that row's panel.
        /// </summary>
        private void entryListDataGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column == this.colUnits)
            {
                FormattedWorkItemEntry entry = this.entryListDataGridView.GetRow(e.RowHandle) as FormattedWorkItemEntry;

                if (entry is not null)
                {
                    this._presenter.StopTimer(entry, false);
                    this.FormatPanelForRow(e.RowHandle, true);
                }
            }
        }

        /// <summary>
        /// The toolbar button also refreshes the presenter's data after toggling, while the button
        /// inside the timer item editor only toggles.
        /// </summary>
        private void timerButton_Click(object sender, EventArgs e)
        {
            this.ToggleTimer();
            this._presenter.RefreshData();
        }

        private void timerItemButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            this.ToggleTimer();
        }

        #endregion

        /// <summary>
        /// While the popup is open, the list is narrowed to active tags. The Closed handler puts
        /// back the full list, which includes inactive tags again.
        /// </summary>
        private void WorkItemTagLookUpEdit_BeforePopup(object sender, EventArgs e)
        {
            this.formattedWorkItemTagBindingSource.DataSource = this.workItemTags.Where(t => t.IsActive).ToList();
        }

        private void WorkItemTagLookUpEdit_Closed(object sender, ClosedEventArgs e)
        {
            this.formattedWorkItemTagBindingSource.DataSource = this.workItemTags;
        }

        /// <summary>
        /// Three cases are checked on the current user's tags, using exact, case-sensitive text
        /// after trimming: a matching tag that is not available, a matching tag that is available,
        /// or no match at all.
        /// </summary>
        private void LookUpEdit1_ProcessNewValue(object sender, ProcessNewValueEventArgs e)
        {
            // The current user is found by identity name. Tags are filtered by the employee's
            // UserID, while new or updated tags are saved with Employee.EmployeeID.
            EmployeeAggregate workItemEmployee = this._presenter.BusinessCoreService.GetEmployeeByUserName(BDIdentity.GetCurrent().Name);
            var tagsForEmployee = this.workItemTags.Where(t => t.EmployeeID == workItemEmployee.UserID.Value);

            e.DisplayValue = e.DisplayValue.ToString().Trim();
            if (tagsForEmployee.Any(t => t.Description == e.DisplayValue.ToString() && !t.IsAvailable))
            {
                // Yes reactivates the existing tag under its current ID. No or Cancel clears the
                // typed text and marks the event handled, so nothing new is added.
                if (MessageBox.Show(this, "The typed tag already exists as an inactive tag, would you like to enable the tag?", "Confirm", MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                {
                    // Besides the description, the employee ID is checked again here, although
                    // tagsForEmployee is already filtered by that user.
                    FormattedWorkItemTag foundTag = tagsForEmployee
                        .FirstOrDefault(t => t.Description == e.DisplayValue.ToString() && t.EmployeeID == workItemEmployee.UserID);

                    WorkItemTag workItemTag = new WorkItemTag
                    {
                        WorkItemTagID = foundTag.WorkItemTagID,
                        EmployeeID = workItemEmployee.Employee.EmployeeID,
                        Description = e.DisplayValue.ToString(),
                        IsActive = true
                    };

                    WorkItemTag updatedTag = this._presenter.AccountingService.CreateOrUpdateWorkItemTag(workItemTag);
                    // Replaces the inactive copy with the returned tag in the local list and rebinds
                    // so the new value can be resolved at once.
                    this.workItemTags.Remove(foundTag);
                    this.workItemTags.Add(new FormattedWorkItemTag(updatedTag));
                    this.formattedWorkItemTagBindingSource.DataSource = this.workItemTags;
                    e.Handled = true;
                }
                else
                {
                    e.DisplayValue = string.Empty;
                    e.Handled = true;
                }
            }
            else if (tagsForEmployee.Any(t => t.Description == e.DisplayValue.ToString() && t.IsAvailable))
            {
                // For an already available tag only a message is shown, and Handled stays false.
                MessageBox.Show(this, "The typed tag already exists", "Confirm", MessageBoxButtons.OK);
            }
            else
            {
                // Empty text after trimming skips the prompt, and so does answering No. In both
                // cases the event is left unhandled and no tag is created.
                if ((string)e.DisplayValue != string.Empty && MessageBox.Show(this, "Create the '" + e.DisplayValue.ToString() + "' Work Item Tag?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    WorkItemTag workItemTag = new WorkItemTag
                    {
                        EmployeeID = workItemEmployee.Employee.EmployeeID,
                        Description = e.DisplayValue.ToString(),
                        IsActive = true,
                        IsAvailable = true
                    };

                    WorkItemTag updatedTag = this._presenter.AccountingService.CreateOrUpdateWorkItemTag(workItemTag);
                    // The tag returned by the service is added, and the list is rebound so that
                    // the new value can be resolved once the event is marked handled.
                    this.workItemTags.Add(new FormattedWorkItemTag(updatedTag));
                    this.formattedWorkItemTagBindingSource.DataSource = this.workItemTags;
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// With no focused entry, a new row is created first. Whether the entry is already in
        /// TimedEntries decides between stop and start. Afterwards the focused row is unselected,
        /// the grid is repainted and the panel is reformatted, and the entry is returned for the
        /// caller to use.
        /// </summary>
        public FormattedWorkItemEntry ToggleTimer()
        {
            FormattedWorkItemEntry entry = this.entryListDataGridView.GetRow(this.entryListDataGridView.FocusedRowHandle) as FormattedWorkItemEntry;

            if (entry is null)
            {
                entry = this.CreateEntry();
            }

            if (this.TimedEntries.ContainsKey(entry))
            {
                this.StopTimer(entry);
            }
            else
            {
                this.StartTimer(entry);
            }

            this.entryListDataGridView.UnselectRow(this.entryListDataGridView.FocusedRowHandle);
            this.entryListDataGridView.Invalidate();
            this.FormatPanelForRow(this.entryListDataGridView.FocusedRowHandle, true);

            return entry;
        }

        public FormattedWorkItemEntry CreateEntry()
        {
            // Closing an open editor before adding the row ends the edit on the current row first.
            if (this.entryListDataGridView.ActiveEditor is not null)
            {
                this.entryListDataGridView.CloseEditor();
            }

            // UpdateCurrentRow commits the new row at once. Focus then goes to the matter number
            // when that column is visible, otherwise to the title, with its editor open.
            this.entryListDataGridView.AddNewRow();
            this.entryListDataGridView.UpdateCurrentRow();

            this.entryListDataGridView.FocusedColumn = this.colMatterNumber.Visible ? this.colMatterNumber : this.colTitle;
            this.entryListDataGridView.ShowEditor();
            return this.entryListDataGridView.GetRow(this.entryListDataGridView.FocusedRowHandle) as FormattedWorkItemEntry;
        }

        /// <summary>
        /// Unlike the parameterless overload, this one neither closes an open editor nor commits
        /// the new row. It fills in the matter cell and opens the title editor.
        /// </summary>
        public FormattedWorkItemEntry CreateEntry(FormattedMatter matter)
        {
            this.entryListDataGridView.AddNewRow();
            this.entryListDataGridView.SetFocusedRowCellValue(this.colMatterNumber, matter);
            this.entryListDataGridView.FocusedColumn = this.colTitle;
            this.entryListDataGridView.ShowEditor();
            return this.entryListDataGridView.GetRow(this.entryListDataGridView.FocusedRowHandle) as FormattedWorkItemEntry;
        }
        public void StartTimer(FormattedWorkItemEntry entry)
        {
            this._presenter.StartTimer(entry);
            this.entryListDataGridView.HideEditor();
        }
        /// <summary>
        /// The button state is read after the presenter has stopped the timer and the grid is
        /// committed. If the entry is still in TimedEntries the button offers Stop, otherwise
        /// Start.
        /// </summary>
        public void StopTimer(FormattedWorkItemEntry entry)
        {
            this._presenter.StopTimer(entry);
            this.entryListDataGridView.HideEditor();
            this.QuickCommit(false);
            if (this.TimedEntries.ContainsKey(entry))
            {
                this.timerButton.Image = IconResources.WorkItemEntry_Stop_32;
                this.timerButton.Text = "Stop Timer";
            }
            else
            {
                this.timerButton.Image = IconResources.WorkItemEntry_Start_32;
                this.timerButton.Text = "Start Timer";
            }
        }
        /// <summary>
        /// Unlike the public overload, this one does not hide the editor or update the timer
        /// button, and lets the caller choose whether duration is calculated.
        /// </summary>
        private void StopTimer(FormattedWorkItemEntry entry, bool calculateDuration)
        {
            this._presenter.StopTimer(entry, calculateDuration);
            this.QuickCommit(false);
        }
    }
}
