namespace CMS.Ui.Forms.DataDriven
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;

    using CMS.Business.DataDriven;
    using CMS.Business.Domain;
    using CMS.Config;
    using CMS.Ui.Util;
    using CMS.Ui.Options.Tab;
    using CMS.Ui.Preference;

    /// <summary>
    /// This class provides a tab page that allows changing options/making selections
    /// for Data Driven Model ussage.
    /// </summary>
    public class DataDrivenOptionsTab : ACheckBoxOptionsTabPage
    {
        // Model Group
        private PreferenceGroupControl modelGroupBox;
        private TextEdit searchTextBox;
        private Label searchLabel;

        // Numbers Group
        private PreferenceGroupControl numbersGroupBox;
        private DataGridView numbersGridView = null;
        private DataGridViewTextBoxColumn numberTypeColumn = null;
        private DataGridViewTextBoxColumn numberColumn = null;

        /// <summary>
        /// Evaluated once, when the tab is constructed; a role change during the session is not
        /// picked up until a new tab is built.
        /// </summary>
        private bool editable = Authentication.Instance.LoggedOnUser.HasRole("Administrator");

        // Case Reference
        private TextBox referenceTextBox = null;
        // Entity Reference
        private TextBox entityReferenceTextBox = null;
        private bool referenceChanged = false;
        private bool entityReferenceChanged = false;

        // Complex Specification checkbox
        private CheckBox complexCheckBox = null;
        private bool complexCheckChanged = false;

        private bool numbersDirty = false;

        private List<int> numbersChangedRows = new List<int>();



        /// <summary>
        /// Default constructor
        /// </summary>
        public DataDrivenOptionsTab()
        {
            this.InitializeComponent();
            this.CustomInitializeComponent();
            this.InitializeData();
        }

        /// <summary>
        /// Inherited. Initialise the form to present the data.
        /// </summary>
        /// <returns>Success or failure</returns>
        public override bool Initialise()
        {
            return true;
        }

        /// <summary>
        /// Invoked following a change to one of the dirty contols.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event arguments</param>
        protected override void dirtyControl_Click(object sender, EventArgs e)
        {
            base.dirtyControl_Click(sender, e);
        }

        /// <summary>
        /// Customize the InitializeComponent with methods that can maintain the layout
        /// across multiple operating system installations, language settings, and version
        /// changes. The Visual Studio WinForms Editor tends to correctly place the controls
        /// all but one version of Windows.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool CustomInitializeComponent()
        {
            this._yLoc += ACheckBoxOptionsTabPage.VERTICAL_SPACE;

            // Numbers Group
            this.numbersGroupBox.Text = String.Format("Next {0} Numbers", DomainManager.Instance.CaseSingular);
            this.numbersGroupBox.TabIndex = this._tabIndex++;

            // Numbers grid View
            this.numbersGridView.TabIndex = this._tabIndex++;

            bool complexChecked = false;
            string refFormat = null;
            if (CMSConfigurationSettings.RemoteAppSettings.GetConfigBoolean("cms.generate.case.reference", false))
            {
                refFormat = CMSConfigurationSettings.RemoteAppSettings.GetConfigString("cms.case.ref.format", string.Empty);
                complexChecked = true;
            }
            else if (CMSConfigurationSettings.RemoteAppSettings.GetConfigBoolean("ixmevex.matter.generate_number", false))
            {
                refFormat = CMSConfigurationSettings.RemoteAppSettings.GetConfigString("ixmevex.matter.number_format", string.Empty);
            }
            if (refFormat != null)
            {
                this.complexCheckBox = this.RegisterCheckBox(
                    string.Empty,
                    String.Format("Complex {0} Format", DomainManager.Instance.CaseSingular),
                    complexChecked,
                    41);
                this.complexCheckBox.Enabled = this.editable;
                this.RegisterForDirtyNotifications(this.complexCheckBox);
                this.complexCheckChanged = false;
                this.complexCheckBox.CheckedChanged += this.OnComplexReferenceChanged;

                // Reference
                this.referenceTextBox = this.RegisterTextBox(
                    string.Empty,
                    string.Format("{0} Number Format", DomainManager.Instance.CaseSingular),
                    refFormat);
                this.referenceTextBox.ReadOnly = !this.editable;
                this.RegisterForDirtyNotifications(this.referenceTextBox);
                this.referenceChanged = false;
                this.referenceTextBox.TextChanged += this.OnReferenceFormatChanged;
            }
            if (CMSConfigurationSettings.RemoteAppSettings.GetConfigBoolean("cms.generate.entity.reference", false))
            {
                refFormat = CMSConfigurationSettings.RemoteAppSettings.GetConfigString("cms.entity.ref.format", string.Empty);
                this.entityReferenceTextBox = this.RegisterTextBox(
                    string.Empty,
                    "Entity Number Format",
                    refFormat);
                this.entityReferenceTextBox.ReadOnly = !this.editable;
                this.RegisterForDirtyNotifications(this.entityReferenceTextBox);
                this.entityReferenceChanged = false;
                this.entityReferenceTextBox.TextChanged += this.OnReferenceFormatChanged;
            }

            // Position the group box at the current y co-ordinate
            this.numbersGroupBox.Location = new Point(41, this._yLoc);
            this.numbersGroupBox.Dock = DockStyle.None;
            this.numbersGroupBox.Size = new Size(this.Width, 150);
            this.numbersGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            // Advance to the next control position
            this._yLoc += this.numbersGroupBox.Height + ACheckBoxOptionsTabPage.VERTICAL_SPACE;

            // Add to the scroll panel
            this.scrollPanel.Controls.Add(this.numbersGroupBox);

            return true;
        }

        /// <summary>
        /// Get the user friendly name for the current entity.
        /// </summary>
        /// <returns>Name of the option screen</returns>
        public override string GetTabName()
        {
            return "Numbering";
        }

        /// <summary>
        /// Get tool tip text to display containing a breif explanation of the page content.
        /// </summary>
        /// <returns></returns>
        public override string GetTabTooltip()
        {
            return "Set automatic matter numbering";
        }

        /// <summary>
        /// Inherited. Get the description to use in the navigation panel.
        /// </summary>
        /// <returns>Tab description.</returns>
        public override string GetTabDescription()
        {
            return string.Empty;
        }

        /// <summary>
        /// Get the type of option page.
        /// </summary>
        /// <returns>Type of option page</returns>
        public override CMS.Ui.Options.OptionsTabType GetOptionsTabType()
        {
            return CMS.Ui.Options.OptionsTabType.GENERAL;
        }

        /// <summary>
        /// Inherited. Save the the options and selections.
        /// </summary>
        /// <returns>Success or failure indication</returns>
        public override bool SaveOptions()
        {
            // Non-administrators never write anything, even if a control was somehow changed, and
            // a clean page skips all remote updates.
            if (!this.dirty ||
                !this.editable)
            {
                return true;
            }

            // Do the base class processing
            base.SaveOptions();

            // Save Case Reference options
            if (this.complexCheckChanged)
            {
                // The two generation flags are written as opposites, so checking the box switches
                // case reference generation from one key family to the other.
                CMSConfigurationSettings.RemoteAppSettings.UpdateKey(
                    "cms.generate.case.reference",
                    this.complexCheckBox.Checked ? Boolean.TrueString : Boolean.FalseString);

                CMSConfigurationSettings.RemoteAppSettings.UpdateKey(
                    "ixmevex.matter.generate_number",
                    !this.complexCheckBox.Checked ? Boolean.TrueString : Boolean.FalseString);
            }

            // The flags are re-read after the possible update above, so the new format goes to
            // whichever key family is now active rather than the one the page was loaded with.
            if (this.referenceChanged)
            {
                if (CMSConfigurationSettings.RemoteAppSettings.GetConfigBoolean("cms.generate.case.reference", false))
                {
                    CMSConfigurationSettings.RemoteAppSettings.UpdateKey("cms.case.ref.format", this.referenceTextBox.Text.Trim());
                }
                if (CMSConfigurationSettings.RemoteAppSettings.GetConfigBoolean("ixmevex.matter.generate_number", false))
                {
                    CMSConfigurationSettings.RemoteAppSettings.UpdateKey("ixmevex.matter.number_format", this.referenceTextBox.Text.Trim());
                }
            }
            if (this.entityReferenceChanged)
            {
                CMSConfigurationSettings.RemoteAppSettings.UpdateKey("cms.entity.ref.format", this.entityReferenceTextBox.Text.Trim());
            }


            if(this.numbersDirty)
            {
                Dictionary<string, int> changes = new Dictionary<string, int>();

                bool valid = true;
                string errIdx = string.Empty;
                // Only rows whose number differs from the original kept in Tag are parsed;
                // untouched rows are left out of the dictionary sent back.
                foreach (DataGridViewRow row in this.numbersGridView.Rows)
                {
                    if (object.Equals(row.Cells[1].Value, row.Tag))
                    {
                        continue;
                    }
                    int i = -1;
                    // The name cell is captured before parsing so that, on failure, the message
                    // names the row that stopped the loop.
                    errIdx = row.Cells[0].Value.ToString();
                    // Digit-only key entry still allows an empty cell or a value above
                    // Int32.MaxValue, and both fail here.
                    if (!Int32.TryParse(row.Cells[1].Value.ToString(), out i))
                    {
                        valid = false;
                        // The first bad row aborts the whole batch; no numbers are saved, though
                        // the reference settings above are already written and true is still
                        // returned.
                        break;
                    }
                    // Indexing rather than Add means a type edited more than once keeps its last
                    // value without throwing.
                    changes[errIdx] = i;
                }
                if (!valid)
                {
                    MessageBox.Show(string.Format("Cannot save '{0}' as the number is incorrect", errIdx),
                        DomainManager.Instance.Domain,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
                else
                {
                    // Replaces the session's Numbers with only the changed entries, not a merge
                    // with the unchanged ones.
                    DataDrivenModelMgmtSessionSingleton.Instance.Numbers = changes;
                }

            }
            return true;
        }

        /// <summary>
        /// Case Reference format changed
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event arguments</param>
        private void OnReferenceFormatChanged(object sender, EventArgs e)
        {
            if (sender == this.referenceTextBox)
            {
                this.referenceChanged = true;
            }
            else if (sender == this.entityReferenceTextBox)
            {
                this.entityReferenceChanged = true;
            }
        }

        /// <summary>
        /// Case Reference check box changed
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event arguments</param>
        private void OnComplexReferenceChanged(object sender, EventArgs e)
        {
            this.complexCheckChanged = true;
        }

        /// <summary>
        /// Fill the numbers grid with the next number of each numbering type.
        /// </summary>
        private void InitializeData()
        {
            // Reset here so row indexes always refer to the rows added below.
            this.numbersChangedRows = new List<int>();

            Dictionary<string, List<string>> models = DataDrivenModelMgmtSessionSingleton.Instance.UserModelProfiles;
            Dictionary<string, int> numbers = DataDrivenModelMgmtSessionSingleton.Instance.Numbers;
            List<DataGridViewRow> rows = new List<DataGridViewRow>();

            foreach (string numType in numbers.Keys)
            {
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(this.numbersGridView,
                    new object[] { numType, numbers[numType] });
                // The original number is kept on the row in Tag.
                row.Tag = numbers[numType];
                rows.Add(row);
            }
            this.numbersGridView.Rows.AddRange(rows.ToArray());
            // The change handler is only attached for administrators, so edits by others never set
            // numbersDirty or dirty.
            if (this.editable)
            {
                this.numbersGridView.CellValueChanged += this.OnCellValueChanged;
            }
        }

        private void InitializeComponent()
        {
            this.modelGroupBox = new PreferenceGroupControl();
            this.numbersGroupBox = new PreferenceGroupControl();
            this.numbersGridView = new DataGridView();
            this.numberTypeColumn = new DataGridViewTextBoxColumn();
            this.numberColumn = new DataGridViewTextBoxColumn();
            this.SuspendLayout();
            // 
            // numbersGridView
            // 
            this.numbersGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.numbersGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numbersGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.numbersGridView.Location = new System.Drawing.Point(3, 16);
            this.numbersGridView.Name = "numbersGridView";
            this.numbersGridView.RowHeadersVisible = false;
            this.numbersGridView.Size = new System.Drawing.Size(424, 100);
            this.numbersGridView.TabIndex = 0;
            this.numbersGridView.AllowUserToAddRows = false;
            this.numbersGridView.AllowUserToDeleteRows = false;
            this.numbersGridView.AllowUserToOrderColumns = true;
            this.numbersGridView.CellBeginEdit += this.OnNumbersCellBeginEdit;
            this.numbersGridView.EditingControlShowing += this.OnNumbersEditingControlShowing;
            //
            // numberTypeColumn
            //
            this.numberTypeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.numberTypeColumn.HeaderText = "Name";
            this.numberTypeColumn.Name = "numberTypeColumn";
            this.numberTypeColumn.ReadOnly = true;
            this.numberTypeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            //
            // numberColumn
            //
            this.numberColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.numberColumn.HeaderText = "Next Number";
            this.numberColumn.Name = "numberColumn";
            this.numberColumn.ValueType = typeof(int);
            this.numberColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // numbersGridView Columns
            // 
            this.numbersGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.numberTypeColumn,
            this.numberColumn});
            // 
            // numbersGroupBox
            // 
            this.numbersGroupBox.Controls.Add(this.numbersGridView);
            this.numbersGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numbersGroupBox.Location = new System.Drawing.Point(0, 0);
            this.numbersGroupBox.Name = "numbersGroupBox";
            this.numbersGroupBox.Size = new System.Drawing.Size(250, 100);
            this.numbersGroupBox.TabIndex = 1;
            this.numbersGroupBox.TabStop = false;
            this.numbersGroupBox.Text = "Numbers";
            // 
            // Lifecycle
            // 
            this.Name = "DataDrivenOptionsTab";
            this.Size = new System.Drawing.Size(486, 493);
            this.ResumeLayout(false);
        }

        private void OnNumbersEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Make sure we're not attaching the keypress handler more than once
            e.Control.KeyPress -= new KeyPressEventHandler(this.OnNumberKeyPress);

            // Check for a change in the "next number" column
            if (this.numbersGridView.CurrentCell.ColumnIndex == 1)
            {
                // Check whether the curren editable control is a text box
                TextBox tb = e.Control as TextBox;
                if (tb != null)
                {
                    tb.KeyPress += new KeyPressEventHandler(this.OnNumberKeyPress);
                }
            }
        }

        private void OnNumberKeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as Backspace pass through so the user can still delete;
            // pasted text is not filtered here.
            if (!Char.IsControl(e.KeyChar)
                && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void OnNumbersCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // If the column is read-only, don't permit editing (this catches
            // cases where users double-click an editable cell that is readonly).
            e.Cancel = this.numbersGridView.Columns[e.ColumnIndex].ReadOnly;
        }

        // Cell change event handlers for UI settings
        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (sender == this.numbersGridView)
            {
                // The same index can be added more than once; duplicates do no harm.
                this.numbersChangedRows.Add(e.RowIndex);
                this.numbersDirty = true;
            }
            this.dirty = true;
            this.dirtyControl_Click(this, EventArgs.Empty);
        }
    }

}
