/*
 * Shows a fixed list of iManage field names in a grid, each with a Visible checkbox seeded from a
 * semicolon-separated string, and tracks which ones the user switches. The constructor builds the
 * controls and then fills both the fields map and the grid rows. Mouse handlers flip a checkbox
 * through ToggleCell, which writes to the map and sets IsDirty so the buttons change. Saving
 * clears the dirty state and sets saved, which the closing handler turns into an OK result.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using CMS.Ui.Forms;

namespace iManage.Jalravel.Client.Views
{
    /// <summary>
    /// Form for setting iManage visible fields.
    /// </summary>
    public partial class iManageVisibleFieldsForm : CMSForm
    {
        /// <summary>
        /// Keeps the grid click handlers from toggling anything until InitializeData has filled the
        /// rows.
        /// </summary>
        private bool initialised = false;
        /// <summary>
        /// Set by a save and never cleared, so after any save the form closes with OK.
        /// </summary>
        private bool saved = false;
        private bool isDirty = false;
        /// <summary>
        /// Setting it also relabels the close button to Cancel while there are unsaved changes, and
        /// enables Save only while it is true.
        /// </summary>
        public bool IsDirty
        {
            get => isDirty;
            set
            {
                closeButton.Text = value ? "Cancel" : "Close";
                saveButton.Enabled = value;
                isDirty = value;
            }
        }
        /// <summary>
        /// Maps each name in allFields to whether it is visible; Fields returns this same
        /// dictionary instance.
        /// </summary>
        private Dictionary<string, bool> fields = new Dictionary<string, bool>();
        /// <summary>
        /// Sets which rows the grid shows and in what order; names in the input string that are not
        /// in this list are dropped.
        /// </summary>
        private List<string> allFields = new List<string>()
        {
            "name",
            "document_number",
            "version",
            "size",
            "create_date",
            "edit_date",
            "last_user",
            "author",
            "class",
            "subclass",
            "custom1",
            "custom2",
            "custom3",
            "custom4",
            "custom5",
            "custom6",
            "custom7",
            "custom8",
            "custom9",
            "custom10",
            "custom11",
            "custom12",
            "custom13",
            "custom14",
            "custom15",
            "custom16",
            "custom17",
            "custom18",
            "custom19",
            "custom20",
            "custom21",
            "custom22",
            "custom23",
            "custom24",
            "custom25",
            "custom26",
            "custom27",
            "custom28",
            "custom29",
            "custom30",
            "comments",
            "type",
            "operator"                                                      
        };
        public Dictionary<string, bool> Fields => fields;
        public iManageVisibleFieldsForm(string documentVisibleFields)
        {
            InitializeComponent();
            InitializeData(documentVisibleFields);
        }
        private void OnSearchTextBoxChanged(object sender, EventArgs e)
        {
            ConcurrentDictionary<string, object[]> values = new ConcurrentDictionary<string, object[]>();
            Parallel.ForEach(new ConcurrentBag<string> { "hola" }, (model) =>
            {
                string searchTerm = model;
                if (string.IsNullOrWhiteSpace(searchTerm))
                {
                    return;
                }

                values[model] = new object[] { searchTerm, model, "" };
            });

            fieldsGridView.Rows.Clear();
            foreach (string model in values.Keys)
            {
                DataGridViewRow modelRow = fieldsGridView.Rows[fieldsGridView.Rows.Add(values[model])];
                modelRow.Cells[0].ReadOnly = true;
                modelRow.Tag = model;
            }

            fieldsGridView.Sort(fieldNameColumn, System.ComponentModel.ListSortDirection.Ascending);
            fieldsGridView.Refresh();
        }
        private void Save()
        {
            Dictionary<string, bool> savingData = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            foreach (var field in fields.Keys)
            {
                savingData[field] = fields[field];
            }

        }
        /// <summary>
        /// Rebuilds fields in allFields order, then adds one grid row per entry holding the name
        /// and its flag, with the name also stored in the row Tag for ToggleCell.
        /// </summary>
        private void InitializeData(string documentVisibleFields)
        {
            // Example: "name;version" gives name and version true and every other entry false.
            // Matching is exact and case-sensitive, so "Name" would not match. An empty string
            // leaves all entries false, and a null argument throws here.
            string[] visibles = documentVisibleFields.Split(';').ToArray();
            fields = new Dictionary<string, bool>();
            foreach (var field in allFields)
            {
                fields.Add(field, visibles.Contains(field));
            }

            fieldsGridView.Rows.Clear();
            foreach (var field in fields.Keys)
            {
                DataGridViewRow modelRow = fieldsGridView.Rows[fieldsGridView.Rows.Add(new object[] { field, fields[field] })];
                modelRow.Cells[0].ReadOnly = true;
                modelRow.Tag = field;
            }

            fieldsGridView.Refresh();
            initialised = true;
        }
        private void saveButton_Click(object sender, EventArgs e)
        {
            Save();
            IsDirty = false;
            saved = true;
        }
        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Unless the result is already OK, asks for confirmation, mentioning unsaved changes when
        /// IsDirty is true; answering No cancels the close. The result is then set to OK if a save
        /// happened, otherwise Cancel.
        /// </summary>
        private void RemoveFormForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                if (MessageBox.Show(IsDirty ? "Do you want to close without saving?" : "Do you want to close?", "Are you sure?", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }

            DialogResult = saved || DialogResult == DialogResult.OK ? DialogResult.OK : DialogResult.Cancel;
        }
        /// <summary>
        /// Double-clicking the read-only name cell (column 0) toggles that row's Visible flag;
        /// header clicks (row index -1) are excluded.
        /// </summary>
        private void modelGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (initialised && e.RowIndex >= 0 && e.ColumnIndex == 0)
            {
                ToggleCell();
            }
        }
        /// <summary>
        /// The Visible column is read-only, so a click on it (column 1) changes the value only
        /// through ToggleCell.
        /// </summary>
        private void modelGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (initialised && e.RowIndex >= 0 && e.ColumnIndex == 1)
            {
                ToggleCell();
            }
        }
        /// <summary>
        /// Uses the grid's current row rather than the event's row index, flips the boolean in its
        /// Visible cell, and copies the new value into fields under the name held in the row Tag.
        /// </summary>
        private void ToggleCell()
        {
            DataGridViewRow row = fieldsGridView.CurrentRow;
            DataGridViewCell cell = row.Cells[1];

            string field = row.Tag as string;
            switch (cell.Value)
            {
                case bool value:
                    value = !value;
                    cell.Value = value;
                    if (row.Tag is string)
                    {
                        fields[field] = value;
                    }
                    else if (row.Tag is string && fields.ContainsKey(field))
                    {
                        fields.Remove(field);
                    }

                    break;
            }
            // fields holds an entry for every name after InitializeData, so any toggle marks the
            // form dirty, even one that restores the original value.
            IsDirty = fields.Any();
        }
    }
}
