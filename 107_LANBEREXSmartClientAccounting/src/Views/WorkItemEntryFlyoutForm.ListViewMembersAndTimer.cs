/*
 * Shows the work item entries of one day in a grid inside a flyout form, and lets the user create,
 * edit, time, finalise and delete them. Loading, saving, validation and the record of which
 * entries are being timed all go through _presenter. The grid's start and stop buttons and the
 * tray icon are updated from that record. Grid events and keyboard shortcuts share _currentEntry
 * as the entry being edited, and the matter lookup tracks selectedMatter between its popup opening
 * and closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Humanizer;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraScheduler.Native;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Practices.CompositeUI;
using DevExpress.XtraGrid.Views.BandedGrid;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class WorkItemEntryFlyoutForm : Form, IWorkItemEntryListView, IItemListView
    {
        /// <summary>
        /// Set by CompositeUI's service injection; nothing in this file assigns it.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        [ServiceDependency]
        public IActionCatalogService ActionCatalogService { get; set; }

        /// <summary>
        /// A user's close is cancelled and the form only hidden, so its state and the tray icon
        /// survive and the same instance can pop up again. _closeOnSave is reset so the next save
        /// does not hide the form.
        /// </summary>
        private void WorkItemEntryFlyoutForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // prevent the form from actually closing so the user can pop it up again
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            e.Cancel = true;
            this.Visible = false;
            _closeOnSave = false;
        }

        private void WorkItemEntryFlyoutForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the icon removes it from the tray when the form is really closed, since
            // FormClosing above cancels only a user's close.
            trayIcon.Icon = null;
        }

        public event ChangesCommittedEventHandler ChangesCommitted;

        public event SelectedEntryChangedEventHandler SelectedEntryChanged;

        /// <summary>
        /// The 'as' cast gives null when the focused row is not a FormattedWorkItemEntry, so
        /// callers check for null before editing.
        /// </summary>
        public FormattedWorkItemEntry SelectedEntry
        {
            get { return entryListGridView.GetRow(entryListGridView.FocusedRowHandle) as FormattedWorkItemEntry; }
        }

        /// <summary>
        /// Rebinds the grid and reseeds the matter selector with the matter of each entry in order,
        /// so the lookup starts from the matters already in the list; Refresh then redraws the
        /// lookup with those values.
        /// </summary>
        public void UpdateView(WorkItemEntryLoadArgs loadArgs, IList<FormattedWorkItemEntry> workItems)
        {
            entryBindingSource.DataSource = workItems;
            _matterSelector.InitialValues.Clear();
            foreach (FormattedWorkItemEntry entry in workItems)
            {
                _matterSelector.InitialValues.Add(entry.Matter);
            }
            matterSearchLookUpEdit.Refresh();
        }

        /// <summary>
        /// Fixed to DateSpecific, which matches both SetContextMode overloads leaving the form
        /// unchanged.
        /// </summary>
        public WorkItemEntryListDisplayMode ContextMode
        {
            get { return WorkItemEntryListDisplayMode.DateSpecific; }
        }

        /// <summary>The flyout lists the entries of the day it loads; a matter or date context leaves it as it is.</summary>
        public void SetContextMode(DateTime date) { }

        public void SetContextMode(FormattedMatter matter) { }

        public bool LoadData(WorkItemEntryLoadArgs args)
        {
            return _presenter.LoadData(args);
        }

        /// <summary>
        /// Builds the row through the parameterless CreateEntry, which adds it, starts its timer
        /// and opens the editor, and only then assigns the matter; a null result is passed through
        /// with no matter set.
        /// </summary>
        public FormattedWorkItemEntry CreateEntry(FormattedMatter matter)
        {
            var entry = CreateEntry();
            if (entry != null)
                entry.Matter = matter;
            return entry;
        }

        /// <summary>
        /// Null while the presenter times no entry; otherwise the first key of its TimedEntries.
        /// </summary>
        public FormattedWorkItemEntry EntryWithActiveTimer { get { return _presenter.TimedEntries.Keys.FirstOrDefault(); } }

        public void UpdateLookupData(IList<FormattedTaskType> taskTypes, IList<FormattedWorkItemTag> workItemTags = null)
        {
            // Keeps task types that have no item type, or whose item type is TimedFee or Both. A
            // type limited to itemised fees is dropped from the lookup.
            taskTypes = taskTypes.Where(tt => !tt.ItemType.HasValue || tt.ItemType == (int)WorkItemType.TimedFee || tt.ItemType == (int)WorkItemType.Both).ToList();
            taskTypeBindingSource.DataSource = this.taskTypes = taskTypes;

            // Tags are optional here; passing null keeps the tags already bound.
            if (workItemTags != null)
                formattedWorkItemTagBindingSource.DataSource = this.workItemTags = workItemTags;

            // The auto-corrector may not exist yet; when it does, it gets the same filtered list
            // as the binding source.
            if (taskTypeAutoCorrector != null)
            {
                taskTypeAutoCorrector.TaskTypes = taskTypes;
            }
        }

        public void UpdateLookupData(IList<BillingStatusTypeInfo> billingStatusTypes, IList<WorkItemStatusTypeInfo> workItemStatusTypes,
            IList<WorkItemTypeInfo> workItemTypes, IList<FormattedEmployee> employees, IList<TaxCodeDefinition> taxCodes,
            IList<FormattedWorkItemTag> workItemTags)
        {
            // Only TimedFee and ItemisedFee types are offered, which are also the two types
            // CustomRowCellEdit gives timer column buttons to.
            workItemTypes = workItemTypes.Where(tt => tt.Value == (short)WorkItemType.TimedFee || tt.Value == (short)WorkItemType.ItemisedFee).ToList();
            workItemTypeBindingSource.DataSource = workitemTypes = workItemTypes;
            formattedWorkItemTagBindingSource.DataSource = this.workItemTags = workItemTags;
        }

        /// <summary>
        /// These interface members do nothing here: closing is never vetoed and data updates are
        /// not batched.
        /// </summary>
        public void QueryClosing(System.ComponentModel.CancelEventArgs e)
        {
        }

        public void BeginDataUpdate()
        {
        }

        public void EndDataUpdate()
        {
        }

        /// <summary>
        /// AddNewRow followed by UpdateCurrentRow commits the new grid row, so the binding source
        /// holds the object before it is read back from the focused row. When that object exists,
        /// it becomes _currentEntry, its timer starts at once and the editor opens.
        /// </summary>
        public FormattedWorkItemEntry CreateEntry()
        {
            entryListGridView.AddNewRow();
            entryListGridView.UpdateCurrentRow();

            // Set before the null check, so the flag is raised even when no row object could be
            // read.
            _creatingNew = true;

            FormattedWorkItemEntry workItem = (FormattedWorkItemEntry)entryListGridView.GetRow(entryListGridView.FocusedRowHandle);
            if (workItem == null)
                return null;

            _currentEntry = workItem;
            StartTimer(_currentEntry);
            ShowEntryEditView();
            return workItem;
        }

        /// <summary>
        /// Records the matter shown before the popup opens, so the Closed handler can tell whether
        /// the user picked a different one. _keepOpen stays true until the popup closes.
        /// </summary>
        private void matterSearchLookUpEdit_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            FormattedMatter searchedMatter = matterSearchLookUpEdit.EditValue as FormattedMatter;
            if (searchedMatter != null)
            {
                selectedMatter = searchedMatter;
            }
            this._keepOpen = true;
        }

        #region EntryEdit

        private void newButton_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rates are reloaded only when a non-null matter other than the recorded one was chosen.
        /// The tray tooltip is refreshed on every close, since the matter may have changed.
        /// </summary>
        private void matterSearchLookUpEdit_Closed(object sender, ClosedEventArgs e)
        {
            _keepOpen = false;
            FormattedMatter searchedMatter = matterSearchLookUpEdit.EditValue as FormattedMatter;
            if (searchedMatter != null && searchedMatter != selectedMatter)
            {
                selectedMatter = searchedMatter;
                ShowValidRates();
            }
            UpdateTrayIconTooltip();
        }

        private void saveAsPendingBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Both menu buttons save with an explicit status and false as the second argument. The
            // keyboard shortcuts below use the same SaveEntry call.
            SaveEntry(WorkItemStatusType.Pending, false);
        }

        private void saveAndFinaliseBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            SaveEntry(WorkItemStatusType.Finalized, false);
        }

        /// <summary>
        /// Clears the selected stage first, so a null entry leaves the editor empty. For an entry
        /// with a matter, the presenter's stage tree for that matter is bound and the entry's own
        /// stage is selected by searching the tree. An entry without a matter gets the stage type
        /// as data source instead of a tree.
        /// </summary>
        private void ShowValidBillingStages(FormattedWorkItemEntry entry)
        {
            billingStageTreeListLookUpEdit.EditValue = null;
            if (entry != null)
            {
                if (entry.Matter != null)
                {
                    UIMatterBillingStage matterBillingStage = _presenter.FindBillingStages(entry.MatterID, entry.BillingStageID);
                    billingStageTreeListLookUpEdit.Properties.DataSource = matterBillingStage;
                    if (entry.BillingStageID.HasValue && matterBillingStage != null)
                    {
                        UIMatterBillingStage workItemBillingStageMatching = GetWorkItemBillingStage(entry.BillingStageID.Value, matterBillingStage);
                        billingStageTreeListLookUpEdit.EditValue = workItemBillingStageMatching;
                    }
                }
                else
                {
                    billingStageTreeListLookUpEdit.Properties.DataSource = typeof(UIMatterBillingStage);
                }
            }
        }

        /// <summary>
        /// Searches depth first: the node itself, then each child subtree in order, returning the
        /// first match or null. For example, looking for 7 under root 1, whose children are 3
        /// (holding 7) and 5, visits 1, 3 and 7, returns 7 and never visits 5.
        /// </summary>
        private UIMatterBillingStage GetWorkItemBillingStage(long BillingStageID, UIMatterBillingStage stage)
        {
            if (stage.MatterBillingStageID == BillingStageID)
            {
                return stage;
            }

            foreach (UIMatterBillingStage childStage in stage.ChildStages)
            {
                UIMatterBillingStage billingStages = GetWorkItemBillingStage(BillingStageID, childStage);
                if (billingStages != null)
                {
                    return billingStages;
                }
            }
            return null;
        }

        private void entryListGridView_DoubleClick(object sender, EventArgs e)
        {
            // Takes the binding source's current item as the entry to edit, not the grid's focused
            // row.
            _currentEntry = (FormattedWorkItemEntry)entryBindingSource.Current;
            ShowEntryEditView();
        }

        private void durationEditRepositoryItem_FormatEditValue(object sender, ConvertEditValueEventArgs e)
        {
            if (!(e.Value is TimeSpan))
                return;

            TimeSpan ts = (TimeSpan)e.Value;
            // Uses only the Hours component, which runs 0 to 23, so whole days are dropped: 1 day
            // 2 h 5 min shows as "02:05:00". Values that are not TimeSpans keep the default
            // formatting.
            e.Value = string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
            e.Handled = true;
        }

        private void durationEditRepositoryItem_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            if (!(e.Value is string))
                return;

            // TimeSpan.MinValue is the helper's failure result. In that case the event stays
            // unhandled and the editor's default parsing applies.
            TimeSpan ts = HumanReadableTimeSpanHelper.Parse((string)e.Value);
            if (ts != TimeSpan.MinValue)
            {
                e.Value = ts;
                e.Handled = true;
            }
        }

        private void timerButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            FormattedWorkItemEntry selectedEntry = (FormattedWorkItemEntry)entryListGridView.GetRow(entryListGridView.FocusedRowHandle);
            // Only pending entries can have their timer toggled, so clicks on finalised entries
            // are ignored.
            if (selectedEntry.WorkItemStatus != (short)WorkItemStatusType.Pending)
                return;

            ToggleTimer();
        }

        /// <summary>
        /// Picks the timer column editor per row. Timed fee entries get a stop button while the
        /// presenter is timing them and a start button otherwise, and itemised fee entries get
        /// their own button. Any other type keeps the column's default editor.
        /// </summary>
        private void entryListGridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column == colTimer)
            {
                FormattedWorkItemEntry entry = (FormattedWorkItemEntry)entryListGridView.GetRow(e.RowHandle);
                if (entry == null)
                    return;

                if (entry.WorkItemTypeID == (int)WorkItemType.TimedFee)
                {
                    e.RepositoryItem = _presenter.TimedEntries.ContainsKey(entry)
                                           ? stopTimerButtonEdit
                                           : startTimerButtonEdit;
                }
                else if (entry.WorkItemTypeID == (int)WorkItemType.ItemisedFee)
                {
                    e.RepositoryItem = itemisedButtonEdit;
                }
            }
        }

        #endregion

        #region Timer

        private void StartTimer(FormattedWorkItemEntry entry)
        {
            // The tray icon switches to the stop image while a timer runs, and the tooltip is
            // refreshed before the presenter starts timing.
            trayIcon.Icon = System.Drawing.Icon.FromHandle(IconResources.WorkItemEntry_Stop_16.GetHicon());
            UpdateTrayIconTooltip();
            _presenter.StartTimer(entry);
        }

        /// <summary>
        /// Reverses StartTimer: the tray shows the start image again and the presenter stops timing
        /// the entry. It is public, and deleting and finalising also call it.
        /// </summary>
        public void StopTimer(FormattedWorkItemEntry entry)
        {
            trayIcon.Icon = System.Drawing.Icon.FromHandle(IconResources.WorkItemEntry_Start_16.GetHicon());
            UpdateTrayIconTooltip();
            _presenter.StopTimer(entry);
        }
        #endregion


        /// <summary>
        /// Over a row, the grid's own menu is suppressed, the clicked row is focused and a fresh
        /// popup is built from the items of entryListPopupMenu. The selected item is a single row
        /// object when one row is selected and an array of rows otherwise. Outside rows, the grid's
        /// default handling stays.
        /// </summary>
        private void entryListGridView_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            GridView gridView = sender as GridView;

            GridHitInfo hitInfo = gridView.CalcHitInfo(e.Point);

            // if the mouse pointer is over a row, we show the context menu
            if (hitInfo.InRow)
            {
                e.Allow = false;
                gridView.FocusedRowHandle = hitInfo.RowHandle;
                PopupMenu popupMenu = new PopupMenu(barManager);
                ContextMenuEventArgs contextMenuEventArgs = (gridView).SelectedRowsCount == 1 ? new ContextMenuEventArgs(popupMenu, gridView.GetRow(gridView.FocusedRowHandle)) :
                                                                                              new ContextMenuEventArgs(popupMenu, gridView.GetSelectedRows().Select(hd => gridView.GetRow(hd)).ToArray());

                // The cancel is only recorded here; the menu is still filled and the flag is
                // checked after the loop.
                if (contextMenuEventArgs.SelectedItem == null)
                    contextMenuEventArgs.Cancel = true;

                FormattedWorkItemEntry focusedEntry = entryListGridView.GetRow(entryListGridView.FocusedRowHandle) as FormattedWorkItemEntry;
                if (focusedEntry == null)
                    return;
                // Menu state follows the focused entry only: the finalise button is pressed for
                // entries that are not pending, and every other item is enabled only for pending
                // entries.
                bool selectedWorkItemIsPending = focusedEntry.WorkItemStatus == (short)WorkItemStatusType.Pending;

                foreach (BarItemLink itemLink in entryListPopupMenu.ItemLinks)
                {
                    if (itemLink.Item == finaliseBarButtonItem)
                        finaliseBarButtonItem.Down = (!selectedWorkItemIsPending); // "down" means "unfinalise"
                    else
                        itemLink.Item.Enabled = selectedWorkItemIsPending;

                    contextMenuEventArgs.PopupMenu.AddItem(itemLink.Item);
                }

                if (contextMenuEventArgs.Cancel)
                    return;


                if (contextMenuEventArgs.PopupMenu != null && contextMenuEventArgs.PopupMenu.ItemLinks.Count > 0)
                {
                    // Shows the menu at the screen cursor position, not at the grid-relative
                    // e.Point.
                    Point p = Cursor.Position;
                    contextMenuEventArgs.PopupMenu.ShowPopup(p);
                }
            }
        }

        private void finaliseBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A pressed button finalises the selected entries; otherwise each selected entry is
            // set back to pending and saved one at a time.
            if (finaliseBarButtonItem.Down)
            {
                FinaliseSelectedEntries();
            }
            else
            {
                FormattedWorkItemEntry[] entries = entryListGridView.GetSelectedRows().Select(handle => (FormattedWorkItemEntry)entryListGridView.GetRow(handle)).ToArray();
                foreach (FormattedWorkItemEntry entry in entries)
                {
                    entry.WorkItemStatus = (short)WorkItemStatusType.Pending;
                    _presenter.SaveEntry(entry);
                }
            }
        }

        /// <summary>
        /// Validates every selected entry and stops the timer of each valid one straight away. The
        /// presenter finalises the whole array only when all of them pass. With three selected and
        /// the second invalid, the first and third timers stop but nothing is finalised.
        /// </summary>
        private void FinaliseSelectedEntries()
        {
            FormattedWorkItemEntry[] entries = entryListGridView.GetSelectedRows().Select(handle => (FormattedWorkItemEntry)entryListGridView.GetRow(handle)).ToArray();
            bool readyToFinalise = true;
            foreach (FormattedWorkItemEntry entry in entries)
            {
                if (!_presenter.ValidateWorkItemEntry(entry, true))
                {
                    readyToFinalise = false;
                }
                else
                {
                    StopTimer(entry);
                }
            }

            if (readyToFinalise)
            {
                _presenter.FinaliseEntries(entries);
            }
        }

        private void editBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the editor only when the grid's focus is on an entry row.
            if (SelectedEntry == null)
                return;
            ShowEntryEditView();
        }

        private void deleteBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            DeleteEntry();
        }

        private void DeleteEntry()
        {
            // CloseEditor commits any open cell edit before rows are read. Union adds the focused
            // handle to the selected ones without duplicates, rows with no object are dropped, and
            // the dictionary is keyed by row handle.
            entryListGridView.CloseEditor();
            IDictionary<int, FormattedWorkItemEntry> entries = entryListGridView.GetSelectedRows().Union(new[] { entryListGridView.FocusedRowHandle }).Where(handle => entryListGridView.GetRow(handle) != null)
                .ToDictionary(handle => handle, handle => (FormattedWorkItemEntry)entryListGridView.GetRow(handle));

            if (entries.Any(pv => pv.Value.BillingStatus == (short)BillingStatusType.Billable || pv.Value.BillingStatus == (short)BillingStatusType.Billable || pv.Value.BillingStatus == (short)(BillingStatusType.MarkAsBilled)))
            {
                DialogResult result = _presenter.MessageBoxService.Show("Are you sure you want to delete the selected entries?", "Delete Timesheet Entry",
                                              MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No)
                    return;
            }
            else
            {
                return;
            }
            
            // Each entry taken out of the binding source has its timer stopped first, so the
            // presenter keeps no timer for a row that is no longer listed.
            foreach (KeyValuePair<int, FormattedWorkItemEntry> pair in entries)
            {
                if (pair.Value.BillingStatus == (short)BillingStatusType.Billable || pair.Value.BillingStatus == (short)BillingStatusType.Billable || pair.Value.BillingStatus == (short)(BillingStatusType.MarkAsBilled))
                {
                    StopTimer(pair.Value);
                    entryBindingSource.Remove(pair.Value);
                }
            }
            _presenter.SaveEntries(new List<FormattedWorkItemEntry>(), false);//to delete selected entries
        }

        private void entryListGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // _currentEntry is refreshed from the binding source on every key before the key is
            // handled, so the Enter and Ctrl+M branches act on the current row.
            _currentEntry = (FormattedWorkItemEntry)entryBindingSource.Current;
            if (e.KeyCode == Keys.Delete)
            {
                DeleteEntry();
            }
            else if (e.KeyCode == Keys.Space)
            {
                // Space toggles a timer only when exactly one row is selected.
                if (entryListGridView.SelectedRowsCount == 1)
                    ToggleTimer();
            }
            else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                if (_currentEntry == null) return;

                ShowEntryEditView();
            }
            else if (e.KeyCode == Keys.M && e.Control)
            {
                // Ctrl+M opens the matter only when the current entry has a matter ID.
                if (_currentEntry == null || !_currentEntry.MatterID.HasValue) return;

                _presenter.OpenMatter(_currentEntry.MatterID.Value);
            }
        }

        private void saveButton_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                // Ctrl+Space is handled the same way as Ctrl+Enter.
                if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
                {
                    // On ctrl+enter, the saveButton should be "clicked".
                    saveButton.PerformClick();
                }
            }
        }

        /// <summary>
        /// Two independent if-chains: Ctrl+N or Escape is handled first, then a save shortcut is
        /// checked on the same key event.
        /// </summary>
        private void WorkItemEntryFlyoutForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.N)
            {
                CreateEntry();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                CancelEdit();
            }

            if (e.Control && e.KeyCode == Keys.D)
            {
                // Ctrl+D saves as finalised, Ctrl+S passes a null status, Ctrl+P saves as pending,
                // and Ctrl+C passes a null status with true as the second argument.
                SaveEntry(WorkItemStatusType.Finalized, false);
            }
            else if (e.Control && e.KeyCode == Keys.S)
            {
                SaveEntry(null, false);
            }
            else if (e.Control && e.KeyCode == Keys.C)
            {
                SaveEntry(null, true);
            }
            else if (e.Control && e.KeyCode == Keys.P)
            {
                SaveEntry(WorkItemStatusType.Pending, false);
            }
        }
    }
}
