/*
 * A WinForms user control that shows one page of rows at a time in a details-mode ListView, with
 * Previous/Next links and a page-number box beneath it. Rows come from an
 * IPagedListViewController, which must be assigned to Controller before InitializeView,
 * LoadFirstPage or any navigation, because the page size, column headers, row data and
 * context-menu commands all come from it. Three fields carry paging state between calls:
 * _currentPage (1-based, 0 when empty), _currentEnd (the row index the next page starts at) and
 * _total (the full row count from the last load). Each navigation path fetches a range, reloads
 * the list through LoadData, then refreshes the page label and link states. Column clicks sort
 * only the rows already on screen, using the installed comparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms
{
	public class PagedListView : System.Windows.Forms.UserControl, IPagedListView
	{
        #region Constants
        #endregion // Constants

        #region Events
        /// <summary>
        /// The field: target puts NonSerialized on the event's backing delegate field, so
        /// subscriber lists are not serialized with the control.
        /// </summary>
        [field: NonSerialized]
        public event PagedListViewColumnClickEventHandler ColumnClick;
        [field: NonSerialized]
        public event PagedListViewRowsSelectedEventHandler RowsSelected;
        #endregion // Events

        #region Public Members

        /// <summary>
        /// Must be set before any member that reads PageSize, headers or data; the control never
        /// creates a controller itself.
        /// </summary>
        public IPagedListViewController Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }

	    #endregion // Public Members

		#region Constructors 
		/// <summary>
		/// InitializeComponent must run first because CustomInitializeComponent wires events on the
		/// controls it creates; no controller is needed at this point.
		/// </summary>
		public PagedListView()
		{
            InitializeComponent();
            CustomInitializeComponent();
            _listView.Focus();
        }
        #endregion // Constructors 

        #region IPagedListView Implementation
        /// <summary>
        /// 1-based number of the page on screen; 0 before any load or when the last load returned
        /// no rows.
        /// </summary>
        private int _currentPage = 0;
        /// <summary>
        /// Row index just past the current page, used by OnNextClick as the start of the next
        /// range.
        /// </summary>
        private int _currentEnd = 0;
        /// <summary>
        /// Row count across all pages as reported by the last loaded collection; drives TotalPages.
        /// </summary>
        private int _total = 0;
        private IPagedListViewController _controller = null;

        public int PageSize
        {
            get { return _controller.PageSize; }
        }

        /// <summary>
        /// Rebuilds the columns from the controller and switches sorting on; until this runs
        /// _sortOrder is NONE and column clicks are ignored.
        /// </summary>
        public void InitializeView()
        {
            SetColumnHeaders(_controller.GetColumnHeaders());
            _sortOrder = PagedListViewSortOrder.ASCENDING;
        }

        /// <summary>
        /// Use this to define the columns for the view
        /// </summary>
        /// <param name="columnNames"></param>
        private void SetColumnHeaders(Dictionary<string, string> columnNames)
        {
            _listView.Columns.Clear();

            // Each key becomes the header text and each value the header Name, which
            // SortColumnName later returns.
            foreach (KeyValuePair<string, string> kvPair in columnNames)
            {
                ColumnHeader header = new ColumnHeader();
                header.Name = kvPair.Value;
                header.Text = kvPair.Key;
                // Widths split the current list width evenly, e.g. 499 px over 3 columns gives 166
                // each; an empty dictionary adds nothing, so this division never runs with a zero
                // count.
                header.Width = _listView.Width / columnNames.Count;
                _listView.Columns.Add(header);
            }
        }
        #endregion //IPagedListView Implementation

        #region Components


        private System.Windows.Forms.ListView _listView;
        private System.Windows.Forms.Panel _mainPanel;
        private System.Windows.Forms.LinkLabel _llNext;
        private System.Windows.Forms.LinkLabel _llPrevious;
        private System.Windows.Forms.Label _lblPage;
        private System.Windows.Forms.Label _lblTotalPages;
        private System.Windows.Forms.TextBox _txtPage;
        
        private System.Windows.Forms.Panel _pnlListView;
        
        private System.Windows.Forms.Splitter splitter1;
        private System.ComponentModel.IContainer components = null;

        #endregion // Components
		
		#region Private Methods

        /// <summary>
        /// -1 means no column has been clicked; SortColumnName then returns an empty string.
        /// </summary>
        private int _sortColumn = -1;
        /// <summary>
        /// NONE blocks column-click sorting until InitializeView; afterwards it holds the direction
        /// the next click will apply, not the one currently shown.
        /// </summary>
        private PagedListViewSortOrder _sortOrder = PagedListViewSortOrder.NONE;

        /// <summary>
        /// The getter yields null if the installed sorter is not an IListViewItemSorter; the setter
        /// resorts the rows at once with the new comparer.
        /// </summary>
        public IListViewItemSorter CustomListItemComparer
        {
            get { return _listView.ListViewItemSorter as IListViewItemSorter; }
            set 
            { 
                _listView.ListViewItemSorter = value;
                _listView.Sort();
            }
        }


        /// <summary>
        /// Applies settings and event wiring that the designer code does not, leaving Previous,
        /// Next and the page box disabled until a page has been loaded.
        /// </summary>
        private void CustomInitializeComponent()
        {
            //Layout
            this.AutoScroll = true;

            //Page Text
            this._txtPage.Enabled = false;

            //ListView
            this._listView.View = System.Windows.Forms.View.Details;
            this._listView.GridLines = true;
            this._listView.FullRowSelect = true;
            this._listView.AllowColumnReorder = true;

            //Previous
            this._llPrevious.Click += new EventHandler(OnPreviousClick);
            this._llPrevious.Enabled = false;

            //Next
            this._llNext.Click += new EventHandler(OnNextClick);
            this._llNext.Enabled = false;

            //SearchText
            this._txtPage.KeyDown += new KeyEventHandler(OnPageTextKeyDown);

            //Menu
            this._listView.MouseUp += new MouseEventHandler(OnMouseUp);

            //Sorting
            this._listView.ColumnClick += new ColumnClickEventHandler(OnColumnClick);

            this._listView.SelectedIndexChanged += new EventHandler(OnRowSelected);

            //Create the Comparer
            this.CustomListItemComparer = new CustomItemSorter();

        }

        /// <summary>
        /// Raises RowsSelected with fresh copies of the selected rows, building nothing when there
        /// are no subscribers. Each copy's Values holds every subitem's text in column order, the
        /// first being the item's own text, and keeps the row's Tag. Exceptions, including any
        /// thrown by a subscriber, are logged and not rethrown.
        /// </summary>
        private void OnRowSelected(object sender, EventArgs e)
        {
            try
            {
                List<IPagedListViewItem> items = new List<IPagedListViewItem>();

                if (RowsSelected != null)
                {
                    foreach (ListViewItem lvItem in _listView.SelectedItems)
                    {
                        IPagedListViewItem item = new PagedListViewItem();
                        item.Values = new List<string>();
                        item.Tag = lvItem.Tag;
                        foreach (ListViewItem.ListViewSubItem col in lvItem.SubItems)
                        {
                            item.Values.Add(col.Text);
                        }

                        items.Add(item);
                    }

                    this.RowsSelected(items);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Method to encapsulate sorting on IComparable objects.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The direction alternates on every click, whichever column is clicked: after
            // InitializeView the first click sorts ascending, the next descending, and so on.
            try
            {
                if (_sortOrder == PagedListViewSortOrder.NONE)
                    return;

                // Remembered so SortColumnName can report the clicked column's Name.
                if (e.Column != _sortColumn)
                {
                    _sortColumn = e.Column;
                }

                if (_sortOrder == PagedListViewSortOrder.ASCENDING)
                {
                    this.CustomListItemComparer.Column = e.Column;
                    this.CustomListItemComparer.Order = System.Windows.Forms.SortOrder.Ascending;
                    _sortOrder = PagedListViewSortOrder.DESCENDING;
                }
                else
                {
                    this.CustomListItemComparer.Column = e.Column;
                    this.CustomListItemComparer.Order = System.Windows.Forms.SortOrder.Descending;
                    _sortOrder = PagedListViewSortOrder.ASCENDING;
                }

                _listView.Sort();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// On right-click, collects the Tags of all selected rows, asks the controller for matching
        /// commands and shows them in a popup at the click point converted to screen coordinates.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    List<object> tags = new List<object>();
                    
                    foreach (ListViewItem item in _listView.SelectedItems)
                    {
                        tags.Add(item.Tag);
                    }

                    PopupMenu popupMenu = new PopupMenu();
                    List<ICMSMenuCommand> pagedViewMenuItems = CommandMenuWrapper.Convert(_controller.GetMenuCommands(tags));
                    foreach (ICMSMenuCommand view in pagedViewMenuItems)
                    {
                        popupMenu.MenuCommands.Add(view as CMSMenuCommand);
                    }

                    popupMenu.TrackPopup(this, this.PointToScreen(new Point(e.X,e.Y)));
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnPageTextKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Enter triggers navigation; other keys are left to the text box.
                if (e.KeyCode != Keys.Enter)
                {
                    return;
                }

                int nEnter = -1;
                // Text that does not parse, or a page outside 1..TotalPages, falls back to page 1
                // and the box is reset to match; TotalPages here reflects _total from the last
                // load.
                if (!int.TryParse(_txtPage.Text, out nEnter) || nEnter == -1 || nEnter > this.TotalPages || nEnter < 1)
                {
                    _txtPage.Text = "1";
                    nEnter = 1;
                }

                // Start index of the requested page: with PageSize 20, entering 3 gives 3*20-20 =
                // 40 and requests rows 40 to 60.
                _currentEnd = (nEnter * _controller.PageSize) - _controller.PageSize;
                _currentPage = nEnter;
                PagedListViewCollection data = _controller.GetItems(_currentEnd, _currentEnd + _controller.PageSize);

                if (data == null) return;

                // Page end, e.g. 3*20 = 60, so a following Next starts at row 60.
                _currentEnd = _currentPage * _controller.PageSize;
                this.LoadData(data);

                UpdateTotalText();
                EnableNavigationControls();

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Column widths are split evenly again once the window handle exists and the list has its
        /// real width; with no columns the loop does not run.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            foreach (ColumnHeader header in _listView.Columns)
            {
                header.Width = _listView.Width/_listView.Columns.Count;
            }
        }

        /// <summary>
        /// Ceiling of _total / PageSize: 45 rows at 20 per page gives 45/20 = 2 with remainder 5,
        /// so 3 pages; 40 rows gives exactly 2, and 0 rows gives 0. PageSize must be non-zero since
        /// it is a divisor.
        /// </summary>
        private int TotalPages
        {
            get
            {
                int remainder = _total%  _controller.PageSize;

                return (remainder > 0) ? (_total/ _controller.PageSize) + 1 : _total/ _controller.PageSize;
            }
        }

        /// <summary>
        /// Previous is enabled only past page 1 and Next only before the last page; with 0 rows
        /// both stay disabled because _currentPage and TotalPages are both 0.
        /// </summary>
        private void EnableNavigationControls()
        {
            this._llPrevious.Enabled = (_currentPage > 1);
            this._llNext.Enabled = (_currentPage < this.TotalPages);
            this._txtPage.Enabled = true;
        }

        private void UpdateTotalText()
        {
            this._txtPage.Text = _currentPage.ToString();
            // N comes from TotalPages, so _total must already hold the latest load's count.
            this._lblTotalPages.Text = String.Format(" of {0}", this.TotalPages);
        }
        #endregion Private Methods
        
        #region Public Methods

        /// <summary>
        /// Builds a new list on each read, so adding to or removing from the returned list does not
        /// change the rows shown.
        /// </summary>
        public List<IPagedListViewItem> Items
        {
            get
            {
                List<IPagedListViewItem> items = new List<IPagedListViewItem>();

                foreach (ListViewItem item in _listView.Items)
                {
                    IPagedListViewItem pagedItem = new PagedListViewItem();
                    pagedItem.Values = new List<string>();
                    pagedItem.Tag = item.Tag;

                    foreach (ListViewItem.ListViewSubItem col in item.SubItems)
                    {
                        pagedItem.Values.Add(col.Text);
                    }

                    items.Add(pagedItem);
                }

                return items;
            }
        }

        /// <summary>
        /// Tags are compared with object ==, that is by reference, so item must carry the very Tag
        /// object the row was loaded with. The first match is scrolled into view, focused and
        /// selected; other selections are not cleared here, and no match leaves the list unchanged.
        /// </summary>
        public void SelectItem(IPagedListViewItem item)
        {
            foreach (ListViewItem actItem in _listView.Items)
            {
                if (actItem == null)
                {
                    continue;
                }

                if (actItem.Tag == item.Tag)
                {
                    actItem.EnsureVisible();
                    actItem.Focused = true;
                    actItem.Selected = true;
                    break;
                }
            }
        }
       
        /// <summary>
        /// Can be called from any thread: off the UI thread the call is marshalled with Invoke,
        /// which blocks until ThreadSafePopulateData finishes on the UI thread.
        /// </summary>
        public void LoadListItems(PagedListViewCollection data)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action<PagedListViewCollection>(ThreadSafePopulateData), new object[] { data });
                }
                else
                {
                    this.ThreadSafePopulateData(data);
                }

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        public PagedListViewSortOrder SortOrder
        {
            get { return _sortOrder; }
        }

        public string SortColumnName
        {
            get
            {
                if (_sortColumn == -1)
                {
                    return String.Empty;
                }

                ColumnHeader hdr = _listView.Columns[_sortColumn];
                return hdr.Name;
            }
        }

        /// <summary>
        /// Resets paging state and loads rows 0 to PageSize from the controller; a null result
        /// returns with the counters zeroed and the old rows and labels left on screen.
        /// </summary>
        public void LoadFirstPage()
        {
            _currentPage = 0;
            _currentEnd = 0;
            _total = 0;

            PagedListViewCollection data = _controller.GetItems(0, _controller.PageSize);

            if (data == null) return;

            this.LoadData(data);

            //Recalculate the controls
            _currentEnd = data.Items.Count;

            // Page 1 when the first fetch returned rows, otherwise 0, which keeps both navigation
            // links disabled.
            _currentPage = (data.Items.Count > 0) ? 1 : 0;

            this.UpdateTotalText();
            this.EnableNavigationControls();
        }

        /// <summary>
        /// A new ListViewItem already holds one subitem for its own text, so columns[0] becomes the
        /// item text and a subitem is appended for each further value; e.g. 3 values reuse subitem
        /// 0 and add two.
        /// </summary>
        public void AddItem(List<string> columns, object tag)
        {
            ListViewItem item = new ListViewItem();

            for (int i = 0; i < columns.Count; i++)
            {
                if (item.SubItems.Count - 1 < i)
                {
                    item.SubItems.Add(new ListViewItem.ListViewSubItem());
                }
                item.SubItems[i].Text = columns[i];
            }
            item.Tag = tag;
            _listView.Items.Add(item);
        }

        /// <summary>
        /// Builds a replacement item the same way as AddItem and swaps it in at itemIndex, which
        /// must be a valid row index.
        /// </summary>
        public void UpdateItem(int itemIndex, IPagedListViewItem item)
        {
            ListViewItem lvItem = new ListViewItem();

            List<string> columns = item.Values;
            for (int i = 0; i < columns.Count; i++)
            {
                if (lvItem.SubItems.Count - 1 < i)
                {
                    lvItem.SubItems.Add(new ListViewItem.ListViewSubItem());
                }
                lvItem.SubItems[i].Text = columns[i];
            }
            lvItem.Tag = item.Tag;
            _listView.Items[itemIndex] = lvItem;
        }

        /// <summary>
        /// itemIndex must be within the current rows; the paging counters and _total are not
        /// adjusted.
        /// </summary>
        public void DeleteItem(int itemIndex)
        {
            _listView.Items.RemoveAt(itemIndex);
        }
        #endregion Public Methods

		#region Delegated Methods
        /// <summary>
        /// Takes _total from the collection and replaces all rows; callers update the page fields
        /// and labels afterwards.
        /// </summary>
        private void LoadData(PagedListViewCollection data)
        {
            _total = data.Total;

            //Clear before adding new items!
            this._listView.Items.Clear();

            foreach (IPagedListViewItem itm in data.Items)
            {
                this.AddItem(itm.Values, itm.Tag);
            }
        }

        /// <summary>
        /// Shows a collection handed in by the caller rather than fetched here, treating it as page
        /// 1 when it has rows. A null collection zeroes the counters and returns without touching
        /// the rows or labels.
        /// </summary>
        private void ThreadSafePopulateData(PagedListViewCollection data)
        {
            try
            {
                _currentPage = 0;
                _currentEnd = 0;
                _total = 0;

                if (data == null) return;
              
                _currentPage = (data.Items.Count > 0) ? 1 : 0;
                // The end of page 1 is PageSize, e.g. 20, so Next will request rows 20 to 40.
                _currentEnd = _currentPage * _controller.PageSize;
                this.LoadData(data);

                this.UpdateTotalText();
                this.EnableNavigationControls();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        #endregion Delegated Methods

		#region Event Handlers

        /// <summary>
        /// Advances one page starting at _currentEnd: on page 1 with PageSize 20 it requests rows
        /// 20 to 40, then sets _currentEnd to 2*20 = 40. Failures are logged and reported in a
        /// message box.
        /// </summary>
        private void OnNextClick(object sender, EventArgs e)
        {
            try
            {
                _currentPage++;

                PagedListViewCollection data = _controller.GetItems(_currentEnd, _currentEnd + _controller.PageSize);

                if (data == null) return;

                _currentEnd = _currentPage * _controller.PageSize;
                this.LoadData(data);

                this.UpdateTotalText();
                this.EnableNavigationControls();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An unexpected error occurred while loading logs data",
                    DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
           
        }

        private void OnPreviousClick(object sender, EventArgs e)
        {
            try
            {
                // The start is recomputed from the page number: leaving page 3 with PageSize 20
                // gives page 2, start 2*20-20 = 20, rows 20 to 40, and _currentEnd 40.
                _currentPage--;
                int start = (_currentPage * _controller.PageSize) - _controller.PageSize;

                PagedListViewCollection data = _controller.GetItems(start, start + _controller.PageSize);

                if (data == null) return;

                _currentEnd = start + _controller.PageSize; 
                this.LoadData(data);

                this.UpdateTotalText();
                this.EnableNavigationControls();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An unexpected error occurred while loading logs data", 
                    DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

		#endregion Event Handlers

		#region System Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only when disposing is true; base.Dispose runs in both
			// cases.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._listView = new System.Windows.Forms.ListView();
            this._mainPanel = new System.Windows.Forms.Panel();
            this._txtPage = new System.Windows.Forms.TextBox();
            this._lblTotalPages = new System.Windows.Forms.Label();
            this._lblPage = new System.Windows.Forms.Label();
            this._llNext = new System.Windows.Forms.LinkLabel();
            this._llPrevious = new System.Windows.Forms.LinkLabel();
            this._pnlListView = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this._mainPanel.SuspendLayout();
            this._pnlListView.SuspendLayout();
            this.SuspendLayout();
            // 
            // _listView
            // 
            this._listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listView.Location = new System.Drawing.Point(0, 0);
            this._listView.Name = "_listView";
            this._listView.Size = new System.Drawing.Size(499, 318);
            this._listView.TabIndex = 1;
            this._listView.UseCompatibleStateImageBehavior = false;
            // 
            // _mainPanel
            // 
            this._mainPanel.Controls.Add(this._txtPage);
            this._mainPanel.Controls.Add(this._lblTotalPages);
            this._mainPanel.Controls.Add(this._lblPage);
            this._mainPanel.Controls.Add(this._llNext);
            this._mainPanel.Controls.Add(this._llPrevious);
            this._mainPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._mainPanel.Location = new System.Drawing.Point(0, 318);
            this._mainPanel.Name = "_mainPanel";
            this._mainPanel.Size = new System.Drawing.Size(499, 40);
            this._mainPanel.TabIndex = 10;
            // 
            // _txtPage
            // 
            this._txtPage.Location = new System.Drawing.Point(243, 13);
            this._txtPage.Name = "_txtPage";
            this._txtPage.Size = new System.Drawing.Size(25, 20);
            this._txtPage.TabIndex = 9;
            this._txtPage.Text = "0";
            // 
            // _lblTotalPages
            // 
            this._lblTotalPages.AutoSize = true;
            this._lblTotalPages.Location = new System.Drawing.Point(274, 16);
            this._lblTotalPages.Name = "_lblTotalPages";
            this._lblTotalPages.Size = new System.Drawing.Size(25, 13);
            this._lblTotalPages.TabIndex = 8;
            this._lblTotalPages.Text = "of 0";
            // 
            // _lblPage
            // 
            this._lblPage.AutoSize = true;
            this._lblPage.Location = new System.Drawing.Point(205, 16);
            this._lblPage.Name = "_lblPage";
            this._lblPage.Size = new System.Drawing.Size(32, 13);
            this._lblPage.TabIndex = 7;
            this._lblPage.Text = "Page";
            // 
            // _llNext
            // 
            this._llNext.AutoSize = true;
            this._llNext.Location = new System.Drawing.Point(426, 16);
            this._llNext.Name = "_llNext";
            this._llNext.Size = new System.Drawing.Size(29, 13);
            this._llNext.TabIndex = 6;
            this._llNext.TabStop = true;
            this._llNext.Text = "Next";
            // 
            // _llPrevious
            // 
            this._llPrevious.AutoSize = true;
            this._llPrevious.Location = new System.Drawing.Point(32, 16);
            this._llPrevious.Name = "_llPrevious";
            this._llPrevious.Size = new System.Drawing.Size(48, 13);
            this._llPrevious.TabIndex = 5;
            this._llPrevious.TabStop = true;
            this._llPrevious.Text = "Previous";
            // 
            // _pnlListView
            // 
            this._pnlListView.Controls.Add(this._listView);
            this._pnlListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlListView.Location = new System.Drawing.Point(0, 0);
            this._pnlListView.Name = "_pnlListView";
            this._pnlListView.Size = new System.Drawing.Size(499, 318);
            this._pnlListView.TabIndex = 1;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 315);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(499, 3);
            this.splitter1.TabIndex = 20;
            this.splitter1.TabStop = false;
            // 
            // PagedListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this._pnlListView);
            this.Controls.Add(this._mainPanel);
            this.Name = "PagedListView";
            this.Size = new System.Drawing.Size(499, 358);
            this._mainPanel.ResumeLayout(false);
            this._mainPanel.PerformLayout();
            this._pnlListView.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		#endregion
    }
}
