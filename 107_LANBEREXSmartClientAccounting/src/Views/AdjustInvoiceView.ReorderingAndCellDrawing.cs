/*
 * Lets the user reorder, sort and inspect invoice items and matters in the adjust-invoice page's
 * grids, and checks and spreads invoice field edits. A mouse press on a selected row stores a
 * DragDropData payload in downHitInfo. MouseMove turns that payload into a drag, and DragOver and
 * DragDrop read it back and pass its items to ReorderRows, which the move-down button also calls.
 * A press on a column header sorts the root invoice items instead, and columnSortOrderMap
 * remembers the last direction per column. Custom draw handlers colour misspelled words in item
 * titles and put a warning icon, with a matching tooltip, on matters that have pending fees.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SelbeRa.Accounting.Resources;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.Constants;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraSpellChecker;
using DevExpress.XtraSpellChecker.AutoCorrection;
using DevExpress.XtraSpellChecker.Parser;
using NGenerics.Sorting;
using IxmeVex.Infrastructure.Client;
using BDTextControllerBase = DevExpress.XtraSpellChecker.Parser.TextControllerBase;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class AdjustInvoiceView : WizardPageView, IAdjustInvoiceView
    {
        void moveDownButton_Click(object sender, EventArgs e)
        {
            // Collects the selected items in the order the grid returns their row handles, which
            // need not be their order in invoiceItems.
            FormattedInvoiceItem[] items = mainInvoiceItemGridView.GetSelectedRows().Select(handle =>
                                                                                            (FormattedInvoiceItem) mainInvoiceItemGridView.GetRow(handle)).ToArray();
            // With nothing selected there is no block to move, and Max would throw on an empty
            // sequence.
            if(items.Length == 0)
            {
                return;
            }
            // Uses the last selected item's position plus one as the target. All selected items
            // are moved as a block after that position.
            ReorderRows(items.Max(item => invoiceItems.IndexOf(item)) + 1, items);
        }

        /// <summary>
        /// Moves each item to targetIndex, shifted by its position in the list when it comes from
        /// below the target, so a block keeps its order. Example: with [A,B,C,D], dropping C and D
        /// on A (target 0) gives [C,A,B,D] and then [C,D,A,B]. Moving B and C down (target 3) gives
        /// [A,C,D,B] and then [A,D,B,C].
        /// </summary>
        void ReorderRows(int targetIndex, IList<FormattedInvoiceItem> items)
        {
            // Batches the list changes so the grid does not refresh on every Remove and Insert.
            mainInvoiceItemGridView.BeginDataUpdate();
            
            for (int index = 0; index < items.Count; index++)
            {
                // Items that sit above the target are not offset, because removing each one first
                // shifts the later entries up by one, so index 0 plus targetIndex already lands
                // after the block.
                int indexAdjust = (invoiceItems.IndexOf(items[index]) > targetIndex) ? index : 0;
                // Positions outside the list are skipped. When the last selected item is already
                // last, targetIndex equals Count and nothing moves.
                if (targetIndex + indexAdjust >= 0 && targetIndex + indexAdjust <= invoiceItems.Count - 1)
                {
                    invoiceItems.Remove(items[index]);
                    invoiceItems.Insert(targetIndex + indexAdjust, items[index]);
                }
            }
            
            mainInvoiceItemGridView.EndDataUpdate();
            // The grid's row handles change after the data update, so the moved items are found
            // again through the binding source and reselected. The user can then press the move
            // button again on the same block.
            mainInvoiceItemGridView.ClearSelection();
            foreach (FormattedInvoiceItem invoiceItem in items)
            {
                mainInvoiceItemGridView.SelectRow(mainInvoiceItemGridView.GetRowHandle(invoiceItemBindingSource.IndexOf(invoiceItem)));
            }
            selectedInvoice.EndUpdate();
        }

        /// <summary>
        /// Begins a drag only once the pointer leaves a rectangle of the system drag size centred
        /// on the press point, so a small jitter during a click does not start one.
        /// </summary>
        private void mainInvoiceItemGridView_MouseMove(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            if (e.Button == MouseButtons.Left && downHitInfo != null)
            {
                Size dragSize = SystemInformation.DragSize;
                Rectangle dragRect = new Rectangle(
                    new Point(downHitInfo.HitInfo.HitPoint.X - dragSize.Width / 2, downHitInfo.HitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);
                if (!dragRect.Contains(new Point(e.X, e.Y)))
                {
                    view.GridControl.DoDragDrop(downHitInfo, DragDropEffects.All);
                    // Cleared after DoDragDrop returns, so one press starts at most one drag.
                    downHitInfo = null;
                }
            }
        }

        /// <summary>
        /// Prepares a drag payload for a plain left press on a row, or sorts by the column when the
        /// press lands on a column header.
        /// </summary>
        private void mainInvoiceItemGridView_MouseDown(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            // Reset on every press, so a payload from an earlier press is never used for a drag.
            downHitInfo = null;
            GridHitInfo hitInfo = view.CalcHitInfo(new Point(e.X, e.Y));
            // With Ctrl, Shift or another modifier held, the press is left to the grid's normal
            // selection handling, and no drag or sort starts.
            if (Control.ModifierKeys != Keys.None || mainInvoiceItemGridView.SelectedRowsCount == 0)
            {
                return;
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (hitInfo.InRow)
            {
                downHitInfo = new DragDropData();
                downHitInfo.HitInfo = hitInfo;
                // With one selected row the payload is the row under the cursor, which may differ
                // from the selected row. With several, it is every selected row.
                downHitInfo.Items = mainInvoiceItemGridView.SelectedRowsCount == 1 ?
                                    new FormattedInvoiceItem[] {(FormattedInvoiceItem) mainInvoiceItemGridView.GetRow(hitInfo.RowHandle)}.ToList() :
                                    mainInvoiceItemGridView.GetSelectedRows().Select(index =>
                                                                                     (FormattedInvoiceItem)
                                                                                     mainInvoiceItemGridView.GetRow(index)).ToList();
            }
            else if (hitInfo.InColumn)
            {
                GridColumn column = hitInfo.Column;
                SortInvoiceItems(column);
            }
        }

        /// <summary>
        /// Allows a Move effect only over a row that is not itself being dragged and has the same
        /// ItemType as the first dragged item. Anywhere else the effect stays None, which blocks
        /// the drop.
        /// </summary>
        private void invoiceItemGridControl_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            DragDropData data = e.Data.GetData(typeof(DragDropData)) as DragDropData;
            if (data != null && data.Items.Count > 0)
            {
                GridControl control = sender as GridControl;
                // DragEventArgs coordinates are in screen space and must be converted to the
                // control's client space before the hit test.
                GridHitInfo hitInfo = (control.MainView as GridView).CalcHitInfo(control.PointToClient(new System.Drawing.Point(e.X, e.Y)));
                FormattedInvoiceItem targetItem = (FormattedInvoiceItem) mainInvoiceItemGridView.GetRow(hitInfo.RowHandle);
                bool overSelectedRow = data.Items.Contains(targetItem);
                // A null target, for example outside any row, counts as a mismatch, so the drop is
                // refused there.
                bool itemTypeMismatch = targetItem == null || (data.Items[0].ItemType != targetItem.ItemType);
                if (hitInfo.InRow && !overSelectedRow && !itemTypeMismatch)
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
        }

        /// <summary>
        /// Moves the dragged items to the list position of the row under the cursor. DragOver has
        /// already refused drops outside a valid row.
        /// </summary>
        private void invoiceItemGridControl_DragDrop(object sender, DragEventArgs e)
        {
            GridControl control = sender as GridControl;
            GridView mainView = control.MainView as GridView;
            DragDropData data = e.Data.GetData(typeof(DragDropData)) as DragDropData;
            GridHitInfo hitInfo = mainView.CalcHitInfo(control.PointToClient(new System.Drawing.Point(e.X, e.Y)));
            int targetRowHandle = invoiceItems.IndexOf((FormattedInvoiceItem) mainView.GetRow(hitInfo.RowHandle));
            ReorderRows(targetRowHandle, data.Items);
        }
        /// <summary>
        /// Sorts RootInvoiceItems in place by the clicked column. Null values order before non-null
        /// ones before the direction is applied. The first click on a column uses polarity false, a
        /// multiplier of -1, which gives descending order with nulls last. The next click flips to
        /// ascending with nulls first.
        /// </summary>
        private void SortInvoiceItems(GridColumn column)
        {
            try
            {
                // Paired with EndUpdate in the finally block, so the collection leaves update mode
                // even if a comparison throws.
                selectedInvoice.RootInvoiceItems.BeginUpdate();
                if(column == colReferenceDate)
                {
                    bool polarity = false;
                    if(columnSortOrderMap.ContainsKey(column))
                    {
                        // Flips the direction stored by the previous sort of this column, so
                        // repeated clicks alternate between the two orders.
                        polarity = !columnSortOrderMap[column];
                    }
                    new QuickSorter<FormattedInvoiceItem>().Sort(selectedInvoice.RootInvoiceItems,
                                                (FormattedInvoiceItem a, FormattedInvoiceItem b) => {
                                                    int comparisonResult;
                                                    if (!a.ReferenceDate.HasValue && b.ReferenceDate.HasValue)
                                                    {
                                                        comparisonResult = -1;
                                                    }
                                                    else if (a.ReferenceDate.HasValue && !b.ReferenceDate.HasValue)
                                                    {
                                                        comparisonResult = 1;
                                                    }
                                                    else if (!a.ReferenceDate.HasValue && !b.ReferenceDate.HasValue)
                                                    {
                                                        comparisonResult = 0;
                                                    }
                                                    else
                                                    {
                                                        comparisonResult = a.ReferenceDate.Value.CompareTo(b.ReferenceDate.Value);
                                                    }

                                                    // Records the direction used for this column. Every
                                                    // comparison writes the same value, so the next
                                                    // header click reads it back and flips it.
                                                    columnSortOrderMap[column] = polarity;
                                                    return (polarity ? 1 : -1) * comparisonResult;
                                                });
                }
                else if (column == colBiller)
                {
                    bool polarity = false;
                    if (columnSortOrderMap.ContainsKey(column))
                    {
                        polarity = !columnSortOrderMap[column];
                    }
                    new QuickSorter<FormattedInvoiceItem>().Sort(selectedInvoice.RootInvoiceItems,
                                                                (FormattedInvoiceItem a, FormattedInvoiceItem b) =>
                                                                {
                                                                    int comparisonResult;
                                                                    if (a.BillerName == null && b.BillerName != null)
                                                                    {
                                                                        comparisonResult = -1;
                                                                    }
                                                                    else if (a.BillerName != null && b.BillerName == null)
                                                                    {
                                                                        comparisonResult = 1;
                                                                    }
                                                                    else if (a.BillerName == null && b.BillerName == null)
                                                                    {
                                                                        comparisonResult = 0;
                                                                    }
                                                                    else
                                                                    {
                                                                        // string.CompareTo compares by the current culture,
                                                                        // so biller order follows culture rules rather than
                                                                        // ordinal character codes.
                                                                        comparisonResult = a.BillerName.CompareTo(b.BillerName);
                                                                    }
                                                                    columnSortOrderMap[column] = polarity;
                                                                    return (polarity ? 1 : -1) * comparisonResult;
                                                                });
                }
                else if (column == colUnits)
                {
                    bool polarity = false;
                    if (columnSortOrderMap.ContainsKey(column))
                    {
                        polarity = !columnSortOrderMap[column];
                    }
                    new QuickSorter<FormattedInvoiceItem>().Sort(selectedInvoice.RootInvoiceItems,
                                                                (FormattedInvoiceItem a, FormattedInvoiceItem b) =>
                                                                {
                                                                    int comparisonResult;
                                                                    if (!a.Units.HasValue && b.Units.HasValue)
                                                                    {
                                                                        comparisonResult = -1;
                                                                    }
                                                                    else if (a.Units.HasValue && !b.Units.HasValue)
                                                                    {
                                                                        comparisonResult = 1;
                                                                    }
                                                                    else if (!a.Units.HasValue && !b.Units.HasValue)
                                                                    {
                                                                        comparisonResult = 0;
                                                                    }
                                                                    else
                                                                    {
                                                                        comparisonResult = a.Units.Value.CompareTo(b.Units.Value);
                                                                    }
                                                                    columnSortOrderMap[column] = polarity;
                                                                    return (polarity ? 1 : -1) * comparisonResult;
                                                                });
                }
                else
                {
                    // Every other column is compared by reflection on the FormattedInvoiceItem
                    // property named by the column's FieldName.
                    bool polarity = false;
                    if (columnSortOrderMap.ContainsKey(column))
                    {
                        polarity = !columnSortOrderMap[column];
                    }
                    new QuickSorter<FormattedInvoiceItem>().Sort(selectedInvoice.RootInvoiceItems,
                                                                (FormattedInvoiceItem a, FormattedInvoiceItem b) =>
                                                                {
                                                                    int comparisonResult;
                                                                    PropertyInfo propInfo = typeof(FormattedInvoiceItem).GetProperty(column.FieldName);
                                                                    if (propInfo.GetValue(a, null) == null && propInfo.GetValue(b, null) != null)
                                                                    {
                                                                        comparisonResult = -1;
                                                                    }
                                                                    else if (propInfo.GetValue(a, null) != null && propInfo.GetValue(b, null) == null)
                                                                    {
                                                                        comparisonResult = 1;
                                                                    }
                                                                    else if (propInfo.GetValue(a, null) == null && propInfo.GetValue(b, null) == null)
                                                                    {
                                                                        comparisonResult = 0;
                                                                    }
                                                                    else
                                                                    {
                                                                        // Property types that do not implement IComparable
                                                                        // compare as equal, so sorting leaves the relative
                                                                        // order of those items to the sorter.
                                                                        if (typeof (IComparable).IsAssignableFrom(propInfo.PropertyType))
                                                                        {
                                                                            var val1 = (IComparable) propInfo.GetValue(a, null);
                                                                            var val2 = (IComparable) propInfo.GetValue(b, null);
                                                                            comparisonResult = val1.CompareTo(val2);
                                                                        }
                                                                        else
                                                                        {
                                                                            comparisonResult = 0;
                                                                        }
                                                                    }
                                                                    columnSortOrderMap[column] = polarity;
                                                                    return (polarity ? 1 : -1) * comparisonResult;
                                                                });
                }
            }
            finally
            {
                selectedInvoice.RootInvoiceItems.EndUpdate();
                // Both item grids read the same invoice items, so both are refreshed to show the
                // new order.
                mainInvoiceItemGridView.RefreshData();
                childInvoiceItemGridView.RefreshData();
            }
        }
        /// <summary>
        /// Marks the invoice date with an information hint when it differs from the finalized
        /// invoice's date and that invoice is no longer a draft. Otherwise it clears the hint.
        /// Nothing happens when there is no finalized invoice.
        /// </summary>
        private void invoiceDateEdit_EditValueChanged(object sender, EventArgs e)
        {
            FormattedInvoice invoice = selectedMatterInvoice.FinalizedInvoice;
            if (invoice == null)
            {
                return;
            }

            if(invoice.InvoiceDate != invoiceDateEdit.DateTime && invoice.Status != (short)InvoiceStatusType.Draft)
            {
                ErrorProvider.SetError(invoiceDateEdit, "Invoice date differs from the previous version of this invoice", ErrorType.Information);
            }
            else
            {
                ErrorProvider.SetError(invoiceDateEdit, null);
            }
        }
        /// <summary>
        /// Copies each checked field (invoice date, due date, template) to every matter in the
        /// binding source, and to the matter's prototype invoice when it has one.
        /// </summary>
        private void applyToAllSimpleButton_Click(object sender, EventArgs e)
        {
            DateTime invoiceDate = invoiceDateEdit.DateTime;
            DateTime dueDate = dueDateEdit.DateTime;
            Guid defaultRelayID = Guid.Empty;
            // An empty template selection leaves the ID as Guid.Empty. Any other value must be a
            // GUID string, or the Guid constructor throws a FormatException.
            if (!string.IsNullOrEmpty((string)templateLookUpEdit.EditValue))
            {
                defaultRelayID = new Guid((string) templateLookUpEdit.EditValue);
            }

            
            foreach (MatterInvoiceAggregate matter in matterBindingSource)
            {
                if(invoiceDateCheckEdit.Checked)
                {
                    if (matter.PrototypeInvoice != null)
                    {
                        matter.PrototypeInvoice.InvoiceDate = invoiceDate;
                    }
                    matter.InvoiceDate = invoiceDate;
                }

                if(dueDateCheckEdit.Checked)
                {
                    if (matter.PrototypeInvoice != null)
                    {
                        matter.PrototypeInvoice.DueDate = dueDate;
                    }
                    matter.DueDate = dueDate;
                }

                if (templateCheckEdit.Checked)
                {
                    if (matter.PrototypeInvoice != null)
                    {
                        matter.PrototypeInvoice.TemplateID = defaultRelayID;
                    }
                    matter.InvoiceTemplateID = defaultRelayID;
                    // Clears the matter's report when the template changes, so it is not shown
                    // against the old template.
                    matter.Report = null;
                }
            }
            if (templateCheckEdit.Checked)
            {
                // Trigger template apply since it doesn't update without it.
                _presenter.ApplyTemplate(selectedMatterInvoice, selectedMatterInvoice.PrototypeInvoice, true);
            }
        }

        /// <summary>
        /// Refuses the retained amount only when both text boxes parse as decimals and the retained
        /// amount exceeds the available amount. For example, 150 retained against 100 available
        /// cancels the edit, while text that does not parse is accepted. The null provider makes
        /// parsing use the current culture, and NumberStyles.Any allows currency symbols and
        /// thousands separators.
        /// </summary>
        private void retainedAmountTextEdit_Validating(object sender, CancelEventArgs e)
        {
            ErrorProvider.SetError(retainedAmountTextEdit, null);
            e.Cancel = false;
            decimal availableAmount;
            decimal retainedAmount;
            if (decimal.TryParse(retainedAmountTextEdit.Text, NumberStyles.Any, null, out retainedAmount)
                && decimal.TryParse(availableAmountTextEdit.Text, NumberStyles.Any, null, out availableAmount))
            {
                e.Cancel = (availableAmount < retainedAmount);
            }

            if(e.Cancel)
            {
                ErrorProvider.SetError(retainedAmountTextEdit, "Only cleared available trust funds can be retained.");
            }
        }

        /// <summary>
        /// Spell-checks only the main title column, and only when a dictionary culture is set and
        /// the row is a FormattedInvoiceItem. Every other cell keeps the grid's default drawing.
        /// </summary>
        private void mainInvoiceItemGridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            e.Handled = false;
            if(e.Column == colMainTitle)
            {
                if (string.IsNullOrWhiteSpace(dictionaryCulture))
                {
                    return;
                }
                var item = mainInvoiceItemGridView.GetRow(e.RowHandle) as FormattedInvoiceItem;
                if (item == null)
                {
                    return;
                }
                SpellCheckCell(e);
            }
        }
        /// <summary>
        /// Draws the cell text with misspelled words in red. It takes over painting and sets
        /// Handled only when the spell checker flags the text. Otherwise it puts back the possibly
        /// shortened text and lets the grid draw it.
        /// </summary>
        private void SpellCheckCell(RowCellCustomDrawEventArgs e)
        {
            string displayText = e.DisplayText;
            // Caps the drawn text at 500 characters: 497 kept plus the three-character ellipsis.
            if (displayText.Length > 500)
            {
                displayText = displayText.Substring(0, 497) + "...";
            }
            if (spellChecker.IsMisspelledWord(displayText, spellChecker.Culture))
            {
                SimpleTextController controller = new SimpleTextController();
                controller.Text = displayText;
                IntPosition currentPosition = new IntPosition(0);
                IntPosition nextPosition = new IntPosition(0);
                string word;
                List<DevExpress.Utils.Paint.CharacterRangeWithFormat> cRanges = new List<DevExpress.Utils.Paint.CharacterRangeWithFormat>();
                DevExpress.Utils.Paint.CharacterRangeWithFormat currentRange = new DevExpress.Utils.Paint.CharacterRangeWithFormat(0,
                                                                                                                                   0,
                                                                                                                                   e.Appearance.ForeColor,
                                                                                                                                   e.Appearance.BackColor);
                bool rangeCurrentlyMisspelled = false;
                // Walks the text word by word and merges neighbouring words with the same
                // misspelled state into one coloured range. A new range starts only when the state
                // changes.
                while (controller.CanDoNextStep(currentPosition))
                {
                    nextPosition = controller.GetNextPosition(currentPosition) as IntPosition;
                    // Stops if the controller cannot advance, which would otherwise loop forever
                    // at the same position.
                    if (currentPosition.ActualIntPosition == nextPosition.ActualIntPosition)
                    {
                        break;
                    }
                    word = controller.GetWord(currentPosition, nextPosition);
                    bool wordMisspelled = spellChecker.IsMisspelledWord(word, spellChecker.Culture);
                    if (wordMisspelled != rangeCurrentlyMisspelled)
                    {
                        // Closes the open range at the start of the current word. A first word
                        // that is misspelled at position 0 yields a range with First and Length
                        // both 0, which is not added.
                        currentRange.Length = currentPosition.ActualIntPosition - currentRange.First;
                        if (currentRange.Length + currentRange.First != 0)
                        {
                            cRanges.Add(currentRange);
                        }
                        // The new range starts at this word and is red when the word is
                        // misspelled, or the cell's fore colour otherwise.
                        currentRange = new DevExpress.Utils.Paint.CharacterRangeWithFormat(currentPosition.ActualIntPosition, word.Length, wordMisspelled ? Color.Red : e.Appearance.ForeColor, e.Appearance.BackColor);
                        rangeCurrentlyMisspelled = wordMisspelled;
                    }
                    else
                    {
                        // Extends the open range through the end of this word. For example, a
                        // range starting at 0 and a word of length 4 at position 6 give length 10.
                        currentRange.Length = currentPosition.ActualIntPosition - currentRange.First + word.Length;
                    }
                    //display only first 30 ranges; the rest keeps the default colours
                    if (cRanges.Count >= 29)
                    {
                        cRanges.Add(currentRange);
                        cRanges.Add(new DevExpress.Utils.Paint.CharacterRangeWithFormat(currentPosition.ActualIntPosition + word.Length, displayText.Length - (currentPosition.ActualIntPosition + word.Length), e.Appearance.ForeColor, e.Appearance.BackColor));
                        break;
                    }
                    currentPosition = nextPosition;
                }
                cRanges.Add(currentRange);
                Rectangle bounds = e.Bounds;
                // Shifts the text 2 pixels right of the cell edge.
                bounds.Offset(2, 0);
                DevExpress.Utils.Paint.MultiColorDrawStringParams param = new DevExpress.Utils.Paint.MultiColorDrawStringParams(new AppearanceObject(e.Appearance));
                param.Bounds = bounds;
                param.Text = displayText;
                param.Ranges = cRanges.ToArray();
                e.Cache.Paint.MultiColorDrawString(e.Cache, param);
                // Stops the grid from drawing the plain text over the coloured text.
                e.Handled = true;
                return;
            }
            e.DisplayText = displayText;
        }

        /// <summary>
        /// For the display name column, draws a warning icon beside matters whose PendingFees is
        /// set and non-zero. Other matters and columns are drawn normally.
        /// </summary>
        private void mattersAdvBandedGridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            e.Handled = false;
            if(e.Column == colInvoiceDisplayName)
            {
                var matter = (MatterInvoiceAggregate) mattersAdvBandedGridView.GetRow(e.RowHandle);
                if(matter == null)
                {
                    return;
                }

                if (!matter.PendingFees.HasValue || matter.PendingFees == 0m)
                {
                    return;
                }

                DrawWarningIcon(e, IconResources.Warning_16);
            }
        }

        /// <summary>
        /// Draws a 16×16 icon inset 2 pixels right and 3 down from the cell's top-left corner, then
        /// draws the cell text in the remaining space.
        /// </summary>
        private static void DrawWarningIcon(RowCellCustomDrawEventArgs e, Bitmap icon)
        {
            var rect = e.Bounds;
            var iconRect = new Rectangle(e.Bounds.Location, new Size(16, 16));
            iconRect.Offset(2, 3);
            e.Graphics.DrawImage(icon, iconRect);

            // Inflate(-20, 0) shrinks the rectangle by 20 pixels on both the left and right, so
            // the text starts clear of the icon.
            rect.Inflate(-20, 0);
            e.Appearance.DrawString(e.Cache, e.DisplayText, rect);

            e.Handled = true;
        }

        /// <summary>
        /// Supplies tooltips for the matters grid when no other tooltip is active. Any cell shows
        /// its display text, and a display name cell with non-zero pending fees shows a
        /// pending-time notification instead.
        /// </summary>
        private void warningToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.Info == null && e.SelectedControl == mattersGridControl)
            {
                var view = mattersGridControl.FocusedView as GridView;
                var hit = view.CalcHitInfo(e.ControlMousePosition);

                if (!hit.InRowCell) return;
                var text = view.GetRowCellDisplayText(hit.RowHandle, hit.Column);
                // The ID combines row handle and column, so each cell has its own tooltip identity
                // and moving to another cell shows new text.
                var id = hit.RowHandle + " - " + hit.Column;
                e.Info = new ToolTipControlInfo(id, text);

                var matter = mattersAdvBandedGridView.GetRow(hit.RowHandle) as MatterInvoiceAggregate;
                if (matter == null)
                {
                    return;
                }
                
                if (hit.Column == colInvoiceDisplayName)
                {
                    if (matter.PendingFees == null || matter.PendingFees == 0)
                    {
                        return;
                    }
                    // {1:c2} formats the fees as currency with two decimals in the current
                    // culture. For example, 1234.5 becomes 1,234.50 with the culture's currency
                    // symbol.
                    var message =
                        string.Format("Matter {0} contains {1:c2} of pending time", matter.AccountingMatter.MatterNumber, matter.PendingFees);
                    e.Info = new ToolTipControlInfo(id, message, "Notifications", ToolTipIconType.Question);
                }


            }
        }
    }
}
