/*
 * Details-view list control that records the order in which items are selected, sorts through an
 * IListViewItemSorter, and can offer a context menu with one entry per column. CustomItemSorter is
 * installed as that sorter by default; it compares one column's cells as follow-up info, as dates,
 * or as text. Column clicks normally go through the OnColumnClick override, which toggles the
 * sorter's column and order before calling Sort. The ColumnClick handler, OnCustomSort, is reached
 * only when base.OnColumnClick runs or when InitialSortedColumn is set; it tracks direction in the
 * ListView Sorting property and in sortColumn. The hiding Sort method draws the column sort icon
 * and raises Sorted.
 */
namespace CMS.Ui.Forms
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using CMS.Ui.Preference;
    using CMS.Ui.Images;
    using System.Drawing;

    /// <summary>
    /// This class is the base for the search results display it subclasses ListViewEx and does all sorting and some
    /// painting also wires up the popup menu with column choice.
    /// </summary>
    public class BaseListView : APreferenceListView
    {
		#region Events

		/// <summary>
		/// Raised only at the end of this class's Sort, and only when there was at least one item
		/// to sort.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler Sorted;

		#endregion

		#region Properties

		/// <summary>
		/// Get selected items,
		/// Overloaded because MultiSelect is disabled
		/// Note that SelectedItems does not preserve selection order
		/// </summary>
		public IReadOnlyCollection<ListViewItem> OrderedSelectedItems

        {
            // AsReadOnly wraps the list rather than copying it, so a held reference shows later
            // selection changes.
            get { return orderedSelectedItems.AsReadOnly(); }
        }

        /// <summary>
        /// Use the column header drop down menu
        /// </summary>
        public bool UseColumnMenuCommands
        {
            get
            {
                return useColumnMenuCommands;
            }

            set
            {
                // Each assignment of true creates a fresh ContextMenu and attaches the popup
                // handler to it; assigning false keeps whatever menu is already set.
                useColumnMenuCommands = value;
                if (value)
                {
                    ContextMenu = new ContextMenu();
                    ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
                }
            }
        }

        /// <summary>
        /// Whether the menu commands are displayed
        /// </summary>
        public bool MenuCommandsDisplayed
        {
            get
            {
                return menuCommandsDisplayed;
            }

            set
            {
                menuCommandsDisplayed = value;
            }
        }

        /// <summary>
        /// Enable sorting
        /// </summary>
        public bool SortingEnabled
        {
            // Always reports true, and the setter discards the value; sorting cannot be switched
            // off through this property.
            get { return true; }
            set { }
        }

        /// <summary>
        /// The column to sort on intially
        /// </summary>
        public int InitialSortedColumn
        {
            // Write-only and routed through OnCustomSort, so it toggles rather than simply sets.
            // On a new control (sortColumn 0, Sorting Descending), assigning 0 flips Sorting to
            // Ascending, while assigning 2 moves to column 2 and keeps Descending.
            set { OnCustomSort(value); }
        }

        /// <summary>
        /// Always false, and the setter ignores the value.
        /// </summary>
        public bool PaintSortedColumnBackground
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Override SortOrder
        /// </summary>
        public virtual SortOrder SortOrder
        {
            get
            {
                // Reads the order from the sorter, not from the ListView Sorting property; it is
                // None whenever the installed ListViewItemSorter is not an IListViewItemSorter,
                // which makes OnCustomSort do nothing.
                var sorter = ListViewItemSorter as IListViewItemSorter;
                if (sorter == null) return SortOrder.None;
                return sorter.Order;
            }
            set
            {
                // With no IListViewItemSorter installed, the assignment is silently dropped.
                if(ListViewItemSorter as IListViewItemSorter == null)
                {
                    return;
                }
                (ListViewItemSorter as IListViewItemSorter).Order = value;
            }
        }

        /// <summary>
        /// The sorter for the search results
        /// </summary>
        public IListViewItemSorter CustomListItemComparer
        {
            get
            {
                return ListViewItemSorter as IListViewItemSorter;
            }
            set
            {
                // The list is re-sorted straight away through this class's Sort, so assigning a
                // sorter to a non-empty list reorders it and raises Sorted.
                ListViewItemSorter = value;
                Sort();
            }
        }

        #endregion

        #region private members

        /// <summary>
        /// Kept in step with ItemSelectionChanged: items are appended when selected and removed
        /// when deselected, so the list order is the order of selection.
        /// </summary>
        private List<ListViewItem> orderedSelectedItems = new List<ListViewItem>();
        private bool useColumnMenuCommands = false;
        private bool menuCommandsDisplayed = false;
        /// <summary>
        /// The column OnCustomSort last sorted on; Sort also uses it as a bound check before
        /// drawing the icon.
        /// </summary>
        private int sortColumn = 0;

        #endregion

        #region Constructor

        public BaseListView()
        {
            View = View.Details;
            FullRowSelect = true;
            Sorting = SortOrder.Descending;
            SmallImageList = LargeImageList = CMSImageList.Instance.Icons;
            // Runs before any items exist, so the Sort triggered by this setter returns at once
            // without raising Sorted.
            CustomListItemComparer = new CustomItemSorter();
            // Relies on base.OnColumnClick raising ColumnClick, which the OnColumnClick override
            // below does only when no IListViewItemSorter is installed.
            ColumnClick += new ColumnClickEventHandler(OnCustomSortEvent);

            // Prevent flicker
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            ItemSelectionChanged += OnItemSelectionChanged;
        }
		#endregion

		#region Listview Methods

		private void OnItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
            // Items removed from the list view are not pruned here; the list changes only through
            // these selection events.
            if (e.IsSelected)
            {
                orderedSelectedItems.Add(e.Item);
            }
            else
            {
                orderedSelectedItems.Remove(e.Item);
            }
        }

        /// <summary>
        /// Does sorting for the advanced search, applies sort image to column to indicate current sort direction
        /// </summary>
        public new void Sort()
        {
            // An empty list is left alone: no base sort, no sort icon and no Sorted event.
            if(Items.Count == 0)
            {
                return;
            }
            // Sorting is hidden with new, not overridden, so a caller holding a plain ListView
            // reference gets ListView.Sort and skips the icon and the Sorted event.
            base.Sort();
            // The icon is drawn only if sortColumn is within range, even when the icon column
            // comes from the sorter. For example, with 3 columns and sortColumn 3 no icon is
            // drawn.
            if (Sorting != SortOrder.None && sortColumn != -1 && Columns.Count > sortColumn)
            {
                // The sorter's own column and order take precedence; the ListView Sorting property
                // is used only when no IListViewItemSorter is set.
                SortOrder order = CustomListItemComparer != null ? CustomListItemComparer.Order : Sorting;
                ListViewExtensions.SetSortIcon(this, CustomListItemComparer != null ? CustomListItemComparer.Column : sortColumn, order);
            }
            if (Sorted != null)
            {
                Sorted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// These setters discard the assigned values, and nothing in this class reads them.
        /// </summary>
        public Color CheckBookEvenRowBackColor { set { } }
        public Color CheckBookEvenRowForeColor { set { } }
        public Color CheckBookOddRowBackColor { set { } }
        public Color CheckBookOddRowForeColor { set { } }
        public bool CheckBookLookEnabled { set { } }
        public Color HeaderColor { set { } }
        public ImageList HeaderImageList { set { } }


        #endregion

        #region Menu Commands

        /// <summary>
        /// Called on mouse up activates the dropdown menu for changing columns and width
        /// </summary>
        protected void ContextMenu_Popup(object sender, EventArgs e)
        {
            // When MenuCommandsDisplayed is true, the popup empties the menu and resets the flag.
            // Otherwise it rebuilds the menu with one ColumnMenuItem per non-null column, and this
            // branch leaves the flag as it was.
            if(UseColumnMenuCommands)
            {
                if(MenuCommandsDisplayed )
                {
                    // Removes the commands, but leaves the current columns in place
                    ContextMenu.MenuItems.Clear();
                    MenuCommandsDisplayed = false;
                }
                else
                {
                    // Clear the menu and recreate it with column management menus
                    ContextMenu.MenuItems.Clear();
                    foreach (ColumnHeader ch in Columns)
                    {
                        if (ch != null)
                        {
                            ContextMenu.MenuItems.Add(new ColumnMenuItem(ch));
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Sorts the search result by column, ascending/descending
        /// </summary>
        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            // With the default sorter installed, the direction is toggled directly on the sorter,
            // and sortColumn and Sorting are left untouched.
            if(CustomListItemComparer == null)
            {
                base.OnColumnClick(e);
            }
            else
            {
                // A second click on the sorted column reverses the direction, and any order other
                // than Ascending (including None) becomes Ascending. For example, column 1
                // Ascending clicked on 1 becomes Descending, while clicking column 3 switches to
                // column 3 Ascending.
                if (e.Column == CustomListItemComparer.Column)
                {
                    if (CustomListItemComparer.Order == SortOrder.Ascending)
                    {
                        CustomListItemComparer.Order = SortOrder.Descending;
                    }
                    else
                    {
                        CustomListItemComparer.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    // New column, always ascending first
                    CustomListItemComparer.Column = e.Column;
                    CustomListItemComparer.Order = SortOrder.Ascending;
                }
                // Calls this class's Sort, so the sort icon follows the sorter's new column and
                // Sorted is raised.
                Sort();
            }
        }

		#region Helpers

        /// <summary>
        /// Handle Association of Ctrl-A with Select All
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base handler runs first, so the key event is still seen by other handlers before
            // Ctrl+A is checked.
            base.OnKeyDown(e);
            if (!e.Control) return;
			if(e.KeyCode == Keys.A)
			{
				this.DoSelectAll();
			}
		}

		/// <summary>
		/// Selects all items
		/// </summary>
		private void DoSelectAll()
		{
            // Single-select lists ignore Ctrl+A. Otherwise each item whose selection changes
            // raises ItemSelectionChanged and is appended to OrderedSelectedItems in Items order.
            if (!MultiSelect) return;
			foreach(ListViewItem lvi in this.Items)
			{
				lvi.Selected = true;
			}
		}

		/// <summary>
		/// Sorting method used when clicked on a column heading of results
		/// </summary>
		private void OnCustomSortEvent(object sender, ColumnClickEventArgs e)
		{
            OnCustomSort(e.Column);
		}

        protected void OnCustomSort(int column)
        {
            // Uses the sorter's order as a guard. A sorter set to None, or no IListViewItemSorter
            // at all, makes clicks routed here do nothing, which also avoids dereferencing a null
            // sorter below.
            if (SortOrder == SortOrder.None) return; 
            if (column == sortColumn)
            {
                // Direction is toggled in the ListView Sorting property, which is separate from
                // the order OnColumnClick toggles on the sorter; a new column keeps the current
                // direction.
                if (Sorting == SortOrder.Ascending)
                {
                    Sorting = SortOrder.Descending;
                }
                else
                {
                    Sorting = SortOrder.Ascending;
                }
            }
            else
            {
                sortColumn = column;
            }
            // The resulting column and direction are then copied onto the sorter before sorting.
            CustomListItemComparer.Column = column;
            CustomListItemComparer.Order = Sorting;
            Sort();
        }

		#endregion
	}

    /// <summary>
    /// Used when the user clicks on the sortable results to sort them
    /// </summary>
    public class CustomItemSorter : IListViewItemSorter
    {
        #region Properties

        public int Column
        {
            get { return column; }
            set { column = value; }
        }

        public SortOrder Order
        {
            get { return order; }
            set { order = value; }
        }

        #endregion

        #region Members

        // Holds columns that do not hold dates
        private System.Collections.ArrayList nonDateColumns = new System.Collections.ArrayList();
        /// <summary>
        /// Index of the sub-item compared; 0 is the item's own text.
        /// </summary>
        private int column = 0;
        private SortOrder order = SortOrder.Ascending;

        #endregion

        #region Methods

        /// <summary>
        /// Compares two items and returns an integer based on the sorting order.
        /// </summary>
        public int Compare(object x, object y)
        {
            try
            {
                // Order None makes every pair compare equal, so the list keeps its current order.
                if(order == SortOrder.None)
                {
                    return 0;
                }

                ListViewItem itemX = x as ListViewItem;
                ListViewItem itemY = y as ListViewItem;

                if (itemX == null || itemY == null)
                {
                    return 0;
                }
                // A count equal to the column still passes this check. For example, with column 3,
                // an item with 3 sub-items compares as empty text with a null tag, while an item
                // with 2 sub-items makes the pair compare equal.
                if (itemX.SubItems.Count < column || itemY.SubItems.Count < column)
                {
                    return 0;
                }

                int CompareResult = 0;
                string textX = itemX.SubItems.Count > column ? itemX.SubItems[column].Text : string.Empty;
                string textY = itemY.SubItems.Count > column ? itemY.SubItems[column].Text : string.Empty;
                object tagX = itemX.SubItems.Count > column ? itemX.SubItems[column].Tag : null;
                object tagY = itemY.SubItems.Count > column ? itemY.SubItems[column].Tag : null;

                // The follow-up branch applies only when both tags implement IFollowUpInfo;
                // otherwise the pair falls through to date or text comparison.
                if (IsFollowUpColumn(tagX, tagY))
                {
                    // The flag comparison puts y before x, so in Ascending order the greater
                    // FollowUp value comes first, and ties are then ordered by due date ascending.
                    CMS.Business.FollowUp.IFollowUpInfo xInfo = tagX as CMS.Business.FollowUp.IFollowUpInfo;
                    CMS.Business.FollowUp.IFollowUpInfo yInfo = tagY as CMS.Business.FollowUp.IFollowUpInfo;
                    //Compare by FollowUp flag
                    CompareResult = yInfo.FollowUp.CompareTo(xInfo.FollowUp);
                    if (CompareResult == 0)
                    {
                        //If Followup flags are the same, compare by date
                        CompareResult = xInfo.FollowUpDueDate.CompareTo(yInfo.FollowUpDueDate);
                    }
                }
                else if (IsDateColumn(ref textX, ref textY))
                {
                    // IsDateColumn may have replaced textX and textY with their validated forms,
                    // and these are parsed with DATE_FORMAT as the format provider.
                    try
                    {
                        DateTime DateX = DateTime.Parse(textX, CMS.Business.Util.DateTimeUtil.DATE_FORMAT);
                        DateTime DateY = DateTime.Parse(textY, CMS.Business.Util.DateTimeUtil.DATE_FORMAT);
                        CompareResult = DateTime.Compare(DateX, DateY);
                    }
                    catch
                    {
                        // If either value fails to parse here, the pair is compared with
                        // culture-sensitive string comparison.
                        CompareResult = textX.CompareTo(textY);
                    }
                }
                else
                {
                    //Compare in natural order, ignoring case
                    CompareResult = CMS.Business.Util.NaturalSortUtil.Compare(textX.ToUpper(), textY.ToUpper());
                }

                // The sign is flipped last, so every branch, the follow-up one included, is
                // reversed for Descending.
                if (order == SortOrder.Descending)
                {
                    CompareResult *= -1;
                }
                return CompareResult;
            }
            catch (Exception exception)
            {
                // Any failure is logged and treated as equality, so one bad pair does not abort
                // the whole sort.
                CMS.Business.Util.CMSLogger.Logger.Error(exception);
                return 0;
            }
        }

        /// <summary>
        /// Checks whether both texts of the current column hold dates
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private bool IsDateColumn(ref string x, ref string y)
        {
            // Once a column index is in nonDateColumns it stays there for the sorter's lifetime,
            // so later comparisons on that column go straight to text comparison even if later
            // rows hold dates.
            if (nonDateColumns.Contains(this.Column))
            {
                return false;
            }
            // An empty cell only rules out dates for this pair and is not cached, so an empty cell
            // does not mark its column as non-date.
            if (x == String.Empty || y == String.Empty)
            {
                return false;
            }
            try
            {
                string convertedX = CMS.Business.Util.DateTimeUtil.ValidateDateText(x);
                string convertedY = CMS.Business.Util.DateTimeUtil.ValidateDateText(y);
                DateTime result;

                // Both converted strings must parse with the current culture before they are
                // written back through the ref parameters.
                if (DateTime.TryParse(convertedX, out result) && DateTime.TryParse(convertedY, out result))
                {
                    x = convertedX;
                    y = convertedY;
                    return true;
                }
                // One unparsable cell marks the whole column as non-date. For example, "abc"
                // compared against a date in column 2 adds 2, and from then on column 2 is sorted
                // as natural-order text.
                nonDateColumns.Add(Column);
                return false;
            }
            catch (Exception)
            {
                // A failure inside ValidateDateText is treated the same as a parse failure and
                // also caches the column.
                nonDateColumns.Add(Column);
                return false;
            }
        }

        private bool IsFollowUpColumn(object x, object y)
        {
            // Both tags must implement IFollowUpInfo; if only one does, the result is false.
            CMS.Business.FollowUp.IFollowUpInfo xInfo = x as CMS.Business.FollowUp.IFollowUpInfo;
            CMS.Business.FollowUp.IFollowUpInfo yInfo = y as CMS.Business.FollowUp.IFollowUpInfo;
            return (xInfo != null && yInfo != null);
        }

        #endregion
    }
}
