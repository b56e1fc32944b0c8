/*
 * Edits the logged-on user's task priority styles through a grid and a form holding a name, an
 * order, and font and colour settings for the Normal, Overdue and Handled states. Each visibility
 * change reloads the list from the reminder session and binds it to the grid. Selecting a row
 * copies its cells into the form, and Update, Add and Delete write the form back into grid cells
 * and stamp a Status on the row. Edits stay in the grid until a caller runs SaveChanges, which
 * sends each pending row to the session and resets its status. An empty list is shown as one
 * placeholder row with status False.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Reminder;
using CMS.Ui.Util;
using CMS.Business.Util;
using System.Drawing;

namespace CMS.Ui.Task.Forms
{
    public class TaskPriorityControl : UserControl
    {
        /// <summary>
        /// Resolved by name when the control is constructed, before InitializeComponent runs in the
        /// constructor body. Every load and save goes through this session.
        /// </summary>
        private ReminderMgmtSession _reminderMgmtSession = SessionResolver.Resolve<ReminderMgmtSession>("ReminderMgmtSession");
        /// <summary>
        /// Backing list bound to the grid. Add appends to it and rebinds, while Update and Delete
        /// edit grid cells instead of this list.
        /// </summary>
        private List<TaskPriorityStyleItem> tpsis;

        /// <summary>
        /// True when any row carries Add, Update or Delete. Unchanged and False rows do not count,
        /// so a grid holding only the placeholder reads as clean.
        /// </summary>
        public bool Dirty
        {
            get
            {
                foreach (DataGridViewRow row in _dgvTaskPriorityStyles.Rows)
                {
                    TaskPriorityStyleItem.TaskPriorityStatus status = GetStatus(row.Cells["Status"].Value);
                    if (status == TaskPriorityStyleItem.TaskPriorityStatus.Update
                        || status == TaskPriorityStyleItem.TaskPriorityStatus.Delete
                        || status == TaskPriorityStyleItem.TaskPriorityStatus.Add)
                        return true;
                }
                return false;
            }            
        }

        /// <summary>
        /// Raised after each Update, Add or Delete, with no details, so hosts read Dirty or call
        /// SaveChanges. The field target puts the attribute on the event's generated backing field,
        /// so subscribers are not serialized with the control.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler DirtyEvent;

        /// <summary>
        /// All handlers are wired inside InitializeComponent, including VisibleChanged, which
        /// performs the first data load.
        /// </summary>
        public TaskPriorityControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on every visibility change, hiding included. Each run replaces tpsis with a fresh
        /// fetch, so grid edits not yet passed to SaveChanges are replaced by the fetched data.
        /// </summary>
        private void TaskPriorityControl_VisibleChanged(object sender, EventArgs e)
        {
            tpsis = _reminderMgmtSession.GetAllTaskPriorityStyles(Authentication.Instance.LoggedOnUser); 
            // A placeholder with status False stands in when nothing is stored, because
            // RefreshDataGridView reads Rows[0]. The placeholder keeps Update and Delete disabled
            // and is removed by the first Add.
            if (tpsis.Count == 0) tpsis.Add(CreateFalseTaskPriorityItem());
            RebindDataGridView();
        }

        private void RebindDataGridView()
        {
            // Captures the name typed in the form so RepointSelection can reselect that row after
            // the new binding, for example the row just appended by Add.
            string rowName = txtName.Text;
            // A plain List raises no change notifications, so binding a fresh BindingSource is how
            // rows appended to tpsis reach the grid.
            BindingSource bs = new BindingSource();
            bs.DataSource = tpsis;
            _dgvTaskPriorityStyles.DataSource = bs;

            RepointSelection(rowName);
            // Must run before the DisplayIndex settings below, because it creates the three style
            // columns they position.
            RefreshDataGridView();

            // The flag, colour, Id and Status columns are hidden but stay in the grid as the
            // storage that the form, the preview cells and SaveChanges read. These names must
            // match the item's property names.
            _dgvTaskPriorityStyles.Columns["Id"].Visible = false;
            _dgvTaskPriorityStyles.Columns["NormalBold"].Visible = false;
            _dgvTaskPriorityStyles.Columns["NormalItalics"].Visible = false;
            _dgvTaskPriorityStyles.Columns["NormalForeColour"].Visible = false;
            _dgvTaskPriorityStyles.Columns["NormalBackColour"].Visible = false;
            _dgvTaskPriorityStyles.Columns["OverdueBold"].Visible = false;
            _dgvTaskPriorityStyles.Columns["OverdueItalics"].Visible = false;
            _dgvTaskPriorityStyles.Columns["OverdueForeColour"].Visible = false;
            _dgvTaskPriorityStyles.Columns["OverdueBackColour"].Visible = false;
            _dgvTaskPriorityStyles.Columns["HandledBackColour"].Visible = false;
            _dgvTaskPriorityStyles.Columns["HandledBold"].Visible = false;
            _dgvTaskPriorityStyles.Columns["HandledItalics"].Visible = false;
            _dgvTaskPriorityStyles.Columns["HandledForeColour"].Visible = false;
            _dgvTaskPriorityStyles.Columns["HandledStrikethrough"].Visible = false;
            _dgvTaskPriorityStyles.Columns["Status"].Visible = false;
            _dgvTaskPriorityStyles.Columns["Name"].DisplayIndex = 0;
            _dgvTaskPriorityStyles.Columns["Normal Style"].DisplayIndex = 1;
            _dgvTaskPriorityStyles.Columns["Overdue Style"].DisplayIndex = 2;
            _dgvTaskPriorityStyles.Columns["Handled Style"].DisplayIndex = 3;
            _dgvTaskPriorityStyles.Columns["Order"].DisplayIndex = 4;
            _dgvTaskPriorityStyles.Columns["Deleted"].DisplayIndex = 5;
        }

        ///////////////////////////////////////////Datagridview Editor Handlers
        private void _dgvTaskPriorityStyles_SelectionChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected. When none is selected, for
            // example right after ClearSelection in RepointSelection, the form keeps its values.
            if (_dgvTaskPriorityStyles.SelectedRows.Count == 1)
            {
                DataGridViewRow row = _dgvTaskPriorityStyles.SelectedRows[0];
                // Each cell is cast straight to its item type, so the columns must hold string,
                // bool and int. Colours are stored as ARGB ints, so white is stored as -1
                // (0xFFFFFFFF).
                txtName.Text = (string)row.Cells["Name"].Value;
                chkNormalBold.Checked = (bool)row.Cells["NormalBold"].Value;
                chkNormalItalics.Checked = (bool)row.Cells["NormalItalics"].Value;
                cpeNormalForeColour.Color = Color.FromArgb((int)row.Cells["NormalForeColour"].Value);
                cpeNormalBackColour.Color = Color.FromArgb((int)row.Cells["NormalBackColour"].Value);
                chkOverdueBold.Checked = (bool)row.Cells["OverdueBold"].Value;
                chkOverdueItalics.Checked = (bool)row.Cells["OverdueItalics"].Value;
                cpeOverdueForeColour.Color = Color.FromArgb((int)row.Cells["OverdueForeColour"].Value);
                cpeOverdueBackColour.Color = Color.FromArgb((int)row.Cells["OverdueBackColour"].Value);
                chkHandledBold.Checked = (bool)row.Cells["HandledBold"].Value;
                chkHandledItalics.Checked = (bool)row.Cells["HandledItalics"].Value;
                cpeHandledForeColour.Color = Color.FromArgb((int)row.Cells["HandledForeColour"].Value);
                cpeHandledBackColour.Color = Color.FromArgb((int)row.Cells["HandledBackColour"].Value);
                chkHandledStrikethrough.Checked = (bool)row.Cells["HandledStrikethrough"].Value;
                // The designer leaves numOrder at the control's default range of 0 to 100, so a
                // stored order outside that range makes this assignment throw.
                numOrder.Value = (int)row.Cells["Order"].Value;

                // Delete toggles, so the button caption follows the row's Deleted flag.
                if ((bool)row.Cells["Deleted"].Value) btnDelete.Text = "Undelete";
                else btnDelete.Text = "Delete";
            }
        }        
        
        private void OnUpdateButton_Click(object sender, EventArgs e)
        {
            // Update validation skips the current row, so keeping the row's own name and order
            // passes, and only a clash with another row fails.
            if (Validate(ActionTypes.Update))
            {
                TaskPriorityStyleItem.TaskPriorityStatus status = TaskPriorityStyleItem.TaskPriorityStatus.Update;

                // A row added but not yet saved must stay Add, so that SaveChanges inserts it
                // instead of updating an Id of 0.
                if (GetStatus(_dgvTaskPriorityStyles.CurrentRow.Cells["Status"].Value) == TaskPriorityStyleItem.TaskPriorityStatus.Add) status = TaskPriorityStyleItem.TaskPriorityStatus.Add;

                // Copies every form field into the current row and restyles its three preview
                // cells.
                RefreshDataGridViewRow(_dgvTaskPriorityStyles.CurrentRow, status);

                if (DirtyEvent != null) DirtyEvent(this, new EventArgs());
            }
        }

        private void OnAddButtonClick(object sender, EventArgs e)
        {
            // Add validation compares against every row, the current one included, so both the
            // name and the order must be new. For example, pressing Add while row 'High' with
            // order 1 is selected and still shown unchanged in the form fails on both counts.
            if (Validate(ActionTypes.Add))
            {
                // When the only row is the False placeholder, it is dropped and never reaches
                // SaveChanges. Validation has already run against it, so a first style with an
                // empty name or order 0 is rejected.
                if (_dgvTaskPriorityStyles.Rows.Count == 1
                    && GetStatus(_dgvTaskPriorityStyles.Rows[0].Cells["Status"].Value) == TaskPriorityStyleItem.TaskPriorityStatus.False)
                {
                    tpsis.Clear();
                }

                // The new item has Id 0 and status Add. Rebinding reselects by the form's name,
                // which validation has just proven unique, so the new row becomes CurrentRow for
                // the next line.
                tpsis.Add(CreateTaskPriorityFromTabFields());
                RebindDataGridView();
                // Stamping Add also paints the new row's preview cells from the form.
                RefreshDataGridViewRow(_dgvTaskPriorityStyles.CurrentRow, TaskPriorityStyleItem.TaskPriorityStatus.Add);
                btnDelete.Enabled = true;
                btnUpdate.Enabled = true;

                if (DirtyEvent != null) DirtyEvent(this, new EventArgs());
            }
        }

        private void OnDeleteButtonClick(object sender, EventArgs e)
        {
            // Delete toggles, so a second click restores the row, yet a stored row's status is still
            // set to Delete. SaveChanges then calls the logical delete with Deleted false, and what that
            // does is up to the session.
            _dgvTaskPriorityStyles.CurrentRow.Cells["Deleted"].Value = !(bool)_dgvTaskPriorityStyles.CurrentRow.Cells["Deleted"].Value;

            // A row that was added but not yet saved keeps status Add, so it is still inserted.
            TaskPriorityStyleItem.TaskPriorityStatus status = TaskPriorityStyleItem.TaskPriorityStatus.Delete;
            if (GetStatus(_dgvTaskPriorityStyles.CurrentRow.Cells["Status"].Value) == TaskPriorityStyleItem.TaskPriorityStatus.Add) status = TaskPriorityStyleItem.TaskPriorityStatus.Add;

            // Also copies every form field into the row, so form edits not yet applied with Update
            // are written along with the delete flag.
            RefreshDataGridViewRow(_dgvTaskPriorityStyles.CurrentRow, status);

            if (DirtyEvent != null) DirtyEvent(this, new EventArgs());
        }

        /// <summary>
        /// Both leave handlers only show or clear the error icons. They change no row and block
        /// nothing, and Update or Add re-validates on its own.
        /// </summary>
        private void txtName_Leave(object sender, EventArgs e)
        {
            Validate(ActionTypes.Update);
        }

        private void numOrder_Leave(object sender, EventArgs e)
        {
            Validate(ActionTypes.Update);
        }
        
        ///////////////////////////////////////////TaskPriority datagridview utils

        private TaskPriorityStyleItem CreateTaskPriorityFromTabFields()
        {
            // Builds an unsaved item from the form, with Id 0 until SaveChanges writes in the id
            // the session returns, Deleted false, and status Add.
            return new TaskPriorityStyleItem()
            {
                Id               = 0,
                Name             = txtName.Text,
                NormalBold       = chkNormalBold.Checked,
                NormalItalics    = chkNormalItalics.Checked,
                NormalForeColour = cpeNormalForeColour.Color.ToArgb(),
                NormalBackColour = cpeNormalBackColour.Color.ToArgb(),
                OverdueBold      = chkOverdueBold.Checked,
                OverdueItalics   = chkOverdueItalics.Checked,
                OverdueForeColour = cpeOverdueForeColour.Color.ToArgb(),
                OverdueBackColour = cpeOverdueBackColour.Color.ToArgb(),
                HandledBold       = chkHandledBold.Checked,
                HandledItalics    = chkHandledItalics.Checked,
                HandledForeColour = cpeHandledForeColour.Color.ToArgb(),
                HandledBackColour = cpeHandledBackColour.Color.ToArgb(),
                HandledStrikethrough = chkHandledStrikethrough.Checked,
                Order            = (int)numOrder.Value,
                Deleted          = false,
                Status           = TaskPriorityStyleItem.TaskPriorityStatus.Add
            };
        }

        private TaskPriorityStyleItem CreateTaskPriorityStyleItemFromRow(DataGridViewRow row)
        {
            // Reads a row back into an item for the session calls in SaveChanges. Every cell must
            // already hold its typed value, and Id is whatever the grid holds: 0 for a row that
            // has not been inserted yet.
            return new TaskPriorityStyleItem()
            {
                Id               = (int)row.Cells["Id"].Value,
                Name             = (string)row.Cells["Name"].Value,
                NormalBold       = (bool)row.Cells["NormalBold"].Value,
                NormalItalics    = (bool)row.Cells["NormalItalics"].Value,
                NormalForeColour = (int)row.Cells["NormalForeColour"].Value,
                NormalBackColour = (int)row.Cells["NormalBackColour"].Value,
                OverdueBold      = (bool)row.Cells["OverdueBold"].Value,
                OverdueItalics   = (bool)row.Cells["OverdueItalics"].Value,
                OverdueForeColour = (int)row.Cells["OverdueForeColour"].Value,
                OverdueBackColour = (int)row.Cells["OverdueBackColour"].Value,
                HandledBold       = (bool)row.Cells["HandledBold"].Value,
                HandledItalics    = (bool)row.Cells["HandledItalics"].Value,
                HandledForeColour = (int)row.Cells["HandledForeColour"].Value, 
                HandledBackColour = (int)row.Cells["HandledBackColour"].Value,
                HandledStrikethrough = (bool)row.Cells["HandledStrikethrough"].Value,
                Order            = (int)row.Cells["Order"].Value,
                Deleted          = (bool)row.Cells["Deleted"].Value,
                Status           = GetStatus(row.Cells["Status"].Value)
            };
        }

        private TaskPriorityStyleItem CreateFalseTaskPriorityItem()
        {
            // Placeholder values are an empty name, order 0, black on white for all three states,
            // and Handled strikethrough set, which matches the checkbox's initial state. Status
            // False is passed over by both Dirty and SaveChanges.
            return new TaskPriorityStyleItem()
            {
                Id = 0,
                Name = string.Empty,
                NormalBold = false,
                NormalItalics = false,
                NormalForeColour = Color.Black.ToArgb(),
                NormalBackColour = Color.White.ToArgb(),
                OverdueBold = false,
                OverdueItalics = false,
                OverdueForeColour = Color.Black.ToArgb(),
                OverdueBackColour = Color.White.ToArgb(),
                HandledBold = false,
                HandledItalics = false,
                HandledForeColour = Color.Black.ToArgb(),
                HandledBackColour = Color.White.ToArgb(),
                HandledStrikethrough = true,
                Order = 0,
                Deleted = false,
                Status = TaskPriorityStyleItem.TaskPriorityStatus.False
            };
        }

        ///////////////////////////////////////////DataGridview & Tab utilities

        enum ActionTypes { Add, Update }

        /// <summary>
        /// Clears both error icons, then flags every clash it finds. For Add every row is checked,
        /// and for Update every row except the current one. Names are compared with case-sensitive
        /// string equality, so 'high' does not clash with 'High'. Orders are compared by their text
        /// form, so a cell holding 3 matches a numOrder value of 3.
        /// </summary>
        private bool Validate(ActionTypes actionType)
        {
            bool isValid = true;
            errProvider.SetError(txtName, "");
            errProvider.SetError(numOrder, "");

            foreach (DataGridViewRow row in _dgvTaskPriorityStyles.Rows)
            {
                // The reference comparison with CurrentRow is what excludes the edited row. For
                // Add the current row is included, because the form's values become a separate new
                // row.
                if (actionType == ActionTypes.Add || ((actionType == ActionTypes.Update && _dgvTaskPriorityStyles.CurrentRow != row)))
                {
                    if (row.Cells["Name"].Value.ToString().Equals(txtName.Text))
                    {
                        // When several rows clash, each message overwrites the last, and isValid
                        // stays false after the first clash.
                        errProvider.SetError(txtName, "Style name '" + txtName.Text + "' already exist.");
                        isValid = false;
                    }
                    if (row.Cells["Order"].Value.ToString().Equals(numOrder.Value.ToString()))
                    {
                        errProvider.SetError(numOrder, string.Format("Order value of '{0}' already exist.", numOrder.Value));
                        isValid = false;
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Writes every form field into the given row, rebuilds its three preview cells from the
        /// form's colours and fonts, stamps the status, then reselects the row by the name now in
        /// the form.
        /// </summary>
        private void RefreshDataGridViewRow(DataGridViewRow row, TaskPriorityStyleItem.TaskPriorityStatus status)
        {
            string rowName = txtName.Text;

            row.Cells["Name"].Value = txtName.Text;
            row.Cells["NormalBold"].Value = chkNormalBold.Checked;
            row.Cells["NormalItalics"].Value = chkNormalItalics.Checked;
            row.Cells["NormalForeColour"].Value = cpeNormalForeColour.Color.ToArgb();
            row.Cells["NormalBackColour"].Value = cpeNormalBackColour.Color.ToArgb();
            row.Cells["OverdueBold"].Value = chkOverdueBold.Checked;
            row.Cells["OverdueItalics"].Value = chkOverdueItalics.Checked;
            row.Cells["OverdueForeColour"].Value = cpeOverdueForeColour.Color.ToArgb();
            row.Cells["OverdueBackColour"].Value = cpeOverdueBackColour.Color.ToArgb();
            row.Cells["HandledBold"].Value = chkHandledBold.Checked;
            row.Cells["HandledItalics"].Value = chkHandledItalics.Checked;
            row.Cells["HandledForeColour"].Value = cpeHandledForeColour.Color.ToArgb();
            row.Cells["HandledBackColour"].Value = cpeHandledBackColour.Color.ToArgb();
            row.Cells["HandledStrikethrough"].Value = chkHandledStrikethrough.Checked;
            row.Cells["Order"].Value = numOrder.Value;

            // Selection colours equal the normal colours, so a preview cell keeps showing the
            // chosen colours while its row is selected.
            DataGridViewCellStyle normalCellStyle = new DataGridViewCellStyle();
            normalCellStyle.ForeColor = cpeNormalForeColour.Color;
            normalCellStyle.SelectionForeColor = cpeNormalForeColour.Color;
            normalCellStyle.BackColor = cpeNormalBackColour.Color;
            normalCellStyle.SelectionBackColor = cpeNormalBackColour.Color;
            row.Cells["Normal Style"].Style = normalCellStyle;
            row.Cells["Normal Style"].Value = "Normal";
            // The font is read back from the cells just written, so it follows the form's Bold and
            // Italics boxes.
            row.Cells["Normal Style"].Style.Font = SetFontStyle((bool)row.Cells["NormalBold"].Value, (bool)row.Cells["NormalItalics"].Value);

            DataGridViewCellStyle overdueCellStyle = new DataGridViewCellStyle();
            overdueCellStyle.ForeColor = cpeOverdueForeColour.Color;
            overdueCellStyle.SelectionForeColor = cpeOverdueForeColour.Color;
            overdueCellStyle.BackColor = cpeOverdueBackColour.Color;
            overdueCellStyle.SelectionBackColor = cpeOverdueBackColour.Color;
            row.Cells["Overdue Style"].Style = overdueCellStyle;
            row.Cells["Overdue Style"].Value = "Overdue";
            row.Cells["Overdue Style"].Style.Font = SetFontStyle((bool)row.Cells["OverdueBold"].Value, (bool)row.Cells["OverdueItalics"].Value);

            DataGridViewCellStyle handledCellStyle = new DataGridViewCellStyle();
            handledCellStyle.ForeColor = cpeHandledForeColour.Color;
            handledCellStyle.SelectionForeColor = cpeHandledForeColour.Color;
            handledCellStyle.BackColor = cpeHandledBackColour.Color;
            handledCellStyle.SelectionBackColor = cpeHandledBackColour.Color;
            row.Cells["Handled Style"].Style = handledCellStyle;
            row.Cells["Handled Style"].Value = "Handled";
            // Only the Handled preview passes the strikethrough flag.
            row.Cells["Handled Style"].Style.Font = SetFontStyle((bool)row.Cells["HandledBold"].Value, (bool)row.Cells["HandledItalics"].Value, (bool)row.Cells["HandledStrikethrough"].Value);

            // The status is written last, after all the values it describes.
            row.Cells["Status"].Value = status;

            // Reselects by name, so a renamed row is found under its new name. If the name matches
            // no row, the first row becomes current.
            RepointSelection(rowName);
        }

        /// <summary>
        /// Ensures the three preview columns exist, enables the edit buttons unless the first row
        /// is the placeholder, and styles every row's preview cells from that row's own stored
        /// flags and colours rather than from the form.
        /// </summary>
        private void RefreshDataGridView()
        {
            string rowName = txtName.Text;

            // The check on Normal Style alone guards all three columns, so they are created once
            // per grid and reused across rebinds.
            if (!_dgvTaskPriorityStyles.Columns.Contains("Normal Style"))
            {
                _dgvTaskPriorityStyles.Columns.Add(CreateColumn("Normal Style"));
                _dgvTaskPriorityStyles.Columns.Add(CreateColumn("Overdue Style"));
                _dgvTaskPriorityStyles.Columns.Add(CreateColumn("Handled Style"));
                // The default selection colours copy the normal ones, so selected rows look
                // unselected in the plain columns, and the preview cells carry their own selection
                // colours.
                _dgvTaskPriorityStyles.DefaultCellStyle.SelectionBackColor = _dgvTaskPriorityStyles.DefaultCellStyle.BackColor;
                _dgvTaskPriorityStyles.DefaultCellStyle.SelectionForeColor = _dgvTaskPriorityStyles.DefaultCellStyle.ForeColor;
            }

            // Rows[0] must exist here, which the placeholder added on load ensures. With only the
            // placeholder present, the buttons keep their designer state of disabled.
            if (GetStatus(_dgvTaskPriorityStyles.Rows[0].Cells["Status"].Value) != TaskPriorityStyleItem.TaskPriorityStatus.False)
            {
                btnDelete.Enabled = true;
                btnUpdate.Enabled = true;
            }
            
            foreach (DataGridViewRow row in _dgvTaskPriorityStyles.Rows)
            {
                DataGridViewCellStyle normalCellStyle = new DataGridViewCellStyle();
                // Colours come back from ARGB ints. For example, -16777216 is
                // Color.Black.ToArgb(), which is 0xFF000000.
                normalCellStyle.ForeColor = Color.FromArgb((int)row.Cells["NormalForeColour"].Value);
                normalCellStyle.SelectionForeColor = Color.FromArgb((int)row.Cells["NormalForeColour"].Value);
                normalCellStyle.SelectionBackColor = Color.FromArgb((int)row.Cells["NormalBackColour"].Value);
                normalCellStyle.BackColor = Color.FromArgb((int)row.Cells["NormalBackColour"].Value);
                row.Cells["Normal Style"].Style = normalCellStyle;
                row.Cells["Normal Style"].Value = "Normal";
                row.Cells["Normal Style"].Style.Font = SetFontStyle((bool)row.Cells["NormalBold"].Value, (bool)row.Cells["NormalItalics"].Value);

                DataGridViewCellStyle overdueCellStyle = new DataGridViewCellStyle();
                overdueCellStyle.ForeColor = Color.FromArgb((int)row.Cells["OverdueForeColour"].Value);
                overdueCellStyle.SelectionForeColor = Color.FromArgb((int)row.Cells["OverdueForeColour"].Value);
                overdueCellStyle.BackColor = Color.FromArgb((int)row.Cells["OverdueBackColour"].Value);
                overdueCellStyle.SelectionBackColor = Color.FromArgb((int)row.Cells["OverdueBackColour"].Value);
                row.Cells["Overdue Style"].Style = overdueCellStyle;
                row.Cells["Overdue Style"].Value = "Overdue";
                row.Cells["Overdue Style"].Style.Font = SetFontStyle((bool)row.Cells["OverdueBold"].Value, (bool)row.Cells["OverdueItalics"].Value);

                DataGridViewCellStyle handledCellStyle = new DataGridViewCellStyle();
                handledCellStyle.ForeColor = Color.FromArgb((int)row.Cells["HandledForeColour"].Value);
                handledCellStyle.SelectionForeColor = Color.FromArgb((int)row.Cells["HandledForeColour"].Value);
                handledCellStyle.BackColor = Color.FromArgb((int)row.Cells["HandledBackColour"].Value);
                handledCellStyle.SelectionBackColor = Color.FromArgb((int)row.Cells["HandledBackColour"].Value);
                row.Cells["Handled Style"].Style = handledCellStyle;
                row.Cells["Handled Style"].Value = "Handled";
                row.Cells["Handled Style"].Style.Font = SetFontStyle((bool)row.Cells["HandledBold"].Value, (bool)row.Cells["HandledItalics"].Value, (bool)row.Cells["HandledStrikethrough"].Value);
            }

            RepointSelection(rowName);
        }

        /// <summary>
        /// Builds an unbound, read-only text column whose Name is also the key used by every Cells
        /// lookup for the preview cells.
        /// </summary>
        private DataGridViewColumn CreateColumn(string header)
        {
            return new DataGridViewColumn()
            {
                Name = header,
                CellTemplate = new DataGridViewTextBoxCell(),
                ReadOnly = true
            };
        }

        /// <summary>
        /// Builds the style from Regular. For example, bold with italics gives Bold | Italic, and
        /// adding strikethrough sets Strikeout as well. Family and size come from the grid font, so
        /// only the style differs, and every call creates a new Font.
        /// </summary>
        private Font SetFontStyle(bool bold, bool italics, bool strikethough = false)
        {
            FontStyle fontStyle = FontStyle.Regular;
            if (bold) fontStyle = FontStyle.Bold;
            if (italics) fontStyle |= FontStyle.Italic;
            if (strikethough) fontStyle |= FontStyle.Strikeout;

            return new Font(_dgvTaskPriorityStyles.Font.FontFamily, _dgvTaskPriorityStyles.Font.Size, fontStyle);
        }

        /// <summary>
        /// Selects, and makes current, the first row whose name matches exactly. With no match it
        /// falls back to row 0, and on an empty grid it leaves nothing selected. Setting
        /// CurrentCell is what gives the Update and Delete handlers their CurrentRow.
        /// </summary>
        private void RepointSelection(string name)
        {
            // Cleared first so that the selection follows the name, not whichever row binding or a
            // cell write left selected.
            _dgvTaskPriorityStyles.ClearSelection();
            foreach (DataGridViewRow row in _dgvTaskPriorityStyles.Rows)
            {
                if (row.Cells["Name"].Value.ToString().Equals(name))
                {
                    row.Selected = true;
                    _dgvTaskPriorityStyles.CurrentCell = row.Cells["Name"];
                    return;
                }
            }

            if (_dgvTaskPriorityStyles.Rows.Count > 0)
            {
                _dgvTaskPriorityStyles.CurrentCell = _dgvTaskPriorityStyles.Rows[0].Cells["Name"];
                _dgvTaskPriorityStyles.Rows[0].Selected = true;
            }
        }

        /// <summary>
        /// Unboxes the Status cell straight to the enum, so the cell must hold a boxed
        /// TaskPriorityStatus.
        /// </summary>
        private TaskPriorityStyleItem.TaskPriorityStatus GetStatus(object status)
        {
            return (TaskPriorityStyleItem.TaskPriorityStatus)status;
        }

        /// <summary>
        /// Sends each pending row to the session in grid order and marks it Unchanged, so a second
        /// call sends nothing. Unchanged and False rows are skipped, and DirtyEvent is not raised.
        /// An exception from the session stops the loop, leaving earlier rows Unchanged and later
        /// rows pending.
        /// </summary>
        public void SaveChanges()
        {
            foreach (DataGridViewRow row in _dgvTaskPriorityStyles.Rows)
            {
                switch (GetStatus(row.Cells["Status"].Value))
                {
                    case TaskPriorityStyleItem.TaskPriorityStatus.Add:
                        // The id returned for the insert is written into the row, so a later
                        // Update or Delete of this row carries it.
                        int id = _reminderMgmtSession.AddTaskPriorityStyle(Authentication.Instance.LoggedOnUser, CreateTaskPriorityStyleItemFromRow(row));
                        row.Cells["Id"].Value = id;
                        row.Cells["Status"].Value = TaskPriorityStyleItem.TaskPriorityStatus.Unchanged;
                        break;
                    case TaskPriorityStyleItem.TaskPriorityStatus.Update:
                        _reminderMgmtSession.UpdateTaskPriorityStyle(Authentication.Instance.LoggedOnUser, CreateTaskPriorityStyleItemFromRow(row));
                        row.Cells["Status"].Value = TaskPriorityStyleItem.TaskPriorityStatus.Unchanged;
                        break;
                    case TaskPriorityStyleItem.TaskPriorityStatus.Delete:
                        // Deletion is logical: the row is sent with its Deleted flag and stays in
                        // the grid.
                        _reminderMgmtSession.LogicDeleteTaskPriorityStyle(Authentication.Instance.LoggedOnUser, CreateTaskPriorityStyleItemFromRow(row));
                        row.Cells["Status"].Value = TaskPriorityStyleItem.TaskPriorityStatus.Unchanged;
                        break;
                }
            }
        }

        ///////////////////////////////////////////Designer

        private System.ComponentModel.IContainer components = null;

        private GroupBox _taskEditorGroupBox;
        /// <summary>
        /// Holds both the bound item columns and the three unbound preview columns. It is read-only
        /// with single full-row selection and no user adding or deleting, so rows change only
        /// through the buttons.
        /// </summary>
        private DataGridView _dgvTaskPriorityStyles;
        private Button btnDelete;
        private Button btnAdd;
        private GroupBox grpNormalStyle;
        private CheckBox chkNormalItalics;
        private CheckBox chkNormalBold;
        private Label lblOrder;
        /// <summary>
        /// Besides the name value, its text is the key used for reselecting rows and for the
        /// name-uniqueness check.
        /// </summary>
        private TextBox txtName;
        private Label lblName;
        private GroupBox grpOverdueStyle;
        private Label lblOverdueBackColour;
        private Label lblOverdueForeColour;
        private CheckBox chkOverdueItalics;
        private CheckBox chkOverdueBold;
        private Label lblNormalBackColour;
        private Label lblNormalForeColour;
        private GroupBox grpTaskPriorityStyle;
        private NumericUpDown numOrder;
        private Button btnUpdate;
        private DevExpress.XtraEditors.ColorPickEdit cpeOverdueForeColour;
        private DevExpress.XtraEditors.ColorPickEdit cpeNormalForeColour;
        private DevExpress.XtraEditors.ColorPickEdit cpeNormalBackColour;
        private DevExpress.XtraEditors.ColorPickEdit cpeOverdueBackColour;
        /// <summary>
        /// Shows the Validate messages beside txtName and numOrder. It never disables a button.
        /// </summary>
        private ErrorProvider errProvider;
        private GroupBox grpHandledStyle;
        private DevExpress.XtraEditors.ColorPickEdit cpeHandledBackColour;
        private Label lblHandledBackColour;
        private DevExpress.XtraEditors.ColorPickEdit cpeHandledForeColour;
        private Label lblHandledForeColour;
        private CheckBox chkHandledItalics;
        private CheckBox chkHandledBold;
        private CheckBox chkHandledStrikethrough;

        /// <summary>
        /// Disposing the components container disposes the error provider it owns, and the base
        /// class disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires every handler in this class: the grid's
        /// SelectionChanged, Click for the three buttons, Leave for the name and order boxes, and
        /// the control's VisibleChanged. Update and Delete start disabled until RefreshDataGridView
        /// or Add enables them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this._taskEditorGroupBox = new GroupBox();
            this.btnUpdate = new Button();
            this.btnDelete = new Button();
            this.btnAdd = new Button();
            this._dgvTaskPriorityStyles = new DataGridView();
            this.grpTaskPriorityStyle = new GroupBox();
            this.grpHandledStyle = new GroupBox();
            this.chkHandledStrikethrough = new CheckBox();
            this.cpeHandledBackColour = new DevExpress.XtraEditors.ColorPickEdit();
            this.lblHandledBackColour = new Label();
            this.cpeHandledForeColour = new DevExpress.XtraEditors.ColorPickEdit();
            this.lblHandledForeColour = new Label();
            this.chkHandledItalics = new CheckBox();
            this.chkHandledBold = new CheckBox();
            this.numOrder = new NumericUpDown();
            this.grpOverdueStyle = new GroupBox();
            this.cpeOverdueBackColour = new DevExpress.XtraEditors.ColorPickEdit();
            this.lblOverdueBackColour = new Label();
            this.cpeOverdueForeColour = new DevExpress.XtraEditors.ColorPickEdit();
            this.lblOverdueForeColour = new Label();
            this.chkOverdueItalics = new CheckBox();
            this.chkOverdueBold = new CheckBox();
            this.txtName = new TextBox();
            this.grpNormalStyle = new GroupBox();
            this.cpeNormalBackColour = new DevExpress.XtraEditors.ColorPickEdit();
            this.cpeNormalForeColour = new DevExpress.XtraEditors.ColorPickEdit();
            this.lblNormalBackColour = new Label();
            this.lblNormalForeColour = new Label();
            this.chkNormalItalics = new CheckBox();
            this.chkNormalBold = new CheckBox();
            this.lblName = new Label();
            this.lblOrder = new Label();
            this.errProvider = new ErrorProvider(this.components);
            this._taskEditorGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvTaskPriorityStyles)).BeginInit();
            this.grpTaskPriorityStyle.SuspendLayout();
            this.grpHandledStyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cpeHandledBackColour.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeHandledForeColour.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOrder)).BeginInit();
            this.grpOverdueStyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cpeOverdueBackColour.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeOverdueForeColour.Properties)).BeginInit();
            this.grpNormalStyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cpeNormalBackColour.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeNormalForeColour.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _taskEditorGroupBox
            // 
            this._taskEditorGroupBox.BackColor = Color.White;
            this._taskEditorGroupBox.Controls.Add(this.btnUpdate);
            this._taskEditorGroupBox.Controls.Add(this.btnDelete);
            this._taskEditorGroupBox.Controls.Add(this.btnAdd);
            this._taskEditorGroupBox.Controls.Add(this._dgvTaskPriorityStyles);
            this._taskEditorGroupBox.Controls.Add(this.grpTaskPriorityStyle);
            this._taskEditorGroupBox.Dock = DockStyle.Fill;
            this._taskEditorGroupBox.Location = new Point(0, 0);
            this._taskEditorGroupBox.Name = "_taskEditorGroupBox";
            this._taskEditorGroupBox.Size = new Size(765, 437);
            this._taskEditorGroupBox.TabIndex = 0;
            this._taskEditorGroupBox.TabStop = false;
            this._taskEditorGroupBox.Text = "Task Priority Style Editor";
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnUpdate.Enabled = false;
            this.btnUpdate.Location = new Point(643, 294);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new Size(75, 23);
            this.btnUpdate.TabIndex = 3;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new EventHandler(this.OnUpdateButton_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new Point(643, 353);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(75, 23);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.OnDeleteButtonClick);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnAdd.Location = new Point(643, 323);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(75, 23);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.OnAddButtonClick);
            // 
            // _dgvTaskPriorityStyles
            // 
            this._dgvTaskPriorityStyles.AllowUserToAddRows = false;
            this._dgvTaskPriorityStyles.AllowUserToDeleteRows = false;
            this._dgvTaskPriorityStyles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._dgvTaskPriorityStyles.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Control;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this._dgvTaskPriorityStyles.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._dgvTaskPriorityStyles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvTaskPriorityStyles.Location = new Point(7, 20);
            this._dgvTaskPriorityStyles.MultiSelect = false;
            this._dgvTaskPriorityStyles.Name = "_dgvTaskPriorityStyles";
            this._dgvTaskPriorityStyles.ReadOnly = true;
            this._dgvTaskPriorityStyles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this._dgvTaskPriorityStyles.Size = new Size(752, 256);
            this._dgvTaskPriorityStyles.TabIndex = 0;
            this._dgvTaskPriorityStyles.SelectionChanged += new EventHandler(this._dgvTaskPriorityStyles_SelectionChanged);
            // 
            // grpTaskPriorityStyle
            // 
            this.grpTaskPriorityStyle.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.grpTaskPriorityStyle.Controls.Add(this.grpHandledStyle);
            this.grpTaskPriorityStyle.Controls.Add(this.numOrder);
            this.grpTaskPriorityStyle.Controls.Add(this.grpOverdueStyle);
            this.grpTaskPriorityStyle.Controls.Add(this.txtName);
            this.grpTaskPriorityStyle.Controls.Add(this.grpNormalStyle);
            this.grpTaskPriorityStyle.Controls.Add(this.lblName);
            this.grpTaskPriorityStyle.Controls.Add(this.lblOrder);
            this.grpTaskPriorityStyle.Location = new Point(8, 282);
            this.grpTaskPriorityStyle.Name = "grpTaskPriorityStyle";
            this.grpTaskPriorityStyle.Size = new Size(629, 147);
            this.grpTaskPriorityStyle.TabIndex = 1;
            this.grpTaskPriorityStyle.TabStop = false;
            this.grpTaskPriorityStyle.Text = "Task Priority Style Definition";
            // 
            // grpHandledStyle
            // 
            this.grpHandledStyle.Controls.Add(this.chkHandledStrikethrough);
            this.grpHandledStyle.Controls.Add(this.cpeHandledBackColour);
            this.grpHandledStyle.Controls.Add(this.lblHandledBackColour);
            this.grpHandledStyle.Controls.Add(this.cpeHandledForeColour);
            this.grpHandledStyle.Controls.Add(this.lblHandledForeColour);
            this.grpHandledStyle.Controls.Add(this.chkHandledItalics);
            this.grpHandledStyle.Controls.Add(this.chkHandledBold);
            this.grpHandledStyle.Location = new Point(384, 45);
            this.grpHandledStyle.Name = "grpHandledStyle";
            this.grpHandledStyle.Size = new Size(224, 96);
            this.grpHandledStyle.TabIndex = 6;
            this.grpHandledStyle.TabStop = false;
            this.grpHandledStyle.Text = "Handled";
            // 
            // chkHandledStrikethrough
            // 
            this.chkHandledStrikethrough.AutoSize = true;
            this.chkHandledStrikethrough.Checked = true;
            this.chkHandledStrikethrough.CheckState = CheckState.Checked;
            this.chkHandledStrikethrough.Location = new Point(133, 20);
            this.chkHandledStrikethrough.Name = "chkHandledStrikethrough";
            this.chkHandledStrikethrough.Size = new Size(89, 17);
            this.chkHandledStrikethrough.TabIndex = 6;
            this.chkHandledStrikethrough.Text = "Strikethrough";
            this.chkHandledStrikethrough.UseVisualStyleBackColor = true;
            // 
            // cpeHandledBackColour
            // 
            this.cpeHandledBackColour.EditValue = Color.White;
            this.cpeHandledBackColour.Location = new Point(74, 68);
            this.cpeHandledBackColour.Name = "cpeOverdueBackColour";
            this.cpeHandledBackColour.Properties.Appearance.ForeColor = Color.White;
            this.cpeHandledBackColour.Properties.Appearance.Options.UseForeColor = true;
            this.cpeHandledBackColour.Properties.AutomaticColor = Color.Black;
            this.cpeHandledBackColour.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cpeHandledBackColour.Size = new Size(45, 20);
            this.cpeHandledBackColour.TabIndex = 5;
            // 
            // lblHandledBackColour
            // 
            this.lblHandledBackColour.AutoSize = true;
            this.lblHandledBackColour.Location = new Point(4, 71);
            this.lblHandledBackColour.Name = "lblHandledBackColour";
            this.lblHandledBackColour.Size = new Size(65, 13);
            this.lblHandledBackColour.TabIndex = 4;
            this.lblHandledBackColour.Text = "BackColour:";
            // 
            // cpeHandledForeColour
            // 
            this.cpeHandledForeColour.EditValue = Color.Black;
            this.cpeHandledForeColour.Location = new Point(74, 41);
            this.cpeHandledForeColour.Name = "cpeOverdueForeColour";
            this.cpeHandledForeColour.Properties.Appearance.ForeColor = Color.Black;
            this.cpeHandledForeColour.Properties.Appearance.Options.UseForeColor = true;
            this.cpeHandledForeColour.Properties.AutomaticColor = Color.Black;
            this.cpeHandledForeColour.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cpeHandledForeColour.Size = new Size(45, 20);
            this.cpeHandledForeColour.TabIndex = 3;
            // 
            // lblHandledForeColour
            // 
            this.lblHandledForeColour.AutoSize = true;
            this.lblHandledForeColour.Location = new Point(4, 45);
            this.lblHandledForeColour.Name = "lblHandledForeColour";
            this.lblHandledForeColour.Size = new Size(61, 13);
            this.lblHandledForeColour.TabIndex = 2;
            this.lblHandledForeColour.Text = "ForeColour:";
            // 
            // chkHandledItalics
            // 
            this.chkHandledItalics.AutoSize = true;
            this.chkHandledItalics.Location = new Point(74, 20);
            this.chkHandledItalics.Name = "chkHandledItalics";
            this.chkHandledItalics.Size = new Size(53, 17);
            this.chkHandledItalics.TabIndex = 1;
            this.chkHandledItalics.Text = "Italics";
            this.chkHandledItalics.UseVisualStyleBackColor = true;
            // 
            // chkHandledBold
            // 
            this.chkHandledBold.AutoSize = true;
            this.chkHandledBold.Location = new Point(7, 20);
            this.chkHandledBold.Name = "chkHandledBold";
            this.chkHandledBold.Size = new Size(47, 17);
            this.chkHandledBold.TabIndex = 0;
            this.chkHandledBold.Text = "Bold";
            this.chkHandledBold.UseVisualStyleBackColor = true;
            // 
            // numOrder
            // 
            this.numOrder.Location = new Point(335, 19);
            this.numOrder.Name = "numOrder";
            this.numOrder.Size = new Size(48, 20);
            this.numOrder.TabIndex = 2;
            this.numOrder.Leave += new EventHandler(this.numOrder_Leave);
            // 
            // grpOverdueStyle
            // 
            this.grpOverdueStyle.Controls.Add(this.cpeOverdueBackColour);
            this.grpOverdueStyle.Controls.Add(this.lblOverdueBackColour);
            this.grpOverdueStyle.Controls.Add(this.cpeOverdueForeColour);
            this.grpOverdueStyle.Controls.Add(this.lblOverdueForeColour);
            this.grpOverdueStyle.Controls.Add(this.chkOverdueItalics);
            this.grpOverdueStyle.Controls.Add(this.chkOverdueBold);
            this.grpOverdueStyle.Location = new Point(214, 45);
            this.grpOverdueStyle.Name = "grpOverdueStyle";
            this.grpOverdueStyle.Size = new Size(154, 96);
            this.grpOverdueStyle.TabIndex = 4;
            this.grpOverdueStyle.TabStop = false;
            this.grpOverdueStyle.Text = "Overdue Style";
            // 
            // cpeOverdueBackColour
            // 
            this.cpeOverdueBackColour.EditValue = Color.White;
            this.cpeOverdueBackColour.Location = new Point(74, 68);
            this.cpeOverdueBackColour.Name = "cpeOverdueBackColour";
            this.cpeOverdueBackColour.Properties.Appearance.ForeColor = Color.White;
            this.cpeOverdueBackColour.Properties.Appearance.Options.UseForeColor = true;
            this.cpeOverdueBackColour.Properties.AutomaticColor = Color.Black;
            this.cpeOverdueBackColour.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cpeOverdueBackColour.Size = new Size(45, 20);
            this.cpeOverdueBackColour.TabIndex = 5;
            // 
            // lblOverdueBackColour
            // 
            this.lblOverdueBackColour.AutoSize = true;
            this.lblOverdueBackColour.Location = new Point(4, 71);
            this.lblOverdueBackColour.Name = "lblOverdueBackColour";
            this.lblOverdueBackColour.Size = new Size(65, 13);
            this.lblOverdueBackColour.TabIndex = 4;
            this.lblOverdueBackColour.Text = "BackColour:";
            // 
            // cpeOverdueForeColour
            // 
            this.cpeOverdueForeColour.EditValue = Color.Black;
            this.cpeOverdueForeColour.Location = new Point(74, 41);
            this.cpeOverdueForeColour.Name = "cpeOverdueForeColour";
            this.cpeOverdueForeColour.Properties.Appearance.ForeColor = Color.Black;
            this.cpeOverdueForeColour.Properties.Appearance.Options.UseForeColor = true;
            this.cpeOverdueForeColour.Properties.AutomaticColor = Color.Black;
            this.cpeOverdueForeColour.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cpeOverdueForeColour.Size = new Size(45, 20);
            this.cpeOverdueForeColour.TabIndex = 3;
            // 
            // lblOverdueForeColour
            // 
            this.lblOverdueForeColour.AutoSize = true;
            this.lblOverdueForeColour.Location = new Point(4, 45);
            this.lblOverdueForeColour.Name = "lblOverdueForeColour";
            this.lblOverdueForeColour.Size = new Size(61, 13);
            this.lblOverdueForeColour.TabIndex = 2;
            this.lblOverdueForeColour.Text = "ForeColour:";
            // 
            // chkOverdueItalics
            // 
            this.chkOverdueItalics.AutoSize = true;
            this.chkOverdueItalics.Location = new Point(74, 20);
            this.chkOverdueItalics.Name = "chkOverdueItalics";
            this.chkOverdueItalics.Size = new Size(53, 17);
            this.chkOverdueItalics.TabIndex = 1;
            this.chkOverdueItalics.Text = "Italics";
            this.chkOverdueItalics.UseVisualStyleBackColor = true;
            // 
            // chkOverdueBold
            // 
            this.chkOverdueBold.AutoSize = true;
            this.chkOverdueBold.Location = new Point(7, 20);
            this.chkOverdueBold.Name = "chkOverdueBold";
            this.chkOverdueBold.Size = new Size(47, 17);
            this.chkOverdueBold.TabIndex = 0;
            this.chkOverdueBold.Text = "Bold";
            this.chkOverdueBold.UseVisualStyleBackColor = true;
            // 
            // txtName
            // 
            this.txtName.Location = new Point(49, 19);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(213, 20);
            this.txtName.TabIndex = 1;
            this.txtName.Leave += new EventHandler(this.txtName_Leave);
            // 
            // grpNormalStyle
            // 
            this.grpNormalStyle.Controls.Add(this.cpeNormalBackColour);
            this.grpNormalStyle.Controls.Add(this.cpeNormalForeColour);
            this.grpNormalStyle.Controls.Add(this.lblNormalBackColour);
            this.grpNormalStyle.Controls.Add(this.lblNormalForeColour);
            this.grpNormalStyle.Controls.Add(this.chkNormalItalics);
            this.grpNormalStyle.Controls.Add(this.chkNormalBold);
            this.grpNormalStyle.Location = new Point(49, 45);
            this.grpNormalStyle.Name = "grpNormalStyle";
            this.grpNormalStyle.Size = new Size(150, 96);
            this.grpNormalStyle.TabIndex = 3;
            this.grpNormalStyle.TabStop = false;
            this.grpNormalStyle.Text = "Normal Style";
            // 
            // cpeNormalBackColour
            // 
            this.cpeNormalBackColour.EditValue = Color.White;
            this.cpeNormalBackColour.Location = new Point(76, 68);
            this.cpeNormalBackColour.Name = "cpeNormalBackColour";
            this.cpeNormalBackColour.Properties.Appearance.ForeColor = Color.White;
            this.cpeNormalBackColour.Properties.Appearance.Options.UseForeColor = true;
            this.cpeNormalBackColour.Properties.AutomaticColor = Color.Black;
            this.cpeNormalBackColour.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cpeNormalBackColour.Size = new Size(45, 20);
            this.cpeNormalBackColour.TabIndex = 5;
            // 
            // cpeNormalForeColour
            // 
            this.cpeNormalForeColour.EditValue = Color.Black;
            this.cpeNormalForeColour.Location = new Point(75, 41);
            this.cpeNormalForeColour.Name = "cpeNormalForeColour";
            this.cpeNormalForeColour.Properties.Appearance.ForeColor = Color.Black;
            this.cpeNormalForeColour.Properties.Appearance.Options.UseForeColor = true;
            this.cpeNormalForeColour.Properties.AutomaticColor = Color.Black;
            this.cpeNormalForeColour.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cpeNormalForeColour.Size = new Size(45, 20);
            this.cpeNormalForeColour.TabIndex = 3;
            // 
            // lblNormalBackColour
            // 
            this.lblNormalBackColour.AutoSize = true;
            this.lblNormalBackColour.Location = new Point(4, 71);
            this.lblNormalBackColour.Name = "lblNormalBackColour";
            this.lblNormalBackColour.Size = new Size(65, 13);
            this.lblNormalBackColour.TabIndex = 4;
            this.lblNormalBackColour.Text = "BackColour:";
            // 
            // lblNormalForeColour
            // 
            this.lblNormalForeColour.AutoSize = true;
            this.lblNormalForeColour.Location = new Point(4, 44);
            this.lblNormalForeColour.Name = "lblNormalForeColour";
            this.lblNormalForeColour.Size = new Size(61, 13);
            this.lblNormalForeColour.TabIndex = 2;
            this.lblNormalForeColour.Text = "ForeColour:";
            // 
            // chkNormalItalics
            // 
            this.chkNormalItalics.AutoSize = true;
            this.chkNormalItalics.Location = new Point(75, 20);
            this.chkNormalItalics.Name = "chkNormalItalics";
            this.chkNormalItalics.Size = new Size(53, 17);
            this.chkNormalItalics.TabIndex = 1;
            this.chkNormalItalics.Text = "Italics";
            this.chkNormalItalics.UseVisualStyleBackColor = true;
            // 
            // chkNormalBold
            // 
            this.chkNormalBold.AutoSize = true;
            this.chkNormalBold.Location = new Point(7, 20);
            this.chkNormalBold.Name = "chkNormalBold";
            this.chkNormalBold.Size = new Size(47, 17);
            this.chkNormalBold.TabIndex = 0;
            this.chkNormalBold.Text = "Bold";
            this.chkNormalBold.UseVisualStyleBackColor = true;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(9, 22);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(38, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name:";
            // 
            // lblOrder
            // 
            this.lblOrder.AutoSize = true;
            this.lblOrder.Location = new Point(297, 22);
            this.lblOrder.Name = "lblOrder";
            this.lblOrder.Size = new Size(36, 13);
            this.lblOrder.TabIndex = 2;
            this.lblOrder.Text = "Order:";
            // 
            // errProvider
            // 
            this.errProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.errProvider.ContainerControl = this;
            // 
            // TaskPriorityControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._taskEditorGroupBox);
            this.Name = "TaskPriorityControl";
            this.Size = new Size(765, 437);
            this.VisibleChanged += new EventHandler(this.TaskPriorityControl_VisibleChanged);
            this._taskEditorGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dgvTaskPriorityStyles)).EndInit();
            this.grpTaskPriorityStyle.ResumeLayout(false);
            this.grpTaskPriorityStyle.PerformLayout();
            this.grpHandledStyle.ResumeLayout(false);
            this.grpHandledStyle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cpeHandledBackColour.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeHandledForeColour.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOrder)).EndInit();
            this.grpOverdueStyle.ResumeLayout(false);
            this.grpOverdueStyle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cpeOverdueBackColour.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeOverdueForeColour.Properties)).EndInit();
            this.grpNormalStyle.ResumeLayout(false);
            this.grpNormalStyle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cpeNormalBackColour.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeNormalForeColour.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
