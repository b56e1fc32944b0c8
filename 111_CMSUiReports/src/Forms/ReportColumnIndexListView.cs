/*
 * Hosts a drag-reorderable list of report columns inside a user control, showing one row per
 * column with seven cells: total, attribute, title, required, sort, formula and format. Each row
 * is a ReportColumnListViewItem whose Tag holds its IReportColumn. Reading Columns walks the rows
 * in their current order, stamps each column's Index with its row position and returns them.
 * Columns come in through the Columns setter, the two Add overloads, or the dialog opened by the
 * Format button or a double-click with nothing selected. Double-clicking a row edits it in the
 * same dialog, Delete or Backspace removes the selected rows, and most changes raise
 * ColumnChanged.
 */
using CMS.Business.Reports;
using CMS.Ui.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using Business = CMS.Business;

namespace CMS.Ui.Reports.Forms
{
	/// <summary>
	/// List of report columns that can be reordered, edited and removed.
	/// </summary>
	public class ReportColumnIndexListView : UserControl
	{
        /// <summary>
		/// Event for when the a column is removed from this list.
		/// </summary>
        [field: NonSerializedAttribute()] public event ColumnEventHandler ColumnRemoved;
        /// <summary>
        /// Receives the attribute model held in a removed row's Tag.
        /// </summary>
        public delegate void ColumnEventHandler(IDataDrivenAttributeModel attribute);

        /// <summary>
		/// Event for when the a column is removed from this list.
		/// </summary>
        [field: NonSerializedAttribute()]
        public event ColumnAttributeEventHandler ColumnAttributeRemoved;
        /// <summary>
        /// Receives the attribute name of a removed column, used when the removed row's Tag is a
        /// report column with a non-empty attribute.
        /// </summary>
        public delegate void ColumnAttributeEventHandler(string attribute);

        /// <summary>
        /// Event for when a column in this list is double clicked.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event ReportColumnEventHandler ColumnDoubleClicked;
        /// <summary>
        /// Receives the column of the double-clicked row; it is raised even while the control is
        /// read-only.
        /// </summary>
        public delegate void ReportColumnEventHandler(IReportColumn column);

        /// <summary>
        /// Attribute models handed to the column dialog; while null, the add path shows a message
        /// instead of opening the dialog.
        /// </summary>
        private Dictionary<string, IDataDrivenAttributeModel> attributeModels = null;
        public Dictionary<string, IDataDrivenAttributeModel> AttributeModels
        {
            get { return attributeModels; }
            set { attributeModels = value; }
        }

        private bool readOnly = false;
        public bool ReadOnly
        {
            get { return readOnly; }
            set 
            {
                readOnly = value;
                // AllowDrop and the button's visibility are only updated here, while the handlers
                // read the field, so change the mode through this property rather than the field.
                AllowDrop = !value;
                formatButton.Visible = !value;
            }
        }

        /// <summary>
        /// Passes straight through to the inner list view; CheckedColumns reads and sets the ticked
        /// rows.
        /// </summary>
        public bool CheckBoxes
        {
            get
            {
                return innerListView.CheckBoxes;
            }
            set
            {
                innerListView.CheckBoxes = value;
            }
        }

        /// <summary>
        /// Row that keeps its IReportColumn in Tag and mirrors it into seven cells, indexed 0 to 6
        /// in the header order fixed by CustomInitializeComponent.
        /// </summary>
        public class ReportColumnListViewItem : ListViewItem
        {
            public IReportColumn Column
            {
                get
                {
                    // The setter always stores the column in Tag, so this rebuild runs only when
                    // Tag holds something else; it parses the cell texts, treats a
                    // case-insensitive "Yes" as true, and caches the result in Tag.
                    IReportColumn column = Tag as IReportColumn;
                    if (column == null)
                    {
                        column = new ReportColumn();
                        column.IsTotalled = String.Compare(SubItems[0].Text, "Yes", true) == 0;
                        column.Attribute = SubItems[1].Text;
                        column.Title = SubItems[2].Text;
                        column.IsRequired = String.Compare(SubItems[3].Text, "Yes", true) == 0;
                        column.IsOrderByColumn = String.Compare(SubItems[4].Text, "Yes", true) == 0;
                        // Direction comes from IsOrderByColumn rather than from a cell, so a
                        // rebuilt order-by column is always ascending.
                        column.IsOrderByAscending = column.IsOrderByColumn;
                        column.Formula = SubItems[5].Text;
                        // The format is cast back from the cell's Tag instead of being parsed from
                        // its text, so that Tag must hold a ColumnFormat.
                        column.Format = (ColumnFormat)SubItems[6].Tag;
                        Tag = column;
                    }
                    return column;
                }
                set
                {
                    // Setting Tag first keeps the getter returning this same column object instead
                    // of rebuilding one from text.
                    Tag = value;
                    SubItems[0].Text = value.IsTotalled ? "Yes" : String.Empty;
                    SubItems[1].Text = value.Attribute;
                    SubItems[2].Text = value.Title;
                    SubItems[3].Text = value.IsRequired ? "Yes" : String.Empty;
                    // Shows "Asc" or "Desc" for an order-by column and stays empty otherwise. For
                    // example, IsOrderByColumn true with IsOrderByAscending false gives "Desc".
                    SubItems[4].Text = value.IsOrderByColumn ? value.IsOrderByAscending ? "Asc" : "Desc" : String.Empty;
                    SubItems[5].Text = value.Formula;
                    SubItems[6].Text = value.Format.ToString();
                    // Keeps the enum value beside its display text so the getter can cast it back.
                    SubItems[6].Tag = value.Format;
                }
            }
			public ReportColumnListViewItem(IReportColumn column) : base()
			{
                // A new ListViewItem already has one sub-item for its own text, so these six bring
                // the total to seven, one per header, before the Column setter writes indexes 0 to
                // 6.
                SubItems.Add(string.Empty);
                SubItems.Add(string.Empty);
                SubItems.Add(string.Empty);
                SubItems.Add(string.Empty);
                SubItems.Add(string.Empty);
                SubItems.Add(string.Empty);
                Column = column;
			}

            public override object Clone()
            {
                // The clone is a new row wrapping the same column object, so both rows share it
                // until either is given a new column.
                return new ReportColumnListViewItem(Column);
            }
		}

        /// <summary>
        /// Event for when the layout has changed
        /// </summary>
        [field: NonSerializedAttribute()]
        public event EventHandler ColumnChanged;

        /// <summary>
        /// Created by InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        ColumnHeader columnHeader;
        ColumnHeader attributeHeader;
        ColumnHeader titleHeader;
        ColumnHeader formulaHeader;
        ColumnHeader requiredHeader;
        ColumnHeader orderedByHeader;
        ColumnHeader dataTypeHeader;
		/// <summary>
		/// Supplies row drag reordering; its OrderChanged event is forwarded as ColumnChanged
		/// unless the control is read-only.
		/// </summary>
		private DragAndDropRowReorderListView innerListView;
		/// <summary>
		/// Its Click handler is OnColumnAddClicked, so it opens the dialog for a new column;
		/// ReadOnly hides it.
		/// </summary>
		private Button formatButton;

        public ReportColumnIndexListView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must follow InitializeComponent, because it configures the list view and headers
			// that method creates.
			CustomInitializeComponent();
		}

        /// <summary>
        /// Clears and re-adds the seven headers, which fixes the cell order
        /// ReportColumnListViewItem writes to. It also sets single full-row selection and ascending
        /// sorting in place of the designer's descending, and hooks the reorder, key, double-click
        /// and mouse handlers.
        /// </summary>
        private void CustomInitializeComponent()
        {
            innerListView.MultiSelect = false;
            innerListView.GridLines = true;
            innerListView.HideSelection = false;
            innerListView.FullRowSelect = true;
            innerListView.Columns.Clear();
            innerListView.SmallImageList = null;
            innerListView.Columns.Add(columnHeader);
            innerListView.Columns.Add(attributeHeader);
            innerListView.Columns.Add(titleHeader);
            innerListView.Columns.Add(requiredHeader);
            innerListView.Columns.Add(orderedByHeader);
            innerListView.Columns.Add(formulaHeader);
            innerListView.Columns.Add(dataTypeHeader);
            innerListView.InitialSortedColumn = 0;
            innerListView.Sorting = SortOrder.Ascending;
            innerListView.OrderChanged += new EventHandler(OnOrderChanged);
            innerListView.KeyDown += new KeyEventHandler(OnKeyDown);
            innerListView.DoubleClick += new EventHandler(OnDoubleClick);
            innerListView.MouseDown += new MouseEventHandler(OnMouseDown); 
        }

        /// <summary>
        /// Return the number of items
        /// </summary>
        public int Count
        {
            get
            {
                return innerListView.Items.Count;
            }
        }

        /// <summary>
        /// Return the column collections of the view
        /// </summary>
        public List<IReportColumn> Columns
        {
            get
            {
                List<IReportColumn> columns = new List<IReportColumn>();
                for (int i = 0; i < innerListView.Items.Count; i++)
                {
                    ReportColumnListViewItem item = innerListView.Items[i] as ReportColumnListViewItem;
                    if (item == null)
                        continue;
                    
                    // Because Index is rewritten from the row position, a column dragged from the
                    // third row to the top comes back with Index 0, and the others shift to 1 and
                    // 2. Rows that are not ReportColumnListViewItem are skipped but still use up
                    // an index.
                    item.Column.Index = i;
                    columns.Add(item.Column);
                }

                return columns;
            }
            set
            {
                // A null list leaves the current rows in place.
                if (value == null)
                    return;
                
                // Sorts the caller's own list in place with ReportColumnComparer, then rebuilds
                // all rows from it without raising ColumnChanged.
                value.Sort(new ReportColumnComparer());
                innerListView.Items.Clear();                
                for (int i = 0; i < value.Count; i++)
                {
                    innerListView.Items.Add(new ReportColumnListViewItem(value[i]));
                }
            }
        }

        /// <summary>
        /// Clear this list
        /// </summary>
        public void Clear()
        {
            // Raises no ColumnChanged and none of the removal events.
            innerListView.Items.Clear();
        }
        
        /// <summary>
        /// Add an item to this list
        /// </summary>
        /// <param name="column">The item to add</param>
        public void Add(IReportColumn column)
        {
            // Duplicates are matched on Title and Id, as in Contains, and a match returns silently
            // with no event.
            if (Contains(column))
                return;

            ReportColumnListViewItem item = new ReportColumnListViewItem(column);
            innerListView.Items.Add(item);
            if (ColumnChanged != null)
                ColumnChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Remove an item from this list
        /// </summary>
        /// <param name="column">The item to remove</param>
        public void Remove(IReportColumn column)
        {
            // Removes only the first row whose column has the same Title and Id, and raises
            // neither ColumnChanged nor the removal events.
            foreach (ReportColumnListViewItem item in innerListView.Items)
            {
                if (item.Column.Title == column.Title && item.Column.Id == column.Id)
                {
                    item.Remove();
                    break;
                }
            }
        }

        /// <summary>
        /// Builds a column for a named attribute: the name goes to Attribute, the model's Name goes
        /// to Title, and Index is the row count before adding. With two rows present, the new
        /// column gets Index 2.
        /// </summary>
        public void Add(string name, IDataDrivenAttributeModel attribute)
        {
            if (Contains(name, attribute))
                return;

            IReportColumn column = new ReportColumn();
            column.Attribute = name;
            column.Index = innerListView.Items.Count;
            column.Title = attribute.Name;
            column.IsTotalled = false;
            ReportColumnListViewItem item = new ReportColumnListViewItem(column);
            innerListView.Items.Add(item);

            if (ColumnChanged != null)
                ColumnChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Check to see if this contains the column
        /// </summary>
        /// <param name="column">The Column to check for</param>
        /// <returns>True if it exists</returns>
        public bool Contains(IReportColumn column)
        {
            foreach (ReportColumnListViewItem item in innerListView.Items)
            {
                if (item.Column.Title == column.Title && item.Column.Id == column.Id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check to see if this contains the attribute
        /// </summary>
        /// <param name="name">The name of the attribute</param>
        /// <param name="attribute">The attribute to check for</param>
        /// <returns>True if it exists</returns>
        public bool Contains(string name, IDataDrivenAttributeModel attribute)
        {
            foreach (ReportColumnListViewItem item in innerListView.Items)
            {
                // Only the name is compared, case-sensitively through Equals; the model argument
                // is not read.
                if (item.Column.Attribute.Equals(name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first row whose column matches on Id and Title, the same key used by
        /// Contains and Remove, or null when none does.
        /// </summary>
        public ReportColumnListViewItem Get(IReportColumn column)
        {
            foreach (ReportColumnListViewItem item in innerListView.Items)
            {
                if (item.Column.Id == column.Id && column.Title == item.Column.Title)
                    return item;
            }
            return null;
        }

        public List<IReportColumn> CheckedColumns
        {
            get
            {
                List<IReportColumn> itemsChecked = new List<IReportColumn>();
                foreach (ReportColumnListViewItem item in innerListView.CheckedItems)
                {
                    itemsChecked.Add(item.Column);
                }
                return itemsChecked;
            }
            set
            {
                // Only ticks matching rows: rows already ticked but absent from the list stay
                // ticked, and columns with no matching row are skipped.
                foreach (IReportColumn column in value)
                {
                    ReportColumnListViewItem listColumn = Get(column);
                    if (listColumn != null)
                        listColumn.Checked = true;
                }
            }
        }                

        private void OnColumnAddClicked(object sender, EventArgs e)
        {
            // The Format button and a double-click with nothing selected both land here, so this
            // one check covers both paths.
            if (ReadOnly) return;
            if (AttributeModels == null)
            {
                MessageBox.Show("Please select what you would like to Report on before attempting to add columns", Business.Domain.DomainManager.Instance.Domain,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            ReportColumnForm formColumn = new ReportColumnForm();
            formColumn.StartPosition = FormStartPosition.CenterScreen;
            IReportColumn column = new ReportColumn();
            // Index is the current row count, so the new column sits after the existing ones.
            column.Index = innerListView.Items.Count;
            formColumn.AttributeModels = AttributeModels;
            formColumn.Column = column;
            
            // Cancel leaves the list unchanged and raises no event.
            if(formColumn.ShowDialog()== DialogResult.Cancel)
                return;

            innerListView.Items.Add(new ReportColumnListViewItem(formColumn.Column));

            if (ColumnChanged != null)
                ColumnChanged(this, EventArgs.Empty);
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            if (innerListView.SelectedItems.Count != 1)
                return;

            ReportColumnListViewItem item = innerListView.SelectedItems[0] as ReportColumnListViewItem;
            if (item == null)
                return;

            // Listeners hear the double-click before the read-only check, so they are notified in
            // both modes.
            if (ColumnDoubleClicked != null)
                ColumnDoubleClicked(item.Column);

            if (ReadOnly) return;
            ReportColumnForm formColumn = new ReportColumnForm();
            formColumn.StartPosition = FormStartPosition.CenterScreen;
            formColumn.AttributeModels = AttributeModels;
            // The dialog starts from the row's current column; on OK, the column it returns
            // replaces the row's Tag and cell texts.
            formColumn.Column = item.Column;
            if (formColumn.ShowDialog() == DialogResult.Cancel)
                return;

            item.Column = formColumn.Column;

            if (ColumnChanged != null)
                ColumnChanged(this, EventArgs.Empty);
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // A double-click with no row selected opens the add dialog; a double-click on a
            // selected row is handled by OnDoubleClick.
            if (e.Clicks == 2 && innerListView.SelectedItems.Count == 0)
            {
                OnColumnAddClicked(sender, e);
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete && e.KeyCode != Keys.Back)
                return;

            if (ReadOnly) return;
            // The selection is copied first because removing a row changes SelectedItems, which
            // would break enumeration over it.
            List<ListViewItem> itemsToRemove = new List<ListViewItem>();
            foreach (ListViewItem item in innerListView.SelectedItems)
            {
                itemsToRemove.Add(item);
            }

            foreach (ListViewItem item in itemsToRemove)
            {
                item.Remove();

                // Rows built by this control hold an IReportColumn in Tag, so they take the second
                // branch when their attribute name is non-empty. ColumnChanged fires once per
                // removed row.
                if (ColumnRemoved != null && item.Tag is IDataDrivenAttributeModel)
                {
                    ColumnRemoved(item.Tag as IDataDrivenAttributeModel);
                }
                else if (ColumnAttributeRemoved != null && item.Tag is IReportColumn && !string.IsNullOrEmpty((item.Tag as IReportColumn).Attribute))
                {
                    ColumnAttributeRemoved((item.Tag as IReportColumn).Attribute);
                }
                if (ColumnChanged != null)
                    ColumnChanged(this, EventArgs.Empty);
            }
        }

        private void OnOrderChanged(object sender, EventArgs e)
        {
            // In read-only mode a reorder of the inner list is not reported.
            if (ReadOnly) return;
            if (ColumnChanged != null)
                ColumnChanged(this, EventArgs.Empty);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) 
                    components.Dispose();
            
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			Ui.Forms.CustomItemSorter customItemSorter1 = new CMS.Ui.Forms.CustomItemSorter();
			this.innerListView = new CMS.Ui.Forms.DragAndDropRowReorderListView();
			this.columnHeader = new System.Windows.Forms.ColumnHeader();
			this.attributeHeader = new System.Windows.Forms.ColumnHeader();
			this.titleHeader = new System.Windows.Forms.ColumnHeader();
			this.formulaHeader = new System.Windows.Forms.ColumnHeader();
			this.requiredHeader = new System.Windows.Forms.ColumnHeader();
			this.orderedByHeader = new System.Windows.Forms.ColumnHeader();
			this.dataTypeHeader = new System.Windows.Forms.ColumnHeader();
			this.formatButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// innerListView
			// 
			this.innerListView.AllowDrop = true;
			this.innerListView.AllowRowReorder = true;
			this.innerListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.innerListView.CheckBoxes = false;
			this.innerListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader,
            this.attributeHeader,
            this.titleHeader,
            this.requiredHeader,
            this.orderedByHeader,
            this.formulaHeader,
            this.dataTypeHeader});
			customItemSorter1.Column = 0;
			customItemSorter1.Order = System.Windows.Forms.SortOrder.None;
			this.innerListView.CustomListItemComparer = customItemSorter1;
			this.innerListView.FullRowSelect = true;
			this.innerListView.GridLines = true;
			this.innerListView.HideSelection = false;
			this.innerListView.Location = new System.Drawing.Point(0, 0);
			this.innerListView.MenuCommandsDisplayed = false;
			this.innerListView.Name = "innerListView";
			this.innerListView.PaintSortedColumnBackground = false;
			this.innerListView.Preferences = null;
			this.innerListView.Size = new System.Drawing.Size(253, 385);
			this.innerListView.Sorting = System.Windows.Forms.SortOrder.Descending;
			this.innerListView.SortingEnabled = true;
			this.innerListView.SortOrder = System.Windows.Forms.SortOrder.None;
			this.innerListView.TabIndex = 0;
			this.innerListView.UseColumnMenuCommands = false;
			this.innerListView.UseCompatibleStateImageBehavior = false;
			this.innerListView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader
			// 
			this.columnHeader.Text = "Total";
			this.columnHeader.Width = 45;
			// 
			// attributeHeader
			// 
			this.attributeHeader.Text = "Attribute";
			this.attributeHeader.Width = 73;
			// 
			// titleHeader
			// 
			this.titleHeader.Text = "Title";
			this.titleHeader.Width = 110;
			// 
			// requiredHeader
			// 
			this.requiredHeader.Text = "Required";
			this.requiredHeader.Width = 45;
			// 
			// orderedByHeader
			// 
			this.orderedByHeader.Text = "Sorted By";
			this.orderedByHeader.Width = 45;
			// 
			// formulaHeader
			// 
			this.formulaHeader.Text = "Formula";
			this.formulaHeader.Width = 100;
			// 
			// dataTypeHeader
			// 
			this.dataTypeHeader.Text = "Format";
			this.dataTypeHeader.Width = 50;
			// 
			// formatButton
			// 
			this.formatButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.formatButton.Location = new System.Drawing.Point(255, 3);
			this.formatButton.Name = "formatButton";
			this.formatButton.Size = new System.Drawing.Size(50, 23);
			this.formatButton.TabIndex = 1;
			this.formatButton.Text = "Format";
			this.formatButton.UseVisualStyleBackColor = true;
			this.formatButton.Click += new System.EventHandler(this.OnColumnAddClicked);
			// 
			// ReportColumnIndexListView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.formatButton);
			this.Controls.Add(this.innerListView);
			this.Name = "ReportColumnIndexListView";
			this.Size = new System.Drawing.Size(305, 388);
			this.ResumeLayout(false);

        }
        #endregion
    }    
}
