/*
 * Edits work item entries in a flyout window kept at the bottom-right of the primary screen's
 * working area. Choosing a task type or a matter updates the focused grid row's billing status,
 * tax code, rates and itemised flag, using presenter rate lookups. The form switches between a
 * list view and an edit view, and each switch stores the current size for the other view in
 * _listSize or _editorSize before applying its own. Entries found in the presenter's TimedEntries
 * count as running timers, which set the start/stop icons and the tray tooltip. Validation marks
 * the editors through dxErrorProvider.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Common.Logging;
using LANBEREX.Accounting.Library;
using LANBEREX.Accounting.Interface.Constants;


namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class WorkItemEntryFlyoutForm : Form, IWorkItemEntryListView, IItemListView
    {
        #region Private Methods

        /// <summary>
        /// Amended to apply the correct tax code dependent on the tax free status of the matter OR if the matter is null
        /// </summary>
        private void OnTaskTypeSelected(FormattedTaskType selectedTaskType)
        {
            // A null selection leaves the entry and its narration untouched.
            if (selectedTaskType == null)
                return;

            FormattedTaskType lastTaskType = null;
            string existingText = null;

            // The task type is applied to the focused grid row, which may be null. In that case
            // the rate and narration work below is skipped.
            FormattedWorkItemEntry entry = (FormattedWorkItemEntry)entryListGridView.GetRow(entryListGridView.FocusedRowHandle);

            if (entry != null)
            {
                // Reselecting the entry's current task type returns at once, so rates and title
                // already edited by the user are not recalculated.
                if (entry.TaskTypeID == selectedTaskType.TaskTypeID)
                    return;

                entry.TaskType = selectedTaskType.Inner;

                if (selectedTaskType.BillingStatus != null)
                {
                    short billingStatus = selectedTaskType.BillingStatus.Value;
                    if (entry.Matter != null)
                    {
                        MatterPropertyValue nonBillableMatter = entry.Matter.GetMatterProperty(MatterPropertyID.MatterNonBillable);
                        // A matter flagged non-billable overrides the task type's billing status,
                        // whatever the task type says.
                        if (nonBillableMatter != null && nonBillableMatter.PropertyValue.BooleanValue.GetValueOrDefault(false))
                            billingStatus = (short)BillingStatusType.NonBillable;
                    }
                    entry.BillingStatus = billingStatus;
                }
                if (selectedTaskType.ItemType.HasValue)
                {
                    entry.WorkItemTypeID = selectedTaskType.ItemType.Value;
                    itemTypeLookUpEdit.EditValue = selectedTaskType.ItemType.Value;
                }

                if (selectedTaskType.TaxCodeDefinitionID.HasValue)
                {
                    long taxCodeDefinitionID = selectedTaskType.TaxCodeDefinitionID.Value;
                    if (entry.Matter != null)
                    {
                        MatterPropertyValue taxFreeMatter = entry.Matter.GetMatterProperty(MatterPropertyID.MatterTaxFree);
                        // A tax-free matter replaces the task type's tax code with the configured
                        // default tax-free code, or with 1 when the configuration has none.
                        if (taxFreeMatter != null && taxFreeMatter.PropertyValue.BooleanValue.GetValueOrDefault(false))
                            taxCodeDefinitionID = this._presenter.AccountingConfig.DefaultTaxFreeCodeID.GetValueOrDefault(1);
                    }
                    entry.TaxCode = taxCodeDefinitionID;
                }

                    // Finds which known task type narration the current title starts with
                    // (case-insensitive), so that prefix can be swapped for the new one below.
                    lastTaskType = taskTypes.FirstOrDefault(tt => entry.Title != null
                        && entry.Title.StartsWith(tt.Narration, StringComparison.CurrentCultureIgnoreCase));

                existingText = entry.Title;

                // The first rate found with the flag false goes to Rate, and the first found with
                // true goes to AdjustedRate. A missing definition clears the field to null instead
                // of keeping the old value.
                RateInfo billingRateInfo = _presenter.FindRateDefinitions(entry, false).FirstOrDefault();
                RateInfo wipRateInfo = _presenter.FindRateDefinitions(entry, true).FirstOrDefault();

                entry.Rate = billingRateInfo != null ? billingRateInfo.Amount : null;
                entry.AdjustedRate = wipRateInfo != null ? wipRateInfo.Amount : null;
                // Any entry that is not a timed fee is always itemised. A timed fee is itemised
                // only when the adjusted rate definition says so.
                entry.BillAsItemised = entry.WorkItemTypeID != (short)WorkItemType.TimedFee || (wipRateInfo != null && wipRateInfo.BillAsItemised);
            }

            // Example: with a known narration "Call" and title "Call with client", selecting
            // "Meeting" gives "Meeting" + " " + "with client" = "Meeting with client". A title
            // that starts with no known narration is kept unchanged, and an empty title becomes
            // just the new narration.
            if (!string.IsNullOrEmpty(existingText) && lastTaskType != null)
            {
                existingText = selectedTaskType.Narration + " " + existingText.Substring(lastTaskType.Narration.Length).Trim();
            }
            else if (string.IsNullOrEmpty(existingText))
            {
                existingText = selectedTaskType.Narration;
            }

            if (entry != null)
                entry.Title = existingText;
        }
        #endregion

        #region EventHandlers

        private void matterListView_SelectionCommitted(object sender, SelectEventArgs e)
        {
            // Committing a matter clears _keepOpen.
            _keepOpen = false;
            FormattedMatter formattedMatter = e.SelectedItem as FormattedMatter;
            FormattedWorkItemEntry entry = entryListGridView.GetRow(entryListGridView.FocusedRowHandle) as FormattedWorkItemEntry;

            // With no focused row, a new row is added and committed, so the chosen matter always
            // has an entry to land on.
            if (entry == null)
            {
                entryListGridView.AddNewRow();
                entryListGridView.UpdateCurrentRow();
                entry = entryListGridView.GetRow(entryListGridView.FocusedRowHandle) as FormattedWorkItemEntry;
            }
            if (formattedMatter != null)
            {
                // The matter is set before the rate criteria are built, because rates depend on
                // matter, client and matter category as well as employee and start time.
                entry.Matter = formattedMatter;

                LANBEREX.Accounting.Interface.Constants.BillingRateExpressionCriteria normalRateCriteria = new LANBEREX.Accounting.Interface.Constants.BillingRateExpressionCriteria
                {
                    TaskTypeID = entry.TaskTypeID,
                    MatterID = formattedMatter.MatterID,
                    ClientID = formattedMatter.ClientID,
                    EmployeeID = entry.EmployeeID,
                    EmployeeRateSetID = entry.Employee == null ? null : entry.Employee.RateSetID,
                    BillingGradeID = entry.Employee == null ? null : entry.Employee.EffectiveAsAtBillingGradeId(entry.StartTime),
                    JobTitle = entry.Employee == null ? null : entry.Employee.JobTitle,
                    MatterCategory = formattedMatter.MatterCategory,
                    EntryTypeID = entry.WorkItemTypeID,
                    Time = entry.StartTime,
                    GetBillingRate = false
                };

                // The two criteria objects differ only in GetBillingRate. The false lookup fills
                // Rate and the true lookup fills AdjustedRate, each from its first match.
                RateInfo rateInfo = _presenter.FindRateDefinitions(normalRateCriteria).FirstOrDefault();

                var wipRateCriteria = new LANBEREX.Accounting.Interface.Constants.BillingRateExpressionCriteria
                {
                    TaskTypeID = entry.TaskTypeID,
                    MatterID = formattedMatter.MatterID,
                    ClientID = formattedMatter.ClientID,
                    EmployeeID = entry.EmployeeID,
                    EmployeeRateSetID = entry.Employee == null ? null : entry.Employee.RateSetID,
                    BillingGradeID = entry.Employee == null ? null : entry.Employee.EffectiveAsAtBillingGradeId(entry.StartTime),
                    JobTitle = entry.Employee == null ? null : entry.Employee.JobTitle,
                    MatterCategory = formattedMatter.MatterCategory,
                    EntryTypeID = entry.WorkItemTypeID,
                    Time = entry.StartTime,
                    GetBillingRate = true
                };

                RateInfo adjustedRateInfo = _presenter.FindRateDefinitions(wipRateCriteria).FirstOrDefault();

                entry.Rate = rateInfo == null ? null : rateInfo.Amount;
                entry.AdjustedRate = adjustedRateInfo == null ? null : adjustedRateInfo.Amount;

                // Without an adjusted rate, only the entry type decides itemisation, so a timed
                // fee falls back to not itemised.
                if (adjustedRateInfo != null)
                {
                    entry.BillAsItemised = entry.WorkItemTypeID != (short)WorkItemType.TimedFee || adjustedRateInfo.BillAsItemised;
                }
                else
                {
                    entry.BillAsItemised = entry.WorkItemTypeID != (short)WorkItemType.TimedFee;
                }

                // Billing stages are refreshed because the valid stages depend on the newly chosen
                // matter.
                ShowValidBillingStages(entry);
            }
        }

        private void warningToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Runs only when no other tooltip has been supplied, and only for the entry grid.
            if (e.Info == null)
            {
                if (e.SelectedControl == entryListDataGridControl)
                {
                    DevExpress.XtraGrid.Views.Grid.GridView view = entryListDataGridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    var hitInfo = view.CalcHitInfo(e.ControlMousePosition);
                    // Outside a data cell no tooltip is produced.
                    if (!hitInfo.InRowCell)
                        return;
                    string cellInfo = view.GetRowCellDisplayText(hitInfo.RowHandle, hitInfo.Column);

                    // The default tooltip shows the cell's display text under a title made of the
                    // row handle and the column.
                    string title = hitInfo.RowHandle.ToString() + " - " + hitInfo.Column.ToString();
                    e.Info = new ToolTipControlInfo(title, cellInfo);

                    FormattedWorkItemEntry entry = entryListGridView.GetRow(hitInfo.RowHandle) as FormattedWorkItemEntry;
                    if (entry == null)
                        return;

                    // For the matter and narration columns, matter notifications replace the
                    // default tooltip. Each message is followed by a newline. With no matter or no
                    // notifications, the plain cell tooltip stays.
                    if (hitInfo.Column == colMatterDisplay || hitInfo.Column == colNarration)
                    {
                        if (entry.Matter == null || entry.Matter.MatterNotifications.Count == 0)
                            return;

                        string notifications = string.Empty;
                        foreach (MatterNotification notification in entry.Matter.MatterNotifications)
                            notifications += notification.Message + Environment.NewLine;

                        e.Info = new ToolTipControlInfo(title, notifications, "Notifications", ToolTipIconType.Question);
                    }
                }
            }
        }

        private void WorkItemEntryFlyoutForm_VisibleChanged(object sender, EventArgs e)
        {
            // Each show or hide places the form 15 pixels from the right and bottom of the primary
            // screen's working area, whatever size it currently has.
            this.Left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width - 15);
            this.Top = (Screen.PrimaryScreen.WorkingArea.Height - this.Height - 15);

            if (this.Visible)
            {
                // The date labels and today's entries are refreshed each time the flyout becomes
                // visible.
                dayOfWeekLabel.Text = string.Format("{0:dddd}", DateTime.Today);
                shortDateLabel.Text = string.Format("{0:d MMM}", DateTime.Today);
                LoadTodaysEntries();
            }
        }

        private void LoadTodaysEntries()
        {
            // Loads from today's midnight up to tomorrow's midnight for the signed-in employee.
            // WorkItemTypes is a one-element array holding the enum's default value.
            _presenter.LoadData(new WorkItemEntryLoadArgs()
            {
                MinDate = DateTime.Today,
                MaxDate = DateTime.Today.AddDays(1),
                WorkItemTypes = new WorkItemType[1],
                EmployeeID = _presenter.Identity.Employee.EmployeeID
            });
        }
        private void newButton_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // The matter selector cache is cleared before a new entry is created, so the
                // matter list is fetched fresh.
                _matterSelector.ClearCache();
                CreateEntry();
            }
            catch
            {
                // If creation fails, the toggle button is unchecked again and the exception is
                // rethrown. The finally block always restores the cursor.
                newButton.Checked = false;
                throw;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        private void ShowEntryEditView()
        {
            // The list size is saved here and restored by ShowEntryListView, which in turn saves
            // the editor size back into _editorSize.
            _listSize = this.Size;
            this.Size = _editorSize;

            this.Left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width - 15);
            this.Top = (Screen.PrimaryScreen.WorkingArea.Height - this.Height - 15);

            // Visibility is read before it changes, so the panel is moved and widened by 31 only
            // when coming from the list view. Repeated calls while already editing do not widen it
            // again.
            bool isVisible = editPanelControl.Visible;

            if (!isVisible)
            {
                editPanelControl.Visible = _editMode = true;
                listPanelControl.Visible = false;
            }
            _matterSelector.ClearSelection();
            newButton.Visible = false;

            if (!isVisible)
            {
                editPanelControl.Location = new System.Drawing.Point(58, 36);
                editPanelControl.Size = new System.Drawing.Size(editPanelControl.Size.Width + 31, editPanelControl.Size.Height);
            }

            // An entry present in TimedEntries has a running timer. The button, duration
            // background and tray icon then show the stop state, and otherwise they show the start
            // state.
            if (!_presenter.TimedEntries.ContainsKey(_currentEntry))
            {
                resumePauseButton.Image = IconResources.WorkItemEntry_Start_16;
                durationTextEdit.BackColor = Color.Empty;
                trayIcon.Icon = Icon.FromHandle(((Bitmap)(IconResources.WorkItemEntry_Start_16)).GetHicon());
                UpdateTrayIconTooltip();
            }
            else
            {
                resumePauseButton.Image = IconResources.WorkItemEntry_Stop_16;
                durationTextEdit.BackColor = Color.FromArgb(192, 255, 192);
                trayIcon.Icon = Icon.FromHandle(((Bitmap)(IconResources.WorkItemEntry_Stop_16)).GetHicon());
                UpdateTrayIconTooltip();
            }

            ShowValidRates();
            ShowValidBillingStages(_currentEntry);

            // Itemised fees show the quantity panel, and every other type shows the time panel.
            // The item type editor is set to match.
            timeItemPanel.Visible = _currentEntry.WorkItemTypeID != (short)WorkItemType.ItemisedFee;
            itemisedPanelControl.Visible = _currentEntry.WorkItemTypeID == (short)WorkItemType.ItemisedFee;
            if (itemisedPanelControl.Visible)
            {
                itemTypeLookUpEdit.EditValue = (short)WorkItemType.ItemisedFee;
                quantityTextEdit.Text = _currentEntry.Units.ToString();
            }
            else
                itemTypeLookUpEdit.EditValue = (short)WorkItemType.TimedFee;

            matterSearchLookUpEdit.Focus();
            dxErrorProvider.ClearErrors();
        }
        public FormattedWorkItemEntry ToggleTimer()
        {
            // The focused row is toggled. Without one, nothing happens and null is returned to the
            // caller.
            FormattedWorkItemEntry selectedEntry = (FormattedWorkItemEntry)entryListGridView.GetRow(entryListGridView.FocusedRowHandle);
            if (selectedEntry == null)
                return null;
            if (_presenter.TimedEntries.ContainsKey(selectedEntry))
                StopTimer(selectedEntry);
            else
                StartTimer(selectedEntry);

            // The row is unselected, the grid is repainted so the running-timer state shows, and
            // any open cell editor is closed.
            entryListGridView.UnselectRow(entryListGridView.FocusedRowHandle);
            entryListGridView.Invalidate();
            entryListGridView.HideEditor();
            return selectedEntry;
        }
        private void openManageScreenLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ManageWorkItemEntriesTarget target = new ManageWorkItemEntriesTarget();
            // The manage screen is opened through the action catalog. The view and work item it
            // reports back are kept in fields.
            this.ActionCatalogService.Execute("O:Accounting.ManageWorkItemEntries", this.WorkItem, this, target);
            _entryListView = target.View;
            _entryListViewWorkItem = target.WorkItem;
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // A stale task type error is cleared when a task type is not required or one has been
            // entered.
            if (!_presenter.AccountingService.GetAccountingConfig().TaskTypeMandatory || !string.IsNullOrWhiteSpace(taskTypeLookUpEdit.Text))
                dxErrorProvider.SetError(taskTypeLookUpEdit, null);

            // Saves in save-and-new mode when that mode is on. The form hides only if _closeOnSave
            // was set, and the flag is always reset afterwards.
            SaveEntry(null, _saveAndNewMode);
            if (_closeOnSave)
                this.Visible = false;
            _closeOnSave = false;
        }

        /// <summary>
        /// Amended to correct the validation for the Billing stage
        /// </summary>
        private bool ShowEntryValidation(FormattedWorkItemEntry entry)
        {
            // Returns true when any error was set, not when the entry is valid. Errors from
            // earlier calls are cleared first.
            dxErrorProvider.ClearErrors();
            if (string.IsNullOrWhiteSpace(narrationMemoEdit.Text))
            {
                dxErrorProvider.SetIconAlignment(narrationMemoEdit, ErrorIconAlignment.TopRight);
                dxErrorProvider.SetError(narrationMemoEdit, "Please specify a narration");
            }

            // A billing stage is required only when the presenter says a billing plan is mandatory
            // for _currentEntry.
            if (this._presenter.IsBillingPlanMandatory(this._currentEntry) && billingStageTreeListLookUpEdit.EditValue == null)
            {
                dxErrorProvider.SetIconAlignment(billingStageTreeListLookUpEdit, ErrorIconAlignment.TopRight);
                dxErrorProvider.SetError(billingStageTreeListLookUpEdit, "Please specify a billing stage");
            }
            else
            {
                dxErrorProvider.SetError(billingStageTreeListLookUpEdit, null);
            }

            // The task type requirement is read from the accounting configuration on each
            // validation.
            if (this._presenter.AccountingService.GetAccountingConfig().TaskTypeMandatory && string.IsNullOrWhiteSpace(taskTypeLookUpEdit.Text))
            {
                dxErrorProvider.SetIconAlignment(taskTypeLookUpEdit, ErrorIconAlignment.TopRight);
                dxErrorProvider.SetError(taskTypeLookUpEdit, "Please specify a task type");
            }
            else
            {
                dxErrorProvider.SetError(taskTypeLookUpEdit, null);
            }

            return dxErrorProvider.HasErrors;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            CancelEdit();
            UpdateTrayIconTooltip();
        }

        private void CancelEdit()
        {
            // The tray icon is reset to the start state before any confirmation.
            _closeOnSave = false;
            trayIcon.Icon = Icon.FromHandle(((Bitmap)(IconResources.WorkItemEntry_Start_16)).GetHicon());
            if (_creatingNew)
            {
                // A new entry with narration or file note text asks before it is discarded, with
                // No as the default button. Answering No returns and leaves the editor open with
                // the entry kept.
                if (!string.IsNullOrWhiteSpace(narrationMemoEdit.Text) || !string.IsNullOrWhiteSpace(fileNoteMemoEdit.Text))
                    if (DialogResult.No == MessageBox.Show(this, "Are you sure you want to delete this new entry?", "Work Item Entry",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                        return;
                // A new entry that is cancelled is removed from the binding source. An existing
                // entry is left as it is.
                entryBindingSource.Remove(_currentEntry);
            }
            ShowEntryListView();
        }

        private void ShowEntryListView()
        {
            // Mirrors ShowEntryEditView: the editor size is saved and the list size restored, then
            // the form is re-anchored to the bottom-right corner.
            _editorSize = this.Size;
            this.Size = _listSize;

            this.Left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width - 15);
            this.Top = (Screen.PrimaryScreen.WorkingArea.Height - this.Height - 15);

            editPanelControl.Visible = _editMode = false;
            listPanelControl.Visible = true;

            newButton.Checked = false;
            newButton.Visible = true;

            editPanelControl.Location = new System.Drawing.Point(85, 36);
            // The edit panel is moved back and its width matched to the list panel, undoing the
            // widening done on entering edit mode.
            editPanelControl.Size = new System.Drawing.Size(listPanelControl.Width, editPanelControl.Size.Height);
            _creatingNew = false;
        }

        #endregion

        #region Private Methods
        private void UpdateTrayIconTooltip()
        {
            // Outside edit mode the tooltip shows only the product name.
            if (_editMode)
            {
                string trayText = _presenter.TimedEntries.ContainsKey(_currentEntry) ? "Timer Running " : "Timer Stopped ";
                if (SelectedEntry != null)
                {
                    if (SelectedEntry.Duration.HasValue)
                    {
                        TimeSpan span = SelectedEntry.Duration.Value;
                        // Hours use the floored total, so a span of 26h 5m 3s shows "26:05:03"
                        // instead of wrapping at 24 hours.
                        trayText += string.Format("{0:00}:{1:00}:{2:00}", Math.Floor(span.TotalHours), span.Minutes, span.Seconds) + " ";
                    }
                }

                if (SelectedEntry != null && !string.IsNullOrWhiteSpace(SelectedEntry.MatterDisplayName))
                {
                    trayText += "- Matter " + SelectedEntry.MatterDisplayName;
                }
                // NotifyIcon rejects text longer than 63 characters, so longer text is cut to 60
                // characters and "..." is added.
                trayIcon.Text = trayText.Length > 60 ? trayText.Substring(0, Math.Min(trayText.Length, 60)) + "..." : trayText;
            }
            else
            {
                trayIcon.Text = string.Format("{0}", Application.ProductName);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                // The tray icon is disposed together with the components, and only when components
                // is not null.
                trayIcon.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        private void ShowValidRates()
        {
            // The rate list is cleared first, so with no current entry, or for a Break entry, it
            // stays empty.
            rateDefinitionComboBox.Properties.Items.Clear();
            if (_currentEntry != null)
            {
                if (_currentEntry.WorkItemTypeID == (short)WorkItemType.Break)
                    return;

                IList<RateInfo> rates = _presenter.FindRateDefinitions(_currentEntry, false);
                this.rateDefinitionComboBox.Properties.Items.AddRange(rates.ToArray());

                // Free text entry of a rate is allowed for any non-timed-fee entry. A timed fee
                // allows it only when the presenter permits custom billing rates, and otherwise a
                // rate must be picked from the list.
                this.rateDefinitionComboBox.Properties.TextEditStyle = _currentEntry.WorkItemTypeID != (short)WorkItemType.TimedFee || _presenter.CanSetCustomBillingRate ? DevExpress.XtraEditors.Controls.TextEditStyles.Standard : DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            }
        }
    }
}
