/*
 * Renders the work item entry grid and drives the detail panel beneath it: tooltips and custom
 * cell painting flag pending entries dated outside a four-week window and matters carrying
 * fee-estimate notifications, row styling layers user-configured colours by entry state, and
 * per-row editors are picked from the entry type and timer state. Focus and validation events turn
 * the focused row into either the timed, itemised or leave group box, set read-only fields for
 * finalised entries, and commit modified entries through QuickCommit. TimedEntries, _userConfig
 * and _presenter are shared by these handlers, and TimedEntries is locked while row styling reads
 * it.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    using System;
    using BaseView = LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Resources;
    using System.Web.Services.Protocols;
    using System.Threading;
    using System.Web.Services;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using LANBEREX.Infrastructure.Domain;
    using Constants = LANBEREX.Accounting.Interface.Constants;
    using LANBEREX.SmartClient.Infrastructure.Library.Views;
    using LANBEREX.SmartClient.Infrastructure.Library;
    using DevExpress.XtraLayout.Utils;
    using System.Linq;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using SmartClient.Accounting.BusinessEntities;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Grid;
    using LANBEREX.SmartClient.BusinessCore;
    using IconResources = LANBEREX.SmartClient.Accounting.IconResources;
    using DevExpress.Utils.Paint;
    using DevExpress.XtraSpellChecker.Parser;
    using DevExpress.Utils;
    using Infrastructure.Interface.BusinessEntities;
    using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
    public partial class WorkItemEntryListView : BaseView, IWorkItemEntryListView, IItemListView, LANBEREX.SmartClient.Infrastructure.Library.UI.IRibbonTabPageView, LANBEREX.Accounting.Interface.Services.IAvailableTimeEntryView
    {
        #region View Events

        /// <summary>
        /// Acts only when no other tooltip is set and the pointer is over the entry grid; it first
        /// shows the cell's display text, then replaces it with a notification for the same two
        /// cases that CustomDrawCell marks with an icon.
        /// </summary>
        private void warningToolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.Info == null && e.SelectedControl == entryListDataGridControl)
            {
                GridView view = entryListDataGridControl.FocusedView as GridView;
                GridHitInfo hInfo = view.CalcHitInfo(e.ControlMousePosition);
                if (!hInfo.InRowCell)
                    return;
                string text = view.GetRowCellDisplayText(hInfo.RowHandle, hInfo.Column);
                // The id combines row handle and column, so each cell gets its own tooltip
                // identity and the text is refreshed when the pointer moves to another cell.
                string id = hInfo.RowHandle.ToString() + " - " + hInfo.Column.ToString();
                e.Info = new DevExpress.Utils.ToolTipControlInfo(id, text);
                var row = entryListDataGridView.GetRow(hInfo.RowHandle) as FormattedWorkItemEntry;
                if (row == null)
                {
                    return;
                }
                if (hInfo.Column == colStartDate)
                {
                    // The window runs from midnight 14 days back to midnight 14 days ahead; with
                    // today on the 10th, a pending entry on the 24th at 09:00 is outside it,
                    // because the upper bound is the 24th at 00:00.
                    if (row.WorkItemStatus == (short)Constants.WorkItemStatusType.Pending
                        && !(row.StartTime >= DateTime.Now.Date.AddDays(-14)
                             && row.StartTime <= DateTime.Now.Date.AddDays(14)))
                    {
                        var toolTip = "The Entry Date is not within 2 weeks of the current date.";
                        e.Info = new DevExpress.Utils.ToolTipControlInfo(id, toolTip, "Notifications", ToolTipIconType.Hand);
                    }
                }
                else if(hInfo.Column == colMatterNumber  || (hInfo.Column == colTitle && !colMatterNumber.Visible))
                {
                    if (row.Matter == null
                        || row.Matter.MatterNotifications.Count == 0
                        || !row.Matter.MatterNotifications.Any(n => n.NotificationName == "MatterApproachingFeeEstimate"))
                    {
                        return;
                    }
                    var toolTip = string.Empty;
                    // Distinct relies on the notification type's own equality; each message is
                    // followed by a line break, so the tooltip text ends with one.
                    foreach (var n in row.Matter.MatterNotifications.Where(n => n.NotificationName == "MatterApproachingFeeEstimate").Distinct())
                    {
                        toolTip += n.Message + System.Environment.NewLine;
                    }
                                   
                    e.Info = new DevExpress.Utils.ToolTipControlInfo(id, 
                                                                      toolTip, 
                                                                      "Notifications",
                                                                      DevExpress.Utils.ToolTipIconType.Question);
               }
            }
        }

        /// <summary>
        /// Starts from a clone of the alternating base appearance so the grid's shared appearance
        /// objects are never mutated; the even-index test picks Appearance.Row and odd indexes pick
        /// EvenRow.
        /// </summary>
        void entryListDataGridView_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            if (!entryListDataGridView.IsValidRowHandle(e.RowHandle)) return;
            AppearanceObject appearance = ((entryListDataGridView.GetVisibleIndex(e.RowHandle) % 2 == 0)
                ? entryListDataGridView.Appearance.Row
                : entryListDataGridView.Appearance.EvenRow).Clone()
                as AppearanceObject;

            try
            {

                var row = entryListDataGridView.GetRow(e.RowHandle) as FormattedWorkItemEntry;
                if (row == null) return;

                var fontStyle = FontStyle.Regular;
                var color = appearance.ForeColor;
                var backColor = appearance.BackColor;

                //Apply Grid Row Colouring Preferences
                if (_presenter.IsWorkItemEntryModified(row) && entryListDataGridView.FocusedRowHandle != e.RowHandle)
                {
                    if (_userConfig.ModifiedRowStyle != null)
                    {
                        fontStyle = _userConfig.ModifiedRowStyle.GetFontStyle();
                        color = _userConfig.ModifiedRowStyle.Color;
                        backColor = _userConfig.ModifiedRowStyle.BackColor;
                    }
                    else
                    {
                        fontStyle = fontStyle | FontStyle.Italic;
                    }
                }
                // Exactly one of these two branches always runs, so the status style wins over the
                // modified style whenever the matching style is configured.
                if (row.WorkItemStatus == (short)Constants.WorkItemStatusType.Finalized)
                {
                    if (_userConfig.FinalisedRowStyle != null)
                    {
                        fontStyle = _userConfig.FinalisedRowStyle.GetFontStyle();
                        color = _userConfig.FinalisedRowStyle.Color;
                        backColor = _userConfig.FinalisedRowStyle.BackColor;
                    }
                    else
                    {
                        fontStyle = FontStyle.Regular;
                    }
                }
                else
                {
                    if (_userConfig.NormalRowStyle != null)
                    {
                        fontStyle = _userConfig.NormalRowStyle.GetFontStyle();
                        color = _userConfig.NormalRowStyle.Color;
                        backColor = _userConfig.NormalRowStyle.BackColor;
                    }
                    else
                    {
                        fontStyle = fontStyle | FontStyle.Bold;
                    }
                }
                // Error colouring takes precedence over timer colouring; the lock is held while
                // TimedEntries is read so that code locking the same dictionary cannot change it
                // during the check.
                lock (TimedEntries)
                {
                    if (row.HasError)
                    {
                        if (_userConfig.ErrorRowStyle != null)
                        {
                            backColor = _userConfig.ErrorRowStyle.BackColor;
                            color = _userConfig.ErrorRowStyle.Color;
                            fontStyle = _userConfig.ErrorRowStyle.GetFontStyle();
                        }
                        else
                        {
                            backColor = Color.MistyRose;
                        }
                    }
                    else if (TimedEntries.ContainsKey(row))
                    {
                        if (_userConfig.TimedRowStyle != null)
                        {
                            backColor = _userConfig.TimedRowStyle.BackColor;
                            color = _userConfig.TimedRowStyle.Color;
                            fontStyle = _userConfig.TimedRowStyle.GetFontStyle();
                        }
                        else
                        {
                            backColor = Color.FromArgb(192, 255, 192);
                        }
                    }
                }
                // A new Font is built from the row font with the combined style, since a Font's
                // style cannot be changed in place.
                appearance.Font = new Font(entryListDataGridView.Appearance.Row.Font, fontStyle);
                appearance.ForeColor = color;
                appearance.BackColor = backColor;

                // Any exception while styling is swallowed, leaving the row with the grid's
                // default appearance.
                e.CombineAppearance(appearance);
            }
            catch
            {
                // Ignore
            }
        }

        /// <summary>
        /// Handled starts false so the grid paints the cell itself unless DrawWarningIcon or
        /// SpellCheckCell paints it; when the matter column is hidden, title cells take the first
        /// branch and are never spell-checked.
        /// </summary>
        void entryListDataGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            e.Handled = false;

            if (e.Column == colMatterNumber || (e.Column == colTitle && !colMatterNumber.Visible))
            {
                var row = entryListDataGridView.GetRow(e.RowHandle) as FormattedWorkItemEntry;
                if (row == null
                    || row.Matter == null
                    || row.Matter.MatterNotifications.Count == 0
                    || !row.Matter.MatterNotifications.Any(n => n.NotificationName == "MatterApproachingFeeEstimate"))
                {
                    return;
                }
                DrawWarningIcon(e, IconResources.Warning_16);
            }
            else if (e.Column == colStartDate)
            {
                var row = entryListDataGridView.GetRow(e.RowHandle) as FormattedWorkItemEntry;
                // Same condition as the start date tooltip: only pending entries outside the ±14
                // day window get the information icon.
                if (row == null
                   || row.WorkItemStatus != (short)Constants.WorkItemStatusType.Pending
                   || (row.StartTime >= DateTime.Now.Date.AddDays(-14)
                       && row.StartTime <= DateTime.Now.Date.AddDays(14)))
                {
                    return;
                }
                DrawWarningIcon(e, IconResources.Information_16);

            }
            else if (e.Column == colTitle)
            {
                // Spell checking needs a dictionary culture and applies only to pending entries,
                // so finalised titles are drawn normally.
                if (string.IsNullOrWhiteSpace(dictionaryCulture)) return;
                var row = entryListDataGridView.GetRow(e.RowHandle) as FormattedWorkItemEntry;
                if (row == null || row.WorkItemStatus != (short)Constants.WorkItemStatusType.Pending)
                {
                    return;
                }
                SpellCheckCell(e);
            }
        }

        void SpellCheckCell(RowCellCustomDrawEventArgs e)
        {
            // We'll just spell-check the first 500 chars
            string text = e.DisplayText;
            // Text over 500 characters becomes its first 497 characters plus "...", exactly 500
            // characters.
            if (text.Length > 500)
                text = text.Substring(0, 500 - 3) + "...";

            // One check on the whole text decides whether per-word colouring is needed; if nothing
            // is flagged the truncated text is handed back for normal drawing.
            if (spellChecker.IsMisspelledWord(text, spellChecker.Culture))
            {
                SimpleTextController controller = new SimpleTextController();
                controller.Text = text;
                IntPosition start = new IntPosition(0);
                IntPosition end = new IntPosition(0);
                string word;
                List<CharacterRangeWithFormat> ranges = new List<CharacterRangeWithFormat>();
                CharacterRangeWithFormat crd = new CharacterRangeWithFormat(0, 0, e.Appearance.ForeColor, e.Appearance.BackColor);
                // Tracks whether the open range holds misspelled words; it starts false so a
                // leading correct word extends a normal-coloured range from position 0.
                bool IsMisWord = false;   // the  first word may be correct....
                while (controller.CanDoNextStep(start))
                {
                    end = controller.GetNextPosition(start) as IntPosition;
                    // Stops if the controller cannot advance, which would otherwise loop forever
                    // on the same position.
                    if (start.ActualIntPosition == end.ActualIntPosition) break;
                    word = controller.GetWord(start, end);

                    bool IsWordWrong = spellChecker.IsMisspelledWord(word, spellChecker.Culture);
                    // Consecutive words with the same result merge into one range; when the result
                    // flips, the open range is closed at the start of the current word, so it also
                    // covers any characters between the two words.
                    if (IsWordWrong != IsMisWord)
                    {
                        crd.Length = start.ActualIntPosition - crd.First;   // end the previous part
                        // Skips the empty range at position 0 that is left when the very first
                        // word is misspelled.
                        if (crd.Length + crd.First != 0)
                            ranges.Add(crd);
                        // Misspelled runs are drawn in red; correct runs keep the cell's
                        // foreground colour, and both keep the cell's background.
                        crd = new CharacterRangeWithFormat(start.ActualIntPosition, word.Length, IsWordWrong
                            ? Color.Red
                            : e.Appearance.ForeColor, e.Appearance.BackColor);
                        IsMisWord = IsWordWrong;
                    }
                    else
                        crd.Length = start.ActualIntPosition - crd.First + word.Length;
                    // Once 29 ranges are stored, the open range and a final normal-coloured range
                    // covering the rest of the text are added and the walk stops, so later words
                    // are not checked.
                    if (ranges.Count >= 29)
                    {
                        ranges.Add(crd);
                        ranges.Add(new CharacterRangeWithFormat(start.ActualIntPosition + word.Length
                            , text.Length - (start.ActualIntPosition + word.Length),
                            e.Appearance.ForeColor, e.Appearance.BackColor));
                        break;
                    }
                    start = end;
                }
                // Adds the range still open when the walk ends.
                ranges.Add(crd);

                Rectangle r = e.Bounds;
                // Shifts the text two pixels right to sit clear of the cell edge.
                r.Offset(2, 0);

                MultiColorDrawStringParams p = new MultiColorDrawStringParams(new AppearanceObject(e.Appearance))
                {
                    Bounds = r,
                    Text = text,
                    Ranges = ranges.ToArray()
                };
                e.Cache.Paint.MultiColorDrawString(e.Cache, p);
                // Marks the cell as painted so the grid does not draw the plain text over the
                // coloured text.
                e.Handled = true;
            }
            else
            {
                e.DisplayText = text;
            }
        }

        /// <summary>
        /// Draws a 16×16 icon two pixels in from the left and three down, then draws the text in
        /// the cell shrunk by 20 pixels on both sides; a cell at x 0 and 100 wide gets text at x 20
        /// and 60 wide.
        /// </summary>
        static void DrawWarningIcon(RowCellCustomDrawEventArgs e, Bitmap icon)
        {
            var rInflate = e.Bounds;
            var rIcon = new Rectangle(e.Bounds.Location, new Size(16, 16));
            rIcon.Offset(2, 3);
            e.Graphics.DrawImage(icon, rIcon);
            rInflate.Inflate(-20, 0);
            e.Appearance.DrawString(e.Cache, e.DisplayText, rInflate);
            e.Handled = true;
        }
        /// <summary>
        /// Timesheet Toggling
        /// </summary>
        void ToggleTimeDetail(bool value)
        {
            // A true value means read-only; the tax code and custom tax fields also stay read-only
            // whenever the presenter does not allow changing them.
            timerButton.Enabled = !value; // this is reversed
            durationTextEdit.ReadOnly = value;
            unitsTextEdit.ReadOnly = value;
            taxCodeLookUpEdit.ReadOnly = !_presenter.CanChangeTaxCode || value;
            taxTextEdit1.ReadOnly = !_presenter.CanSetCustomTaxAmount || value;

        }

        /// <summary>
        /// True makes the itemised fields read-only; the presenter's permission checks then force
        /// the tax fields read-only even when the value is false.
        /// </summary>
        void ToggleItemisedDetail(bool value)
        {
            quantityTextBox.ReadOnly = value;
            unitPriceTextBox.ReadOnly = value;
            taxInclusiveCheckEdit.ReadOnly = value;
            taxCodeLookUpEdit1.ReadOnly = value;
            if (!_presenter.CanChangeTaxCode)
            {
                taxCodeLookUpEdit1.ReadOnly = true;
            }
            taxTextEdit.ReadOnly = value;
            if (!_presenter.CanSetCustomTaxAmount)
            {
                taxTextEdit.ReadOnly = true;
            }
            txtTotal.ReadOnly = value;
        }

        /// <summary>
        /// Leave entries have days, units and duration fields only; true makes them read-only.
        /// </summary>
        void ToggleLeaveDetail(bool value)
        {
            daysTextEdit.ReadOnly = value;
            units1TextEdit.ReadOnly = value;
            duration1TextEdit.ReadOnly = value;
        }


        void ToggleNarrationFileMemoEdit(bool value)
        {
            // The chained assignment sets file note and narration to the same read-only state.
            fileNoteMemoEdit.Properties.ReadOnly = narrationMemoEdit.Properties.ReadOnly = value;
        }


        void ToggleNarrationFileMemoEdit1(bool value)
        {
            fileNoteMemoEdit1.Properties.ReadOnly = narrationMemoEdit1.Properties.ReadOnly = value;
        }


        void ToggleLeaveNarrationMemoEdit(bool value)
        {
            memoEdit1.Properties.ReadOnly = value;
        }


        /// <summary>
        /// Returns early when the row has no work item type, such as a row not yet filled in.
        /// </summary>
        void FormatPanelForRow(int rowIndex, bool showDetailBox)
        {
            if (entryListDataGridView.GetRowCellValue(rowIndex, colWorkItemTypeID) == null)
            {
                return;
            }
            // The entry is read from the focused row while the type is read from rowIndex; the
            // type cell must hold a boxed short for the cast to succeed.
            FormattedWorkItemEntry workItemEntry = (FormattedWorkItemEntry)entryListDataGridView.GetRow(entryListDataGridView.FocusedRowHandle);
            Constants.WorkItemType type = (Constants.WorkItemType)(short)entryListDataGridView.GetRowCellValue(rowIndex, colWorkItemTypeID);
            // Timed fees show a Stop or Start timer button depending on whether the entry is in
            // TimedEntries.
            if (type == Constants.WorkItemType.TimedFee)
            {
                if (TimedEntries.ContainsKey(workItemEntry))
                {
                    timerButton.Image = IconResources.WorkItemEntry_Stop_32;
                    timerButton.Text = "Stop Timer";
                }
                else
                {
                    timerButton.Image = IconResources.WorkItemEntry_Start_32;
                    timerButton.Text = "Start Timer";
                }

                // When showDetailBox is true exactly one detail group box is made visible, and
                // finalised entries make its fields read-only.
                if (showDetailBox)
                {
                    timedDetailsGroupBox.Visible = true;
                    nonTimedDetailsGroupBox.Visible = false;
                    leaveDetailsGroupBox.Visible = false;
                    ToggleTimeDetail(workItemEntry.WorkItemStatus == (short)Constants.WorkItemStatusType.Finalized);
                    ToggleNarrationFileMemoEdit(workItemEntry.WorkItemStatus == (short)Constants.WorkItemStatusType.Finalized);
                }
                // Called for timed fee rows even when the detail box is not shown.
                WorkItemEntryListViewPresenter.OnClockTick();
            }
            else if (type == Constants.WorkItemType.Leave)
            {
                if (showDetailBox)
                {
                    timedDetailsGroupBox.Visible = false;
                    nonTimedDetailsGroupBox.Visible = false;
                    leaveDetailsGroupBox.Visible = true;
                    ToggleLeaveDetail(workItemEntry.WorkItemStatus == (short)Constants.WorkItemStatusType.Finalized);
                    ToggleLeaveNarrationMemoEdit(workItemEntry.WorkItemStatus == (short)Constants.WorkItemStatusType.Finalized);
                }
            }
            else
            {
                if (showDetailBox)
                {
                    timedDetailsGroupBox.Visible = false;
                    nonTimedDetailsGroupBox.Visible = true;
                    leaveDetailsGroupBox.Visible = false;
                    ToggleItemisedDetail(workItemEntry.WorkItemStatus == (short)Constants.WorkItemStatusType.Finalized);
                    ToggleNarrationFileMemoEdit1(workItemEntry.WorkItemStatus == (short)Constants.WorkItemStatusType.Finalized);
                }
            }
        }

        /// <summary>
        /// Chooses the display editor per row: timed fees get a stop or start timer button from
        /// TimedEntries, itemised types get the itemised button, other types keep the column's
        /// default; titles always use the memo button editor.
        /// </summary>
        void entryListDataGridView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            if (e.Column == colTimerButton)
            {
                FormattedWorkItemEntry entry = entryListDataGridView.GetRow(e.RowHandle) as FormattedWorkItemEntry;
                if (entry == null)
                {
                    return;
                }

                if (entry.WorkItemTypeID == (short)Constants.WorkItemType.TimedFee)
                {
                    e.RepositoryItem = TimedEntries.ContainsKey(entry) ? timerStopButtonEdit : timerItemButtonEdit;
                }
                else if (entry.WorkItemTypeID == (short)Constants.WorkItemType.ItemisedBlock || entry.WorkItemTypeID == (short)Constants.WorkItemType.ItemisedFee)
                {
                    e.RepositoryItem = itemisedButtonEdit;
                }
            }
            else if (e.Column == colTitle)
            {
                e.RepositoryItem = memoButtonEdit;
            }
        }

        /// <summary>
        /// Binds the billing stage lookup for the row being edited to the stages the presenter
        /// finds for its matter and current stage.
        /// </summary>
        void entryListDataGridView_CustomRowCellEditForEditing(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            if (e.Column == colBillingStage)
            {
                var row = entryListDataGridView.GetRow(e.RowHandle) as FormattedWorkItemEntry;
                if (row?.Matter != null)
                {
                    UIMatterBillingStage billingStages = _presenter.FindBillingStages(row.MatterID, row.BillingStageID);
                    stageTreeLookUpEdit.DataSource = billingStages;
                }
                else
                {
                    // Binding to the type gives the lookup its columns but no rows when the entry
                    // has no matter.
                    stageTreeLookUpEdit.DataSource = typeof(UIMatterBillingStage);
                }
                e.RepositoryItem = stageTreeLookUpEdit;  
            }
        }

        void entryListDataGridView_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
        }

        /// <summary>
        /// Skipped while the view data is being refreshed, so reloads do not trigger commits.
        /// </summary>
        void entryListDataGridView_BeforeLeaveRow(object sender, DevExpress.XtraGrid.Views.Base.RowAllowEventArgs e)
        {
            if (isViewDataUpdating) return;

            FormattedWorkItemEntry row = entryListDataGridView.GetRow(e.RowHandle) as FormattedWorkItemEntry;
            // A new entry, one with EntryID 0, raises its change notification before the modified
            // check.
            if (row != null && row.EntryID == 0)
            {
                row.NotifyChanged();
            }

            if (row != null && _presenter.IsWorkItemEntryModified(row))
            {
                QuickCommit(false);
            }
        }

        /// <summary>
        /// With auto-finalise on, an entry that passes the first validation has its timer stopped
        /// and is marked finalised before the general check; the panel is refreshed only for
        /// handles above -1, so it is skipped for negative row handles.
        /// </summary>
        void entryListDataGridView_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            FormattedWorkItemEntry row = e.Row as FormattedWorkItemEntry;
            int rowHandle = e.RowHandle;
            if (row != null)
            {
                if (_userConfig.AutoFinaliseEntries
                    && _presenter.ValidateWorkItemEntry(row, true, false))
                {
                    StopTimer(row);
                    row.WorkItemStatus = (short)Constants.WorkItemStatusType.Finalized;
                    if (row != null && row.EntryID == 0)
                    {
                        row.NotifyChanged();
                    }
                    if (rowHandle > -1) FormatPanelForRow(rowHandle, true);
                }
                // Validation runs again with default arguments; only an entry that passes it is
                // committed.
                if (_presenter.ValidateWorkItemEntry(row))
                {
                    QuickCommit(false);
                }
            }
        }

        #endregion

        /// <summary>
        /// Finalises the selected entries when the ribbon item is clicked.
        /// </summary>
        private void finaliseBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FinaliseSelectedEntries();
        }
    }
}
