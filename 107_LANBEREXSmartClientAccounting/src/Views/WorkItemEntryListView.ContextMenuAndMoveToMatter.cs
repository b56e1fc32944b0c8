/*
 * Drives the work-item entry grid's editors, context menu and toolbar actions, and passes data
 * work to `_presenter`. The date and days editors turn user input into start times and `TimeSpan`
 * durations. The days conversion uses the presenter's accounting configuration. Right-clicking a
 * row builds a fresh popup menu from `entryListPopupMenu`, marks the shared billing status and
 * status, and fires global event topics so matter and entity items can be added to the same menu.
 * Moving entries to a matter checks permission and asks the user, then may look up rates for the
 * new matter. Finally it saves every entry and refreshes through the presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Common.Logging;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using Humanizer;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using AutoMapper;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.Commands;
using LANBEREX.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class WorkItemEntryListView : LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView, IWorkItemEntryListView, IItemListView, IRibbonTabPageView, IAvailableTimeEntryView
    {
        #region Dependencies
        /// <summary>
        /// Filled in by the CompositeUI container through the `ServiceDependency` attribute when
        /// the view is built up.
        /// </summary>
        [ServiceDependency]
        public IDistributionService DistributionService { get; set; }
        #endregion
        /// <summary>
        /// Gives the first key of `TimedEntries`, or null when it holds no keys.
        /// </summary>
        public FormattedWorkItemEntry EntryWithActiveTimer { get { return TimedEntries.Keys.FirstOrDefault(); } }

        /// <summary>
        /// When the date popup opens on an empty cell, the editor is seeded with the default start
        /// time so the calendar opens on that day rather than on an empty value.
        /// </summary>
        void entryDateEdit_QueryPopUp(object sender, CancelEventArgs e)
        {
            // Both `EditValue` and the `DateEdit`'s `DateTime` are set, so the value and the
            // calendar shown in the popup agree.
            if (entryListDataGridView.ActiveEditor.EditValue == null)
            {
                var startTime = GetDefaultStartTime();

                entryListDataGridView.ActiveEditor.EditValue = startTime;
                ((DateEdit)entryListDataGridView.ActiveEditor).DateTime = startTime;
            }
        }

        /// <summary>
        /// Tab and Return pass through untouched so grid navigation keeps working.
        /// </summary>
        void entryDateEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Tab || e.KeyData == Keys.Return)
                return;
            // Space on an empty date cell fills in the default start time. `SuppressKeyPress`
            // stops the space character from reaching the editor text.
            if (e.KeyData == Keys.Space && entryListDataGridView.ActiveEditor.EditValue == null)
            {
                entryListDataGridView.ActiveEditor.EditValue = GetDefaultStartTime();
                e.SuppressKeyPress = true;
                e.Handled = false;
            }
        }

        /// <summary>
        /// Uses the current time when no load arguments or `MinDate` exist, or when `MinDate` falls
        /// on today. Otherwise nine hours are added to `MinDate` itself, so a `MinDate` at midnight
        /// on an earlier day gives 09:00 on that day. Any time of day already in `MinDate` is kept
        /// and shifted as well.
        /// </summary>
        private DateTime GetDefaultStartTime()
        {
            return (loadArgs == null || !loadArgs.MinDate.HasValue || loadArgs.MinDate.Value.Date == DateTime.Today)
                ? DateTime.Now
                : loadArgs.MinDate.Value.AddHours(9);
        }

        void deleteBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            DeleteEntry();
        }

        /// <summary>
        /// Runs only when the click lands on a row. `e.Allow = false` suppresses the grid's own
        /// menu, and a new `PopupMenu` is built on the ribbon's bar manager each time.
        /// </summary>
        void entryListDataGridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            GridView view = sender as GridView;
            GridHitInfo hi = view.CalcHitInfo(e.Point);
            if (hi.InRow)
            {
                e.Allow = false;

                // Focus moves to the clicked row so that a single-row menu acts on the row under
                // the cursor.
                view.FocusedRowHandle = hi.RowHandle;

                // Create a new popup menu and populate it with items
                PopupMenu popupMenu = new PopupMenu(contextualRibbonControl.Manager);
                // With exactly one selected row, the focused row becomes the subject. Otherwise
                // every selected row is collected into an array.
                ContextMenuEventArgs args = view.SelectedRowsCount == 1
                                                     ? new ContextMenuEventArgs(popupMenu, view.GetRow(view.FocusedRowHandle))
                                                     : new ContextMenuEventArgs(popupMenu,
                                                                                view.GetSelectedRows().Select(
                                                                                    rowHandle => view.GetRow(rowHandle)).ToArray());
                // A null `SelectedItem` only marks the args as cancelled. The menu is still
                // assembled and the cancellation is checked just before showing.
                if (args.SelectedItem == null)
                    args.Cancel = true;

                // Each click adds the template menu's items to the new popup menu. The template
                // menu is left unchanged.
                foreach (BarItemLink singleItem in entryListPopupMenu.ItemLinks)
                    args.PopupMenu.AddItem(singleItem.Item);

                // Add sub menus
                // Billing Status submenu
                billingStatusSubMenu.ItemLinks.Cast<BarItemLink>().ForEach(b => ((BarButtonItem)b.Item).Down = false);
                // Collects the distinct billing statuses of the selection. For example, three rows
                // that are all Billable give one value and its menu item is pressed. A mix of
                // Billable and Refused gives two values and no item stays pressed.
                var selectedBillingStatusItems = args.SelectedItems.Cast<FormattedWorkItemEntry>().Select(item => item.BillingStatus).Distinct().ToArray();
                if (selectedBillingStatusItems.Length == 1)
                {
                    // if all selected items have the same billing status, set relevant menu item down.
                    BarItemLink link = billingStatusSubMenu.ItemLinks.Cast<BarItemLink>()
                        .FirstOrDefault(l => (short)(BillingStatusType)((BarButtonItem)l.Item).Tag == selectedBillingStatusItems[0]);
                    // The billing-status items' `Tag` is unboxed as a `BillingStatusType` and then
                    // cast to `short` for the comparison.
                    if (link != null)
                        ((BarButtonItem)link.Item).Down = true;
                }

                // Status submenu
                entryStatusSubMenu.ItemLinks.Cast<BarItemLink>().ForEach(b => ((BarButtonItem)b.Item).Down = false);
                // Works the same way for `WorkItemStatus`, except that the status items' `Tag` is
                // unboxed straight to `short`.
                var selectedStatusItems = args.SelectedItems.Cast<FormattedWorkItemEntry>().Select(item => item.WorkItemStatus).Distinct().ToArray();
                if (selectedStatusItems.Length == 1)
                {
                    BarItemLink link = entryStatusSubMenu.ItemLinks.Cast<BarItemLink>()
                        .FirstOrDefault(l => (short)((BarButtonItem)l.Item).Tag == selectedStatusItems[0]);
                    if (link != null)
                        ((BarButtonItem)link.Item).Down = true;
                }

                // Show matter menu for right-clicks only
                FormattedWorkItemEntry entry = args.SelectedItem as FormattedWorkItemEntry;
                // The matter topic is fired only when the subject is a single
                // `FormattedWorkItemEntry` with a matter. Subscribers receive the same popup menu
                // and can append items before it is shown.
                if (entry != null && entry.Matter != null)
                {
                    WorkItem.EventTopics["BusinessCore.MatterContextMenuRequested"].Fire(this,
                                                                       new ContextMenuEventArgs(args.PopupMenu,
                                                                                                entry.Matter),
                                                                       null, PublicationScope.Global);
                    // The entity topic is fired only when the matter's client and its entity are
                    // both present.
                    if (entry.Matter.Client != null && entry.Matter.Client.Entity != null)
                    {

                        WorkItem.EventTopics["BusinessCore.EntityContextMenuRequested"].Fire(this,
                                                                           new ContextMenuEventArgs(args.PopupMenu,
                                                                                                    entry.Matter.Client.
                                                                                                        Entity),
                                                                           null, PublicationScope.Global);
                    }
                }

                // Show popup menu...
                if (args.Cancel) return;
                // The menu appears at the current mouse position, not at `e.Point`, and only when
                // it ended up with at least one link.
                if (args.PopupMenu != null && args.PopupMenu.ItemLinks.Count > 0)
                {
                    Point pt = Cursor.Position;
                    args.PopupMenu.ShowPopup(pt);
                }
            }
        }

        void reloadBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            //ensure any selected records don't have active editors and move currently active record back to Normal/none state.
            entryListDataGridView.ClearSelection();
            // The grid stays read-only after this point. Nothing here sets `Editable` back to
            // true.
            entryListDataGridView.OptionsBehavior.Editable = false;//disallow editing all records until after refresh

            // Refreshes through the presenter, which holds the current load arguments.
            _presenter.RefreshData();
        }

        /// <summary>
        /// Does nothing until load arguments exist. Otherwise it changes the filter on the shared
        /// `loadArgs` object in place and reloads.
        /// </summary>
        private void showAllEntriesBarButton_DownChanged(object sender, ItemClickEventArgs e)
        {
            if (loadArgs == null) return;

            if (showAllEntriesBarButton.Down)
            {
                //Stop restricting to BillingStatus - show all!
                loadArgs.BillingStatuses = null;
            }
            else
            {
                // Unpressing the button restores the restriction to three billing statuses:
                // Billable, Refused and FixedFee.
                loadArgs.BillingStatuses = new[] { BillingStatusType.Billable, BillingStatusType.Refused, BillingStatusType.FixedFee };
            }

            //now load data with new filter...
            _presenter.LoadData(loadArgs);
        }

        /// <summary>
        /// Lets the user pick one existing `.xml` backup file, starting in a fixed folder under the
        /// system temp path, and passes its path to `LoadLocalStore`.
        /// </summary>
        void loadFromFileBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "WorkItemEntry Backup File (.xml)|*.xml";
            dlg.CheckFileExists = true;
            dlg.InitialDirectory = Path.Combine(Path.GetTempPath(), "IxmeVex");
            dlg.Multiselect = false;

            if (DialogResult.OK == dlg.ShowDialog())
            {
                _presenter.LoadLocalStore(dlg.FileName);
            }
        }

        /// <summary>
        /// Converts typed text, read as a number of working days, into a `TimeSpan`. DBNull becomes
        /// null.
        /// </summary>
        void daysTextEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            if (e.Value == DBNull.Value)
            {
                e.Value = null;
                e.Handled = true;
                return;
            }

            decimal t;

            // Input that is not a string or does not parse as a decimal is left unhandled, so the
            // editor's default parsing applies.
            if (e.Value is string && decimal.TryParse((string)e.Value, out t))
            {
                // Hours per day equal `UnitsPerDay` divided by units per hour. For example,
                // `MinutesPerUnit` = 6 gives 10 units per hour, and `UnitsPerDay` = 75 then gives
                // 7.5 hours per day.
                var hoursPerDay = _presenter.AccountingConfig.UnitsPerDay / (new decimal(60) / _presenter.AccountingConfig.MinutesPerUnit);
                // Days times hours per day times 3600 seconds times 10,000,000 ticks per second.
                // Continuing the example, 2 days becomes 15 hours, or 540,000,000,000 ticks.
                // Results beyond the range of `long` throw `OverflowException` on the cast.
                e.Value = new TimeSpan((long)(t * 10000000 * 60 * 60 * hoursPerDay));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Reverses the parse step for display, turning a `TimeSpan` into days as a double.
        /// Continuing the example, 15 hours at 7.5 hours per day shows as 2.
        /// </summary>
        void daysTextEdit_FormatEditValue(object sender, ConvertEditValueEventArgs e)
        {
            if (e.Value is TimeSpan)
            {
                // The same hours-per-day formula, computed in `double` here rather than `decimal`.
                var hoursPerDay = _presenter.AccountingConfig.UnitsPerDay / (60d / _presenter.AccountingConfig.MinutesPerUnit);

                TimeSpan ts = (TimeSpan)e.Value;
                e.Value = ts.TotalHours / hoursPerDay;
                e.Handled = true;
            }
            else if (e.Value == null)
            {
                // Null is marked as handled so an empty cell shows empty. Values of any other type
                // fall through to default formatting.
                e.Value = null;
                e.Handled = true;
            }
        }

        void matterItemSearchLookUpEdit_QueryPopUp(object sender, CancelEventArgs e)
        {

        }

        void matterItemSearchLookUpEdit_Closed(object sender, ClosedEventArgs e)
        {
            // Closing the matter lookup popup closes the grid's active editor, which posts the
            // chosen value to the row.
            entryListDataGridView.CloseEditor();
        }

        private void selectMatterEditItem_EditValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs when the ribbon matter editor is hidden. If it holds a matter, every selected entry
        /// is moved to that matter once the user confirms. The early returns, for a non-matter
        /// value, a forbidden matter or a declined prompt, leave the editor's value in place. Only
        /// a completed move or an empty value reaches the reset at the end.
        /// </summary>
        private void selectMatterEditItem_HiddenEditor(object sender, ItemClickEventArgs e)
        {
            if (selectMatterEditItem.EditValue != null)
            {
                // Check it's a Matter...
                FormattedMatter matter = selectMatterEditItem.EditValue as FormattedMatter;
                if (matter == null)
                    return;

                // The presenter decides from the matter ID whether time may be posted to it. When
                // it may not, the user is warned and nothing changes.
                if (!_presenter.WorkItemEntryPostingIsPermitted(matter.MatterID))
                {
                    MessageBox.Show("Time Recording is prohibited on this matter due to a client or matter restriction.\nSee matter for more details.",
                        "Time Entry Creation Restriction", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                bool reloadTimesheetRates = true;
                string message = "Are you sure you want to move the selected entries to matter " + matter.MatterNumber + "?";

                // Loop through the selected items only instead of looping through all data.
                IEnumerable<FormattedWorkItemEntry> items = entryListDataGridView.GetSelectedRows().Select(hd => (FormattedWorkItemEntry)entryListDataGridView.GetRow(hd));
                // `items` is a lazy query, so the grid's current selection is read again both here
                // and in the loop below. A selected row that is not a `FormattedWorkItemEntry`
                // throws on the cast.
                bool reloadTimesheetRatesDisplayed = items.Any(wie => wie.WorkItemTypeID == (short)WorkItemType.TimedFee);

                // Without the right to set a custom rate, the user can only agree or refuse. When
                // timed fees are selected, the message warns that their rates will be
                // recalculated.
                if (!_presenter.CanSetCustomBillingRate)
                {
                    if (reloadTimesheetRatesDisplayed)
                    {
                        message =
                            "Moving the selected entries will cause the billing rates of the Timed Fees to be recalculated to the rates set up on matter "
                            + matter.MatterNumber + ". Are you sure you want to continue?";
                    }
                    if (DialogResult.No == MessageBox.Show(message,
                        "Move Timesheet Entry", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2))
                    {
                        return;
                    }
                }
                else if (reloadTimesheetRatesDisplayed)
                {
                    // With that right and timed fees selected, the user chooses. Yes keeps the
                    // recalculation, No moves the entries but keeps their rates, and Cancel aborts
                    // the move.
                    message =
                        "Would you like the rates of the selected Timed Fees recalculated based on the rates set up on matter "
                        + matter.MatterNumber + "?";
                    DialogResult userResponse = MessageBox.Show(message,
                        "Move Timesheet Entry", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

                    if (userResponse == DialogResult.Cancel)
                    {
                        return;
                    }
                    else if (userResponse == DialogResult.No)
                    {
                        reloadTimesheetRates = false;
                    }
                }
                else if (DialogResult.No == MessageBox.Show(message,
                    "Move Timesheet Entry", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2))
                {
                    return;
                }

                // Only change entries with a "valid" status
                foreach (FormattedWorkItemEntry workItemEntry in items)
                {
                    /*
                     * When an invalid item is found, the loop should not break
                     */
                    if (workItemEntry == null)
                        continue;

                    // Invoiced entries are skipped entirely. Their matter and rates stay
                    // unchanged.
                    if (workItemEntry.WorkItemStatus != (short)WorkItemStatusType.Invoiced)
                    {
                        // An entry may change if the user can manage others' entries, if it has no
                        // employee, or if its employee is the current user's employee.
                        if ((_presenter.CanManageOthersEntries || workItemEntry.Employee == null ||
                            workItemEntry.Employee.EmployeeID == _presenter.Identity.Employee.EmployeeID))
                        {
                            if (reloadTimesheetRates && workItemEntry.WorkItemTypeID == (short)WorkItemType.TimedFee)
                            {
                                // The lookup with `GetBillingRate` = false supplies `Rate`. The
                                // lookup that follows is identical except for `GetBillingRate` =
                                // true and supplies `AdjustedRate`. Each takes the first result,
                                // and an empty result leaves that rate null. The employee-based
                                // criteria are null when the entry has no employee.
                                RateInfo rateDefinition =
                                    _presenter.FindRateDefinitions(new BillingRateExpressionCriteria
                                    {
                                        TaskTypeID = workItemEntry.TaskTypeID,
                                        MatterID = matter.MatterID,
                                        ClientID = matter.ClientID,
                                        EmployeeID = workItemEntry.EmployeeID,
                                        EmployeeRateSetID = workItemEntry.Employee == null
                                                                ? null
                                                                : workItemEntry.Employee.RateSetID,
                                        BillingGradeID = workItemEntry.Employee == null
                                                            ? null
                                                            : workItemEntry.Employee.EffectiveAsAtBillingGradeId(workItemEntry.StartTime),
                                        JobTitle = workItemEntry.Employee == null
                                                                ? null
                                                                : workItemEntry.Employee.JobTitle,
                                        MatterCategory = matter.MatterCategory,
                                        EntryTypeID = workItemEntry.WorkItemTypeID,
                                        Time = workItemEntry.StartTime,
                                        GetBillingRate = false
                                    }).FirstOrDefault();

                                RateInfo adjustedRateDefinition =
                                    _presenter.FindRateDefinitions(new BillingRateExpressionCriteria
                                    {
                                        TaskTypeID = workItemEntry.TaskTypeID,
                                        MatterID = matter.MatterID,
                                        ClientID = matter.ClientID,
                                        EmployeeID = workItemEntry.EmployeeID,
                                        EmployeeRateSetID = workItemEntry.Employee == null
                                                                ? null
                                                                : workItemEntry.Employee.RateSetID,
                                        BillingGradeID = workItemEntry.Employee == null
                                                             ? null
                                                                : workItemEntry.Employee.EffectiveAsAtBillingGradeId(workItemEntry.StartTime),
                                        JobTitle = workItemEntry.Employee == null ? null : workItemEntry.Employee.JobTitle,
                                        MatterCategory = matter.MatterCategory,
                                        EntryTypeID = workItemEntry.WorkItemTypeID,
                                        Time = workItemEntry.StartTime,
                                        GetBillingRate = true
                                    }).FirstOrDefault();

                                workItemEntry.Rate = rateDefinition == null ? null : rateDefinition.Amount;
                                workItemEntry.AdjustedRate = adjustedRateDefinition == null ? null : adjustedRateDefinition.Amount;
                            }
                            // Itemised fees always lose both rates on a move, whether or not
                            // timed-fee rates are being reloaded.
                            if (workItemEntry.WorkItemTypeID == (short)WorkItemType.ItemisedFee)
                            {
                                workItemEntry.Rate = workItemEntry.AdjustedRate = null;
                            }
                            // The matter is changed after the rate lookups. The lookups take
                            // MatterID, ClientID and MatterCategory from the new matter.
                            workItemEntry.Matter = matter;
                        }
                    }
                }

                // Saves and refreshes after the loop even when no entry met the conditions.
                SaveAllEntries();
                _presenter.RefreshData();
            }
            // Clears the ribbon editor so the next matter choice raises a new change.
            selectMatterEditItem.EditValue = null;
        }

        /// <summary>
        /// Hides deleted or inactive employees in the lookup's grid. Rows with a negative source
        /// index, and rows that are not `FormattedEmployee`, are left to the default filtering.
        /// </summary>
        void repositoryItemGridLookUpEdit1View_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            //hide inactive employees
            GridView view = sender as GridView;

            if (e.ListSourceRow >= 0)
            {
                if (view.DataController.GetListSourceRow(e.ListSourceRow) as FormattedEmployee != null)
                {
                    if (((FormattedEmployee)view.DataController.GetListSourceRow(e.ListSourceRow)).IsDeleted ||
                      ((FormattedEmployee)view.DataController.GetListSourceRow(e.ListSourceRow)).Inactive)
                    {
                        e.Visible = false;
                        e.Handled = true;
                    }
                }
            }
        }

        void employeeGridLookUpEdit_CloseUp(object sender, CloseUpEventArgs e)
        {
            GridLookUpEdit editor = sender as GridLookUpEdit;
            // When the popup closes immediately without accepting a value, the editor's current
            // value is accepted in place of the popup's value, so the cell keeps what it already
            // had.
            if (e.CloseMode == PopupCloseMode.Immediate && !e.AcceptValue)
            {
                e.Value = editor.EditValue;
                e.AcceptValue = true;
            }
        }

        #region Annexation?
        /// <summary>
        /// Double-clicking clears the selected entry's billing stage, both the ID and the object,
        /// and empties the editor. It does nothing when the presenter reports that a billing plan
        /// is mandatory for that entry.
        /// </summary>
        private void stageTreeLookUpEdit_DoubleClick(object sender, EventArgs e)
        {
            if (_presenter.IsBillingPlanMandatory(SelectedEntry))
            {
                return;
            }

            SelectedEntry.BillingStageID = null;
            SelectedEntry.BillingStage = null;
            ((TreeListLookUpEdit)sender).EditValue = null;
        }

        private void stageTreeLookUpEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The Undo button toggles the popup. When the popup is open, it closes it, clears the
            // value and validates so the empty value is committed. When the popup is closed, it
            // opens it. Unlike double-click, this path does not check whether a billing plan is
            // mandatory.
            if (e.Button.Kind == ButtonPredefines.Undo)
            {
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

        public event EventHandler<SelectEventArgs> ItemSelectionCommit;
        public event EventHandler<SelectEventArgs> ItemOpen;
        public event EventHandler<EventArgs> ItemCreate;
        public event EventHandler<EventArgs> ItemDelete;
        public event EventHandler<EventArgs> ItemPrint;
        public event EventHandler<EventArgs> CancelButtonClick;
        public event EventHandler<ContextMenuEventArgs> ShowContextMenu;
        /// <summary>
        /// Selector mode swaps in the selector grid view, hides the details panel and shows the
        /// selection panel. Any other mode only restores `entryListDataGridView` and leaves both
        /// panels as they were.
        /// </summary>
        public ListViewModes ListViewMode
        {
            get { return _listViewMode; }
            set
            {
                _listViewMode = value;
                switch (_listViewMode)
                {
                    case ListViewModes.Selector:
                        entryListDataGridControl.MainView = entryListSelectorGridView;
                        workItemDetailsPanel.Visible = false;
                        selectionPanelControl.Visible = true;
                        break;
                    default:
                        entryListDataGridControl.MainView = entryListDataGridView;
                        break;
                }
            }
        }

    }
}
