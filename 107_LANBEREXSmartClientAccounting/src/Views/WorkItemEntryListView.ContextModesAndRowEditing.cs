/*
 * Handles the row-level behaviour of the work-item entry grid. Toolbar handlers change the status
 * of selected entries or copy one rate to them, the two SetContextMode overloads switch between a
 * date view and a matter view, and grid events decide which rows and cells may be edited, delete
 * entries and start spell checking. The isMatterSpecificMode field ties these together:
 * SetContextMode sets it, and ContextMode and FormatRowForEditing read it. Batch actions and
 * deletion skip entries owned by another employee unless the presenter grants
 * CanManageOthersEntries. FormatRowForEditing runs on every focus change and after a batch status
 * change, and ends by raising ItemSelect.
 */
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class WorkItemEntryListView : LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView, LANBEREX.SmartClient.Accounting.Views.IWorkItemEntryListView, LANBEREX.SmartClient.Infrastructure.Library.Views.IItemListView, LANBEREX.SmartClient.Infrastructure.Library.UI.IRibbonTabPageView, LANBEREX.Accounting.Interface.Services.IAvailableTimeEntryView
    {
        /// <summary>
        /// Sets the status of the selected entries to the WorkItemStatusType held in the pressed
        /// button's Tag. It does nothing unless the button has a Tag, is in its Down (checked)
        /// state and the event carries a link.
        /// </summary>
        private void batchChangeEntryStatusItem_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DevExpress.XtraBars.BarButtonItem btn = (DevExpress.XtraBars.BarButtonItem)sender;
            if ((btn == null || btn.Tag == null || !btn.Down || e.Link == null))
            {
                return;
            }
            // Turns each selected row handle into its entry and keeps only the entries this user
            // may change: all of them with CanManageOthersEntries, otherwise those with no
            // employee or owned by the current employee.
            LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry[] syncEntries = this.entryListDataGridView.GetSelectedRows().Select(hd => ((LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry)(this.entryListDataGridView.GetRow(hd)))).Where(se => (this._presenter.CanManageOthersEntries || (se.Employee == null || se.Employee.EmployeeID == this._presenter.Identity.Employee.EmployeeID))).ToArray();
            LANBEREX.Accounting.Interface.Constants.WorkItemStatusType status = ((LANBEREX.Accounting.Interface.Constants.WorkItemStatusType)(btn.Tag));
            // Finalized is handed to FinaliseSelectedEntries; the filtered array is applied only
            // to the other statuses.
            if ((status == LANBEREX.Accounting.Interface.Constants.WorkItemStatusType.Finalized))
            {
                this.FinaliseSelectedEntries();
            }
            else
            {
                foreach (LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry entry in syncEntries)
                {
                    // Entries store the status as a short, so the enum is cast back before
                    // assignment.
                    entry.WorkItemStatus = ((short)(status));
                }
            }
            // Re-evaluates the focused row because its status decides editability; in date mode a
            // row stays editable only while Pending, so a row just set to another status becomes
            // read-only here.
            this.FormatRowForEditing(this.entryListDataGridView.FocusedRowHandle);
        }

        /// <summary>
        /// Copies the focused row's EditRate to every selected entry after the user confirms.
        /// </summary>
        private void applyRateToSelectedButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // A FocusedRowHandle of -1 means no row has focus, so there is no rate to copy.
            if ((this.entryListDataGridView.FocusedRowHandle == -1))
            {
                return;
            }
            LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry rowSource = ((LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry)(this.entryListDataGridView.GetRow(this.entryListDataGridView.FocusedRowHandle)));
            if ((rowSource == null))
            {
                return;
            }
            // The question shows the rate about to be applied. Button2 (No) is the default, so
            // pressing Enter cancels.
            if ((System.Windows.Forms.DialogResult.No == System.Windows.Forms.MessageBox.Show(string.Format(SelbeRa.Accounting.Resources.UIResources.BatchSetWorkItemEntryRateQuestion, rowSource.EditRate), "Work Item Entries", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button2)))
            {
                return;
            }
            LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry[] syncEntries = this.entryListDataGridView.GetSelectedRows().Select(h => ((LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry)(this.entryListDataGridView.GetRow(h)))).Where(se => (this._presenter.CanManageOthersEntries || (se.Employee == null || se.Employee.EmployeeID == this._presenter.Identity.Employee.EmployeeID))).ToArray();
            foreach (LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry entry in syncEntries)
            {
                // Only Billable entries still Pending take the rate. Example: with a Billable
                // Pending row, a NonBillable row and a Finalized row selected, only the first
                // changes; the other two keep their own rates.
                if (((entry.BillingStatus == (short)BillingStatusType.Billable) 
                            && (entry.WorkItemStatus == (short)WorkItemStatusType.Pending)))
                {
                    entry.EditRate = rowSource.EditRate;
                }
            }
        }

        /// <summary>
        /// Returns the focused row as an entry, or null when no row is focused or the row is not a
        /// FormattedWorkItemEntry.
        /// </summary>
        public LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry SelectedEntry
        {
            get
            {
                return (this.entryListDataGridView.GetRow(this.entryListDataGridView.FocusedRowHandle) as LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry);
            }
        }

        /// <summary>
        /// Switches to the date view: clears the matter flag, remembers the date, shows the matter
        /// columns and the timer, and hides the employee column.
        /// </summary>
        public void SetContextMode(System.DateTime date)
        {
            this.isMatterSpecificMode = false;
            this.dateSpecificDate = date;
            this.timerButton.Visible = true;
            this.colMatterNumber.Visible = true;
            this.colMatterDetails.Visible = true;
            this.colEmployeeID.Visible = false;
            // The layout is stored as bytes. Restoring it after the column settings lets a saved
            // layout override them, and a failed restore is ignored so the current layout stays.
            if ((this.config.EmployeeViewLayout != null))
            {
                try
                {
                    this.entryListDataGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(this.config.EmployeeViewLayout));
                }
                catch
                {
                }
            }
            this.currentFilterLabel.Visible = true;
            this.colTimerButton.Visible = true;
            this.colTimerButton.OptionsColumn.AllowFocus = true;
            // The status column becomes editable for Administrators. Nothing in this method sets
            // it back to false, so an earlier grant persists.
            if (this._presenter.Principal.IsInRole("Administrator"))
            {
                this.colWorkItemStatus.OptionsColumn.AllowEdit = true;
            }
            // Places the grid's new-item row at the top or bottom according to the user's
            // configuration.
            this.entryListDataGridView.OptionsView.NewItemRowPosition = ((this._userConfig.NewItemRowAtBottom ? DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom : DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top));
        }

        /// <summary>
        /// Switches to the matter view: sets the matter flag, clears the date, hides the matter
        /// columns and shows the employee column.
        /// </summary>
        public void SetContextMode(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter matter)
        {
            // A MatterID of 0 disables the tab bar check item.
            this.tabBarCheckItem.Enabled = (matter.MatterID != 0);
            this.openMatterBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.isMatterSpecificMode = true;
            this.dateSpecificDate = null;
            this.colTimerButton.Visible = true;
            this.colTimerButton.OptionsColumn.AllowFocus = true;
            this.colMatterNumber.Visible = false;
            this.colMatterDetails.Visible = false;
            this.colEmployeeID.Visible = true;
            if ((this.config.MatterViewLayout != null))
            {
                try
                {
                    this.entryListDataGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(this.config.MatterViewLayout));
                }
                catch
                {
                }
            }
            this.currentFilterLabel.Visible = false;
            if (this._presenter.Principal.IsInRole("Administrator"))
            {
                this.colWorkItemStatus.OptionsColumn.AllowEdit = true;
            }
            // If the presenter forbids posting to this matter, the new-item row is disabled and
            // the method returns before a new-row position is applied.
            if ((this._presenter.WorkItemEntryPostingIsPermitted(matter.MatterID) == false))
            {
                this.DisableNewRow();
                return;
            }
            this.entryListDataGridView.OptionsView.NewItemRowPosition = ((this._userConfig.NewItemRowAtBottom ? DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom : DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top));
        }

        /// <summary>
        /// Reports MatterSpecific only while isMatterSpecificMode is true; otherwise it reports
        /// DateSpecific, which is also the result before any SetContextMode call.
        /// </summary>
        public LANBEREX.SmartClient.Accounting.Views.WorkItemEntryListDisplayMode ContextMode
        {
            get
            {
                if ((this.isMatterSpecificMode == false))
                {
                    return LANBEREX.SmartClient.Accounting.Views.WorkItemEntryListDisplayMode.DateSpecific;
                }
                else
                {
                    return LANBEREX.SmartClient.Accounting.Views.WorkItemEntryListDisplayMode.MatterSpecific;
                }
            }
        }

        /// <summary>
        /// Passes the close request through OnClosing, so handlers can veto it by setting e.Cancel.
        /// </summary>
        public void QueryClosing(System.ComponentModel.CancelEventArgs e)
        {
            this.OnClosing(e);
        }

        private void OnChangesCommitted(LANBEREX.SmartClient.Accounting.Views.ChangesCommittedEventArgs args)
        {
            if ((this.ChangesCommitted != null))
            {
                this.ChangesCommitted(this, args);
            }
        }

        private void OnSelectedEntryChanged(LANBEREX.SmartClient.Accounting.Views.SelectedEntryChangedEventArgs args)
        {
            if ((this.SelectedEntryChanged != null))
            {
                this.SelectedEntryChanged(this, args);
            }
        }

        /// <summary>
        /// Asks through the presenter whether unsaved entries should be saved. The Yes, No or
        /// Cancel answer goes back to the caller.
        /// </summary>
        public System.Windows.Forms.DialogResult ConfirmSave()
        {
            string questionMsg = "You have unsaved timesheet entries. Would you like to save them?";
            return this._presenter.ShowMessageDialog(questionMsg, "Timesheet", System.Windows.Forms.MessageBoxButtons.YesNoCancel);
        }

        public event System.EventHandler<LANBEREX.SmartClient.Infrastructure.Interface.SelectEventArgs> ItemSelect;

        /// <summary>
        /// Every new row starts as a TimedFee entry.
        /// </summary>
        private void entryListDataGridView_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
            this.entryListDataGridView.SetRowCellValue(e.RowHandle, this.colWorkItemTypeID, ((short)(LANBEREX.Accounting.Interface.Constants.WorkItemType.TimedFee)));
            if (_userConfig.AutoStartTimer)
            {
                // PostEditor writes any value still in the open editor into the row before
                // ToggleTimer runs against it.
                entryListDataGridView.PostEditor();
                ToggleTimer();
            }
        }

        private void entryListDataGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            this.FormatRowForEditing(e.FocusedRowHandle);
        }

        /// <summary>
        /// Sets grid and detail-panel editability for the row at rowHandle and then raises
        /// ItemSelect for it.
        /// </summary>
        private void FormatRowForEditing(int rowHandle)
        {
            LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry entry = ((LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry)(this.entryListDataGridView.GetRow(rowHandle)));
            // In date mode only Pending entries are editable. In matter mode everything except
            // Billed or Drafted entries is editable. A null entry (no row) counts as editable in
            // both modes. Example: a Finalized Billable entry is read-only in date mode but
            // editable at grid level in matter mode; ShowingEditor still blocks its cells.
            if ((this.isMatterSpecificMode == false))
            {
                this.entryListDataGridView.OptionsBehavior.Editable = ((entry == null) 
                            || (entry.WorkItemStatus == (short)WorkItemStatusType.Pending));
            }
            else
            {
                this.entryListDataGridView.OptionsBehavior.Editable = ((entry == null) 
                            || ((entry.BillingStatus != (short)BillingStatusType.Billed) 
                            && (entry.BillingStatus != (short)BillingStatusType.Drafted)));
            }
            // canEdit is read before the ownership check below, so the detail-panel editors follow
            // the status rule only; another employee's entry switches off grid editing but not
            // these editors.
            bool canEdit = this.entryListDataGridView.OptionsBehavior.Editable;
            this.timerButton.Enabled = canEdit;
            this.taxInclusiveCheckEdit.Properties.ReadOnly = this.unitsTextEdit.Properties.ReadOnly = this.taxCodeLookUpEdit1.Properties.ReadOnly = this.durationTextEdit.Properties.ReadOnly = (canEdit == false);
            this.taxCodeLookUpEdit.Properties.ReadOnly = this.quantityTextBox.Properties.ReadOnly = this.unitPriceTextBox.Properties.ReadOnly = (canEdit == false);
            // The permission checks come after the canEdit assignments, so without the permission
            // the tax code and tax amount editors stay read-only whatever the row's state.
            if ((this._presenter.CanChangeTaxCode == false))
            {
                this.taxCodeLookUpEdit1.Properties.ReadOnly = this.taxCodeLookUpEdit.Properties.ReadOnly = true;
            }
            if ((this._presenter.CanSetCustomTaxAmount == false))
            {
                this.taxTextEdit1.Properties.ReadOnly = this.taxTextEdit.Properties.ReadOnly = true;
            }
            // Users who cannot manage others' entries cannot change the employee, and the grid is
            // not editable on rows owned by another employee.
            if ((this._presenter.CanManageOthersEntries == false))
            {
                this.employeeGridLookUpEdit.ReadOnly = true;
                if (((entry != null) 
                            && ((entry.Employee != null) 
                            && (entry.Employee.EmployeeID != this._presenter.Identity.Employee.EmployeeID))))
                {
                    this.entryListDataGridView.OptionsBehavior.Editable = false;
                }
            }
            FormatPanelForRow(rowHandle, true);
            // ItemSelect is not raised while isViewDataUpdating is set, so focus changes during a
            // data update do not look like user selections.
            if ((this.isViewDataUpdating == false))
            {
                this.OnItemSelect(new LANBEREX.SmartClient.Infrastructure.Interface.SelectEventArgs(((object)(this.entryListDataGridView.GetRow(rowHandle)))));
            }
        }

        protected virtual void OnItemSelect(LANBEREX.SmartClient.Infrastructure.Interface.SelectEventArgs selectEventArgs)
        {
            if ((this.ItemSelect != null))
            {
                this.ItemSelect(this, selectEventArgs);
            }
        }

        private void entryListDataGridView_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
        }

        private void entryListDataGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// The Delete key runs the same deletion as DeleteEntry for the current selection.
        /// </summary>
        private void entryListDataGridView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((e.KeyCode == System.Windows.Forms.Keys.Delete))
            {
                this.DeleteEntry();
            }
        }

        private void DeleteEntry()
        {
            // Closing the active editor first ends any in-progress edit before rows are collected
            // and removed.
            entryListDataGridView.CloseEditor();
            // Gathers the selected row handles plus the focused one, with Union removing
            // duplicates. Handles with no row behind them are dropped, and each remaining entry is
            // keyed by its handle.
            System.Collections.Generic.IDictionary<int, LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry> syncEntries = entryListDataGridView.GetSelectedRows().Union(new [] { entryListDataGridView.FocusedRowHandle }).Where(handle => (entryListDataGridView.GetRow(handle) != null)).ToDictionary(handle => handle, handle => ((LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry)(entryListDataGridView.GetRow(handle))));
            // If any Cost Recovery entry is among them, the presenter must approve the whole set
            // of Cost Recovery entries. Otherwise nothing is deleted and the user is told only the
            // latest may go.
            if (syncEntries.Any(pv => (pv.Value.WorkItemTypeID == (short)WorkItemType.CostRecovery)))
            {
                long[] latestCR;
                if ((_presenter.ValidateCostRecoveryDeletion(syncEntries.Where(pv => (pv.Value.WorkItemTypeID == (short)WorkItemType.CostRecovery)).Select(pv => (pv.Value)).ToList(), out latestCR) == false))
                {
                    _presenter.MessageBoxService.Show("Only the latest Cost Recovery can be deleted", "Delete Timesheet Entry", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }
            }
            // The confirmation appears only if at least one entry is Billable, NonBillable or
            // WriteOff. If none qualify, the method returns silently and deletes nothing.
            if (syncEntries.Any(pv => ((pv.Value.BillingStatus == (short)BillingStatusType.Billable) 
                            || ((pv.Value.BillingStatus == (short)BillingStatusType.NonBillable) 
                            || (pv.Value.BillingStatus == (short)BillingStatusType.WriteOff)))))
            {
                if ((_presenter.MessageBoxService.Show("Are you sure you want to delete the selected entries?", "Delete Timesheet Entry", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No))
                {
                    return;
                }
            }
            else
            {
                return;
            }
            foreach (System.Collections.Generic.KeyValuePair<int, LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry> pair in syncEntries)
            {
                // Removes only entries in those three billing statuses that this user may manage.
                // Example: with one own Billable entry and one Billed entry selected, the prompt
                // appears and only the Billable entry is removed.
                if (((((pair.Value.BillingStatus == (short)BillingStatusType.Billable) 
                            || (pair.Value.BillingStatus == (short)BillingStatusType.NonBillable)) 
                            || (pair.Value.BillingStatus == (short)BillingStatusType.WriteOff)) 
                            && ((_presenter.CanManageOthersEntries 
                            || ((pair.Value.Employee == null) 
                            || (pair.Value.Employee.EmployeeID == _presenter.Identity.Employee.EmployeeID))) 
                            == true)))
                {
                    // Stops any timer running on the entry before the entry leaves the binding
                    // source.
                    this.StopTimer(pair.Value);
                    this.workItemEntryBindingSource.Remove(pair.Value);
                }
            }
            // Commits the removals at once.
            this.QuickCommit(true);
            // When only invalid entries are loaded and none are left, the presenter reloads the
            // data.
            if ((this.loadArgs.InvalidOnly 
                        && (this.workItemEntryBindingSource.Count == 0)))
            {
                this._presenter.RefreshData();
            }
        }

        /// <summary>
        /// NoAction stops the grid from showing its own error for an invalid row.
        /// </summary>
        private void entryListDataGridView_InvalidRowException(object sender, DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventArgs e)
        {
            e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.NoAction;
        }

        /// <summary>
        /// Decides, column by column, whether a cell editor may open for the focused entry; a
        /// Finalized entry is refused at the end for every column.
        /// </summary>
        private void entryListDataGridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry entry = ((LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry)(this.entryListDataGridView.GetRow(this.entryListDataGridView.FocusedRowHandle)));
            if ((this.entryListDataGridView.FocusedColumn == this.colRate))
            {
                // The rate list is rebuilt each time the editor opens, from FindRateDefinitions
                // called with false here and with true for the adjusted-rate column. Cost Recovery
                // rates are never editable.
                this.rateDefinitionComboBox.Items.Clear();
                if ((entry != null))
                {
                    if ((entry.WorkItemTypeID == ((short)(LANBEREX.Accounting.Interface.Constants.WorkItemType.CostRecovery))))
                    {
                        e.Cancel = true;
                        return;
                    }
                    System.Collections.Generic.IList<LANBEREX.SmartClient.Accounting.BusinessEntities.RateInfo> rates = this._presenter.FindRateDefinitions(entry, false);
                    this.rateDefinitionComboBox.Items.AddRange(rates.ToArray());
                    // Free text entry is allowed for any non-TimedFee entry, or when the user may
                    // set custom billing rates; otherwise the rate must be picked from the list.
                    this.rateDefinitionComboBox.TextEditStyle = (((entry.WorkItemTypeID != ((short)(LANBEREX.Accounting.Interface.Constants.WorkItemType.TimedFee))) 
                                || this._presenter.CanSetCustomBillingRate) 
                                ? DevExpress.XtraEditors.Controls.TextEditStyles.Standard : DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor);
                }
            }
            else
            {
                if ((this.entryListDataGridView.FocusedColumn == this.colBillingStage))
                {
                    // Only TimedFee and PercentageEstimateBased entries have an editable billing
                    // stage.
                    if (((entry != null) 
                                && ((entry.WorkItemTypeID != ((short)(LANBEREX.Accounting.Interface.Constants.WorkItemType.TimedFee))) 
                                && (entry.WorkItemTypeID != ((short)(LANBEREX.Accounting.Interface.Constants.WorkItemType.PercentageEstimateBased))))))
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {
                    if ((this.entryListDataGridView.FocusedColumn == this.colAdjustedTotal))
                    {
                        // Adjusted total and adjusted units open only for users allowed to set
                        // custom billing rates.
                        e.Cancel = (this._presenter.CanSetCustomBillingRate == false);
                    }
                    else
                    {
                        if ((this.entryListDataGridView.FocusedColumn == this.colAdjustedUnits))
                        {
                            e.Cancel = (this._presenter.CanSetCustomBillingRate == false);
                        }
                        else
                        {
                            if ((this.entryListDataGridView.FocusedColumn == this.colAdjustedRate))
                            {
                                this.billingRateDefinitionComboBox.Items.Clear();
                                if ((entry != null))
                                {
                                    if ((entry.WorkItemTypeID == ((short)(LANBEREX.Accounting.Interface.Constants.WorkItemType.CostRecovery))))
                                    {
                                        e.Cancel = true;
                                        return;
                                    }
                                    System.Collections.Generic.IList<LANBEREX.SmartClient.Accounting.BusinessEntities.RateInfo> rates = this._presenter.FindRateDefinitions(entry, true);
                                    this.billingRateDefinitionComboBox.Items.AddRange(rates.ToArray());
                                    this.billingRateDefinitionComboBox.TextEditStyle = (((entry.WorkItemTypeID != ((short)(LANBEREX.Accounting.Interface.Constants.WorkItemType.TimedFee))) 
                                                || this._presenter.CanSetCustomBillingRate) 
                                                ? DevExpress.XtraEditors.Controls.TextEditStyles.Standard : DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor);
                                }
                                // The list is filled first, but the editor is still cancelled
                                // without the custom billing rate permission.
                                e.Cancel = (this._presenter.CanSetCustomBillingRate == false);
                            }
                            else
                            {
                                if ((this.entryListDataGridView.FocusedColumn == this.colTax))
                                {
                                    if ((entry != null))
                                    {
                                        if ((entry.WorkItemTypeID == ((short)(LANBEREX.Accounting.Interface.Constants.WorkItemType.CostRecovery))))
                                        {
                                            e.Cancel = true;
                                            return;
                                        }
                                    }
                                    // Tax opens only with the custom tax amount permission, and
                                    // never for Cost Recovery entries.
                                    e.Cancel = (this._presenter.CanSetCustomTaxAmount == false);
                                }
                                else
                                {
                                    // A Cost Recovery entry's matter cannot be changed.
                                    if ((((this.entryListDataGridView.FocusedColumn == this.colMatterNumber) 
                                                && (entry != null)) 
                                                && (entry.WorkItemTypeID == ((short)(LANBEREX.Accounting.Interface.Constants.WorkItemType.CostRecovery)))))
                                    {
                                        e.Cancel = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The earlier returns all cancel anyway, so every path that reaches here can still be
            // vetoed for a Finalized entry.
            if (((entry != null) 
                        && (entry.WorkItemStatus == ((short)(LANBEREX.Accounting.Interface.Constants.WorkItemStatusType.Finalized)))))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Starts spell checking on the grid's active editor when it is shown.
        /// </summary>
        private void entryListDataGridView_ShownEditor(object sender, System.EventArgs e)
        {
            DevExpress.XtraEditors.BaseEdit activeEditor = this.entryListDataGridView.ActiveEditor;
            // Skips editors the spell checker cannot handle, and skips all editors when no
            // dictionary culture is set.
            if ((((activeEditor == null) 
                        || (this.spellChecker.CanCheck(activeEditor) == false)) 
                        || string.IsNullOrEmpty(this.dictionaryCulture)))
            {
                return;
            }
            this.spellChecker.SetShowSpellCheckMenu(this.entryListDataGridView.ActiveEditor, true);
            // Checks only when this editor differs from the last one checked, so reopening the
            // same editor does not check it again.
            if ((this.checkedEditor != entryListDataGridView.ActiveEditor))
            {
                this.spellChecker.Check(activeEditor);
                this.checkedEditor = entryListDataGridView.ActiveEditor;
            }
        }

        /// <summary>
        /// Clearing checkedEditor makes the next shown editor get checked, even the same editor as
        /// before.
        /// </summary>
        private void MemoEditFocused_GotFocus(object sender, System.EventArgs e)
        {
            this.checkedEditor = null;
        }
    }
}
