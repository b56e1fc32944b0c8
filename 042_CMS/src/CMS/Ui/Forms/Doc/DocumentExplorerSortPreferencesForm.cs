using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Controls.Dialog;

namespace CMS.Ui.Forms.Doc
{
    /// <summary>
    /// DocumentExplorerSortPreferencesForm provides a user with an oppurtunity
    /// to change the default document explorer's sorting pariamenters.
    /// </summary>
    public partial class DocumentExplorerSortPreferencesForm : CMSTitleForm
    {
        #region Saving the Preference Settings
        /// <summary>
        /// Gets or Sets whether or not the preferences are saved
        /// on close.
        /// </summary>
        public bool SaveOnClose
        {
            get
            {
                return _saveOnClose;
            }
            set
            {
                _saveOnClose = value;
            }
        }
        /// <summary>
        /// The constructor always overwrites this initial value.
        /// </summary>
        private bool _saveOnClose = true;
        #endregion

        #region Column Sorting
        /// <summary>
        /// This is a hash table that maps the displayed names of
        /// a column to a integer mapping for that column.
        /// </summary>
        public Dictionary<string, int> Columns
        {
            get
            {
                return _columns;
            }
            set
            {
                _columns = value;
            }
        }
        /// <summary>
        /// Must not be null. CustomInitializeComponent enumerates its keys during construction. If
        /// no value equals SortColumn, the column list starts with nothing selected.
        /// </summary>
        private Dictionary<string, int> _columns;
        /// <summary>
        /// This value sets the default sorting order for the
        /// column.
        /// </summary>
        public SortOrder Order
        {
            get
            {
                return _order;
            }
            set
            {
                _order = value;
            }
        }
        private SortOrder _order;
        /// <summary>
        /// The current sorted column.
        /// </summary>
        public int SortColumn
        {
            get
            {
                return _sortColumn;
            }
            set
            {
                _sortColumn = value;
            }
        }
        private int _sortColumn = 0;
        #endregion

        #region Constructor
        /// <summary>
        /// Construct a new <see cref="DocumentExplorerSortPreferencesForm"/>.
        /// </summary>
        /// <param name="saveOnClose">A flag to indicate whether or not the preferences should be
        /// saved upon close.</param>
        /// <param name="columns">A list of columns that can be ordered.</param>
        /// <param name="order">The sort order</param>
        /// <param name="sortColumn">The current column that is sorted on</param>
        public DocumentExplorerSortPreferencesForm(
            bool saveOnClose,
            Dictionary<string, int> columns,
            SortOrder order,
            int sortColumn)
        {
            // Creates the controls, so it must come before CustomInitializeComponent. The
            // properties are set in between so that it can read them.
            InitializeComponent();

            SaveOnClose = saveOnClose;
            Columns = columns;
            Order = order;
            SortColumn = sortColumn;

            // Its handlers are attached only after the initial selections are made, so setting
            // those selections does not run the handlers.
            CustomInitializeComponent();
        }
        #endregion

        /// <summary>
        /// This method is called when the <see cref="DocumentExplorerSortPreferencesForm"/>
        /// is initialized.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.TitleControl.Title = "Document Explorer Sorting Preferences";
            this.TitleControl.Description = "Set the default ordering of future document explorer windows.";

            saveOnCloseCheckbox.Checked = this.SaveOnClose;
            saveOnCloseCheckbox.CheckStateChanged += new EventHandler(saveOnCloseCheckbox_CheckStateChanged);

            foreach(string key in Columns.Keys)
            {
                columnComboBox.Items.Add(key);

                if (Columns[key] == SortColumn)
                {
                    // this is the current column
                    columnComboBox.SelectedItem = key;
                }
            }

            columnComboBox.SelectedIndexChanged += new EventHandler(columnComboBox_SelectedIndexChanged);
            sortOrderComboBox.Items.Add(SortOrder.Ascending);
            sortOrderComboBox.Items.Add(SortOrder.Descending);
            sortOrderComboBox.SelectedItem = Order;
            sortOrderComboBox.SelectedIndexChanged += new EventHandler(sortOrderComboBox_SelectedIndexChanged);
        }

        /// <summary>
        /// This is the event handler for when the column combo box
        /// selected index changes.
        /// </summary>
        /// <param name="sender">The sender is the combo box.</param>
        /// <param name="e">The event arguments.</param>
        private void columnComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keys are the display names, and the drop-down list accepts only listed items, so the
            // lookup always finds its key.
            this.SortColumn = Columns[(string)columnComboBox.SelectedItem];
        }

        /// <summary>
        /// This is the event handler for when the sort order combo
        /// box selected index changes.
        /// </summary>
        /// <param name="sender">The sender is the combo box.</param>
        /// <param name="e">The event arguments.</param>
        private void sortOrderComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items are boxed SortOrder values. SortOrder.None is not offered. When Order is None,
            // neither item starts selected.
            this.Order = (SortOrder)sortOrderComboBox.SelectedItem;
        }

        /// <summary>
        /// This is the event handler for when the save on close check box
        /// state changes.
        /// </summary>
        /// <param name="sender">The sender is the checkbox.</param>
        /// <param name="e">The event arguments.</param>
        private void saveOnCloseCheckbox_CheckStateChanged(object sender, EventArgs e)
        {
            this.SaveOnClose = saveOnCloseCheckbox.Checked;
        }

        /// <summary>
        /// This is the event handler for the OK Button Click.
        /// </summary>
        /// <param name="sender">The sender is the okButton.</param>
        /// <param name="e">The event arguments.</param>
        private void okButton_Click(object sender, EventArgs e)
        {
            // The properties change as the user edits. After Cancel they still hold the edited
            // values, so callers tell the two cases apart only by DialogResult.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// This is the event handler for the cancel button click.
        /// </summary>
        /// <param name="sender">The sender is the cancelButton.</param>
        /// <param name="e">The event arguments.</param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
